/*
 * Reads activity types from the Aktivitätenarten table for the generic DAO base class. The base
 * class runs the commands built here and turns each row into an ActivityType through
 * MapToDataObject. Full lists are ordered by name, and one type can be fetched by key or, through
 * GetByName, by name, all over the transaction manager given to the constructor.
 */
using System;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Dao class for ActivityType object
    /// </summary>
    internal class ActivityTypeDao : GenericDao<ActivityType>, IActivityTypeDao
    {
        internal ActivityTypeDao(TransactionManager transactionManager) : base(transactionManager) { }

        #region IGenericDao<ActivityType> Members

        internal override string GetTableName()
        {
            return "Aktivitätenarten";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM Aktivitätenarten WHERE dsn=@DSN");
            cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            cmd.Parameters["DSN"].Value = dsn;

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Sorting on Name gives callers the types in name order.
            DbCommand cmd = new SqlCommand("SELECT * FROM Aktivitätenarten Order By Name");

            return cmd;
        }

        /// <summary>
        /// Flag columns pass through MapToBool and are then cast to bool. Priority, colours and
        /// period columns map to int, while costs, distance and the to-do offsets (Vorlage for
        /// days, Minuten for minutes) map to double. default_emsk_dsn becomes PropertyAssist.
        /// </summary>
        internal override ActivityType MapToDataObject(DataRow row, ActivityType dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.Name = DataMapper.MapToString(row["Name"]);
            dataObject.Priority = DataMapper.MapToInt(row["Priorität"]);
            dataObject.ShortName = DataMapper.MapToString(row["Kurz"]);
            dataObject.Active = (bool)DataMapper.MapToBool(row["aktiv"]);
            dataObject.Notice = DataMapper.MapToString(row["Notiz"]);
            dataObject.Appointment = (bool)DataMapper.MapToBool(row["Kalender"]);
            dataObject.DefaultViews = DataMapper.MapToString(row["Default_Views"]);
            dataObject.BackColor = DataMapper.MapToInt(row["BackColor"]);
            dataObject.FontColor = DataMapper.MapToInt(row["FontColor"]);
            dataObject.MarkAsDone = (bool)DataMapper.MapToBool(row["Erledigt"]);
            dataObject.Costs = DataMapper.MapToDouble(row["Kosten"]);
            dataObject.Distance = DataMapper.MapToDouble(row["Km"]);
            dataObject.ToDoDateDays = DataMapper.MapToDouble(row["Vorlage"]);
            dataObject.ToDoDateMinutes = DataMapper.MapToDouble(row["Minuten"]);
            dataObject.ToDoDateWithoutTime = (bool)DataMapper.MapToBool(row["Ohne_Uhrzeit"]);
            dataObject.QuickMenu = (bool)DataMapper.MapToBool(row["QuickAkt"]);
            dataObject.PeriodInterval = DataMapper.MapToInt(row["PERIODENINTERVALL"]);
            dataObject.PeriodType = DataMapper.MapToInt(row["PERIODENART"]);
            dataObject.PropertyAssist = DataMapper.MapToGuid(row["default_emsk_dsn"]);
                       
            return dataObject;
        }

        internal override void MapToDatabase(ActivityType dataObject, DataRow row)
        {
            throw new NotImplementedException("Save ActivityType not implemented!");
        }

        #endregion

        #region IActivityTypeDao Members
        
        /// <summary>
        /// With no matching row this returns a fresh, unfilled ActivityType, never null. With
        /// several matches, the one with the smallest dsn wins because of Order By dsn and Rows[0].
        /// Example: two rows named the same with dsn A &lt; B return A's data.
        /// </summary>
        public ActivityType GetByName(string name)
        {
            ActivityType dataObject = new ActivityType();

            SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT * FROM Aktivitätenarten WHERE Name=@Name Order By dsn");
            // The name is sent as a VarChar parameter, so it never becomes part of the SQL text.
            cmd.Parameters.Add("Name", SqlDbType.VarChar);
            cmd.Parameters["Name"].Value = name;

            DataTable dtblCustomer = DataManager.FillDataTable(cmd, _transactionManager);

            if (dtblCustomer.Rows.Count > 0)
            {
                DataRow row = dtblCustomer.Rows[0];
                dataObject = MapToDataObject(row, dataObject);
            }

            return dataObject;
        }

        #endregion
    }
}
