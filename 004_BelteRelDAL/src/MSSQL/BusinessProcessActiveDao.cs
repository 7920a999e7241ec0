/*
 * Loads and stores BusinessProcessActive rows for GenericDao and adds queries by process
 * definition, state and estate. Every list query takes the same path: build the SQL, bind
 * parameters, fill a DataTable through DataManager.FillDataTable on the shared transaction
 * manager, then map each row with MapToDataObject into a fresh object. In those list results
 * Process holds only its DSN; only GetById replaces it with the full definition from
 * BusinessProcessDao. The queries that join AKT also restrict rows by the start activity's ACL
 * text, using the current user's id and the groups UserGroupDao returns for that user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DataObjects.ProcessControl;

namespace BelteRel.DAL.MSSQL
{
    internal class BusinessProcessActiveDao : GenericDao<BelteRel.DataObjects.ProcessControl.BusinessProcessActive>, IBusinessProcessActiveDao
    {
        public BusinessProcessActiveDao(TransactionManager transactionManager) : base(transactionManager)
        {
        }

        internal override string GetTableName()
        {
            return "BusinessProcessActive";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            var command = new SqlCommand("SELECT * FROM BusinessProcessActive WHERE dsn=@DSN Order By dsn");
            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // This query has no ACL filter and returns all rows in DSN order.
            var command = new SqlCommand("SELECT * FROM BusinessProcessActive Order By DSN");
            return command;
        }

        /// <summary>
        /// Fills an object it is given instead of creating one, so the caller's
        /// BusinessProcessActive must already hold a non-null Process; only Process.DSN is set from
        /// BusinessProcess_DSN, and the rest of the definition stays as the object had it.
        /// </summary>
        internal override BelteRel.DataObjects.ProcessControl.BusinessProcessActive MapToDataObject(DataRow row, BelteRel.DataObjects.ProcessControl.BusinessProcessActive dataObject)
        {

            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Process.DSN = DataMapper.MapToGuid(row["BusinessProcess_DSN"]);
            dataObject.StartActivityDsn = DataMapper.MapToGuid(row["Start_Activity_DSN"]);
            dataObject.StartDate = DataMapper.MapToDateTime(row["Start_Date"], DateTime.MinValue);
            dataObject.StartUserDsn = DataMapper.MapToGuid(row["Start_User_DSN"]);
            // State is read as an int and cast with Enum.ToObject, which accepts numbers outside
            // ActiveProcessState without complaint.
            dataObject.State = (ActiveProcessState)Enum.ToObject(typeof(ActiveProcessState), DataMapper.MapToInt(row["State"]));

            return dataObject;
        }

        internal override void MapToDatabase(BelteRel.DataObjects.ProcessControl.BusinessProcessActive dataObject, DataRow row)
        {
            // Gibt es zu der DAO im Dataset einen Eintrag oder muss einer erst angeleget werden
            if (!DataMapper.MapToGuid(row["Dsn"]).Equals(dataObject.DSN))
            {
                // This branch runs only when the row's Dsn differs from the object's. Example:
                // object DSN empty and row Dsn some other id, so the object gets Guid.NewGuid()
                // and the row gets the same value; the assignment changes the caller's object too.
                // If both map to the same Guid, including both empty, the block is skipped. A
                // non-empty DSN that differs from the row simply overwrites the row's Dsn.
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }

            // These columns are rewritten on every call, whether or not the Dsn block ran.
            row["Start_Activity_DSN"] = DataMapper.Map(dataObject.StartActivityDsn);
            row["Start_Date"] = DataMapper.Map(dataObject.StartDate);
            row["Start_User_DSN"] = DataMapper.Map(dataObject.StartUserDsn);
            // Process must be non-null here as well; only its DSN is stored.
            row["BusinessProcess_DSN"] = DataMapper.Map(dataObject.Process.DSN);
            row["State"] = DataMapper.Map((int)dataObject.State);
        }

        public override BelteRel.DataObjects.ProcessControl.BusinessProcessActive GetById(Guid dsn)
        {
            var result = base.GetById(dsn);

            // When base.GetById yields an object with an empty DSN, it is returned unchanged and
            // no process definition is loaded.
            if (result.DSN == Guid.Empty)
                return result;

            // The definition is read by a second DAO on the same TransactionManager, and Process
            // is replaced by the full object it returns.
            var dao = new BusinessProcessDao(_transactionManager);

            result.Process = dao.GetById(result.Process.DSN);

            return result;

        }
        public List<BusinessProcessActive> GetAllActiveProcessesByBusinessProcess(Guid businessProcessDsn)
        {
            // Returns runs of one definition in any state, with no ACL filter and no join to AKT.
            var command = new SqlCommand("SELECT * FROM BusinessProcessActive WHERE BusinessProcess_DSN = @BusinessProcessDsn ORDER BY DSN");
            command.Parameters.Add("BusinessProcessDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["BusinessProcessDsn"].Value = businessProcessDsn;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Each row gets its own new object; mapping into one shared instance would make
                // every list entry the same object.
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }
        /// <summary>
        /// Returns runs started on activities of the given estate whose state is anything but
        /// Processed, limited to rows the user may see.
        /// </summary>
        public List<BusinessProcessActive> GetAllByEstateAndNotProcessed(Guid estateDsn, Guid currentUserDsn)
        
            {
            StringBuilder sb = new StringBuilder();
            // The inner join keeps only runs whose Start_Activity_DSN matches an AKT row, and
            // Akt.Obj_DSN ties that start activity to the estate.
            sb.Append("SELECT BusinessProcessActive.* From AKT INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            // A row whose State is NULL also fails the <> test in SQL, so it is not returned
            // either.
            sb.Append(" WHERE BusinessProcessActive.State <> @State");
            sb.Append(" AND Akt.Obj_DSN = @EstateDsn");
            sb.Append(" AND (");
            // A row passes the ACL filter when the activity's ACL is NULL, contains the fixed text
            // G{1}R, contains U{ plus the user id plus }, or contains G{ plus the id of one of the
            // user's groups plus }.
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'");
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");
            List<UserGroup> userGroups = new UserGroupDao(_transactionManager).GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup userGroup in userGroups)
            {
                // One OR clause is added per group: a user in two groups adds two clauses, and a
                // user in none leaves only the three fixed alternatives. Group ids go into the SQL
                // text directly as Guid.ToString output.
                sb.Append(" OR AKT.ACL LIKE '%G{" + userGroup.DSN.ToString() + "}%'");
            }
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessActive.DSN");
            var command = new SqlCommand(sb.ToString());
            // The user id is bound as text because the SQL concatenates it with the wildcard
            // strings, so it must be passed as a string to join them.
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("EstateDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["EstateDsn"].Value = estateDsn;
            command.Parameters.Add("State", SqlDbType.Int);
            // Not processed means any state except Processed.
            command.Parameters["State"].Value = (int)ActiveProcessState.Processed;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }
        public List<BusinessProcessActive> GetAllByState(ActiveProcessState state)
        {
            // Unlike the estate and process queries, this one neither joins AKT nor filters by
            // ACL, so it returns runs of every definition and start activity in the given state.
            var command = new SqlCommand("SELECT * FROM BusinessProcessActive WHERE State = @State ORDER BY DSN");
            command.Parameters.Add("State", SqlDbType.Int);
            command.Parameters["State"].Value = (int)state;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }

        public List<BusinessProcessActive> GetAllByBusinessProcessAndState(Guid businessProcessDsn, ActiveProcessState state, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            // The AKT join applies even when no ACL filter follows, so a run whose start activity
            // has no AKT row never appears.
            sb.Append("SELECT BusinessProcessActive.* From AKT INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            sb.Append(" WHERE BusinessProcessActive.State = @State");
            sb.Append(" AND BusinessProcessActive.BusinessProcess_DSN = @BusinessProcessDsn");
            // An empty currentUserDsn drops the whole ACL block and skips the group lookup, so
            // every run matching state and definition is returned whatever the activity's ACL
            // says.
            if (currentUserDsn != Guid.Empty)
            {
                sb.Append(" AND (");
                sb.Append(" AKT.ACL IS Null");
                sb.Append(" OR AKT.ACL LIKE '%G{1}R%'");
                sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");
                List<UserGroup> userGroups = new UserGroupDao(_transactionManager).GetGroupsOfUser(currentUserDsn);
                foreach (UserGroup userGroup in userGroups)
                {
                    sb.Append(" OR AKT.ACL LIKE '%G{" + userGroup.DSN.ToString() + "}%'");
                }
                sb.Append(" )");
            }
            sb.Append(" ORDER BY BusinessProcessActive.DSN");
            var command = new SqlCommand(sb.ToString());
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("BusinessProcessDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["BusinessProcessDsn"].Value = businessProcessDsn;
            command.Parameters.Add("State", SqlDbType.Int);
            command.Parameters["State"].Value = (int)state;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }

        /// <summary>
        /// Returns runs of one process definition that are not Processed, limited to rows the user
        /// may see.
        /// </summary>
        public List<BusinessProcessActive> GetAllByBusinessProcessAndNotProcessed(Guid businessProcessDsn, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BusinessProcessActive.* From AKT INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            // Same shape as GetAllByEstateAndNotProcessed, but runs are picked by
            // BusinessProcess_DSN instead of by the start activity's estate; here the ACL filter
            // is applied even when currentUserDsn is empty.
            sb.Append(" WHERE BusinessProcessActive.State <> @State");
            sb.Append(" AND BusinessProcessActive.BusinessProcess_DSN = @BusinessProcessDsn");
            sb.Append(" AND (");
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'");
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");
            List<UserGroup> userGroups = new UserGroupDao(_transactionManager).GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup userGroup in userGroups)
            {
                sb.Append(" OR AKT.ACL LIKE '%G{" + userGroup.DSN.ToString() + "}%'");
            }
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessActive.DSN");
            var command = new SqlCommand(sb.ToString());
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("BusinessProcessDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["BusinessProcessDsn"].Value = businessProcessDsn;
            command.Parameters.Add("State", SqlDbType.Int);
            command.Parameters["State"].Value = (int)ActiveProcessState.Processed;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }

        /// <summary>
        /// Returns runs of one process definition in state Started that have a step with
        /// SentOverdueMessage set and no Done_User_Dsn, limited to rows the user may see.
        /// </summary>
        public List<BusinessProcessActive> GetAllByBusinessProcessAndOverdue(Guid businessProcessDsn, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT DISTINCT BusinessProcessActive.* From AKT");
            sb.Append(" INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            // The join yields one row per matching step, so DISTINCT keeps a run with several
            // overdue open steps to a single row.
            sb.Append(" INNER JOIN BusinessProcessStepActive ON BusinessProcessActive.dsn=BusinessProcessStepActive.BusinessProcessActive_Dsn ");
            sb.Append(" WHERE BusinessProcessActive.State = @State");
            sb.Append(" AND BusinessProcessActive.BusinessProcess_DSN = @BusinessProcessDsn");
            // A run qualifies when at least one of its steps has SentOverdueMessage = 1 and no
            // Done_User_Dsn; steps without the flag or already done by a user do not count.
            sb.Append(" AND BusinessProcessStepActive.SentOverdueMessage=1");
            sb.Append(" AND BusinessProcessStepActive.Done_User_Dsn is NULL");
            sb.Append(" AND (");
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'");
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");
            List<UserGroup> userGroups = new UserGroupDao(_transactionManager).GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup userGroup in userGroups)
            {
                sb.Append(" OR AKT.ACL LIKE '%G{" + userGroup.DSN.ToString() + "}%'");
            }
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessActive.DSN");
            var command = new SqlCommand(sb.ToString());
            command.Parameters.Add("BusinessProcessDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["BusinessProcessDsn"].Value = businessProcessDsn;
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("State", SqlDbType.Int);
            // Only runs in Started count as overdue here; runs in other states are excluded
            // even when a step is flagged.
            command.Parameters["State"].Value = (int)ActiveProcessState.Started;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }



        /// <summary>
        /// Matches exactly the given state for runs started on activities of the estate, with the
        /// same ACL filter as the other AKT queries; unlike GetAllByBusinessProcessAndState, an
        /// empty user id does not switch the filter off.
        /// </summary>
        public List<BusinessProcessActive> GetAllByEstateAndState(Guid estateDsn, ActiveProcessState state, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BusinessProcessActive.* From AKT INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            sb.Append(" WHERE BusinessProcessActive.State = @State");
            sb.Append(" AND Akt.Obj_DSN = @EstateDsn");
            sb.Append(" AND (");
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'");
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");
            List<UserGroup> userGroups = new UserGroupDao(_transactionManager).GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup userGroup in userGroups)
            {
                sb.Append(" OR AKT.ACL LIKE '%G{" + userGroup.DSN.ToString() + "}%'");
            }
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessActive.DSN");
            var command = new SqlCommand(sb.ToString());
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("EstateDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["EstateDsn"].Value = estateDsn;
            command.Parameters.Add("State", SqlDbType.Int);
            command.Parameters["State"].Value = (int)state;
            List<BusinessProcessActive> result = new List<BusinessProcessActive>();
            var dataTable = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                BusinessProcessActive dataObject = new BusinessProcessActive();
                // Daten zuweisen
                dataObject = this.MapToDataObject(dataRow, dataObject);

                // Liste ergänzen
                result.Add(dataObject);
            }
            return result;
        }
        
    }
}
