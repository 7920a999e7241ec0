/*
 * Reads and writes rows of the BusinessProcessStepActive table, which records the steps of running
 * business processes, and maps each row to and from a BusinessProcessStepActive object. The
 * generic base class drives loading and saving through the overridden command and mapping methods,
 * while the custom queries build their own SqlCommand, fill a DataTable through DataManager and
 * map each row themselves. Every loaded step then gets its full Activity reloaded through
 * ActivityDao, and saving stores each step's Activity first, all within one transaction from the
 * shared TransactionManager. The overdue queries join the step table to BusinessProcessActive and
 * to AKT, the start activity, and filter on the ACL text of AKT for the user and every group the
 * user belongs to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects.ProcessControl;
using System.Text;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Every DAO it creates gets the same _transactionManager, so related reads and writes go
    /// through one transaction context.
    /// </summary>
    internal class BusinessProcessStepActiveDao : GenericDao<BusinessProcessStepActive>, IBusinessProcessStepActiveDao
    {

        public BusinessProcessStepActiveDao(TransactionManager transactionManager)
            : base(transactionManager)
        { 

        }

        #region Abstract Member Implementation
        internal override string GetTableName()
        {
            return "BusinessProcessStepActive";
        }

        /// <summary>
        /// The ORDER BY has no effect on the result here, because the filter is on the key column
        /// and returns at most one row.
        /// </summary>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM BusinessProcessStepActive WHERE dsn=@DSN Order By dsn");
            cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            cmd.Parameters["DSN"].Value = dsn;

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            DbCommand cmd = new SqlCommand("SELECT * FROM BusinessProcessStepActive Order By DSN");
            return cmd;
        }
        #endregion

        #region Implementation of abstract mapping methods
        /// <summary>
        /// Fills the given object in place and returns that same instance; callers assign the
        /// return value back to their variable.
        /// </summary>
        internal override BusinessProcessStepActive MapToDataObject(DataRow row, BusinessProcessStepActive dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            // The object must already carry an Activity instance, because only its DSN is set
            // here; the query methods later replace this stub with the activity loaded by GetById.
            dataObject.Activity.DSN = DataMapper.MapToGuid(row["Activity_DSN"]);
            dataObject.BusinesProcessActiveDSN = DataMapper.MapToGuid(row["BusinessProcessActive_DSN"]);
            dataObject.BusinessProcessStepsDSN = DataMapper.MapToGuid(row["BusinessProcessStep_DSN"]);
            // The two dates use different second arguments: DateTime.MinValue for Done_Date and
            // DateTime.MaxValue for MustBeDoneUntil.
            dataObject.DoneDate = DataMapper.MapToDateTime(row["Done_Date"], DateTime.MinValue);
            dataObject.DoneUserDSN = DataMapper.MapToGuid(row["Done_User_DSN"]);
            dataObject.MustBeDoneUntil = DataMapper.MapToDateTime(row["MustBeDoneUntil"], DateTime.MaxValue);
            dataObject.SentOverdueMessage = DataMapper.MapToBool(row["SentOverdueMessage"]);
            dataObject.SuccessorBusinessProcessStepsDSN = DataMapper.MapToGuid(row["SuccessorBusinessProcessStep_DSN"]);
            return dataObject;
        }

        /// <summary>
        /// Copies the object's values into a DataRow. The key column is written only when it
        /// differs from the object's DSN, so an existing row keeps its key.
        /// </summary>
        internal override void MapToDatabase(BusinessProcessStepActive dataObject, DataRow row)
        {
            Guid dsn = DataMapper.MapToGuid(row["Dsn"]);

            // Trace: if the row holds key A and the object carries key A, this block is skipped
            // and Dsn is left untouched. If the row's key differs, the object's key is written,
            // and a new Guid is created first when the object has none.
            if (!dsn.Equals(dataObject.DSN))
            {
                // Gives a new object a key before it is written, and the key is stored back on the
                // object so the caller can see it. If the row's Dsn also maps to Guid.Empty, the
                // outer condition is false and no key is generated.
                if (!(dataObject.DSN != Guid.Empty))
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }
            // As in MapToDataObject, Activity must not be null here, or the mapping throws.
            row["Activity_DSN"] = DataMapper.Map(dataObject.Activity.DSN);
            row["BusinessProcessActive_DSN"] = DataMapper.Map(dataObject.BusinesProcessActiveDSN);
            row["BusinessProcessStep_DSN"] = DataMapper.Map(dataObject.BusinessProcessStepsDSN);
            row["Done_Date"] = DataMapper.Map(dataObject.DoneDate);
            row["Done_User_DSN"] = DataMapper.Map(dataObject.DoneUserDSN);
            row["MustBeDoneUntil"] = DataMapper.Map(dataObject.MustBeDoneUntil);
            row["SentOverdueMessage"] = DataMapper.Map(dataObject.SentOverdueMessage);
            row["SuccessorBusinessProcessStep_DSN"] = DataMapper.Map(dataObject.SuccessorBusinessProcessStepsDSN);
        }
        #endregion

        /// <summary>
        /// Saves each step's Activity before the steps themselves. This order matters because
        /// Activity_DSN in the step row is taken from bpsa.Activity.DSN, which the activity save
        /// may assign.
        /// </summary>
        public override List<BusinessProcessStepActive> Save(List<BusinessProcessStepActive> entities)
        {
            // The id returned here must be passed to the matching commit or rollback below.
            int transactionId = _transactionManager.BeginTransaction();
            try
            {
                // Each entry gets the Activity object returned by ActivityDao.Save, so whatever
                // that call sets on it is what MapToDatabase then reads.
                foreach(BusinessProcessStepActive bpsa in entities)
                {
                    ActivityDao activityDao = new ActivityDao(_transactionManager);
                    bpsa.Activity = activityDao.Save(bpsa.Activity);
                }

                // The step rows are written only after every activity save has succeeded. An
                // exception from any activity save skips this line and rolls everything back.
                List<BusinessProcessStepActive> result = base.Save(entities);

                _transactionManager.CommitTransaction(transactionId);

                return result;
            }
            catch (Exception)
            {
                // Any failure, whether from an activity or from a step, undoes the whole
                // transaction, and the original exception is then rethrown to the caller.
                _transactionManager.RollbackTransaction(transactionId);
                throw;
            }
        }

        /// <summary>
        /// Alle Schritten eines BPAs holen
        /// </summary>
        /// <param name="businessProcessActiveDsn">Der DSN des BPA</param>
        /// <returns>Alle Schritten des BPAs</returns>
        public List<BusinessProcessStepActive> GetAllByBusinessProcessActive(Guid businessProcessActiveDsn)
        {
            SqlCommand command = new SqlCommand("SELECT * FROM BusinessProcessStepActive WHERE BusinessProcessActive_DSN = @Dsn ORDER BY DSN");
            command.Parameters.Add("Dsn", SqlDbType.UniqueIdentifier);
            command.Parameters["Dsn"].Value = businessProcessActiveDsn;

            List<BusinessProcessStepActive> result = new List<BusinessProcessStepActive>();
            // Runs within the current transaction, so rows written earlier in the same transaction
            // are visible here.
            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                BusinessProcessStepActive entity = new BusinessProcessStepActive();
                entity = MapToDataObject(row, entity);
                ActivityDao activityDao = new ActivityDao(_transactionManager);
                // One extra GetById query per step row, so the cost grows with the number of steps
                // returned.
                entity.Activity = activityDao.GetById(entity.Activity.DSN);
                result.Add(entity);
            }


            return result;
        }
    

        /// <summary>
        /// Liefert alle Prozessschritte, die nicht erledigt sind, die überfällig sind UND für den der User verantwortlich ist
        /// </summary>
        /// <param name="businessProcessDsn">Der DSN vom BusinessProcess, dessen Schritten gesucht werden sollen</param>
        /// <param name="currentUserDsn">Der DSN vom User, dessen überfällige Prozessschritte gesucht werden sollen.</param>
        /// <returns>Extern des Prozesses zugeordneten Aufgaben, die nicht der user zugewiesen bekommen hat, die aber für ihn nachverfolgbar sein sollen</returns>
        public List<BusinessProcessStepActive> GetAllByBusinessProcessAndOverdue(Guid businessProcessDsn, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            // The query starts from AKT because the permission check below reads the ACL of the
            // process's start activity, not that of the step's own activity.
            sb.Append("SELECT BusinessProcessStepActive.* From AKT");
            sb.Append(" INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            sb.Append(" INNER JOIN BusinessProcessStepActive ON BusinessProcessActive.dsn=BusinessProcessStepActive.BusinessProcessActive_Dsn ");
            sb.Append(" WHERE BusinessProcessActive.State = @State");
            sb.Append(" AND BusinessProcessActive.BusinessProcess_DSN = @BusinessProcessDsn");
            // A step qualifies only if an overdue message was already sent for it and no user has
            // marked it done.
            sb.Append(" AND BusinessProcessStepActive.SentOverdueMessage=1 ");
            sb.Append(" AND BusinessProcessStepActive.Done_User_Dsn is NULL ");
            sb.Append(" AND (");
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'"); // Jeder darf etwas machen, weil ACL vorhanden ist
            // CurrentUserDsn is bound as NVarChar so SQL can concatenate it into the LIKE pattern.
            // The Guid's ToString() has no braces, so the braces come from the pattern itself,
            // giving for example '%U{' + 'guid-text' + '}%'.
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");  // Der User hat ein Recht auf die Aufgabe

            // Group lookups use the same transaction manager. Each group adds one more OR term,
            // and a user with no groups leaves only the three terms above.
            UserGroupDao userGroupDao = new UserGroupDao(_transactionManager);
            List<UserGroup> groupsOfUser = userGroupDao.GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup group in groupsOfUser)
            {
                // Group DSNs are inserted directly as text. With two groups, two such OR terms are
                // appended before the closing parenthesis.
                sb.Append(" OR AKT.ACL LIKE '%G{" + group.DSN.ToString() + "}%'"); // Irgendeine Gruppe des Users darf etwas machen
            }
            // Closes the parenthesis opened after "AND (", so the OR alternatives are grouped and
            // do not weaken the AND conditions before them.
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessStepActive.DSN");

            SqlCommand command = new SqlCommand(sb.ToString());
            command.Parameters.Add("BusinessProcessDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["BusinessProcessDsn"].Value = businessProcessDsn;
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("State", SqlDbType.Int);
            // Only steps of processes whose state equals the Active enum value are returned.
            command.Parameters["State"].Value = (int)BusinessProcess.BusinessProcessState.Active;


            List<BusinessProcessStepActive> result = new List<BusinessProcessStepActive>();
            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                BusinessProcessStepActive entity = new BusinessProcessStepActive();
                entity = MapToDataObject(row, entity);
                ActivityDao activityDao = new ActivityDao(_transactionManager);
                // Like the other queries, each result is loaded with its full Activity, at the
                // cost of one lookup per row.
                entity.Activity = activityDao.GetById(entity.Activity.DSN);
                result.Add(entity);
            }
                        
            return result;
        }
    
            /// <summary>
        /// Liefert alle Prozessschritte, die sich auf das Grundstück beziehen
        /// </summary>
        /// <param name="estateDsn">Der DSN vom grundstück</param>
        /// <returns>Extern des Prozesses zugeordneten Aufgaben, die zum Grundstücksprozess gehören</returns>
        public List<BusinessProcessStepActive> GetAllByEstate(Guid estateDsn)
        {
            // Links each step to an estate through its process's start activity (Akt.Obj_Dsn).
            // There is no state, overdue or permission filter here, so steps of processes in any
            // state are returned.
            SqlCommand command = new SqlCommand("SELECT BusinessProcessStepActive.* FROM BusinessProcessStepActive INNER JOIN BusinessProcessActive ON BusinessProcessActive.DSN = BusinessProcessStepActive.BusinessProcessActive_DSN INNER JOIN Akt ON Akt.Dsn = BusinessProcessActive.Start_Activity_Dsn WHERE Akt.Obj_Dsn = @Dsn ORDER BY BusinessProcessStepActive.Dsn");
            command.Parameters.Add("Dsn", SqlDbType.UniqueIdentifier);
            command.Parameters["Dsn"].Value = estateDsn;

            List<BusinessProcessStepActive> result = new List<BusinessProcessStepActive>();
            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                BusinessProcessStepActive entity = new BusinessProcessStepActive();
                entity = MapToDataObject(row, entity);
                ActivityDao activityDao = new ActivityDao(_transactionManager);
                entity.Activity = activityDao.GetById(entity.Activity.DSN);
                result.Add(entity);
            }


            return result;
        }
    

        /// <summary>
        /// Liefert alle Prozessschritte, die nicht erledigt sind, die überfällig sind UND für den der User verantwortlich ist und die zum Grunstück gehören
        /// </summary>
        /// <param name="estateDsn">Der DSN vom Grundstück, dessen Schritten gesucht werden soll</param>
        /// <param name="currentUserDsn">Der DSN vom User, dessen überfällige Prozessschritte gesucht werden sollen.</param>
        /// <returns>Extern des Prozesses zugeordneten Aufgaben, die nicht der user zugewiesen bekommen hat, die aber für ihn nachverfolgbar sein sollen</returns>
        public List<BusinessProcessStepActive> GetAllByEstateAndOverdue(Guid estateDsn, Guid currentUserDsn)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BusinessProcessStepActive.* From AKT");
            sb.Append(" INNER JOIN BusinessProcessActive ON Akt.dsn=BusinessProcessActive.Start_Activity_DSN");
            sb.Append(" INNER JOIN BusinessProcessStepActive ON BusinessProcessActive.dsn=BusinessProcessStepActive.BusinessProcessActive_Dsn ");
            sb.Append(" WHERE BusinessProcessActive.State = @State");
            // Same as GetAllByBusinessProcessAndOverdue, except that this filters on the start
            // activity's Obj_Dsn rather than on the BusinessProcess_DSN.
            sb.Append(" AND Akt.Obj_Dsn = @EstateDsn ");
            sb.Append(" AND BusinessProcessStepActive.SentOverdueMessage=1 ");
            sb.Append(" AND BusinessProcessStepActive.Done_User_Dsn is NULL ");
            sb.Append(" AND (");
            sb.Append(" AKT.ACL IS Null");
            sb.Append(" OR AKT.ACL LIKE '%G{1}R%'"); // Jeder darf etwas machen, weil ACL vorhanden ist
            sb.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");  // Der User hat ein Recht auf die Aufgabe

            // The user's groups are fetched before the command is built, because each group
            // becomes its own OR term in the SQL text.
            UserGroupDao userGroupDao = new UserGroupDao(_transactionManager);
            List<UserGroup> groupsOfUser = userGroupDao.GetGroupsOfUser(currentUserDsn);
            foreach (UserGroup group in groupsOfUser)
            {
                sb.Append(" OR AKT.ACL LIKE '%G{" + group.DSN.ToString() + "}%'"); // Irgendeine Gruppe des Users darf etwas machen
            }
            sb.Append(" )");
            sb.Append(" ORDER BY BusinessProcessStepActive.DSN");

            SqlCommand command = new SqlCommand(sb.ToString());
            command.Parameters.Add("EstateDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["EstateDsn"].Value = estateDsn;
            command.Parameters.Add("CurrentUserDsn", SqlDbType.NVarChar);
            command.Parameters["CurrentUserDsn"].Value = currentUserDsn.ToString();
            command.Parameters.Add("State", SqlDbType.Int);
            command.Parameters["State"].Value = (int)BusinessProcess.BusinessProcessState.Active;


            List<BusinessProcessStepActive> result = new List<BusinessProcessStepActive>();
            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                BusinessProcessStepActive entity = new BusinessProcessStepActive();
                entity = MapToDataObject(row, entity);
                ActivityDao activityDao = new ActivityDao(_transactionManager);
                // Replaces the stub Activity, which holds only the DSN set in MapToDataObject,
                // with the full record loaded by GetById.
                entity.Activity = activityDao.GetById(entity.Activity.DSN);
                result.Add(entity);
            }
                        
            return result;
        }
    }
}
