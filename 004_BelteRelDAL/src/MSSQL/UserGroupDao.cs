using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Provides access to the BelteRel table "GRUPPEN".
    /// </summary>
    class UserGroupDao : GenericDao<UserGroup>, IUserGroupDao
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="transactionManager">The <see cref="TransactionManager"/> for handling transactions.</param>
        internal UserGroupDao(TransactionManager transactionManager): base(transactionManager){}
        #endregion

        #region Mapping
        /// <summary>Gets the table name.</summary>
        /// <returns>The table name.</returns>
        internal override string GetTableName()
        {
            return "Gruppen";
        }

        /// <summary>Constructs a command to retrieve a usergroup by its key.</summary>
        /// <param name="dsn">The key of the usergroup.</param>
        /// <returns>The constructed command.</returns>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // Parameter "DSN" binds to @DSN; the ordering keeps the row choice fixed if keys
            // repeat.
            var command = new SqlCommand("SELECT * FROM Gruppen WHERE dsn=@DSN Order By dsn");
            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        /// <summary>Constructs a command to retrieve all table entries as list.</summary>
        /// <returns>The constructed command.</returns>
        internal override DbCommand GetCommandForGetAll()
        {
            DbCommand dbCommand = new SqlCommand("SELECT * FROM Gruppen Order By GruppenName");
            return dbCommand;
        }

        /// <summary>Maps the given row to the data object.</summary>
        /// <param name="row">The row to map from.</param>
        /// <param name="dataObject">The data object to map to.</param>
        /// <returns>The modified data object.</returns>
        internal override UserGroup MapToDataObject(DataRow row, UserGroup dataObject)
        {
            // Only key and name are mapped; other columns of the group row are ignored.
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.GroupName = DataMapper.MapToString(row["GruppenName"]);

            return dataObject;
        }

        /// <summary>Maps the given data object to the row.</summary>
        /// <param name="dataObject">The data object to map from.</param>
        /// <param name="row">The row to map to.</param>
        internal override void MapToDatabase(UserGroup dataObject, DataRow row)
        {
            // Groups are read-only through this class; any generic save path for UserGroup throws
            // here.
            throw new NotImplementedException("Save Usergroup is not implemented!");
        }
        #endregion

        #region methodes Specific

        /// <summary>
        /// Gets a group per name eg. Chef for Administrator.
        /// </summary>
        /// <param name="name">Name of the group.</param>
        /// <returns>The User Group found.</returns>
        public UserGroup GetByName(string name)
        {
            // Returns an empty UserGroup, not null, when no group has this name; the first match
            // by dsn wins.
            UserGroup userGroup = new UserGroup();
            var dbCommand = new SqlCommand("SELECT * FROM Gruppen WHERE GruppenName=@Name Order By dsn");
            dbCommand.Parameters.Add("Name", SqlDbType.VarChar);
            dbCommand.Parameters["Name"].Value = name;
            
            DataTable table = DataManager.FillDataTable(dbCommand, _transactionManager);

            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                userGroup = MapToDataObject(row, userGroup);
            }

            return userGroup;
        }
        /// <summary>
        /// Gets the groups a user is a member of.
        /// </summary>
        /// <param name="benDsn">The DSN of the user</param>
        /// <returns>A list of all usergroups the user is a member of</returns>
        public List<UserGroup> GetGroupsOfUser(Guid benDsn)
        {
            // Membership is a substring search over the Mitglieder text, so the user's GUID just
            // has to appear somewhere in it.
            const string command = "SELECT * FROM GRUPPEN WHERE Mitglieder like '%' + @BenDsn + '%' ORDER BY Gruppenname";
            var dbCommand = new SqlCommand(command);
            dbCommand.Parameters.Add("BenDsn", SqlDbType.NVarChar);
            // The GUID is passed as text in lower-case "D" format, since Guid.ToString() gives
            // that form, and the LIKE pattern is built around it.
            dbCommand.Parameters["BenDsn"].Value = benDsn.ToString();

            List<UserGroup> groupList = new List<UserGroup>();
            DataTable dataTable = DataManager.FillDataTable(dbCommand, _transactionManager);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                // A new object per row, since MapToDataObject fills and returns the object it is
                // given.
                UserGroup userGroup = new UserGroup();
                userGroup = MapToDataObject(dataRow, userGroup);
                groupList.Add(userGroup);
            }
            return groupList;
        }
        #endregion

    }
}
