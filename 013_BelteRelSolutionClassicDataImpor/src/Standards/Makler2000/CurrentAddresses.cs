/*
 * Maintains a SQL Server table, X_M2000_IDMapping, that assigns each imported source record a
 * server-generated GUID (DSN) and lets later steps find that GUID again from the record's source
 * keys. CurrentItems owns one SqlConnection taken in its constructor; each method opens it when it
 * is not open and closes it when done, while CloseDBConnection discards it.
 * EstablishIDMappingTable creates the table and its two lookup indexes on first use, then writes
 * mapping rows for a source DataTable, raising ProceedStep once per row. The GetItem* methods read
 * a DSN back. Every query filters on CurrentTable, so it must hold the same value when writing and
 * when reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Inherits List&lt;CurrentItem&gt;, but every member shown here works on the mapping table in
    /// the database rather than on the list contents.
    /// </summary>
    public class CurrentItems : List<CurrentItem>
    {
        private SqlConnection _con;
        private string _currentTable = string.Empty;
        /// <summary>
        /// Backing delegate for ProceedStep; the explicit add and remove accessors collect
        /// subscribers here, and EstablishIDMappingTable invokes it directly when it is not null.
        /// </summary>
        private ProgressBarValueAdd _proceedStepHandler;

        public event ProgressBarValueAdd ProceedStep
        {
            add { _proceedStepHandler += value; }
            remove { _proceedStepHandler -= value; }
        }

        private string cur_Dsn = String.Empty;
        private string cur_AdrNr = String.Empty;
        private string cur_dcGuid = String.Empty;

        /// <summary>
        /// Takes the connection from Connectivity.GetConnection; the methods below open it whenever
        /// its State is not Open.
        /// </summary>
        public CurrentItems()
        {
            _con = Connectivity.GetConnection();
        }

        /// <summary>
        /// Value written to and filtered on the Tabelle column, which is nvarchar(10), so the name
        /// has to fit in ten characters; a null value is sent as an empty string.
        /// </summary>
        public string CurrentTable
        {
            get { return _currentTable; }
            set { _currentTable = value; }
        }

        private void AddParameters(SqlCommand cmd, List<string> values)
        {
            cmd.Parameters.AddWithValue("@Tabelle", CurrentTable ?? string.Empty);
            for (int i = 0; i < values.Count; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
        }

        /// <summary>
        /// With firstRun true every row is inserted without checking for an existing mapping, which
        /// fits an empty scope such as after ClearMappingTable. With false, a row is inserted only
        /// when no mapping row matches all of its columns, so DSNs from earlier runs stay
        /// unchanged.
        /// </summary>
        public void EstablishIDMappingTable(DataTable currentM2000Dt, bool firstRun)
        {
            // Lokale Tabelle durchgehen
            SqlCommand cmdExecuteCommand = new SqlCommand();
            // Returns one row holding 1 when a table with this name exists and 0 otherwise; only
            // the table name is checked, not the schema.
            string sqltest = "select case when exists((select * from information_schema.tables where table_name = 'X_M2000_IDMapping')) then 1 else 0 end";
            cmdExecuteCommand.CommandText = sqltest;
            cmdExecuteCommand.CommandType = CommandType.Text;

            SqlDataAdapter SDA = new SqlDataAdapter(cmdExecuteCommand.CommandText, _con);
            DataTable dtb = new DataTable();

            try
            {
                SDA.Fill(dtb);
            }
            catch (Exception e)
            {
                throw e;
            }

            // An empty or 0 result means the table is missing: create it with DSN as the clustered
            // primary key, then add the two lookup indexes.
            if (string.IsNullOrEmpty(dtb.Rows[0][0].ToString()) || dtb.Rows[0][0].ToString() == "0")
            {
                string CMDtext = "";
                CMDtext = CMDtext + "CREATE TABLE [dbo].[X_M2000_IDMapping](\r\n";
                CMDtext = CMDtext + " [DSN] [uniqueidentifier] NOT NULL,\r\n";
                CMDtext = CMDtext + "	[Tabelle] [nvarchar](10) NOT NULL,\r\n";
                CMDtext = CMDtext + "	[DcGUID] [nvarchar](32) NULL,\r\n";
                CMDtext = CMDtext + "	[AdrNr] [int] NULL,\r\n";
                CMDtext = CMDtext + "	[ObAdrNr] [int] NULL,\r\n";
                CMDtext = CMDtext + "	[ObFil] [int] NULL,\r\n";
                CMDtext = CMDtext + "	[AdrFil] [int] NULL,\r\n";
                CMDtext = CMDtext + " CONSTRAINT [PK_X_M2000_IDMapping] PRIMARY KEY CLUSTERED \r\n";
                CMDtext = CMDtext + "(\r\n";
                CMDtext = CMDtext + "	[DSN] ASC\r\n";
                CMDtext = CMDtext + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n";
                CMDtext = CMDtext + ") ON [PRIMARY]\r\n";
                cmdExecuteCommand.CommandText = CMDtext;

                cmdExecuteCommand.Connection = _con;

                try
                {
                    cmdExecuteCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }

                CMDtext = "\r\n";
                // The column order (Tabelle, ObAdrNr, DcGUID) matches the object lookups by
                // ObAdrNr, and the next index on (Tabelle, AdrNr, DcGUID) matches the address
                // lookups.
                CMDtext = CMDtext + "CREATE NONCLUSTERED INDEX [M2000OB] ON [dbo].[X_M2000_IDMapping] \r\n";
                CMDtext = CMDtext + "(\r\n";
                CMDtext = CMDtext + "	[Tabelle] ASC,\r\n";
                CMDtext = CMDtext + "	[ObAdrNr] ASC,\r\n";
                CMDtext = CMDtext + "	[DcGUID] ASC\r\n";
                CMDtext = CMDtext + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n";
                cmdExecuteCommand.CommandText = CMDtext;

                try
                {
                    cmdExecuteCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }

                CMDtext = "\r\n";
                CMDtext = CMDtext + "CREATE NONCLUSTERED INDEX [M2000AD] ON [dbo].[X_M2000_IDMapping] \r\n";
                CMDtext = CMDtext + "(\r\n";
                CMDtext = CMDtext + "	[Tabelle] ASC,\r\n";
                CMDtext = CMDtext + "	[AdrNr] ASC,\r\n";
                CMDtext = CMDtext + "	[DcGUID] ASC\r\n";
                CMDtext = CMDtext + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n";
                cmdExecuteCommand.CommandText = CMDtext;

                try
                {
                    cmdExecuteCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }

                // Runs again now that the table exists; the existence check then returns 1 and
                // execution continues to the row loop, and the return keeps the rows from being
                // processed a second time.
                EstablishIDMappingTable(currentM2000Dt, firstRun);
                return;
            }

            try
            {
                foreach (DataRow dr in currentM2000Dt.Rows)
                {
                    // ProceedStep fires once per source row, before the row is written, and
                    // DoEvents lets the UI handle pending messages during long runs.
                    if (this._proceedStepHandler != null)
                        this._proceedStepHandler();


                    string w = string.Empty;
                    string k = string.Empty;
                    string m = string.Empty;
                    List<string> values = new List<string>();

                    System.Windows.Forms.Application.DoEvents();

                    // Builds three pipe-separated lists from the row's columns. Example: columns
                    // AdrNr=42 and DcGUID="abc" give w = "|[AdrNr] = @p0|[DcGUID] = @p1", k =
                    // "|AdrNr|DcGUID", m = "|@p0|@p1" and values = ["42", "abc"]. Column names go
                    // into the SQL text as they are, so every source column must exist in the
                    // mapping table.
                    foreach (DataColumn dc in dr.Table.Columns)
                    {
                        string paramName = "@p" + values.Count;

                        // Where-Statement
                        w = w + "|[" + dc.ColumnName + "] = " + paramName;

                        // Key                        
                        k = k + "|" + dc.ColumnName;

                        // Value
                        m = m + "|" + paramName;
                        // Every cell is sent as its string form; a DBNull cell becomes an empty
                        // string.
                        values.Add(dr[dc.ColumnName].ToString());
                    }
                    // w is empty only when the source table has no columns, and such rows are
                    // skipped. Substring(1) drops the leading separator, turning the example into
                    // "[AdrNr] = @p0 AND [DcGUID] = @p1", "AdrNr, DcGUID" and "@p0, @p1".
                    if (!string.IsNullOrEmpty(w))
                    {
                        // Where-Statment bearbeiten
                        w = w.Substring(1).Replace("|", " AND ");

                        // Key und Value bearbeiten
                        k = k.Substring(1).Replace("|", ", ");
                        m = m.Substring(1).Replace("|", ", ");


                        if (firstRun)
                        {
                            // Since this is the first, we can just take the value from our source
                            if (_con.State != ConnectionState.Open)
                                _con.Open();

                            SqlCommand cmd_M2000Add = new SqlCommand();
                            cmd_M2000Add.Connection = _con;
                            // NewID() lets the server generate the DSN, so the client never
                            // supplies a key.
                            cmd_M2000Add.CommandText = "Insert Into [X_M2000_IDMapping] (DSN, Tabelle, " + k + ") Values (NewID(), @Tabelle, " + m + ")";
                            AddParameters(cmd_M2000Add, values);

                            // As in the branch below, the connection is opened here first if it
                            // is closed.
                            cmd_M2000Add.ExecuteNonQuery();
                        }
                        else
                        {
                            if (_con.State != ConnectionState.Open)
                                _con.Open();

                            // Mapping Tabelle holen
                            SqlCommand cmd_M2000Select = new SqlCommand();
                            cmd_M2000Select.Connection = _con;
                            // Matches on Tabelle plus every source column, so a record whose
                            // values differ in any column is treated as new and gets its own row
                            // and DSN.
                            cmd_M2000Select.CommandText = "Select * from [X_M2000_IDMapping] Where [Tabelle] = @Tabelle AND " + w;
                            AddParameters(cmd_M2000Select, values);

                            // Find row
                            SqlDataReader resultTable = cmd_M2000Select.ExecuteReader();

                            // The reader has to be closed before the insert runs on the same
                            // connection, because a connection without multiple active result sets
                            // allows only one open reader at a time.
                            if (!resultTable.HasRows)
                            {
                                // Nothing has been found, just add the column
                                resultTable.Close();

                                SqlCommand cmd_M2000Add = new SqlCommand();
                                cmd_M2000Add.Connection = _con;
                                cmd_M2000Add.CommandText = "Insert Into [X_M2000_IDMapping] (DSN, Tabelle, " + k + ") Values (NewID(), @Tabelle, " + m + ")";
                                AddParameters(cmd_M2000Add, values);
                                cmd_M2000Add.ExecuteNonQuery();

                            }
                            // Closes the reader when a row was found; in the not-found branch it
                            // is already closed, and a second Close has no effect.
                            resultTable.Close();

                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Verbindung schließen
                _con.Close();

                SDA = null;
                cmdExecuteCommand = null;
            }
        }

        /// <summary>
        /// After this _con is null, so any later call on this instance throws a
        /// NullReferenceException at its first use of _con.
        /// </summary>
        public void CloseDBConnection()
        {
            _con.Close();
            _con = null;
        }

        /// <summary>
        /// Deletes every mapping row whose Tabelle equals CurrentTable and leaves other scopes
        /// untouched; after it, EstablishIDMappingTable with firstRun true finds no older rows for
        /// this scope.
        /// </summary>
        public void ClearMappingTable()
        {
            if (_con.State != ConnectionState.Open)
                _con.Open();

            SqlCommand cmd_M2000Clear = new SqlCommand("", _con);
            cmd_M2000Clear.CommandText = "Delete from [X_M2000_IDMapping] Where [Tabelle] = @Tabelle";
            cmd_M2000Clear.Parameters.AddWithValue("@Tabelle", CurrentTable ?? string.Empty);

            cmd_M2000Clear.ExecuteNonQuery();

            _con.Close();
        }

        private string GetItemBySQL(string sql, params SqlParameter[] parameters)
        {
            if (_con.State != ConnectionState.Open)
                _con.Open();

            // Mapping Tabelle holen
            string DSN = string.Empty;

            SqlCommand cmd_M2000Select = new SqlCommand("", _con);
            cmd_M2000Select.CommandText = "Select DSN from [X_M2000_IDMapping] Where [Tabelle] = @Tabelle AND " + sql;
            cmd_M2000Select.Parameters.AddWithValue("@Tabelle", CurrentTable ?? string.Empty);
            cmd_M2000Select.Parameters.AddRange(parameters);

            // Find row
            SqlDataReader resultTable = cmd_M2000Select.ExecuteReader();
            if (resultTable.HasRows)
            {
                resultTable.Read();
                DSN = resultTable[0].ToString().ToLower();
            }
            resultTable.Close();
            _con.Close();

            return DSN;
        }


        public string GetItemADDsnByIds(string adrNr, string dcGuid)
        {
            int intAdrNr;

            if (int.TryParse(adrNr, out intAdrNr))
            {
                return GetItemBySQL("AdrNr=" + intAdrNr + " and dcGuid=@dcGuid", new SqlParameter("@dcGuid", dcGuid ?? string.Empty));
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// adrfil is passed as a parameter; a null adrfil becomes DBNull, and AdrFil = NULL matches
        /// no row in an SQL comparison, so the result is then an empty string.
        /// </summary>
        public string GetItemADDsnByIds(string adrNr, string dcGuid, string adrfil)
        {
            int intAdrNr;

            if (int.TryParse(adrNr, out intAdrNr))
            {
                return GetItemBySQL("AdrNr=" + intAdrNr + " and dcGuid=@dcGuid and AdrFil = @adrFil",
                    new SqlParameter("@dcGuid", dcGuid ?? string.Empty),
                    new SqlParameter("@adrFil", (object)adrfil ?? DBNull.Value));
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Filters on AdrNr alone, so when that number appears under several DcGUID or AdrFil
        /// values, the first row read is returned.
        /// </summary>
        public string GetItemAdDsnByAdNr(string adrnr)
        {
            int intAdrNr;

            if (int.TryParse(adrnr, out intAdrNr))
            {
                return GetItemBySQL("AdrNr=" + intAdrNr);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Both numbers must parse; adrfil is checked first, and either failure returns an empty
        /// string without a query.
        /// </summary>
        public string GetItemAdDsnByAdNr(string adrnr, string adrfil)
        {
            int intAdrNr, intAdrFil;

            if (!int.TryParse(adrfil, out intAdrFil))
                return String.Empty;

            if (int.TryParse(adrnr, out intAdrNr))
            {
                return GetItemBySQL("AdrNr=" + intAdrNr + " and AdrFil = " + intAdrFil);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Same pattern as the address lookup by ids, but on ObAdrNr; a non-numeric obAdrNr returns
        /// an empty string.
        /// </summary>
        public string GetItemOBJDsnByIds(string obAdrNr, string dcGuid)
        {
            int intObjAdrNr;

            if (int.TryParse(obAdrNr, out intObjAdrNr))
            {
                return GetItemBySQL("ObAdrNr=" + intObjAdrNr + " and dcGuid=@dcGuid", new SqlParameter("@dcGuid", dcGuid ?? string.Empty));
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// ObFil is checked first; both values must parse as int before they are written into the
        /// filter.
        /// </summary>
        public string GetItemObjDsnByObAdrNr(string obAdrNr, string ObFil)
        {
            int intObjNr, intObjFil;

            if (!int.TryParse(ObFil, out intObjFil))
                return String.Empty;


            if (int.TryParse(obAdrNr, out intObjNr))
            {
                return GetItemBySQL("ObAdrNr=" + intObjNr + " and ObFil = " + intObjFil);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// No parsing step, so any string is searched as given; null is searched as an empty
        /// string.
        /// </summary>
        public string GetItemDsnByDcGUID(string dcGUID)
        {
            return GetItemBySQL("DcGUID=@dcGuid", new SqlParameter("@dcGuid", dcGUID ?? string.Empty));
        }
    }

    /// <summary>
    /// Plain data holder with string properties only; values are stored as assigned, without
    /// validation or conversion.
    /// </summary>
    public class CurrentItem
    {
        private string _dsn;
        private string _dsn_Ad;
        private string _dcGuid;
        private string _adrNr;
        private string _obAdrNr;

        public CurrentItem()
        {
        }

        public string Dsn
        {
            get { return _dsn; }
            set { _dsn = value; }
        }

        public string Dsn_Ad
        {
            get { return _dsn_Ad; }
            set { _dsn_Ad = value; }
        }

        public string dcGuid
        {
            get { return _dcGuid; }
            set { _dcGuid = value; }
        }

        public string AdrNr
        {
            get { return _adrNr; }
            set { _adrNr = value; }
        }

        public string ObAdrNr
        {
            get { return _obAdrNr; }
            set { _obAdrNr = value; }
        }
    }
}
