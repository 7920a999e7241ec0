/*
 * Maps rows of the Akt table to Activity objects and back on top of GenericDao, and also maintains
 * the characteristic links kept in the AKTMKM table. GetById loads the base record, then its
 * characteristics and user names over a connection it opens itself. GetAllByLinkType filters by
 * whichever foreign key the link type selects. Save runs the base save and the rewrite of each
 * saved activity's AKTMKM rows inside one transaction. MapToDatabase writes defaults back into the
 * Activity it is given, so the caller's object holds the assigned DSN, identifier and dates
 * afterwards.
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

namespace BelteRel.DAL.MSSQL
{
    internal class ActivityDao : GenericDao<Activity>, IActivityDao
    {
        internal ActivityDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        internal override string GetTableName()
        {
            return "Akt";
        }

        /// <summary>
        /// Builds a parameterised query for a single activity by its dsn key.
        /// </summary>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand command = new SqlCommand("SELECT * FROM Akt WHERE dsn=@DSN Order By dsn");

            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;

            return command;
        }

        /// <summary>
        /// Returns every activity, ordered by the reminder column Vorlage.
        /// </summary>
        internal override DbCommand GetCommandForGetAll()
        {
            DbCommand command = new SqlCommand("SELECT * FROM Akt Order By Vorlage");

            return command;
        }

        /// <summary>
        /// Copies each Akt column into the matching Activity property and returns the same object
        /// it was given.
        /// </summary>
        internal override Activity MapToDataObject(DataRow row, Activity dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Identifier = DataMapper.MapToString(row["Kennung"]);
            dataObject.Subject = DataMapper.MapToString(row["Subject"]);
            dataObject.Note = DataMapper.MapToString(row["Notiz"]);
            dataObject.Keywords1 = DataMapper.MapToString(row["Stichwort1"]);
            dataObject.Keywords2 = DataMapper.MapToString(row["Stichwort2"]);
            dataObject.ActivityTypeDSN = DataMapper.MapToGuid(row["Art_Dsn"]);
            dataObject.Address1DSN = DataMapper.MapToGuid(row["Ad_Dsn"]);
            dataObject.Address2DSN = DataMapper.MapToGuid(row["Ad_B_Dsn"]);
            dataObject.EstateDSN = DataMapper.MapToGuid(row["Obj_Dsn"]);
            dataObject.ProjectDSN = DataMapper.MapToGuid(row["Projekte_Dsn"]);
            dataObject.ContractDSN = DataMapper.MapToGuid(row["Verträge_Dsn"]);
            dataObject.DocumentDSN = DataMapper.MapToGuid(row["AKTEN_DSN"]);
            dataObject.Done = DataMapper.MapToBool(row["erledigt"]);
            // DateTime.Now is passed as the second argument for datum, datum_bis and vorlage.
            // Angelegt and Touch pass DateTime.MinValue, which is the value MapToDatabase treats
            // as unset.
            dataObject.ActivityDateFrom = DataMapper.MapToDateTime(row["datum"], DateTime.Now);
            dataObject.ActivityDateTo = DataMapper.MapToDateTime(row["datum_bis"], DateTime.Now);
            dataObject.Reminder = DataMapper.MapToDateTime(row["vorlage"], DateTime.Now);
            dataObject.Priority = DataMapper.MapToInt(row["priorität"]);
            dataObject.Costs = DataMapper.MapToDouble(row["Betrag"]);
            dataObject.Distance = DataMapper.MapToDouble(row["km"]);
            dataObject.ParentActivityDSN = DataMapper.MapToGuid(row["akt_dsn"]);
            dataObject.AuthorityDescription = DataMapper.MapToString(row["acl"]);
            dataObject.Owned = DataMapper.MapToDateTime(row["Angelegt"], DateTime.MinValue);
            dataObject.Modified = DataMapper.MapToDateTime(row["Touch"], DateTime.MinValue);
            dataObject.Owner_DSN = DataMapper.MapToGuid(row["NEU_Ben_DSN"]);
            dataObject.Modifier_DSN = DataMapper.MapToGuid(row["ÄN_Ben_DSN"]);
            dataObject.PeriodInterval = DataMapper.MapToInt(row["PERIODENINTERVALL"]);
            dataObject.PeriodType = DataMapper.MapToInt(row["PERIODENART"]);
            dataObject.PropertyAssist = DataMapper.MapToGuid(row["EMSK_DSN"]);

            return dataObject;
        }

        internal override void MapToDatabase(Activity dataObject, DataRow row)
        {
            // Audit fields are stamped here on every save, before the row is written. Modified
            // always becomes now and the modifier the current user; creation time and owner are
            // only filled when still empty, so an existing record keeps its original owner and
            // creation time.
            dataObject.Modified = DateTime.Now;
            dataObject.Modifier_DSN = _transactionManager.CurrentUserDSN;
            if (dataObject.Owned.Equals(DateTime.MinValue))
                dataObject.Owned = DateTime.Now;
            if (dataObject.Owner_DSN == Guid.Empty)
                dataObject.Owner_DSN = _transactionManager.CurrentUserDSN;

            row["ÄN_Ben_DSN"] = DataMapper.Map(dataObject.Modifier_DSN);
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["Angelegt"] = DataMapper.Map(dataObject.Owned);
            row["NEU_Ben_DSN"] = DataMapper.Map(dataObject.Owner_DSN);

            // The key column is written only when it differs from the object's DSN. A new Activity
            // with an empty DSN gets a fresh Guid, and an unchanged row keeps its key untouched.
            if (!DataMapper.MapToGuid(row["Dsn"]).Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                    dataObject.DSN = Guid.NewGuid();
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }

            // A missing identifier is drawn from BelteRelDatabase.SeekNextKennungAkt using the
            // activity id prefix, before the length-limited columns are written.
            if (string.IsNullOrEmpty(dataObject.Identifier))
                dataObject.Identifier = BelteRelDatabase.SeekNextKennungAkt(TableStd.GetActivityIdPrefix(_transactionManager), _transactionManager);
            row["Kennung"] = DataMapper.Map(dataObject.Identifier, 10);      
            row["Subject"] = DataMapper.Map(dataObject.Subject, 256);
            row["Notiz"] = DataMapper.Map(dataObject.Note);
            row["Stichwort1"] = DataMapper.Map(dataObject.Keywords1, 50);
            row["Stichwort2"] = DataMapper.Map(dataObject.Keywords2, 50);

            // This check runs after the audit fields, DSN and identifier have already been written
            // to both the row and the object. An empty type therefore leaves them changed when the
            // exception is thrown.
            if (dataObject.ActivityTypeDSN == Guid.Empty)
                throw new Exception("ActivityTypeDSN is Empty");

            row["Art_Dsn"] = DataMapper.Map(dataObject.ActivityTypeDSN);
            row["Ad_Dsn"] = DataMapper.Map(dataObject.Address1DSN);
            row["Ad_B_Dsn"] = DataMapper.Map(dataObject.Address2DSN);
            row["Obj_Dsn"] = DataMapper.Map(dataObject.EstateDSN);
            row["Projekte_Dsn"] = DataMapper.Map(dataObject.ProjectDSN);
            row["Verträge_Dsn"] = DataMapper.Map(dataObject.ContractDSN);
            row["AKTEN_DSN"] = DataMapper.Map(dataObject.DocumentDSN);
            row["erledigt"] = DataMapper.Map(dataObject.Done);

            // An unset start becomes now, and an unset end copies the start. For example, a start
            // of 09:00 with no end gives an end of 09:00.
            if (dataObject.ActivityDateFrom == DateTime.MinValue)
                dataObject.ActivityDateFrom = DateTime.Now;
            row["datum"] = DataMapper.Map(dataObject.ActivityDateFrom);

            if (dataObject.ActivityDateTo == DateTime.MinValue)
                dataObject.ActivityDateTo = dataObject.ActivityDateFrom;
            row["datum_bis"] = DataMapper.Map(dataObject.ActivityDateTo);

            row["vorlage"] = DataMapper.Map(dataObject.Reminder);
            row["priorität"] = DataMapper.Map(dataObject.Priority);
            row["Betrag"] = DataMapper.Map(dataObject.Costs);
            row["km"] = DataMapper.Map(dataObject.Distance);
            row["akt_dsn"] = DataMapper.Map(dataObject.ParentActivityDSN);
            row["acl"] = DataMapper.Map(dataObject.AuthorityDescription);

            if (dataObject.Owned == DateTime.MinValue)
                dataObject.Owned = DateTime.Now;

            row["PERIODENINTERVALL"] = DataMapper.Map(dataObject.PeriodInterval);
            row["PERIODENART"] = DataMapper.Map(dataObject.PeriodType);
            row["EMSK_DSN"] = DataMapper.Map(dataObject.PropertyAssist);
        }

        /// <summary>
        /// If the base lookup returns an activity with an empty DSN, it is returned as is, without
        /// characteristics or names.
        /// </summary>
        public override Activity GetById(Guid dsn)
        {
            Activity result = base.GetById(dsn);
            if (result.DSN == Guid.Empty)
                return result;

            // This connection is opened separately from the transaction manager's own commands and
            // is closed in the finally block, even when mapping throws.
            SqlConnection connection = _transactionManager.GetOpenConnection();

            try
            {
                // The AKTMKM link table joins the activity to its MKM characteristic rows, which
                // are sorted by Merkmal.
                string
                    sql = "SELECT MKM.* from MKM inner Join AKTMKM on MKM.DSN = AKTMKM.MKM_DSN WHERE AKTMKM.LINK_DSN=@DSN Order By Merkmal";
                SqlCommand
                    cmd = new SqlCommand(sql);
                cmd.Parameters.Clear();

                cmd.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
                cmd.Parameters["DSN"].Value = result.DSN;
                DataTable dtemaster = DataManager.FillDataTable(cmd, connection);

                // Each characteristic row is mapped through CharacteristicDao's own
                // MapToDataObject, so column handling stays in one place.
                CharacteristicDao thisChar = new CharacteristicDao(_transactionManager);

                foreach (DataRow dr in dtemaster.Rows)
                {
                    Characteristic chChar = new Characteristic();

                    chChar = thisChar.MapToDataObject(dr, chChar);
                    result.Characteristics.Add(chChar);
                }

                // Display names for the modifier and the owner are looked up from their DSNs after
                // the characteristics are loaded.
                result.Modifier_Name = GetNameFromBENDSN(result.Modifier_DSN);
                result.Owner_Name = GetNameFromBENDSN(result.Owner_DSN);
            }
            finally
            {
                _transactionManager.CloseConnection(connection);
            }
            return result;
        }

        /// <summary>
        /// The base save and the link rewrite share one transaction. Any exception rolls both back
        /// and is rethrown to the caller.
        /// </summary>
        public override List<Activity> Save(List<Activity> entities)
        {
            List<Activity> results;
            int transactionID = _transactionManager.BeginTransaction();
            try
            {
                results = base.Save(entities);

                // One empty AKTMKM table gathers the new link rows for all entities, and they are
                // inserted in a single call after the loop.
                DataTable emptyTable = DataManager.GetEmptyTable("AKTMKM", _transactionManager);

                foreach(Activity entity in results)
                {
                    // Every existing link for the activity is deleted first, so the saved
                    // Characteristics list fully replaces the stored set.
                    string sql = "DELETE AKTMKM WHERE LINK_DSN=@DSN";
                    SqlCommand command = new SqlCommand(sql);

                    command.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
                    command.Parameters["DSN"].Value = entity.DSN;

                    DataManager.ExecuteNonQuery(command, _transactionManager);

                    foreach(Characteristic thisChar in entity.Characteristics)
                    {
                        // Each link row gets its own new DSN, points from the activity to the
                        // characteristic, and starts with erledigt set to 0.
                        DataRow row = emptyTable.NewRow();

                        row["DSN"] = DataMapper.Map(Guid.NewGuid());
                        row["LINK_DSN"] = DataMapper.Map(entity.DSN);
                        row["MKM_DSN"] = DataMapper.Map(thisChar.DSN);
                        row["erledigt"] = DataMapper.Map(0);

                        emptyTable.Rows.Add(row);
                    }
                }

                DataManager.InsertDataTable(emptyTable, _transactionManager);
                _transactionManager.CommitTransaction(transactionID);
            }
            catch(Exception)
            {
                _transactionManager.RollbackTransaction(transactionID);
                throw;
            }
            return results;
        }

        /// <summary>
        /// Builds the query in pieces: a WHERE clause chosen by the link type, an optional type
        /// filter, the ACL fragment, and a newest-first sort.
        /// </summary>
        public List<Activity> GetAllByLinkType(Guid dsn, ActivityLinkType type, Guid currentUserDsn, Guid? art_dsn)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT * From AKT");
            switch (type)
            {
                case ActivityLinkType.Activity:
                    command.Append(@" WHERE AKT.AKT_DSN = @Dsn");
                    break;
                case ActivityLinkType.Address:
                    // For addresses, a match on either the first or the second address column
                    // counts.
                    command.Append(@" WHERE (AKT.AD_DSN = @Dsn OR AKT.AD_B_DSN = @Dsn)");
                    break;
                case ActivityLinkType.Contract:
                    command.Append(@" WHERE AKT.Verträge_DSN = @Dsn");
                    break;
                case ActivityLinkType.Estate:
                    command.Append(@" WHERE AKT.OBJ_DSN = @Dsn");
                    break;
                case ActivityLinkType.Document:
                    command.Append(@" WHERE AKT.AKTEN_DSN = @Dsn");
                    break;
                case ActivityLinkType.Inquiry:
                    command.Append(@" WHERE AKT.ANF_DSN = @Dsn");
                    break;
                case ActivityLinkType.Project:
                    command.Append(@" WHERE AKT.PROJEKTE_DSN = @Dsn");
                    break;
            }

            // The Art_Dsn condition is joined with AND, and its parameter is added only when
            // art_dsn has a value.
            if (art_dsn.HasValue)
                command.Append(" AND AKT.ART_DSN = @Art_Dsn");
            command.Append(base.AppendACL(currentUserDsn, ConcatenateType.And));
            command.Append(" ORDER BY AKT.DATUM DESC");

            SqlCommand cmd = new SqlCommand(command.ToString());
            cmd.Parameters.Add("Dsn", SqlDbType.UniqueIdentifier);
            cmd.Parameters["Dsn"].Value = dsn;
            if (art_dsn.HasValue)
            {
                cmd.Parameters.Add("Art_Dsn", SqlDbType.UniqueIdentifier);
                cmd.Parameters["Art_Dsn"].Value = art_dsn;
            }
            // The current user is bound as the Guid's string form using NVarChar, not as a
            // UniqueIdentifier.
            cmd.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            cmd.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();

            var results = new List<Activity>();
            var table = DataManager.FillDataTable(cmd, _transactionManager);
            // Each row is mapped and then resolved to modifier and owner names, which means two
            // name lookups per activity.
            foreach (DataRow row in table.Rows)
            {
                var activity = new Activity();
                activity = MapToDataObject(row, activity);
                activity.Modifier_Name = GetNameFromBENDSN(activity.Modifier_DSN);
                activity.Owner_Name = GetNameFromBENDSN(activity.Owner_DSN);
                results.Add(activity);
            }
            return results;
        }
    }
}
