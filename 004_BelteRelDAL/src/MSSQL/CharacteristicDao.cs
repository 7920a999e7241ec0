/*
 * Reads and writes characteristics, the rows of the MKM table, through GenericDao. It adds lookups
 * by user login name and by name, a list of characteristics that have a user, and a list of those
 * enabled for activities. Each lookup builds a SqlCommand, fills a DataTable through DataManager
 * with the shared transaction manager, and maps rows with MapToDataObject. BusinessProcessStepDao
 * also calls that mapper on the MKM rows of its join. MapToDatabase writes an object back,
 * stamping the change time and setting creation data when a new key is assigned.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    internal class CharacteristicDao : GenericDao<Characteristic>, ICharacteristicDao
    {
        internal CharacteristicDao(TransactionManager transactionManager)
            : base(transactionManager)
        {

        }

        internal override string GetTableName()
        {
            return "MKM";
        }

        /// <summary>
        /// Gets the characteristic of a UserLoginName.
        /// </summary>
        /// <param name="userLoginName">The user login name.</param>
        /// <returns>A characteristic of user</returns>
        public Characteristic GetCharacteristicByUserLoginName(string userLoginName)
        {
            // When no row matches, this unfilled instance is returned rather than null.
            Characteristic characteristic = new Characteristic();
            SqlCommand command = new SqlCommand("SELECT * FROM Mkm WHERE Benutzer=@Name Order By dsn");
            command.Parameters.Add("Name", SqlDbType.VarChar);
            command.Parameters["Name"].Value = userLoginName;
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            // When several rows share the login name, only the first in dsn order is mapped.
            if (table.Rows.Count > 0)
            {
                DataRow dataRow = table.Rows[0];
                characteristic = MapToDataObject(dataRow, characteristic);
            }
            return characteristic;
        }

        /// <summary>
        /// Gets all user characteristics.
        /// </summary>
        public List<Characteristic> GetAllUserCharacteristics()
        {
            // Only characteristics with a BENUTZER value are listed, ordered by the name column
            // Merkmal.
            SqlCommand command = new SqlCommand("SELECT * FROM mkm WHERE benutzer is not null Order By Merkmal");
            List<Characteristic> charList = new List<Characteristic>();
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow dr in table.Rows)
            {
                Characteristic characteristic = new Characteristic();
                characteristic = MapToDataObject(dr, characteristic);
                charList.Add(characteristic);
            }
            return charList;
        }

        /// <summary>
        /// Gets all characteristics for activity.
        /// </summary>
        public List<Characteristic> GetAllCharacteristicsForActivity()
        {
            // AKT is the column mapped to IsAvailableForAktivities. There is no ORDER BY here, so
            // the list comes back in whatever order the server returns.
            SqlCommand command = new SqlCommand("SELECT * FROM mkm WHERE AKT = 1");
            List<Characteristic> charList = new List<Characteristic>();
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in table.Rows)
            {
                Characteristic characteristic = new Characteristic();
                characteristic = MapToDataObject(row, characteristic);
                charList.Add(characteristic);
            }
            return charList;
        }

        /// <summary>
        /// Gets the characteristic by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The characteristic with the given name.</returns>
        public Characteristic GetByName(string name)
        {
            Characteristic characteristic = new Characteristic();
            // Merkmal is the column mapped to Name. With duplicates, the first row in dsn order
            // wins.
            SqlCommand command = new SqlCommand("SELECT * FROM Mkm WHERE Merkmal=@Name Order By dsn");
            command.Parameters.Add("Name", SqlDbType.VarChar);
            command.Parameters["Name"].Value = name;
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            if (table.Rows.Count > 0)
            {
                DataRow dataRow = table.Rows[0];
                characteristic = MapToDataObject(dataRow, characteristic);
            }
            return characteristic;
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand commandGetById = new SqlCommand("SELECT * FROM mkm WHERE dsn=@DSN Order By dsn");
            commandGetById.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            commandGetById.Parameters["DSN"].Value = dsn;
            return commandGetById;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            DbCommand commandGetAll = new SqlCommand("SELECT * FROM mkm Order By Merkmal");
            return commandGetAll;
        }

        /// <summary>
        /// Fills and returns the object passed in instead of creating one, so callers reading
        /// several rows must pass a fresh instance for each row.
        /// </summary>
        internal override Characteristic MapToDataObject(DataRow row, Characteristic dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Name = DataMapper.MapToString(row["Merkmal"]);
            dataObject.Abbreviation = DataMapper.MapToString(row["KURZ"]);
            dataObject.CharacteristicGroup = DataMapper.MapToString(row["GRUPPE"]);
            dataObject.IsActive = DataMapper.MapToBool(row["AKTIV"]);
            // Colors are stored as ARGB ints, so alpha survives the round trip through ToArgb in
            // MapToDatabase; opaque red, for example, is stored as -65536.
            dataObject.BackColor = Color.FromArgb(DataMapper.MapToInt(row["BackColor"]));
            dataObject.FrontColor = Color.FromArgb(DataMapper.MapToInt(row["FontColor"]));
            dataObject.IsAvailableForAdresses = DataMapper.MapToBool(row["AD"]);
            dataObject.IsAvailableForAktivities = DataMapper.MapToBool(row["AKT"]);
            dataObject.IsAvailableForContracts = DataMapper.MapToBool(row["Verträge"]);
            dataObject.IsAvailableForDetails = DataMapper.MapToBool(row["Details"]);
            dataObject.IsAvailableForDocuments = DataMapper.MapToBool(row["AKTEN"]);
            dataObject.IsAvailableForInqueries = DataMapper.MapToBool(row["ANF"]);
            dataObject.IsAvailableForObjects = DataMapper.MapToBool(row["OBJ"]);
            dataObject.IsAvailableForProcesses = DataMapper.MapToBool(row["BUSINESSPROCESS"]);
            dataObject.IsAvailableForProjects = DataMapper.MapToBool(row["PROJEKTE"]);
            dataObject.Note = DataMapper.MapToString(row["Notiz"]);
            dataObject.Sort = DataMapper.MapToString(row["SORTIERUNG"]);
            dataObject.UserName = DataMapper.MapToString(row["BENUTZER"]);
            // Unlike BusinessProcessStepDao, the dates are mapped without a fallback argument.
            dataObject.Owned = DataMapper.MapToDateTime(row["ANGELEGT"]);
            dataObject.Modified = DataMapper.MapToDateTime(row["TOUCH"]);
            return dataObject;
        }

        /// <summary>
        /// Only the change time and the creation time are stamped here; no user DSN columns are
        /// written for characteristics.
        /// </summary>
        internal override void MapToDatabase(Characteristic dataObject, DataRow row)
        {
            dataObject.Modified = DateTime.Now;
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            Guid mapDsn = DataMapper.MapToGuid(row["Dsn"]);
            // Runs only when the row's Dsn differs from the object's. An object without a key gets
            // a new Guid, and Angelegt takes the same timestamp as Touch.
            if (!mapDsn.Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
                row["Angelegt"] = DataMapper.Map(dataObject.Modified);
            }
            // Text columns pass a length to DataMapper.Map (50, 5, 254, 10, 50), while Notiz is
            // mapped without one.
            row["Merkmal"] = DataMapper.Map(dataObject.Name, 50);
            row["KURZ"] = DataMapper.Map(dataObject.Abbreviation, 5);
            row["GRUPPE"] = DataMapper.Map(dataObject.CharacteristicGroup, 254);
            row["AKTIV"] = DataMapper.Map(dataObject.IsActive);
            // ToArgb packs alpha and RGB into one int, the inverse of the Color.FromArgb read.
            row["BackColor"] = DataMapper.Map(dataObject.BackColor.ToArgb());
            row["FontColor"] = DataMapper.Map(dataObject.FrontColor.ToArgb());
            row["AD"] = DataMapper.Map(dataObject.IsAvailableForAdresses);
            row["AKT"] = DataMapper.Map(dataObject.IsAvailableForAktivities);
            row["Verträge"] = DataMapper.Map(dataObject.IsAvailableForContracts);
            row["Details"] = DataMapper.Map(dataObject.IsAvailableForDetails);
            row["AKTEN"] = DataMapper.Map(dataObject.IsAvailableForDocuments);
            row["OBJ"] = DataMapper.Map(dataObject.IsAvailableForObjects);
            row["ANF"] = DataMapper.Map(dataObject.IsAvailableForInqueries);
            row["BUSINESSPROCESS"] = DataMapper.Map(dataObject.IsAvailableForProcesses);
            row["PROJEKTE"] = DataMapper.Map(dataObject.IsAvailableForProjects);
            row["Notiz"] = DataMapper.Map(dataObject.Note);
            row["SORTIERUNG"] = DataMapper.Map(dataObject.Sort, 10);
            row["BENUTZER"] = DataMapper.Map(dataObject.UserName, 50);
        }
    }
}
