/*
 * Holds one shared SQL Server session for the import. Init reads connection settings from
 * SQL\SQL.INI under the given path and builds the connection string. It then caches the Std row
 * and the user's Ben row and checks that user's admin flag and password; on any failure it calls
 * Reset and rethrows a wrapped exception. The query helpers open a connection per call from that
 * shared string, so Init must succeed first. GetNextKennungFromDb and MakeKennung together produce
 * the next ten-character Kennung code for a prefix.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.DataImport.PrileLix.ModelData;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Data {
	internal static class ObvaLix {
		#region Data
		/// <summary>
		/// Base folder passed to Init; SQL\SQL.INI is read from below it.
		/// </summary>
		static string _ffPath;
        static string _ffUser;
        static string _ffUserPass;

        static string _sqlLoginName;
        static string _sqlServerName;
        static string _sqlDatabaseName;
		static string _sqlPassword;
        /// <summary>
        /// Built by Init and emptied by Reset; an empty value is what IsInit and MakeConnection
        /// treat as not initialised.
        /// </summary>
        static string _sqlConnetionString;
		/// <summary>
		/// First row of the Std table, cached by Init and read by GetStd.
		/// </summary>
		static DataRow _rowStd;
        /// <summary>
        /// The logged-in user's Ben row, found by Login_Name in Init; GetBenDsn reads it.
        /// </summary>
        static DataRow _rowBen;
		/// <summary>
		/// Built from the Ben table in Init and searched in reverse by GetBenName; Reset sets it to
		/// null.
		/// </summary>
		static StringDictionary _benDsnDict;
		/// <summary>
		/// Filled from the Std row during Init through FFUtil.k.
		/// </summary>
		public static string StdMMDateiKurz;
		public static string StdMMDateiLang;
		#endregion Data

        #region Properties
        public static string FFPath {
            get { return _ffPath; }
        }

        public static string FFUser {
            get { return _ffUser; }
        }
        #endregion Properties

        #region Models
        /// <summary>
        /// True once Init has built the connection string; Reset makes it false again.
        /// </summary>
        public static bool IsInit() {
            return !string.IsNullOrEmpty(_sqlConnetionString);
        }
        /// <summary>
        /// Must run before any query helper. The order is: defaults, SQL.INI, connection string,
        /// Std row, Ben dictionary, user row, then the admin and password checks. Any exception
        /// along the way ends in Reset and one wrapped exception whose InnerException holds the
        /// cause.
        /// </summary>
        public static void Init(string ffPath, string ffUser, string ffUserPass) {
            try {
                _ffPath = ffPath;
                _ffUser = ffUser;
                _ffUserPass = ffUserPass;

                // Defaults used for any key SQL.INI does not set; an empty server name goes into
                // the connection string as is.
                _sqlLoginName = "sa";
                _sqlServerName = "";
                _sqlDatabaseName = "BelteRel";
                _sqlPassword = "";

                // Each non-empty line is split at '=' and keys are matched ignoring case; the
                // value is the text after the first '=' up to any next '='. Unknown keys are
                // ignored, and a later line overrides an earlier one with the same key.
                StreamReader sr = new StreamReader(_ffPath + "\\SQL\\SQL.INI");
                string line;
                string[] values;
                while (!sr.EndOfStream) {
                    line = sr.ReadLine();
                    if (!string.IsNullOrEmpty(line)) {
                        values = line.Split('=');
                        if (values[0].ToUpper() == "LOGINNAME") {
                            _sqlLoginName = values[1];
                        }
                        if (values[0].ToUpper() == "SERVERNAME") {
                            _sqlServerName = values[1];
                        }
                        if (values[0].ToUpper() == "DATABASENAME") {
                            _sqlDatabaseName = values[1];
                        }
                        if (values[0].ToUpper() == "PASSWORD") {
                            _sqlPassword = values[1];
                        }
                    }
                }
                // The stored password is decrypted only when one is given; an empty password stays
                // empty.
                if (!string.IsNullOrEmpty(_sqlPassword)) {
                    int key = 5689324;
                    _sqlPassword = FFCryptConverter.DeCryptString(_sqlPassword, key);
                }

                // The connection string must be set before FillDataRow below, since every query
                // helper opens its connection from it.
                StringBuilder sb = new StringBuilder();
                sb.Append("Integrated Security=False");
                sb.Append("; USER ID=" + _sqlLoginName);
                sb.Append("; Pwd=" + _sqlPassword);
                sb.Append("; Database=" + _sqlDatabaseName);
                sb.Append("; Server=" + _sqlServerName);
                _sqlConnetionString = sb.ToString();

                string query;
                // Only the first row of Std is kept; an empty table yields null, the indexer below
                // then throws, and the whole Init fails.
                query = "SELECT * FROM Std";
                _rowStd = FillDataRow(query);
                StdMMDateiKurz = FFUtil.k(_rowStd["MMDateiKurz"]);
                StdMMDateiLang = FFUtil.k(_rowStd["MMDateiLang"]);

                _benDsnDict = ModelData.Import.ResourceCache.MakeStringDictionary("Ben", "Name", "Dsn", "1=1");

                query = "SELECT * FROM Ben WHERE Login_Name = @loginName";
                // A null user name is sent as an empty string.
                _rowBen = FillDataRow(query, new SqlParameter("@loginName", (object)ffUser ?? ""));
                if (_rowBen == null) {
                    throw new Exception("User '" + ffUser + "' not found");
                }
                // Only users whose Chef field reads "1" pass.
                if (FFUtil.k(_rowBen["Chef"]) != "1") {
                    throw new Exception("BelteRel-Benutzer '" + ffUser + "' hat keine Admin-Rechte. Bitte Feld 'Administrator' im Fenster Benutzer beachten.");
                }
                string userPassword = FFUtil.k(_rowBen["Paßwort"]);
                // An empty stored password or the value "C" skips the check. Otherwise the stored
                // value is passed through FFCryptConverter.chiffre and compared with the given
                // password ignoring case; a missing given password fails first.
                if (!string.IsNullOrEmpty(userPassword) && userPassword != "C") {
                    userPassword = FFCryptConverter.chiffre(userPassword, 123456);
                    if (string.IsNullOrEmpty(_ffUserPass)) {
                        throw new Exception("Bitte Kennwort angeben");
                    }
                    if (_ffUserPass.ToUpper() != userPassword.ToUpper()) {
                        throw new Exception("Falsches Kennwort");
                    }
                }
            } catch (Exception e) {
                // Reset empties the connection string, so IsInit is false after a failed login;
                // the original error is kept as the inner exception.
                Reset();
                throw new Exception("BelteRel-Anmeldung für Benutzer '" + ffUser + "' ist fehlgeschlagen. Bitte gültigen Login_Namen verwenden.", e);
            }
        }
        /// <summary>
        /// Clears the connection settings and the Ben dictionary; the cached rows, the given
        /// password and the StdMMDatei fields keep their values.
        /// </summary>
        public static void Reset() {
            _sqlConnetionString = "";
            _ffPath = "";
            _ffUser = "";
            
            _sqlLoginName = "";
            _sqlServerName = "";
            _sqlDatabaseName = "";
            _sqlPassword = "";
            _benDsnDict = null;
        }
        /// <summary>
        /// Returns the field's text from the cached Std row. A missing column or a call before Init
        /// gives null, and a database null gives an empty string.
        /// </summary>
        public static string GetStd(string field) {
            try {
                return _rowStd[field].ToString();
            } catch {
                return null;
            }
        }
        /// <summary>
        /// Needs a successful Init, since it reads the cached Ben row.
        /// </summary>
        public static string GetBenDsn() {
			return FFUtil.k(_rowBen["DSN"]);
		}
		/// <summary>
		/// Reverse lookup by value with a linear scan: the first match wins and null means no
		/// match. StringDictionary stores keys in lower case, so the name comes back lower-cased.
		/// </summary>
		public static string GetBenName(string benDsn) {
			foreach (string key in _benDsnDict.Keys) {
				if (_benDsnDict[key].ToString() == benDsn) {
					return key.ToString();
				}
			}
			return null;
		}
		/// <summary>
		/// Replaces database nulls in place: Int32 and Byte columns get 0 and Double columns get
		/// 0.0. Columns of all other types, including Guid, DateTime, String and Byte[], keep their
		/// nulls.
		/// </summary>
		public static void ChangeNullForInt(DataRow row, DataColumnCollection cols) {
			foreach (DataColumn col in cols) {
                switch(col.DataType.ToString()) {
					case "System.Guid":
						break;
					case "System.Int32":
					case "System.Byte":
						if (row[col.ColumnName] == DBNull.Value) row[col.ColumnName] = 0;
						break;
					case "System.Double":
						if (row[col.ColumnName] == DBNull.Value) row[col.ColumnName] = (double)0;
						break;
					case "System.DateTime":
						break;
					case "System.String":
						break;
					case "System.Byte[]":
						break;
				}
			}
		}
		/// <summary>
		/// Returns the first row of the result, or null when there is none; any further rows are
		/// ignored.
		/// </summary>
		public static DataRow FillDataRow(string strSQLQuery) {
            DataTable dt = FillDataTable(strSQLQuery);
            if (dt.Rows.Count == 0) return null;
            return dt.Rows[0];
		}
		/// <summary>
		/// Same as FillDataRow above but with one bound parameter; Init uses it for the user
		/// lookup.
		/// </summary>
		private static DataRow FillDataRow(string strSQLQuery, SqlParameter parameter) {
            DataTable dt = FillDataTable(strSQLQuery, parameter);
            if (dt.Rows.Count == 0) return null;
            return dt.Rows[0];
		}
        /// <summary>
        /// Returns only the first column of the first row, passed through FFUtil.k, or null when
        /// the query yields no rows.
        /// </summary>
        public static string FillDataRow1(string strSQLQuery) {
            DataTable dt = FillDataTable(strSQLQuery);
            if (dt.Rows.Count == 0) return null;
            return FFUtil.k(dt.Rows[0][0]);
		}
        /// <summary>
        /// A failure to open is wrapped in its own message. Errors from the query itself propagate
        /// unchanged, and the connection is closed in either case.
        /// </summary>
        public static DataTable FillDataTable(string strSQLQuery) {
			DataTable dtReturn = new DataTable();
            SqlConnection cnn = new SqlConnection(_sqlConnetionString);
            try {
                cnn.Open();
            } catch (Exception e) {
                throw new Exception("Connection konnte nicht geöffnet werden.", e);
            }
			try {
                SqlDataAdapter da = new SqlDataAdapter(strSQLQuery, cnn);
				da.Fill(dtReturn);
			} finally {
				cnn.Close();
			}
			return dtReturn;
		}
        /// <summary>
        /// Same flow as the overload above, with one parameter bound to the select command.
        /// GetNextKennungFromDb and ObvaLixDetails use it to pass values outside the SQL text.
        /// </summary>
        internal static DataTable FillDataTable(string strSQLQuery, SqlParameter parameter) {
			DataTable dtReturn = new DataTable();
            SqlConnection cnn = new SqlConnection(_sqlConnetionString);
            try {
                cnn.Open();
            } catch (Exception e) {
                throw new Exception("Connection konnte nicht geöffnet werden.", e);
            }
			try {
                SqlDataAdapter da = new SqlDataAdapter(strSQLQuery, cnn);
                da.SelectCommand.Parameters.Add(parameter);
				da.Fill(dtReturn);
			} finally {
				cnn.Close();
			}
			return dtReturn;
		}
		/// <summary>
		/// Rows go into the table named tableName inside dataset, which Fill creates there if it is
		/// missing. The connection comes from MakeConnection, so an uninitialised state throws
		/// before any query runs.
		/// </summary>
		public static DataTable FillDataTable(DataSet dataset, string tableName, string strSQLQuery) {
			DataTable dtReturn = new DataTable();
			SqlConnection sqlConnection1 = MakeConnection();
			try {
				SqlDataAdapter da = new SqlDataAdapter(strSQLQuery, sqlConnection1);
				da.Fill(dataset, tableName);
			} finally {
				sqlConnection1.Close();
			}
			return dtReturn;
		}

		/// <summary>
		/// The only helper that checks for Init first; it returns an open connection, which the
		/// caller must close.
		/// </summary>
		public static SqlConnection MakeConnection() {
            if(string.IsNullOrEmpty(_sqlConnetionString)) {
                throw new Exception("ObvaLix wurde nicht initialisiert.");
            }
            SqlConnection cnn = new SqlConnection(_sqlConnetionString);
            try {
                cnn.Open();
            } catch (Exception e) {
                throw new Exception("Connection konnte nicht geöffnet werden.", e);
		    }
		    return cnn;
		}

		/// <summary>
		/// The result is the affected row count as reported by SqlCommand.ExecuteNonQuery.
		/// </summary>
		public static int ExecuteNonQuery(string commandText) {
			int ret = -1;
            SqlConnection cnn = new SqlConnection(_sqlConnetionString);
            try {
                cnn.Open();
            } catch (Exception e) {
                throw new Exception("Connection konnte nicht geöffnet werden.", e);
            }
			try {
                SqlCommand cmd = cnn.CreateCommand();
				cmd.CommandText = commandText;
                cmd.CommandType = CommandType.Text;
                // 0 lets the statement run without a time limit.
                cmd.CommandTimeout = 0;
				ret = cmd.ExecuteNonQuery();
			} finally {
				cnn.Close();
			}
			return ret;
		}
		
		public static void UpdateRow(DataRow row, string tableName) {
            SqlConnection cnn = new SqlConnection(_sqlConnetionString);
            try {
                cnn.Open();
            } catch (Exception e) {
                throw new Exception("Connection konnte nicht geöffnet werden.", e);
            }
            // WHERE 1=2 returns no rows but gives SqlCommandBuilder the table schema it needs to
            // derive its statements. The builder needs a primary key or unique column in that
            // table.
            SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM " + tableName + " WHERE 1=2", cnn);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            da.UpdateCommand = cb.GetUpdateCommand();
            da.UpdateCommand.CommandTimeout = 0;
            DataRow[] rows = new DataRow[] { row };
            // Only this row is sent. Its RowState decides whether an update, insert or delete
            // runs, and an unchanged row sends nothing.
            da.Update(rows);
            cnn.Close();
		}
		
		public static string NewGuid() {
			return Guid.NewGuid().ToString();
		}
		/// <summary>
		/// Keeps a value that passes IsGuid, otherwise returns a fresh one.
		/// </summary>
		public static string NewGuid(string guid) {
			if(IsGuid(guid)) {
				return guid;
			} else {
				return NewGuid();
			}
		}
		/// <summary>
		/// Checks only the length of 36 and the four hyphen positions; the other characters are not
		/// tested, so any text of that shape passes.
		/// </summary>
		public static bool IsGuid(string guid) {
            if (string.IsNullOrEmpty(guid)) return false;
            if (guid.Length != 36) return false;
            if (guid[8] != '-' || guid[13] != '-' || guid[18] != '-' || guid[23] != '-') return false;

			return true;
		}
		/// <summary>
		/// Pads the prefix so that prefix plus number make exactly ten characters. Example: "AB"
		/// and 7 give "AB", seven blanks and "7". Prefix and number that already reach ten or more
		/// characters are joined without padding, and SeekNextKennung rejects results longer than
		/// ten.
		/// </summary>
		public static string MakeKennung(string prefix, int zahl) {
			string strZahl = zahl.ToString();
            string ret = prefix + strZahl;
			if(ret.Length < 10) {
				//pad rechts
				ret = prefix.PadRight(10 - strZahl.Length, ' ') + strZahl;
			}
            return ret;
		}
        /// <summary>
        /// Everything from the first '#' is cut from the pattern. The highest code up to pattern +
        /// ":" is read; ':' sorts just after the digits, so codes with that prefix and a number are
        /// included. If it starts with the prefix in any case (an empty prefix: a blank) and only blanks
        /// and digits follow, its digits plus one give the next number, otherwise 1.
        /// </summary>
        public static void GetNextKennungFromDb(string tableName, ref string pattern, ref int zahl) {
            int i;
            if(!string.IsNullOrEmpty(pattern)) {
                i = pattern.IndexOf('#');
                if (i >= 0) {
                    // The trimmed prefix is written back through the ref parameter, so the caller
                    // builds the new code from the cleaned prefix.
                    pattern = pattern.Substring(0, i).Trim();
                }
            } else {
                pattern = "";
            }
            string query = "Select TOP 1 Kennung From " + tableName + " Where Kennung<=@pattern Order By Kennung DESC";
            // Example: prefix "AB" searches for Kennung <= "AB:". A top row "AB       7" passes
            // the prefix and digits test below and yields zahl 8.
            DataTable data = ObvaLix.FillDataTable(query, new SqlParameter("@pattern", pattern + ":"));
            // 1 stays the result when no row lies at or below the bound, or when the row found
            // belongs to another prefix.
            zahl = 1;
            if (data.Rows.Count > 0) {
                string patternNew = FFUtil.k(data.Rows[0]["Kennung"]);
                if (patternNew.ToUpper().StartsWith(pattern.ToUpper() + (pattern.Length > 0 ? "" : " ")) && patternNew.Substring(pattern.Length).Trim().All(char.IsDigit)) {
                    patternNew = FFUtil.NurZahlen2(patternNew, "0");
                    zahl = int.Parse(patternNew);
                    zahl++;
                }
            }
        }
        /// <summary>
        /// Because pattern is passed by ref, text from '#' on is dropped before MakeKennung pads
        /// it; a result over ten characters throws.
        /// </summary>
        public static string SeekNextKennung(string tableName, string pattern) {
            int zahl = 0;
			GetNextKennungFromDb(tableName, ref pattern, ref zahl);
			string ret = MakeKennung(pattern, zahl);
			if (ret.Length > 10) {
				throw new Exception("MakeKennung ist fehlgeschlagen (Länge>10): '" + ret + "'");
			}
			return ret;
        }
        #endregion Models
    }
}
