/*
 * Reads and writes settings stored as rows of the INI table, keyed by type, section and key, and
 * for user settings also by the user's DSN. GetIniValue queries through DataManager and returns
 * the newest matching Value, or an empty string. SetIniValue replaces a setting inside a
 * transaction from the shared TransactionManager. It deletes every matching row, then inserts the
 * new value unless that value is empty, so an empty value removes the setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using BelteRel.DataObjects.Enum;

using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.Dao;

namespace BelteRel.DAL.MSSQL
{
    internal class IniDao : IIniDao
    {
        /// <summary>
        /// Passed to every DataManager call, and used to begin, commit and roll back the
        /// transaction in SetIniValue.
        /// </summary>
        private readonly TransactionManager _transactionManager;

        internal IniDao(TransactionManager transactionManager)
        {
            _transactionManager = transactionManager;
        }

        /// <summary>
        /// Liest den Inhalt einer INI-Datei.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="section">Name des Sektion im dem die Einstellung gelesen werden soll</param>
        /// <param name="key">Name des Schlüssels der gelesen werden soll</param>
        /// <param name="userDSN">DSN des Benutzers, dessen Einstellung gelesen werden soll</param>
        public string GetIniValue(IniType type, string section, string key, Guid userDSN)
        {
            // An empty section, key or user DSN returns an empty string without querying. This
            // applies even to non-user types, where the DSN is not part of the filter.
            if (section.Equals(string.Empty) || key.Equals(string.Empty) || userDSN.Equals(Guid.Empty)) return string.Empty;

            string strSQL = "SELECT * FROM INI WHERE Type=@Type AND Section=@Section AND [Key]=@Key";
            // The user filter is appended only for IniType.User; rows of other types match
            // regardless of BEN_DSN.
            if (type == IniType.User)
            {
                strSQL += " AND BEN_DSN=@Bendsn";
            }
            strSQL += " ORDER BY TOUCH DESC"; // Falls Duplikate vorliegen

            SqlCommand sqlCommand = new SqlCommand(strSQL);
            sqlCommand.Parameters.Add("Bendsn", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["Bendsn"].Value = userDSN;
            sqlCommand.Parameters.Add("Section", SqlDbType.NVarChar, 50);
            sqlCommand.Parameters["Section"].Value = section;
            sqlCommand.Parameters.Add("Key", SqlDbType.NVarChar, 50);
            sqlCommand.Parameters["Key"].Value = key;
            sqlCommand.Parameters.Add("Type", SqlDbType.Int);
            sqlCommand.Parameters["Type"].Value = (int)type;

            DataTable dtTemp = DataManager.FillDataTable(sqlCommand, _transactionManager);

            // When duplicates exist, the TOUCH DESC ordering makes row 0 the most recently written
            // value.
            if (dtTemp.Rows.Count > 0)
            {
                DataRow row = dtTemp.Rows[0];
                return DataMapper.MapToString(row["Value"]);
            }
            return string.Empty;
        }


        /// <summary>
        /// Schreibt den übergebenen Einstellungswert des angegebenen Schlüssel  in eine INI-Datei.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="section">Name des Sektion im dem die Einstellung bearbeitet werden soll</param>
        /// <param name="key">Name des Schlüssels der bearbeitet werden soll</param>
        /// <param name="userDSN">DSN des Benutzers, dessen Einstellung geändert werden soll</param>
        /// <param name="value">Wert der geschrieben werden soll</param>
        public bool SetIniValue(IniType type, string section, string key, Guid userDSN, string value)
        {
            // Same guard as GetIniValue, but reported as false instead of an empty string.
            if (section.Equals(string.Empty) || key.Equals(string.Empty) || userDSN.Equals(Guid.Empty)) return false;

            // A null value is treated like an empty one, so the call only deletes.
            if (value == null)
            {
                value = string.Empty;
            }
            int hTransaction = _transactionManager.BeginTransaction();
            try
            {
                // Deleting first removes all earlier copies for this filter, including duplicates,
                // before the new value is written.
                string strSQL = "DELETE INI WHERE Type=@Type AND Section=@Section AND [Key]=@Key";
                if (type == IniType.User)
                {
                    strSQL += " AND BEN_DSN=@Bendsn";
                }

                SqlCommand sqlCommand = new SqlCommand(strSQL);
                sqlCommand.Parameters.Add("Bendsn", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["Bendsn"].Value = userDSN;
                sqlCommand.Parameters.Add("Section", SqlDbType.NVarChar, 50);
                sqlCommand.Parameters["Section"].Value = section;
                sqlCommand.Parameters.Add("Key", SqlDbType.NVarChar, 50);
                sqlCommand.Parameters["Key"].Value = key;
                sqlCommand.Parameters.Add("Type", SqlDbType.Int);
                sqlCommand.Parameters["Type"].Value = (int)type;

                DataManager.ExecuteNonQuery(sqlCommand, _transactionManager);
                // Example: SetIniValue(IniType.User, section, key, user, "") removes that user's
                // rows and commits without inserting.
                if (value.Equals(string.Empty))
                {
                    _transactionManager.CommitTransaction(hTransaction);
                    return true;
                }

                // The same command object is reused, so Type, Section, Key and Bendsn keep their
                // values and only Touch and Value are added. BEN_DSN is written from userDSN for
                // every type.
                strSQL = "INSERT INTO INI (Type, Section, [Key], BEN_DSN, TOUCH, Value) VALUES (@Type, @Section, @Key, @Bendsn, @Touch, @Value)";
                sqlCommand.CommandText = strSQL;
                sqlCommand.Parameters.Add("Touch", SqlDbType.DateTime);
                // TOUCH is stored in local time and is the column GetIniValue sorts on to pick the
                // newest row.
                sqlCommand.Parameters["Touch"].Value = DateTime.Now;
                sqlCommand.Parameters.Add("Value", SqlDbType.NText);
                sqlCommand.Parameters["Value"].Value = value;

                DataManager.ExecuteNonQuery(sqlCommand, _transactionManager);
                _transactionManager.CommitTransaction(hTransaction);
                return true;
            }
            catch (Exception e)
            {
                // A failure in either the delete or the insert undoes both, so the previous
                // setting stays in place, and the method returns false instead of throwing.
                _transactionManager.RollbackTransaction(hTransaction);
                Debug.Assert(true, e.Message, e.StackTrace);
                return false;
            }
        }
    }
}
