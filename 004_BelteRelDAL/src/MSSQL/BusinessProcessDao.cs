/*
 * Reads and writes BusinessProcess records in SQL Server, giving GenericDao the table name, the
 * by-key and all-rows commands and the row mapping in both directions. Save widens the base save:
 * under one transaction token it saves the processes, replaces their user-group and characteristic
 * link rows, saves their steps through BusinessProcessStepDao and deletes step rows no longer
 * listed. GetById loads the process row, then fills its user groups, characteristics and steps
 * through UserGroupDao, CharacteristicDao and BusinessProcessStepDao over one open connection.
 * Every helper DAO is built on this object's _transactionManager, which also supplies the current
 * user DSN stamped on written rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.ProcessControl;
using UserGroup = BelteRel.DataObjects.CRM.UserGroup;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    ///     Class implements the MS SQL data access object for BusinessProcesss
    /// </summary>
    internal class BusinessProcessDao : GenericDao<BusinessProcess>, IBusinessProcessDao
    {
        #region members
        #endregion

        #region Constructors
        /// <summary>
        ///     Constructor - sets the TransactionManager
        /// </summary>
        /// <param name="transactionManager">TransactionManager to be used throughout the lifecycle of this object</param>
        internal BusinessProcessDao(TransactionManager transactionManager) : base(transactionManager)
        {
        }

        #endregion
        //-----------------------------------------------------------

        #region Overrides
        /// <summary>
        ///     Returns the name of the database table that stores data for the data object
        /// </summary>
        /// <returns>Name of the database table that stores data for the data object</returns>
        internal override string GetTableName()
        {
            // Must match the table named in the SQL of GetCommandForGetById and
            // GetCommandForGetAll, which spell the name out rather than calling this method.
            return "BusinessProcess";
        }

        /// <summary>
        ///     Returns a database command for the retrieving of a record by primary key
        /// </summary>
        /// <param name="dsn"></param>
        /// <returns>Database command for the retrieving of a record by primary key</returns>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // The key travels as a UniqueIdentifier parameter instead of being concatenated into
            // the SQL, so the command text is the same for every lookup.
            var dbCommand =
                new SqlCommand("SELECT * FROM BusinessProcess WHERE dsn=@DSN Order By dsn");
            dbCommand.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            dbCommand.Parameters["DSN"].Value = dsn;
            return dbCommand;
        }

        /// <summary>
        ///     Returns a single BusinessProcess instance identified by its name
        /// </summary>
        /// <param name="name"></param>
        /// <returns>A single BusinessProcess instance identified by its name</returns>
        internal BusinessProcess GetByName(string name)
        {
            // Starts from a new, unmapped BusinessProcess, so a name with no matching row returns
            // that object instead of null.
            var user = new BusinessProcess();
            var dbCommand =
                new SqlCommand("SELECT * FROM BusinessProcess WHERE BusinessProcessName=@Name Order By dsn");
            // The name is bound as VarChar, so it is sent as a non-Unicode string.
            dbCommand.Parameters.Add("Name", SqlDbType.VarChar);
            dbCommand.Parameters["Name"].Value = name;
            var table = DataManager.FillDataTable(dbCommand, _transactionManager);
            // If several rows share the name, only the first in dsn order is mapped and the rest
            // are ignored.
            if (table.Rows.Count > 0)
            {
                var row = table.Rows[0];
                user = MapToDataObject(row, user);
            }
            return user;
        }

        /// <summary>
        ///     Returns a database command for the retrieving of all data objects
        /// </summary>
        /// <returns>Database command for the retrieving of all data objects</returns>
        internal override DbCommand GetCommandForGetAll()
        {
            // Unlike the by-key command, all rows are ordered by BusinessProcessName, so lists
            // come back alphabetical.
            DbCommand dbCommand = new SqlCommand("SELECT * FROM BusinessProcess Order By BusinessProcessName");
            return dbCommand;
        }

        /// <summary>
        ///     Maps a DataRow to a BusinessProcess instance
        /// </summary>
        /// <param name="row">The DataRow that should be mapped</param>
        /// <param name="dataObject">BusinessProcess to which the DataRow should be mapped to</param>
        /// <returns>dataObject as BusinessProcess</returns>
        internal override BusinessProcess MapToDataObject(DataRow row, BusinessProcess dataObject)
        {
            // Several columns carry other names than their properties: NavigatorIcon feeds
            // HasNavigatorIcon, Touch Modified, ÄN_Ben_DSN Modifier_DSN, Angelegt Owned,
            // NEU_Ben_DSN Owner_DSN, acl AccessControlList, fArchiv ArchiveStatus and ACLforAKT
            // AuthorityDescriptionForActivity; MapToDatabase writes the same columns.
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.BusinessProcessName = DataMapper.MapToString(row["BusinessProcessName"]);
            dataObject.StartActivityType_DSN = DataMapper.MapToGuid(row["StartActivityType_DSN"]);
            dataObject.AttachmentFileName = DataMapper.MapToString(row["AttachmentFileName"]);
            dataObject.HasNavigatorIcon = DataMapper.MapToBool(row["NavigatorIcon"]);
            dataObject.DoAfterProcess_DSN = DataMapper.MapToGuid(row["DoAfterProcess_DSN"]);
            // The second argument is the fallback handed to the mapper: MinValue for ValidFrom and
            // MaxValue for ValidTo, so a range left empty in the row reads as open at both ends.
            dataObject.ValidFrom = DataMapper.MapToDateTime(row["ValidFrom"], DateTime.MinValue);
            dataObject.ValidTo = DataMapper.MapToDateTime(row["ValidTo"], DateTime.MaxValue);
            dataObject.NewVersionOfProcess_DSN = DataMapper.MapToGuid(row["NewVersionOfProcess_DSN"]);
            dataObject.Modified = DataMapper.MapToDateTime(row["Touch"], DateTime.MinValue);
            dataObject.Modifier_DSN = DataMapper.MapToGuid(row["ÄN_Ben_DSN"]);
            dataObject.Owned = DataMapper.MapToDateTime(row["Angelegt"], DateTime.MinValue);
            dataObject.Owner_DSN = DataMapper.MapToGuid(row["NEU_Ben_DSN"]);            
            dataObject.AccessControlList = DataMapper.MapToString(row["acl"]);
            dataObject.ArchiveStatus = DataMapper.MapToInt(row["fArchiv"]);
            dataObject.Note = DataMapper.MapToString(row["Note"]);
            dataObject.MinDurationInDays = DataMapper.MapToInt(row["MinDurationInDays"]);
            dataObject.AuthorityDescriptionForActivity = DataMapper.MapToString(row["ACLforAKT"]);
            return dataObject;
        }

        /// <summary>
        ///     Maps a BusinessProcess to a database DataRow
        /// </summary>
        /// <param name="dataObject">The BusinessProcess that should be mapped</param>
        /// <param name="row">DataRow to which the BusinessProcess should be mapped to</param>
        internal override void MapToDatabase(BusinessProcess dataObject, DataRow row)
        {
            // Every write, new or existing, stamps Modified with local DateTime.Now on the object
            // itself and records the current user from _transactionManager as modifier.
            dataObject.Modified = DateTime.Now;
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["ÄN_Ben_DSN"] = DataMapper.Map(_transactionManager.CurrentUserDSN);
            // Creation fields (Dsn, Angelegt, NEU_Ben_DSN) are written only when the DSN already
            // in the row differs from the object's DSN; a row whose Dsn matches keeps its stored
            // creator and creation time.
            var oldGuid = DataMapper.MapToGuid(row["Dsn"]);
            if (!oldGuid.Equals(dataObject.DSN))
            {
                // An empty DSN is replaced by a new Guid on the object, not just in the row, so
                // the object carries the key that was stored.
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
                row["Angelegt"] = DataMapper.Map(dataObject.Modified);
                row["NEU_Ben_DSN"] = DataMapper.Map(_transactionManager.CurrentUserDSN);
            }
            // Name and attachment file name pass a length argument (250 and 400) to the mapper;
            // the remaining columns are mapped without one.
            row["BusinessProcessName"] = DataMapper.Map(dataObject.BusinessProcessName, 250);
            row["StartActivityType_DSN"] = DataMapper.Map(dataObject.StartActivityType_DSN);
            row["AttachmentFileName"] = DataMapper.Map(dataObject.AttachmentFileName, 400);
            row["NavigatorIcon"] = DataMapper.Map(dataObject.HasNavigatorIcon);
            row["DoAfterProcess_DSN"] = DataMapper.Map(dataObject.DoAfterProcess_DSN);
            row["ValidFrom"] = DataMapper.Map(dataObject.ValidFrom);
            row["ValidTo"] = DataMapper.Map(dataObject.ValidTo);
            row["NewVersionOfProcess_DSN"] = DataMapper.Map(dataObject.NewVersionOfProcess_DSN);
            row["acl"] = DataMapper.Map(dataObject.AccessControlList);
            row["fArchiv"] = DataMapper.Map(dataObject.ArchiveStatus);
            row["Note"] = DataMapper.Map(dataObject.Note);
            row["MinDurationInDays"] = DataMapper.Map(dataObject.MinDurationInDays);
            row["ACLforAKT"] = DataMapper.Map(dataObject.AuthorityDescriptionForActivity);
        }

        /// <summary>
        ///     Saves the collection of BusinessProcesss that are modified, deleted or new
        /// </summary>
        /// <param name="entities">Collection of BusinessProcesss which need to be saved</param>
        /// <returns>
        ///     Returns the given collection of BusinessProcesss
        /// </returns>
        public override List<BusinessProcess> Save(List<BusinessProcess> entities)
        {
            // All work below shares one transaction token: on any exception RollbackTransaction is
            // called with it and the exception is rethrown unchanged, and CommitTransaction is
            // reached only after every process and both link inserts are done.
            var transactionToken = _transactionManager.BeginTransaction();
            try
            {
                // The link rows and steps below are keyed by the DSNs of the list returned by
                // base.Save, so the base save has to run first.
                var savedBusinessProcesss = base.Save(entities);
                // Two empty tables shaped like the link tables collect the new rows of every
                // process in the loop; they are inserted only after the loop ends.
                var userGroups = DataManager.GetEmptyTable("BusinessProcessUserGroup", _transactionManager);
                var characteristics = DataManager.GetEmptyTable("BusinessProcessStartMKM", _transactionManager);
                foreach (var businessProcess in savedBusinessProcesss)
                {
                    //CLEAR USER GROUPS TABLE
                    var sql = "DELETE BusinessProcessUserGroup WHERE BusinessProcess_DSN=@ProcessDSN";
                    // Links are replaced, not merged: every existing user-group row of this
                    // process is deleted before one row per entry in ProcessUserGroups is queued.
                    var command = new SqlCommand(sql);
                    command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessDSN"].Value = businessProcess.DSN;
                    DataManager.ExecuteNonQuery(command, _transactionManager);
                    //CLEAR CHARACTERISTIC TABLE
                    sql = "DELETE BusinessProcessStartMKM WHERE LINK_DSN=@ProcessDSN";
                    // The characteristic link table keys the process in LINK_DSN rather than
                    // BusinessProcess_DSN; its old rows for this process are cleared the same way.
                    command = new SqlCommand(sql);
                    command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessDSN"].Value = businessProcess.DSN;
                    DataManager.ExecuteNonQuery(command, _transactionManager);
                    
                    //-------------------------------------
                    //STORE USER GROUPS
                    foreach (var userGroup in businessProcess.ProcessUserGroups)
                    {
                        // Nothing filters duplicates, so a user group listed twice queues two
                        // identical rows.
                        var userGroupRow = userGroups.NewRow();
                        userGroupRow["BusinessProcess_DSN"] = DataMapper.Map(businessProcess.DSN);
                        userGroupRow["UserGroup_DSN"] = DataMapper.Map(userGroup.DSN);
                        userGroups.Rows.Add(userGroupRow);
                    }
                    //STORE CHARACTERISTICS
                    foreach (var characteristic in businessProcess.ProcessCharacteristics)
                    {
                        var characteristicRow = characteristics.NewRow();
                        // Each characteristic link row gets a fresh Guid as its own DSN, whereas
                        // user-group rows hold only the two foreign keys.
                        characteristicRow["DSN"] = DataMapper.Map(Guid.NewGuid());
                        characteristicRow["LINK_DSN"] = DataMapper.Map(businessProcess.DSN);
                        characteristicRow["MKM_DSN"] = DataMapper.Map(characteristic.DSN);
                        characteristics.Rows.Add(characteristicRow);
                    }

                    //STORE CURRENT PROCESS STEPS
                    foreach (var processStep in businessProcess.ProcessSteps)
                    {
                        // Every step is pointed at this process before saving, so steps added
                        // without a parent key are still attached to it.
                        processStep.BusinessProcessDSN = businessProcess.DSN;
                    }
                    // The step DAO is built on the same _transactionManager as this DAO.
                    var stepDao = new BusinessProcessStepDao(_transactionManager);
                    // The list returned by the step DAO replaces ProcessSteps, so the keep-list
                    // built next uses the DSNs the steps were stored under.
                    businessProcess.ProcessSteps = stepDao.Save(businessProcess.ProcessSteps);

                    //CLEAR UNEXISTING PROCESS STEPS
                    var stepsToKeep = new string[businessProcess.ProcessSteps.Count];
                    // One placeholder per saved step: with three steps the SQL ends in NOT IN
                    // (@Step0,@Step1,@Step2), each bound below to that step's DSN, so every other
                    // step row of this process is deleted.
                    for (var i = 0; i < businessProcess.ProcessSteps.Count; i++)
                    {
                        stepsToKeep[i] = "@Step" + i;
                    }
                    // An empty list would give NOT IN (), which is not valid T-SQL, so with no
                    // steps every step row of the process is deleted instead.
                    if (businessProcess.ProcessSteps.Count > 0)
                    {
                        sql =
                            "DELETE BusinessProcessStep WHERE BusinessProcess_DSN=@ProcessDSN AND DSN not in (" +
                            string.Join(",", stepsToKeep) + ")";
                    }
                    else
                    {
                        sql = "DELETE BusinessProcessStep WHERE BusinessProcess_DSN=@ProcessDSN";
                    }
                    command = new SqlCommand(sql);
                    command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                    command.Parameters["ProcessDSN"].Value = businessProcess.DSN;
                    // Index i ties parameter Step i to placeholder @Step i and to ProcessSteps[i];
                    // with no steps the loop adds nothing and only ProcessDSN is bound.
                    for (var i = 0; i < stepsToKeep.Length; i++)
                    {
                        command.Parameters.Add("Step" + i, SqlDbType.UniqueIdentifier);
                        command.Parameters["Step" + i].Value = businessProcess.ProcessSteps[i].DSN;
                    }
                    DataManager.ExecuteNonQuery(command, _transactionManager);
                }
                // The queued link rows of all processes are inserted after every old link row was
                // deleted in the loop, and before the commit.
                DataManager.InsertDataTable(userGroups, _transactionManager);
                DataManager.InsertDataTable(characteristics, _transactionManager);
                _transactionManager.CommitTransaction(transactionToken);
                return savedBusinessProcesss;
            }
            catch (Exception)
            {
                _transactionManager.RollbackTransaction(transactionToken);
                throw;
            }
        }

        /// <summary>
        ///     Deletes the given BusinessProcess 
        /// </summary>
        /// <param name="entity">BusinessProcess that needs to be deleted</param>
        public override void Delete(BusinessProcess entity)
        {
            // The process row is removed through base.Delete first; afterwards every
            // BusinessProcessStep row whose BusinessProcess_DSN is the entity's DSN is deleted.
            base.Delete(entity);

            var sql = "DELETE BusinessProcessStep WHERE BusinessProcess_DSN=@ProcessDSN";
            var command = new SqlCommand(sql);
            command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
            command.Parameters["ProcessDSN"].Value = entity.DSN;
            DataManager.ExecuteNonQuery(command, _transactionManager);
        }

        /// <summary>
        ///     Returns the process step with the given dsn
        /// </summary>
        /// <param name="businessProcessStepDsn">dsn of the searched process step</param>
        /// <returns> the process step with the given dsn</returns>
        public BusinessProcessStep GetBusinessProcessStepByDsn(Guid businessProcessStepDsn)
        {
            // Step lookups go to a BusinessProcessStepDao on the same _transactionManager; no
            // BusinessProcess row is read.
            var stepDao = new BusinessProcessStepDao(_transactionManager);
            return stepDao.GetById(businessProcessStepDsn);
        }

        /// <summary>
        ///     Returns a single BusinessProcess instance identified by its primary key
        /// </summary>
        /// <param name="dsn"></param>
        /// <returns>A single BusinessProcess instance identified by its primary key</returns>
        public override BusinessProcess GetById(Guid dsn)
        {
            // The base lookup supplies the process row; the three queries below then add its user
            // groups, characteristics and steps.
            var process = base.GetById(dsn);

            // A result whose DSN is Guid.Empty is returned at once, without opening a connection
            // for the related data.
            if (process.DSN == Guid.Empty)
                return process;

            // One connection serves all three lookups and is closed in the finally block, also
            // when a query or a mapping throws.
            var conn = _transactionManager.GetOpenConnection();
            try
            {
                //FETCH USER GROUPS
                var sql =
                    "SELECT Gruppen.* from Gruppen inner Join BusinessProcessUserGroup on Gruppen.DSN = BusinessProcessUserGroup.UserGroup_DSN WHERE BusinessProcessUserGroup.BusinessProcess_DSN=@ProcessDSN Order By Gruppenname";
                var command = new SqlCommand(sql);
                command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                command.Parameters["ProcessDSN"].Value = process.DSN;
                var table = DataManager.FillDataTable(command, conn);
                // Gruppen rows are mapped with UserGroupDao's own mapper, so this query must
                // return the columns that mapper reads; groups arrive ordered by Gruppenname.
                var processUserGroupDao = new UserGroupDao(_transactionManager);
                foreach (DataRow row in table.Rows)
                {
                    var userGroup = new UserGroup();
                    userGroup = processUserGroupDao.MapToDataObject(row, userGroup);
                    process.ProcessUserGroups.Add(userGroup);
                }

                //FETCH CHARACTERISTICS
                sql =
                    "SELECT MKM.* from MKM inner Join BusinessProcessStartMKM on MKM.DSN = BusinessProcessStartMKM.MKM_DSN WHERE BusinessProcessStartMKM.LINK_DSN=@ProcessDSN Order By Merkmal";
                command = new SqlCommand(sql);
                command.Parameters.Clear();
                command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                command.Parameters["ProcessDSN"].Value = process.DSN;
                table = DataManager.FillDataTable(command, conn);
                // MKM rows follow the same pattern through CharacteristicDao's mapper, ordered by
                // Merkmal, and are added to the existing ProcessCharacteristics list.
                var characteristicDao = new CharacteristicDao(_transactionManager);
                foreach (DataRow row in table.Rows)
                {
                    var characteristic = new Characteristic();
                    characteristic = characteristicDao.MapToDataObject(row, characteristic);
                    process.ProcessCharacteristics.Add(characteristic);
                }
                //FETCH PROCESS STEPS
                sql = "SELECT DSN FROM BusinessProcessStep WHERE BusinessProcess_DSN=@ProcessDSN";
                command = new SqlCommand(sql);
                command.Parameters.Clear();
                command.Parameters.Add("ProcessDSN", SqlDbType.UniqueIdentifier);
                command.Parameters["ProcessDSN"].Value = process.DSN;
                // Only step DSNs are read here; each step is then loaded in full by one
                // BusinessProcessStepDao.GetById call, and with no ORDER BY the step order is
                // whatever the database returns.
                table = DataManager.FillDataTable(command, conn);
                var processStepList = new List<BusinessProcessStep>();
                var processStepDao = new BusinessProcessStepDao(_transactionManager);
                foreach (DataRow row in table.Rows)
                {
                    var step = processStepDao.GetById(DataMapper.MapToGuid(row["DSN"]));
                    processStepList.Add(step);
                }
                // ProcessSteps is replaced by the new list, whereas user groups and
                // characteristics were added to the lists the object already held.
                process.ProcessSteps = processStepList;
            }

            finally
            {
                _transactionManager.CloseConnection(conn);
            }

            return process;
        }
        #endregion
    }
}
