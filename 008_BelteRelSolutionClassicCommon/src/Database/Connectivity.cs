using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

using ADODB;

using BelteRel.Classic;
using BelteRel.Solution.Classic.Interop;

using Microsoft.VisualBasic;

using DataTable = System.Data.DataTable;
using VisualBasic = Microsoft.VisualBasic;

namespace BelteRel.Solution.Classic.Common.Database
{
    /// <summary>
    /// Static helpers that open SQL Server connections from sql.ini and read or write data through
    /// ADODB, SqlClient and Jet OLE DB.
    /// </summary>
    public static class Connectivity
    {
        #region Methods

        /**
            Erstellt einen DataTypeEnum aus dem angehangen Typ-Namen des Systemes heraus
         */

        public static DataTypeEnum TranslateTypeSystemType2AdoDB(Type columnType)
        {
            // Matches on the full name of the underlying type. Char and String both map to adChar,
            // so Char comes back as String from the reverse method.
            switch (columnType.UnderlyingSystemType.ToString())
            {
                case "System.Boolean":
                    return DataTypeEnum.adBoolean;
                case "System.Byte":
                    return DataTypeEnum.adUnsignedTinyInt;
                case "System.Char":
                    return DataTypeEnum.adChar;
                case "System.DateTime":
                    return DataTypeEnum.adDate;
                case "System.Decimal":
                    return DataTypeEnum.adNumeric;
                case "System.Double":
                    return DataTypeEnum.adDouble;
                case "System.Int16":
                    return DataTypeEnum.adSmallInt;
                case "System.Int32":
                    return DataTypeEnum.adInteger;
                case "System.Int64":
                    return DataTypeEnum.adBigInt;
                case "System.SByte":
                    return DataTypeEnum.adTinyInt;
                case "System.Single":
                    return DataTypeEnum.adSingle;
                case "System.UInt16":
                    return DataTypeEnum.adUnsignedSmallInt;
                case "System.UInt32":
                    return DataTypeEnum.adUnsignedInt;
                case "System.UInt64":
                    return DataTypeEnum.adUnsignedBigInt;
                case "System.String":
                    return DataTypeEnum.adChar;

                // Any type not listed, such as Guid or byte[], is also mapped to adChar.
                default:
                    return DataTypeEnum.adChar;
            }
        }

        /// <summary>
        /// Not the exact inverse of the method above: adNumeric yields Double although Decimal maps
        /// to adNumeric. adCurrency and adDBTimeStamp occur only in this direction.
        /// </summary>
        public static Type TranslateTypeAdoDB2SystemType(DataTypeEnum columnType)
        {
            switch (columnType)
            {
                case DataTypeEnum.adBoolean:
                    return Type.GetType("System.Boolean");
                case DataTypeEnum.adUnsignedTinyInt:
                    return Type.GetType("System.Byte");
                case DataTypeEnum.adChar:
                    return Type.GetType("System.String");
                case DataTypeEnum.adDate:
                    return Type.GetType("System.DateTime");
                case DataTypeEnum.adDBTimeStamp:
                    return Type.GetType("System.DateTime");
                case DataTypeEnum.adCurrency:
                    return Type.GetType("System.Decimal");
                case DataTypeEnum.adNumeric:
                    return Type.GetType("System.Double");
                case DataTypeEnum.adDouble:
                    return Type.GetType("System.Double");
                case DataTypeEnum.adSmallInt:
                    return Type.GetType("System.Int16");
                case DataTypeEnum.adInteger:
                    return Type.GetType("System.Int32");
                case DataTypeEnum.adBigInt:
                    return Type.GetType("System.Int64");
                case DataTypeEnum.adTinyInt:
                    return Type.GetType("System.SByte");
                case DataTypeEnum.adSingle:
                    return Type.GetType("System.Single");
                case DataTypeEnum.adUnsignedSmallInt:
                    return Type.GetType("System.UInt16");
                case DataTypeEnum.adUnsignedInt:
                    return Type.GetType("System.UInt32");
                case DataTypeEnum.adUnsignedBigInt:
                    return Type.GetType("System.UInt64");


                // Unlisted ADO types, including the variable-length text types, become String.
                default:
                    return Type.GetType("System.String");
            }

        }

        /// <summary>
        /// Produces one row whose columns are the recordset fields, and only the first record's
        /// values are copied. With an empty recordset the row exists but all values stay DBNull. A
        /// table already named sTableName makes Tables.Add throw.
        /// </summary>
        public static void FillDataSetWithDataTableBySQL(string sTableName, string sSQL, DataSet dsDS)
        {
            sSQL = Search.GetSQLStatementFromString(sSQL);

            dsDS.Tables.Add(sTableName);
            // The row is added before any column exists; each column added later extends it with
            // DBNull.
            dsDS.Tables[sTableName].Rows.Add();

            ADODB.Recordset rstemp = Core.oFF.GetRecordset(sSQL);

            foreach (Field fldfield in rstemp.Fields)
            {
                // Spaces in field names become underscores, and the value assignment must use the
                // same name. Two fields that collide after the replacement, such as "A B" and
                // "A_B", make Columns.Add throw.
                dsDS.Tables[sTableName]
                    .Columns.Add(fldfield.Name.ToString().Replace(" ", "_"), TranslateTypeAdoDB2SystemType(fldfield.Type));

                // Nur einen Datensatz einfügen
                if (!rstemp.EOF)
                {
                    // The recordset is never moved, so every field still reads the first record.
                    dsDS.Tables[sTableName].Rows[0][fldfield.Name.ToString().Replace(" ", "_")] = fldfield.Value;
                }
            }
        }

        /// <summary>
        /// Gibt den ConnectionString aus der sql.ini zurück
        /// </summary>
        /// <returns>Connectionstring</returns>
        public static string GetConnectionString()
        {
            // Default connect timeout of 15 seconds.
            return GetConnectionString(15);
        }

        /// <summary>
        /// Gibt den ConnectionString aus der sql.ini zurück
        /// </summary>
        /// <param name="timeout">Verbindung-Timeout in Sekunden</param>
        /// <returns>ConnectionString</returns>
        public static string GetConnectionString(int timeout)
        {
            // Login name, database and server come from section LOGIN of sql.ini, and missing keys
            // give empty strings. The password comes from Core.GetPass, not from the ini.
            string iniPath = Core.GetPath(@"\sql\sql.ini");
            //sql.ini
            string Sl = "";


            Sl += "Integrated Security=False";
            Sl = Sl + "; USER ID=" + Core.oFFUtil.IniGet("LOGIN", "LOGINNAME", "", iniPath);
            Sl = Sl + "; Pwd=" + Core.GetPass();
            Sl = Sl + "; Database=" + Core.oFFUtil.IniGet("LOGIN", "DATABASENAME", "", iniPath);
            Sl = Sl + "; Server=" + Core.oFFUtil.IniGet("LOGIN", "SERVERNAME", "", iniPath);

            // Example with timeout 15: "...; Server=X; Connection Timeout=15".
            Sl = Sl + "; Connection Timeout=" + timeout;

            return Sl;
        }

        /// <summary>
        /// Gibt die Verbindung aus der sql.ini zurück
        /// </summary>
        /// <returns>Datenbank-Verbindung</returns>
        public static SqlConnection GetConnection()
        {
            return GetConnection(15);
        }

        /// <summary>
        ///  Gibt die Verbindung aus der sql.ini zurück
        /// </summary>
        /// <param name="timeout">Verbindung-Timeout in Sekunden</param>
        /// <returns>Datenbank-Verbindung</returns>
        public static SqlConnection GetConnection(int timeout)
        {
            // The returned connection is already open; the caller owns it and must close it.
            var _SqlConnection = new SqlConnection(GetConnectionString(timeout));

            try
            {
                _SqlConnection.Open();
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException.
                throw new Exception(LanguagePack.TranslateStringUnicode("Connection konnte nicht geöffnet werden."), ex);
            }

            return _SqlConnection;
        }

        /// <summary>
        ///  Checkt das Initconnector Passwort
        /// </summary>
        /// <param name="sqlIniPath"></param>
        /// <param name="sUser"></param>
        /// <param name="sPassword"></param>
        public static void CheckInitconnectorParams(string sqlIniPath, string sUser, string sPassword)
        {
            var _SqlConnection = GetConnectionBySQLIni(sqlIniPath);

            SqlDataAdapter da = new SqlDataAdapter("Select * from ben where login_name = @login_name", _SqlConnection);
            // Sent as a parameter; a null user is compared as an empty string.
            da.SelectCommand.Parameters.AddWithValue("@login_name", (object)sUser ?? string.Empty);
            DataTable dt = new DataTable();
            try
            {
                da.Fill(dt);
            }
            catch (Exception ex)
            {
                // Only the message of the inner exception is kept.
                throw new Exception("Benutzerabfrage konnte nicht durchgeführt werden.\r\n" + ex.Message);
            }

            // Both a missing login and a login found more than once are rejected.
            if (dt.Rows.Count != 1)
            {
                throw new Exception("Benutzer ist nicht vorhanden.\r\nBEN '" + sUser + "'");
            }

            // The stored value goes through Utils.chiffre with a fixed key, and both sides are
            // upper-cased, so case is ignored. A null sPassword throws here.
            if (Utils.chiffre(dt.Rows[0]["paßwort"].ToString(), 123456).ToUpper() != sPassword.ToUpper())
            {
                throw new Exception("Passwort stimmt nicht mit dem Passwort in der Datenbank überein.");
            }
        }

        /// <summary>
        ///  Gibt die Verbindung auf der sql.ini zurück
        /// </summary>
        /// <param name="sqlIniPath">Pfad zur sql.Ini</param>
        /// <returns>Datenbank-Verbindung</returns>
        public static SqlConnection GetConnectionBySQLIni(string sqlIniPath)
        {
            // LF is removed and lines are split on CR, so CRLF and CR-only files both work. In an
            // LF-only file everything becomes one line and only a key at the very start can match.
            StreamReader _SR = new StreamReader(sqlIniPath);
            string strContent = _SR.ReadToEnd().Replace("\n", "");
            string[] aContent = strContent.Split('\r');

            string ServerName = string.Empty, LoginName = string.Empty, Password = string.Empty, DatabaseName = string.Empty;
            // Keys match case-sensitively at the line start, with no section handling. The last
            // occurrence of a key wins.
            foreach (string E in aContent)
            {
                if (E.StartsWith("SERVERNAME="))
                {
                    ServerName = E.Replace("SERVERNAME=", "");
                }

                if (E.StartsWith("LOGINNAME="))
                {
                    LoginName = E.Replace("LOGINNAME=", "");
                }

                if (E.StartsWith("PASSWORD="))
                {
                    Password = E.Replace("PASSWORD=", "");
                }

                if (E.StartsWith("DATABASENAME="))
                {
                    DatabaseName = E.Replace("DATABASENAME=", "");
                }
            }

            string Sl = "";
            Sl += "Integrated Security=False";
            Sl = Sl + "; USER ID=" + LoginName;
            // PASSWORD is stored encrypted and decrypted with a fixed key. No timeout is set, so
            // the SqlClient default of 15 seconds applies.
            Sl = Sl + "; Pwd=" + CodingStringBelteRel.DeCryptString(Password, 5689324L);
            Sl = Sl + "; Database=" + DatabaseName;
            Sl = Sl + "; Server=" + ServerName;

            SqlConnection SQLConn = new SqlConnection(Sl);

            try
            {
                SQLConn.Open();
            }
            catch (Exception ex)
            {
                // Only the inner message is kept, and the text is not translated, unlike
                // GetConnection.
                throw new Exception("Connection konnte nicht geöffnet werden.\r\n" + ex.Message);
            }

            return SQLConn;
        }

        /// <summary>
        /// muss verwendet werden für das Entschlüsseln string
        /// wird für das Entschlüsseln von Stringdaten verwendet (Passwörter)
        /// </summary>
        /// <param name="s"> der zu entschlüsselnde String</param>
        /// <param name="Key"> der benutzende Key</param>
        /// <returns>Rückgabe gibt den als Klarschrift und im ASCII-Code decodierten String zurück</returns>
        public static string StrDecode(string s, int Key, bool salt)
        {
            // Works on 1-based positions, so hx[0] is never used. The four passes alternate
            // forward and backward, and each uses a factor derived from Key; changing their order
            // or direction changes the result. A single character passes through unchanged because
            // every loop is skipped.
            int ln = s.Length;
            string bf = string.Empty;
            string[] hx = new string[ln * 2];
            int x = Key % 233, y = Key % 239, z = Key % 241, u = Key % 251;


            for (int i = 1; i <= ln; i++)
            {

                // Asc and Chr use the system ANSI code page, so codes above 127 depend on that
                // setting.
                hx[i] = Strings.Asc(Strings.Mid(s, i, 1)).ToString();
            }

            for (int i = 1; i <= ln - 1; i++)
            {
                // Each step is hx[i] XOR ((u * hx[i+1]) % 255), because * and % bind tighter than
                // ^. Example: u = 2, hx[i] = 65, hx[i+1] = 66 gives 132, and 65 ^ 132 = 197. The
                // neighbour has not yet been changed in this pass.
                hx[i] = Convert.ToString(Convert.ToInt32(hx[i]) ^ u * Convert.ToInt32(hx[i + 1]) % 255);
            }

            for (int i = ln; i >= 2; i += -1)
            {
                hx[i] = Convert.ToString(Convert.ToInt32(hx[i]) ^ z * Convert.ToInt32(hx[i - 1]) % 255);
            }

            for (int i = 1; i <= ln - 1; i++)
            {
                hx[i] = Convert.ToString(Convert.ToInt32(hx[i]) ^ y * Convert.ToInt32(hx[i + 1]) % 255);
            }

            for (int i = ln; i >= 2; i += -1)
            {
                hx[i] = Convert.ToString(Convert.ToInt32(hx[i]) ^ x * Convert.ToInt32(hx[i - 1]) % 255);
            }

            for (int i = 1; i <= ln; i++)
            {
                bf = bf + Strings.Chr(Convert.ToInt32(hx[i]));
            }

            // The salted form drops the first four characters, for example "abcdXYZ" gives "XYZ".
            // The decoded text must then have at least four characters, or Mid gets a negative
            // length and throws.
            if (salt == true)
            {
                return Strings.Mid(bf, 5, bf.Length - 4);
            }
            return bf;
        }

        /// <summary>
        /// muss verwendet werden für das Entschlüsseln, siehe auch StrToHex
        /// decodiert aus dem Hexadezimal-Wert den jeweiligen Eingabewert
        /// </summary>
        /// <param name="strHex"> der Hexadezimal-Wert, welcher decodiert werden soll</param>
        /// <returns>Rückgabe gibt den Decodierten String als Klarschrift (per PGPKeyToken) decodiert zurück</returns>
        public static string HextoStr(String strHex)
        {
            // Each pair of hex digits becomes one character, for example "4142" gives "AB". An odd
            // trailing digit is ignored. A pair that is not valid hex yields the value of its
            // valid leading digits, or 0, instead of throwing.
            String decodeHex = String.Empty;
            int cptHex, chrHexAsc;
            String curHex;

            for (cptHex = 1; cptHex <= strHex.Length / 2; cptHex++)
            {
                curHex = "&h" + Strings.Mid(strHex, (cptHex - 1) * 2 + 1, 2);
                chrHexAsc = Convert.ToInt32(Conversion.Val(curHex));
                decodeHex = decodeHex + Strings.Chr(chrHexAsc);
            }
            return decodeHex;
        }

        /// <summary>
        /// die Hauptfunktion um einen Hexa-Wert zu entschlüsseln
        /// </summary>
        /// <param name="str"> Hexadezimaler-Wert, welcher decodiert werden soll</param>
        /// <param name="PGPKeyToken">Schlüssel zum Decodieren des Hexadezimal-Wertes </param>
        public static string Decrypt(string str, int PGPKeyToken)
        {
            //hexa decoded eingabe wieder in ascii decimal umwandeln damit
            //die passwortverschlüsselung funktioniert
            if (str != string.Empty)
            {
                // Hex decoding must come first because StrDecode works on character codes. Salt is
                // always true here, so the decoded text needs at least four characters. A null str
                // passes the check above and fails in HextoStr.
                str = HextoStr(str);
                return StrDecode(str, PGPKeyToken, true);
            }
            else
            {
                // Empty input returns at once and never reaches StrDecode, whose salted path would
                // throw for it.
                return string.Empty;
            }
        }

        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte in ein DataSet aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="oDataSet">Datenset in das der Inhalt eines DataTables gefüllt wird.
        ///                       Ist es NULL wird automatisch ein neues Datenset angelegt.</param>
        /// <param name="strDSTableName">Der generische Name des Datatables, in der die SQL-Objekte landen. </param>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static void FillDataSet(DataSet oDataSet, string strDSTableName, string strSQLQuery)
        {
            // oDataSet must not be null, because Fill throws for a null DataSet.
            DbProviderFactory providerF = DbProviderFactories.GetFactory("System.Data.SqlClient");
            DbDataAdapter adapt = providerF.CreateDataAdapter();

            SqlConnection connection = Database.Connectivity.GetConnection();
            SqlCommand command = new SqlCommand(strSQLQuery, connection);
            adapt.SelectCommand = command;
            // After BeginTransaction the command must carry the transaction, or SqlClient throws.
            // ReadUncommitted also returns rows that other transactions have not committed. This
            // transaction is never committed; it ends with the rollback or when the connection
            // closes.
            SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
            command.Transaction = transaction;

            try
            {
                // Rows are added to an existing table of that name, or merged into it where it has
                // a primary key.
                adapt.Fill(oDataSet, strDSTableName);
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static SqlDataReader GetDataReader(string strSQLQuery)
        {
            SqlConnection connection = Database.Connectivity.GetConnection();
            SqlCommand command = new SqlCommand(strSQLQuery, connection);
            try
            {
                // CloseConnection hands the connection to the reader, and it is closed when the
                // caller closes or disposes the reader. If ExecuteReader fails there is no reader
                // to do this, hence the catch.
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static SqlDataReader GetDataReader(string strSQLQuery, SqlConnection connection)
        {
            // The connection must already be open and stays open afterwards. Without MARS, only
            // one open reader per connection is allowed.
            SqlCommand command = new SqlCommand(strSQLQuery, connection);
            SqlDataReader dr = command.ExecuteReader();
            return dr;
        }

        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static DataTable GetDataTable(string strSQLQuery)
        {
            return GetDataTable(strSQLQuery, 0);
        }
        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static DataTable GetDataTable(string strSQLQuery, int time)
        {
            DataTable oDataTable = new DataTable();
            DbProviderFactory providerF = DbProviderFactories.GetFactory("System.Data.SqlClient");
            DbDataAdapter adapt = providerF.CreateDataAdapter();

            SqlConnection connection = Database.Connectivity.GetConnection();
            SqlCommand command = new SqlCommand(strSQLQuery, connection);
            // 0 keeps the default of 30 seconds, whereas setting CommandTimeout to 0 would mean
            // waiting without limit.
            if (time != 0)
            {
                command.CommandTimeout = time;
            }
            adapt.SelectCommand = command;
            SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
            command.Transaction = transaction;

            try
            {
                adapt.Fill(oDataTable);
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }

            return oDataTable;
        }

        /// <summary>
        /// Liest die Daten und Inhalte einer Excel Tabelle
        /// </summary>
        /// <param name="ExcelFile">Pfad der Excel-Datei </param>
        /// <param name="ExcelSheet">Name des Tabellenblatts</param>
        public static DataTable GetDataTableFromExcelSheet(string ExcelFile, string ExcelSheet)
        {
            return GetDataTableFromExcelSheet(ExcelFile, ExcelSheet, "*", "");
        }

        /// <summary>
        /// Liest die Daten und Inhalte einer Excel Tabelle
        /// </summary>
        /// <param name="ExcelFile">Pfad der Excel-Datei </param>
        /// <param name="ExcelSheet">Name des Tabellenblatts</param>
        public static DataTable GetDataTableFromExcelSheet(string ExcelFile, string ExcelSheet, string Where)
        {
            return GetDataTableFromExcelSheet(ExcelFile, ExcelSheet, "*", Where);
        }

        /// <summary>
        /// Liest die Daten und Inhalte einer Excel Tabelle
        /// </summary>
        /// <param name="ExcelFile">Pfad der Excel-Datei </param>
        /// <param name="ExcelSheet">Name des Tabellenblatts</param>
        public static DataTable GetDataTableFromExcelSheet(string ExcelFile, string ExcelSheet, string ExcelColumns, string Where)
        {
            System.Data.OleDb.OleDbConnection oConn = new System.Data.OleDb.OleDbConnection();
            System.Data.OleDb.OleDbCommand oCmd = new System.Data.OleDb.OleDbCommand();
            System.Data.OleDb.OleDbDataAdapter oDB = new System.Data.OleDb.OleDbDataAdapter(); //data adaptor for ole db connection  
            DataTable oDS = new DataTable();


            // Jet 4.0 reads only .xls files and runs only in 32-bit processes. IMEX=1 reads
            // mixed-type columns as text, and the first row is taken as the header.
            oConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ExcelFile + ";Extended Properties=\"Excel 8.0;IMEX=1\"";
            oConn.Open();

            oCmd.Connection = oConn;

            // Sheet names need the trailing "$", for example ("Sheet1$", "*", "A > 1") gives
            // SELECT * FROM [Sheet1$] Where A > 1. Pass "" rather than null for no filter, since
            // null still appends " Where ".
            string strSQL = "SELECT " + ExcelColumns + " FROM [" + ExcelSheet + "]";
            if (Where != "")
                strSQL += " Where " + Where;
            oCmd.CommandText = strSQL;
            oDB.SelectCommand = oCmd;
            oDB.Fill(oDS);
            oDB.Dispose();
            oConn.Close();

            return oDS;
        }

        /// <summary>
        /// Liest die Daten und Inhalte einer Access-DB Tabelle
        /// </summary>
        /// <param name="AccessFile">Pfad der Datei </param>
        /// <param name="Tabel">Name der Tabelle in der DB</param>
        public static DataTable GetDataTableFromAccessDB(string AccessFile, string Tabel)
        {
            System.Data.OleDb.OleDbConnection oConn = new System.Data.OleDb.OleDbConnection();
            System.Data.OleDb.OleDbCommand oCmd = new System.Data.OleDb.OleDbCommand();
            System.Data.OleDb.OleDbDataAdapter oDB = new System.Data.OleDb.OleDbDataAdapter(); //data adaptor for ole db connection  
            DataTable oDS = new DataTable();

            // Share Deny None leaves the file open to other users, and Admin is the default user
            // of an unsecured Jet database.
            oConn.ConnectionString =
                "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;" +
                "Jet OLEDB:Database Locking Mode=1;" +
                "Data Source=\"" + AccessFile + "\";" +
                "Mode=Share Deny None;Jet OLEDB:Engine Type=5;" +
                "Provider=\"Microsoft.Jet.OLEDB.4.0\";" +
                "Jet OLEDB:System database=;" +
                "Jet OLEDB:SFP=False;" +
                "persist security info=False;" +
                "Extended Properties=;" +
                "Jet OLEDB:Compact Without Replica Repair=False;" +
                "Jet OLEDB:Encrypt Database=False;" +
                "Jet OLEDB:Create System Database=False;" +
                "Jet OLEDB:Don't Copy Locale on Compact=False;" +
                "User ID=Admin;" +
                "Jet OLEDB:Global Bulk Transactions=1";
            oConn.Open();

            oCmd.Connection = oConn;
            oCmd.CommandText = "SELECT * FROM [" + Tabel + "]";
            oDB.SelectCommand = oCmd;
            try
            {
                oDB.Fill(oDS);
            }
            finally
            {
                // The connection is closed even when Fill throws.
                oConn.Close();
            }

            return oDS;
        }
        /// <summary>
        /// Liest die Daten und Inhalte einer Access-DB Tabelle
        /// </summary>
        /// <param name="AccessFile">Pfad der Datei </param>
        /// <param name="Tabel">Name der Tabelle in der DB</param>
        public static DataTable GetDataTableFromAccessDB(string AccessFile, string Tabel, string Where, string SystemDB, string UserID, string Pwd)
        {
            System.Data.OleDb.OleDbConnection oConn = new System.Data.OleDb.OleDbConnection();
            System.Data.OleDb.OleDbCommand oCmd = new System.Data.OleDb.OleDbCommand();
            System.Data.OleDb.OleDbDataAdapter oDB = new System.Data.OleDb.OleDbDataAdapter(); //data adaptor for ole db connection  
            DataTable oDS = new DataTable();

            // SystemDB is the workgroup file that holds UserID and Pwd for a secured database.
            string sConStr =
                "Jet OLEDB:Global Partial Bulk Ops=2;" +
                "Jet OLEDB:Global Partial Bulk Ops=2;" +
                "Jet OLEDB:Registry Path=;" +
                "Jet OLEDB:Database Locking Mode=1;" +
                "Mode=Share Deny None;" +
                "Jet OLEDB:Engine Type=5;" +
                "Provider=\"Microsoft.Jet.OLEDB.4.0\";" +
                "Jet OLEDB:SFP=False;" +
                "persist security info=False;" +
                "Extended Properties=;" +
                "Jet OLEDB:Compact Without Replica Repair=False;" +
                "Jet OLEDB:Encrypt Database=False;" +
                "Jet OLEDB:Create System Database=False;" +
                "Jet OLEDB:Don't Copy Locale on Compact=False;" +
                "Jet OLEDB:Global Bulk Transactions=1;" +
                "Data Source=\"" + AccessFile + "\";" +
                "Jet OLEDB:Database Password=;" +
                "Jet OLEDB:System database=\"" + SystemDB + "\";" +
                "User ID=" + UserID + ";" +
                "Password=" + Pwd + ";";

            oConn.ConnectionString = sConStr;
            oConn.Open();

            oCmd.Connection = oConn;
            string strSQL = "SELECT * FROM [" + Tabel + "]";
            if (Where != "")
                strSQL += " Where " + Where;

            oCmd.CommandText = strSQL;
            oDB.SelectCommand = oCmd;
            oDB.Fill(oDS);
            oConn.Close();

            return oDS;
        }

        /// <summary>
        /// Holt sich gefilterte Daten und Inhalte aus der BelteRel-Datenbank.
        /// </summary>
        /// <param name="strSQLQuery">Eine SQL-Abfrage, welche Datensätze zuläßt die gefüllt werden.</param> 
        public static DataRow GetDataRow(string strSQLQuery)
        {
            // Loads every row but returns only the first, or null when the result is empty.
            DataTable dTable = GetDataTable(strSQLQuery);

            if (dTable.Rows.Count == 0)
                return null;

            return dTable.Rows[0];
        }

        /// <summary>
        /// Bekommt aus einem DatenRow einen gewünschten Wert aus einem bestimmten Feld
        /// </summary>
        /// <param name="fieldName">Name des Felds</param>
        /// <param name="strSQLQuery">Der SQL-String</param>
        /// <returns>Wert als String</returns> 
        public static string GetDataRowFieldValue(string fieldName, string strSQLQuery)
        {
            DataRow dr = GetDataRow(strSQLQuery);
            if (dr == null)
                return null;

            // A field name that is not in the result makes the indexer throw. Null is returned
            // only when there is no row.
            return Utils.k(dr[fieldName]);
        }


        /// <summary>
        /// Erstellt aus einen DSN String einen SQL Like String
        /// </summary>
        /// <param name="strDsn">Der DSN</param>
        /// <returns>SqlString</returns>
        public static string MakeSqlDsnString(string strDsn)
        {
            // Null or empty gives SQL NULL; otherwise the value is wrapped in quotes and braces,
            // for example "ABC" gives '{ABC}'.
            if (string.IsNullOrEmpty(strDsn))
                return " NULL ";
            return "'{" + strDsn + "}'";
        }

        /// <summary>
        /// Eine Abfrage auf die SqlTransaktion
        /// </summary>
        /// <param name="sqlCommand"> der Sql Command</param>
        /// <returns>gibt die Anzahl der geänderten Datensätze zurück</returns> 
        public static int ExecuteQuery(string sqlCommand)
        {
            //SQL Command in einer Transaktion ausführen
            SqlConnection sqlCon = Database.Connectivity.GetConnection();
            // Commit happens only after ExecuteNonQuery returns, and any error rolls back the
            // whole batch. The result is -1 for statements that report no row count, or when
            // NOCOUNT is on.
            SqlCommand cmd = new SqlCommand(sqlCommand, sqlCon);
            SqlTransaction transaction = sqlCon.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = transaction;

            int changedRecords;
            try
            {
                changedRecords = cmd.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                sqlCon.Close();
            }

            return changedRecords;
        }

        /// <summary>
        /// The caller owns the open connection, and it stays open. It must not have a pending
        /// transaction, because SqlClient refuses a second transaction on one connection.
        /// </summary>
        public static int ExecuteQuery(string sqlCommand, SqlConnection sqlCon)
        {

            SqlCommand cmd = new SqlCommand(sqlCommand, sqlCon);
            SqlTransaction transaction = sqlCon.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = transaction;

            int changedRecords;
            try
            {
                changedRecords = cmd.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }

            return changedRecords;
        }

        /// <summary>
        /// Eine Abfrage auf die SqlTransaktion
        /// </summary>
        /// <param name="sqlCommand"> der Sql Command</param>
        /// <returns>gibt den Wert der ersten Spalte der ersten Zeile zurück</returns> 
        public static object ExecuteScalar(string sqlCommand)
        {
            //SQL Command in einer Transaktion ausführen
            SqlConnection sqlCon = Database.Connectivity.GetConnection();
            SqlCommand cmd = new SqlCommand(sqlCommand, sqlCon);
            SqlTransaction transaction = sqlCon.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = transaction;

            object result;
            try
            {
                // Null when the result set is empty, DBNull when the first value is SQL NULL.
                result = cmd.ExecuteScalar();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw ex;
            }
            finally
            {
                sqlCon.Close();
            }

            return result;
        }

        /// <summary>
        /// Same rules for the connection as the ExecuteQuery overload that takes one.
        /// </summary>
        public static object ExecuteScalar(string sqlCommand, SqlConnection sqlCon)
        {

            SqlCommand cmd = new SqlCommand(sqlCommand, sqlCon);
            SqlTransaction transaction = sqlCon.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = transaction;

            object result;
            try
            {
                result = cmd.ExecuteScalar();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw ex;
            }

            return result;
        }

        public static int ExecuteQuery(string sqlCommand, Hashtable paraList)
        {
            //SQL Command in einer Transaktion ausführen
            SqlConnection sqlCon = Database.Connectivity.GetConnection();
            SqlCommand cmd = new SqlCommand(sqlCommand, sqlCon);
            // Keys become parameter names and must match the placeholders including "@", for
            // example {"@id", 5} for "WHERE id = @id". Use DBNull.Value for SQL NULL, because a
            // null value leaves the parameter unsent and the statement fails. A null paraList
            // throws here.
            foreach (DictionaryEntry item in paraList)
            {
                cmd.Parameters.AddWithValue(item.Key.ToString(), item.Value);
            }
            SqlTransaction transaction = sqlCon.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = transaction;

            int changedRecords;
            try
            {
                changedRecords = cmd.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw ex;
            }
            finally
            {
                sqlCon.Close();
            }

            return changedRecords;
        }

        /// <summary>
        /// Führt die Änderungen ab den akuellen Datatable im Adapter durch.
        /// </summary>
        /// <remarks> Vorraussetzung für die Änderung befinden sich im Primary Key.</remarks>
        /// <param name="sql">Ein SQL-SELECT-Statement mit einer Abfage auf den Primärschlüssel</param>
        /// <param name="dt">Die Datatable mit Änderungen</param>
        public static void SaveDataTable(string sql, DataTable dt)
        {
            // The SELECT must read a single table and include its primary key, or the builder
            // cannot produce UPDATE and DELETE commands. Rows are written according to their
            // RowState, and a row that changes nothing raises DBConcurrencyException.
            SqlConnection sqlCon = Database.Connectivity.GetConnection();

            SqlDataAdapter sqApt = new SqlDataAdapter(sql, sqlCon);
            // The builder must exist before Update even though the variable is never read: it
            // hooks the adapter and derives the INSERT, UPDATE and DELETE commands from the
            // SELECT.
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(sqApt);
            try
            {
                sqApt.Update(dt);
            }
            finally
            {
                sqlCon.Close();
            }
        }
        #endregion
    }
}
