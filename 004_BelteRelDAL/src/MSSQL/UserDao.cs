/*
 * Loads and saves users in the SQL Server table Ben by overriding the GenericDao<User> hooks for
 * the table name, the lookup-by-key and list-all commands, and the mapping in both directions
 * between a DataRow and a User. MapToDataObject unpacks three groups of five numbered Guid columns
 * into three lists, skipping empty Guids. MapToDatabase writes those lists back into the five
 * slots of each group. It also stamps Touch on every save and fills a block of default columns
 * when the row's key differs from the object's. GetByLoginName and GetByAddressDsn run their own
 * queries and map only the first row found.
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

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Provides access to the BelteRel table "BEN".
    /// </summary>
      class UserDao : GenericDao<User>, IUserDao
    {
          #region Constructor
          /// <summary>
          /// Constructor
          /// </summary>
          /// <param name="transactionManager">The <see cref="TransactionManager"/> for handling transactions.</param>
          internal UserDao(TransactionManager transactionManager) : base(transactionManager){}
          #endregion

        #region Mapping
        /// <summary>Gets the table name.</summary>
        /// <returns>The table name.</returns>
        internal override string GetTableName()
        {
            // The queries below name Ben directly rather than using this value, so a change to the
            // table name must be repeated in each query string.
            return "Ben";
        }

        /// <summary>Constructs a command to retrieve a user by its key.</summary>
        /// <param name="dsn">The key of the user.</param>
        /// <returns>The constructed command.</returns>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            var command = new SqlCommand("SELECT * FROM Ben WHERE dsn=@DSN Order By dsn");
            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        /// <summary>Constructs a command to retrieve all table entries as list.</summary>
        /// <returns>The constructed command.</returns>
        internal override DbCommand GetCommandForGetAll()
        {
            // Sorting by Login_Name gives the all-users list a stable, alphabetical order.
            DbCommand dbCommand = new SqlCommand("SELECT * FROM Ben Order By Login_Name");
            return dbCommand;
        }

        /// <summary>Maps the given row to the data object.</summary>
        /// <param name="row">The row to map from.</param>
        /// <param name="dataObject">The data object to map to.</param>
        /// <returns>The modified data object.</returns>
        internal override User MapToDataObject(DataRow row, User dataObject)
        {
            // Fills the passed object in place and returns that same instance.
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Name = DataMapper.MapToString(row["Name"]);
            dataObject.LoginName = DataMapper.MapToString(row["Login_Name"]);

            // Each list is cleared before refilling, so mapping into a reused User does not pile
            // up entries. Empty slots are skipped, and order follows the column number. For
            // example, STD_MKM1 = g1, STD_MKM2 empty and STD_MKM3 = g3 give [g1, g3].
            dataObject.StandardCharacteristicDsnList.Clear();
            AddCharacteristicDsnToList(dataObject.StandardCharacteristicDsnList, DataMapper.MapToGuid(row["STD_MKM1"]));
            AddCharacteristicDsnToList(dataObject.StandardCharacteristicDsnList, DataMapper.MapToGuid(row["STD_MKM2"]));
            AddCharacteristicDsnToList(dataObject.StandardCharacteristicDsnList, DataMapper.MapToGuid(row["STD_MKM3"]));
            AddCharacteristicDsnToList(dataObject.StandardCharacteristicDsnList, DataMapper.MapToGuid(row["STD_MKM4"]));
            AddCharacteristicDsnToList(dataObject.StandardCharacteristicDsnList, DataMapper.MapToGuid(row["STD_MKM5"]));

            // The stored PAßWORT value goes through FFCryptConverter.DeCryptUserPassword.
            // MapToDatabase reverses this with EnCryptUserPassword, so PasswordDecrypted holds the
            // converted form, not the column text.
            dataObject.PasswordDecrypted = FFCryptConverter.DeCryptUserPassword(DataMapper.MapToString(row["PAßWORT"]));
            dataObject.IsActive = DataMapper.MapToBool(row["AKTIV"]);
            dataObject.IsAdministrator = DataMapper.MapToBool(row["CHEF"]);

            dataObject.ToDoListCharacteristicDsnList.Clear();
            AddCharacteristicDsnToList(dataObject.ToDoListCharacteristicDsnList, DataMapper.MapToGuid(row["VOR_MKM1"]));
            AddCharacteristicDsnToList(dataObject.ToDoListCharacteristicDsnList, DataMapper.MapToGuid(row["VOR_MKM2"]));
            AddCharacteristicDsnToList(dataObject.ToDoListCharacteristicDsnList, DataMapper.MapToGuid(row["VOR_MKM3"]));
            AddCharacteristicDsnToList(dataObject.ToDoListCharacteristicDsnList, DataMapper.MapToGuid(row["VOR_MKM4"]));
            AddCharacteristicDsnToList(dataObject.ToDoListCharacteristicDsnList, DataMapper.MapToGuid(row["VOR_MKM5"]));

            // The PALMPILOT_MKM columns fill the OutlookContact list, with the same skip-empty
            // rule.
            dataObject.OutlookContactCharacteristicDsnList.Clear();
            AddCharacteristicDsnToList(dataObject.OutlookContactCharacteristicDsnList,
                                       DataMapper.MapToGuid(row["PALMPILOT_MKM1"]));
            AddCharacteristicDsnToList(dataObject.OutlookContactCharacteristicDsnList,
                                       DataMapper.MapToGuid(row["PALMPILOT_MKM2"]));
            AddCharacteristicDsnToList(dataObject.OutlookContactCharacteristicDsnList,
                                       DataMapper.MapToGuid(row["PALMPILOT_MKM3"]));
            AddCharacteristicDsnToList(dataObject.OutlookContactCharacteristicDsnList,
                                       DataMapper.MapToGuid(row["PALMPILOT_MKM4"]));
            AddCharacteristicDsnToList(dataObject.OutlookContactCharacteristicDsnList,
                                       DataMapper.MapToGuid(row["PALMPILOT_MKM5"]));

            dataObject.AddressDsn = DataMapper.MapToGuid(row["AD_DSN"]);
            dataObject.DefaultAppointmentActivityTypeDsn = DataMapper.MapToGuid(row["TERMINART_DSN"]);
            dataObject.DefaultScanActivityTypeDsn = DataMapper.MapToGuid(row["SCANART_DSN"]);
            dataObject.DefaultSendMailActivityTypeDsn = DataMapper.MapToGuid(row["FAXART_DSN"]);
            dataObject.Profile = DataMapper.MapToString(row["PROFILE"]);

            dataObject.PhoneNumberOffice = DataMapper.MapToString(row["TelefonBuero"]);
            dataObject.PhoneNumberCellPhone = DataMapper.MapToString(row["TelefonFunk"]);
            dataObject.Telefax = DataMapper.MapToString(row["Fax"]);
            dataObject.Email = DataMapper.MapToString(row["Email"]);

            dataObject.Position = DataMapper.MapToString(row["Position"]);
            dataObject.SpecialInformation1 = DataMapper.MapToString(row["Sonderinfo1"]);
            dataObject.SpecialInformation2 = DataMapper.MapToString(row["Sonderinfo2"]);
            dataObject.SpecialInformation3 = DataMapper.MapToString(row["Sonderinfo3"]);

            dataObject.Id = DataMapper.MapToString(row["ID"]);

            dataObject.SignaturePlain = DataMapper.MapToString(row["SIGNATUR"]);
            dataObject.SignatureHtml = DataMapper.MapToString(row["SIGNATUR_HTML"]);
            return dataObject;
        }

        /// <summary>Maps the given data object to the row.</summary>
        /// <param name="dataObject">The data object to map from.</param>
        /// <param name="row">The row to map to.</param>
        internal override void MapToDatabase(User dataObject, DataRow row)
        {
            // du kriegst das touch immer aktualisiert
            DateTime now = DateTime.Now;
            // Touch is rewritten on every save from local DateTime.Now. The same now value is
            // reused for Angelegt, so a newly created row gets identical timestamps.
            row["Touch"] = DataMapper.Map(now);

            // The block below runs only when the row's key differs from the object's key. It then
            // treats the row as a new record and writes a fixed set of default column values; when
            // the keys match, existing values in those columns are left untouched.
            Guid checkDsn = DataMapper.MapToGuid(row["Dsn"]);
            if (!checkDsn.Equals(dataObject.DSN))
            {
                // create new DSN
                if (dataObject.DSN == Guid.Empty)
                {
                    // The generated key is also written back to dataObject, so the caller sees the
                    // new DSN after saving.
                    dataObject.DSN = Guid.NewGuid();
                }
                // DataRow column lookup by name is case-insensitive when no column matches
                // exactly, so DSN here addresses the same column read as Dsn above.
                row["DSN"] = DataMapper.Map(dataObject.DSN);
                row["Angelegt"] = DataMapper.Map(now);
                row["FVOR"] = DataMapper.Map(0);
                row["ABTEILUNGS_NR"] = DataMapper.Map(0);
                row["aktualisieren"] = DataMapper.Map(10);
                row["MODUL_G"] = DataMapper.Map(false);
                row["MODUL_I"] = DataMapper.Map(false);
                row["MODUL_V"] = DataMapper.Map(false);
                row["MODUL_A"] = DataMapper.Map(false);
                row["MODUL_H"] = DataMapper.Map(false);
                row["MODUL_X"] = DataMapper.Map(false);
                row["MODUL_O"] = DataMapper.Map(false);
                row["MODUL_D"] = DataMapper.Map(false);
                row["MODUL_R"] = DataMapper.Map(false);
                row["MODUL_F"] = DataMapper.Map(false);
                row["MODUL_N"] = DataMapper.Map(false);
                row["MODUL_B"] = DataMapper.Map(false);
                row["MODUL_S"] = DataMapper.Map(false);
                row["MODUL_K"] = DataMapper.Map(false);
                row["MODUL_E"] = DataMapper.Map(false);
                row["FENSTER_CONNEX"] = DataMapper.Map(false);
                row["WATCHOCR"] = DataMapper.Map(false);
                row["DIENSTEADMIN"] = DataMapper.Map(false);
                row["WATCHINDEXSERVER"] = DataMapper.Map(false);
                row["WATCHCONNEX"] = DataMapper.Map(false);
                row["WATCHNETSCAN"] = DataMapper.Map(false);
                row["WATCHDAVID"] = DataMapper.Map(false);
                row["ZEILEN"] = DataMapper.Map(0);
                row["FENSTER_FELDARTEN"] = DataMapper.Map(false);
                row["FENSTER_IMPORT"] = DataMapper.Map(false);
                row["GlobalChange"] = DataMapper.Map(false);
                row["AllowDesignProcess"] = DataMapper.Map(false);
            }

            // From here on, the columns are written on every save, for new and existing rows
            // alike.
            row["Name"] = DataMapper.Map(dataObject.Name, 50);
            row["Login_Name"] = DataMapper.Map(dataObject.LoginName, 50);
           
            // Re-encodes PasswordDecrypted through FFCryptConverter, mirroring the decode in
            // MapToDataObject.
            row["PAßWORT"] = DataMapper.Map(FFCryptConverter.EnCryptUserPassword(dataObject.PasswordDecrypted), 200);
            row["AKTIV"] = DataMapper.Map(dataObject.IsActive);
            row["CHEF"] = DataMapper.Map(dataObject.IsAdministrator);

            // All five slots are reset to Guid.Empty before the list is written, so a shorter list
            // clears stale slots. The loop fills slots in list order and stops after the fifth. A
            // list of 2 sets MKM1 and MKM2 and leaves MKM3 to MKM5 empty. A list of 7 fills MKM1
            // to MKM5 and ignores the last two.
            int counter = 1;
            row["STD_MKM1"] = DataMapper.Map(Guid.Empty);
            row["STD_MKM2"] = DataMapper.Map(Guid.Empty);
            row["STD_MKM3"] = DataMapper.Map(Guid.Empty);
            row["STD_MKM4"] = DataMapper.Map(Guid.Empty);
            row["STD_MKM5"] = DataMapper.Map(Guid.Empty);
            foreach (var guid in dataObject.StandardCharacteristicDsnList)
            {
                row["STD_MKM" + counter] = DataMapper.Map(guid);

                counter++;
                // The check runs after the increment, so the break happens once counter reaches 6,
                // right after slot 5 is written.
                if (counter > 5)
                {
                    break;
                }
            }

            // counter must be reset to 1 for each group; otherwise the VOR_MKM slots would start
            // where the STD loop stopped.
            counter = 1;
            row["VOR_MKM1"] = DataMapper.Map(Guid.Empty);
            row["VOR_MKM2"] = DataMapper.Map(Guid.Empty);
            row["VOR_MKM3"] = DataMapper.Map(Guid.Empty);
            row["VOR_MKM4"] = DataMapper.Map(Guid.Empty);
            row["VOR_MKM5"] = DataMapper.Map(Guid.Empty);
            foreach (var guid in dataObject.ToDoListCharacteristicDsnList)
            {
                row["VOR_MKM" + counter] = DataMapper.Map(guid);

                counter++;
                if (counter > 5)
                {
                    break;
                }
            }

            // Same five-slot pattern, writing the Outlook contact list into the PALMPILOT_MKM
            // columns.
            counter = 1;
            row["PALMPILOT_MKM1"] = DataMapper.Map(Guid.Empty);
            row["PALMPILOT_MKM2"] = DataMapper.Map(Guid.Empty);
            row["PALMPILOT_MKM3"] = DataMapper.Map(Guid.Empty);
            row["PALMPILOT_MKM4"] = DataMapper.Map(Guid.Empty);
            row["PALMPILOT_MKM5"] = DataMapper.Map(Guid.Empty);
            foreach (var guid in dataObject.OutlookContactCharacteristicDsnList)
            {
                row["PALMPILOT_MKM" + counter] = DataMapper.Map(guid);

                counter++;
                if (counter > 5)
                {
                    break;
                }
            }
            
            row["AD_DSN"] = DataMapper.Map(dataObject.AddressDsn);
            row["TERMINART_DSN"] = DataMapper.Map(dataObject.DefaultAppointmentActivityTypeDsn);
            row["SCANART_DSN"] = DataMapper.Map(dataObject.DefaultScanActivityTypeDsn);
            row["FAXART_DSN"] = DataMapper.Map(dataObject.DefaultSendMailActivityTypeDsn);
            row["PROFILE"] = DataMapper.Map(dataObject.Profile, 250);
            
            row["TelefonBuero"] = DataMapper.Map(dataObject.PhoneNumberOffice, 250);
            row["TelefonFunk"] = DataMapper.Map(dataObject.PhoneNumberCellPhone, 250);
            row["Fax"] = DataMapper.Map(dataObject.Telefax, 250);
            row["Email"] = DataMapper.Map(dataObject.Email, 250);
            
            row["Position"] = DataMapper.Map(dataObject.Position, 250);
            row["Sonderinfo1"] = DataMapper.Map(dataObject.SpecialInformation1, 250);
            row["Sonderinfo2"] = DataMapper.Map(dataObject.SpecialInformation2, 250);
            row["Sonderinfo3"] = DataMapper.Map(dataObject.SpecialInformation3, 250);

            row["ID"] = DataMapper.Map(dataObject.Id, 200);

            // The signature columns are mapped without the numeric argument that the other string
            // columns pass.
            row["SIGNATUR"] = DataMapper.Map(dataObject.SignaturePlain);
            row["SIGNATUR_HTML"] = DataMapper.Map(dataObject.SignatureHtml);
        }

        /// <summary>
        /// Only non-empty Guids are added, so an unset slot never becomes a list entry. This lets a
        /// save-then-load round trip drop the placeholder empties.
        /// </summary>
        private static void AddCharacteristicDsnToList(ICollection<Guid> guidList, Guid charcteristicDsn)
        {
            if(charcteristicDsn != Guid.Empty)
            {
                guidList.Add(charcteristicDsn);
            }
        }

        #endregion

        #region methodes Specific
        /// <summary>
        /// Returns a new, empty User rather than null when no login matches. If several rows match,
        /// only the first by dsn order is mapped. The query uses the shared _transactionManager, so
        /// it takes part in any open transaction.
        /// </summary>
        public User GetByLoginName(string name)
        {
            User user = new User();
            var dbCommand = new SqlCommand("SELECT * FROM Ben WHERE Login_Name=@Name Order By dsn");
            dbCommand.Parameters.Add("Name", SqlDbType.VarChar);
            dbCommand.Parameters["Name"].Value = name;

            DataTable table = DataManager.FillDataTable(dbCommand, _transactionManager);

            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                user = MapToDataObject(row, user);
            }

            return user;
        }

        /// <summary>
        /// Same lookup pattern keyed on AD_DSN. It gives an empty User when none match, and only
        /// the first row by dsn when several do.
        /// </summary>
        public User GetByAddressDsn(Guid addressDsn)
        {
            User user = new User();
            var dbCommand = new SqlCommand("SELECT * FROM Ben WHERE AD_DSN=@adDsn Order By dsn");
            dbCommand.Parameters.Add("adDsn", SqlDbType.UniqueIdentifier);
            dbCommand.Parameters["adDsn"].Value = addressDsn;

            DataTable table = DataManager.FillDataTable(dbCommand, _transactionManager);

            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                user = MapToDataObject(row, user);
            }

            return user;
        }


        #endregion
        
    }
}
