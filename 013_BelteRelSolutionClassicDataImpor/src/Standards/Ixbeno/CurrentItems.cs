/*
 * Creates, fills and queries the SQL Server table X_Ixbeno_IDMapping over one shared
 * SqlConnection. Each row of the table is tagged with CurrentTable in its Tabelle column.
 * EstablishIDMappingTable creates the table and its lookup index on first use, then writes one
 * mapping row per source row. GetItemDSNByIds reads a DSN back by key, and ClearMappingTable
 * deletes all rows for the current table. Every method opens _con if it is closed and closes it
 * when done. CurrentTable should be set before writing or reading, because every statement filters
 * or tags by it. The List<CurrentItem> base is not used by any method here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Keeps X_Ixbeno_IDMapping, which maps source key columns per table to generated DSNs. The
    /// connection must be set with SetBelteRelConnection before any other method is called.
    /// </summary>
    public class CurrentItems : List<CurrentItem>
    {
        /// <summary>
        /// Raised once per source row, before that row is processed, and only if a handler is
        /// attached; it lets a caller advance a progress bar.
        /// </summary>
        public event ProgressBarValueAdd ProceedStep;

        /// <summary>
        /// Defaults to the empty string, so until CurrentTable is set, rows are written and read
        /// with Tabelle = ''.
        /// </summary>
        private string _currentTable = string.Empty;

        public CurrentItems() : base() { }

        /// <summary>
        /// Replaces whatever connection _con held with the one Connectivity returns.
        /// </summary>
        public void SetBelteRelConnection()
        {
            _con = Connectivity.GetConnection();
        }

        public string CurrentTable
        {
            get
            {
                return _currentTable;
            }
            set
            {
                _currentTable = value;
            }
        }

        /// <summary>
        /// Shared by every method; each method opens it on demand and closes it again, so it is
        /// left closed between calls.
        /// </summary>
        private SqlConnection _con = null;

        /// <summary>
        /// Einmalig nach jedem Import Vorgang die Dateien für die DSN Zuordnung erstellen
        /// </summary>
        /// <param name="firstRun">Sind die Tabellen bereits angelegt?</param>
        public void EstablishIDMappingTable(DataTable currentIxbenoDt, bool firstRun)
        {
            // Prüfen, sind bereits Indexdateien vorhanden?
            SqlCommand scExec = new SqlCommand();
            // Yields a single cell, 1 if the mapping table exists and 0 if not.
            string sQuery = "select case when exists((select * from information_schema.tables where table_name = 'X_Ixbeno_IDMapping')) then 1 else 0 end";
            scExec.CommandText = sQuery;
            scExec.CommandType = CommandType.Text;

            // Built from the command text alone. Fill opens the closed connection itself and
            // closes it again afterwards.
            SqlDataAdapter da = new SqlDataAdapter(scExec.CommandText, this._con);
            DataTable dt = new DataTable();

            try
            {
                da.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Treats a 0 or an empty result as "table missing" and creates it.
            if(string.IsNullOrEmpty(dt.Rows[0][0].ToString()) || dt.Rows[0][0].ToString() == "0")
            {

                #region Query

                string sQ = string.Empty;
                // Column widths limit the data: Tabelle holds at most 10 characters, ID_Nr 12 and
                // LFDNR 9, and GRUPPE is a smallint. Source values must fit these widths for the
                // inserts below to succeed.
                sQ += "CREATE TABLE [dbo].[X_Ixbeno_IDMapping](\r\n";
                sQ += "	[DSN] [uniqueidentifier] NOT NULL,\r\n";
                sQ += "	[Tabelle] [nvarchar](10) NOT NULL,\r\n";
                sQ += "	[ID_Nr] [nvarchar](12) NULL,\r\n";
                sQ += "	[LFDNR] [nvarchar](9) NULL,\r\n";
                sQ += "	[GRUPPE] [smallint] NULL,\r\n";
                sQ += " CONSTRAINT [PK_X_Ixbeno_IDMapping] PRIMARY KEY CLUSTERED \r\n";
                sQ += "(\r\n";
                sQ += "	[DSN] ASC\r\n";
                sQ += ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n";
                sQ += ") ON [PRIMARY]\r\n";

                scExec.CommandText = sQ;
                // The command was built without a connection and only its text was used so far, so
                // the connection must be attached before it executes.
                scExec.Connection = this._con;

                #endregion

                if (_con.State != ConnectionState.Open)
                {
                    _con.Open();
                }

                try
                {
                    scExec.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                #region Query

                string sQ2 = string.Empty;
                sQ2 += "\r\n";
                // Indexes exactly the columns that the existence check and GetItemDSNByIds filter
                // on.
                sQ2 += "CREATE NONCLUSTERED INDEX [Ixbeno_DSN_By_IDs] ON [dbo].[X_Ixbeno_IDMapping] \r\n";
                sQ2 += "(\r\n";
                sQ2 += "	[Tabelle] ASC,\r\n";
                sQ2 += "	[ID_Nr] ASC,\r\n";
                sQ2 += "	[LFDNR] ASC,\r\n";
                sQ2 += "	[GRUPPE] ASC\r\n";
                sQ2 += ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n";

                scExec.CommandText = sQ2;
                #endregion

                try
                {
                    scExec.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Calls the method again after creating the table. The existence check then
                // returns 1, so the second call goes on to write the rows.
                EstablishIDMappingTable(currentIxbenoDt, firstRun);
                return;
            }


            try
            {

                foreach (System.Data.DataRow dr in currentIxbenoDt.Rows)
                {
                    if (ProceedStep != null)
                    {
                        ProceedStep();
                    }

                    string sSqlWhere = string.Empty;
                    string sSqlColumn = string.Empty;
                    string sSqlValues = string.Empty;

                    // Pumps the Windows message queue so the UI stays responsive during long
                    // loops.
                    Application.DoEvents();

                    // Every column of the source row becomes both a filter and an inserted value,
                    // so column names in currentIxbenoDt must match columns of the mapping table.
                    foreach (DataColumn dc in dr.Table.Columns)
                    {
                        // Where Bedingung zusammensetzen
                        sSqlWhere = sSqlWhere + "|" + "[" + dc.ColumnName + "] = '" + dr[dc.ColumnName].ToString().Replace("\0", "0").Replace("'", "''") + "'";

                        // Keeps column names and values in the same order, so the INSERT pairs
                        // them correctly.
                        sSqlColumn = sSqlColumn + "|" + dc.ColumnName;
                        sSqlValues = sSqlValues + "|'" + dr[dc.ColumnName].ToString().Replace("\0", "0").Replace("'", "''") + "'";
                    }

                    // Empty only when the source table has no columns; such rows are skipped.
                    if (!string.IsNullOrEmpty(sSqlWhere))
                    {
                        // Drops the leading "|" and turns the rest into SQL separators. Example: a
                        // row with ID_Nr = "A'1" and LFDNR = "7" gives the where clause [ID_Nr] =
                        // 'A''1' AND [LFDNR] = '7', the columns ID_Nr, LFDNR, and the values
                        // 'A''1', '7'. Quotes are doubled and "\0" becomes "0" first.
                        sSqlWhere = sSqlWhere.Substring(1).Replace("|", " AND ");
                        sSqlColumn = sSqlColumn.Substring(1).Replace("|", ", ");
                        sSqlValues = sSqlValues.Substring(1).Replace("|", ", ");

                        // On a first run, each row is inserted without a check. Every call
                        // therefore adds a fresh row with a new DSN, even for keys already
                        // present.
                        if (firstRun)
                        {
                            if (_con.State != ConnectionState.Open)
                            {
                                _con.Open();
                            }

                            // Datensatz hinzufügen
                            SqlCommand cmdExec = new SqlCommand();
                            cmdExec.Connection = _con;
                            // NewID() creates the DSN on the server, so the caller never sees it
                            // here; it is read back later through GetItemDSNByIds.
                            cmdExec.CommandText = "Insert Into [X_Ixbeno_IDMapping] (DSN, Tabelle, " + sSqlColumn + ") Values (NewID(),'" + this.CurrentTable.Replace("'", "''") + "'," + sSqlValues + ")";
                            cmdExec.ExecuteNonQuery();
                        }
                        else
                        {
                            if (_con.State != ConnectionState.Open)
                            {
                                _con.Open();
                            }

                            SqlCommand cmdExec = new SqlCommand();
                            cmdExec.Connection = _con;

                            // Prüfen ob Datensatz schon exisitert in Index.
                            cmdExec.CommandText = "Select * from [X_Ixbeno_IDMapping] Where [Tabelle] = '" + this.CurrentTable.Replace("'", "''") + "' AND " + sSqlWhere;

                            // The reader must be closed before another command runs on the same
                            // connection, which is why it is closed before the insert.
                            SqlDataReader dr0 = cmdExec.ExecuteReader();

                            if (!dr0.HasRows)
                            {
                                dr0.Close();

                                // Datensatz hinzufügen
                                SqlCommand cmdExec1 = new SqlCommand();
                                cmdExec1.Connection = _con;
                                cmdExec1.CommandText = "Insert Into [X_Ixbeno_IDMapping] (DSN, Tabelle, " + sSqlColumn + ") Values (NewID(),'" + this.CurrentTable.Replace("'", "''") + "'," + sSqlValues + ")";
                                cmdExec1.ExecuteNonQuery();
                            }
                            // Reached in both branches. Closing an already closed SqlDataReader
                            // has no effect.
                            dr0.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on error, so the connection is always left closed when the
                // method returns.
                _con.Close();

                da = null;
                scExec = null;
            }
        }

        /// <summary>
        /// Has one member, DSN, which is the only column GetItemBySQL can return.
        /// </summary>
        public enum MappingResultType
        {
            DSN
        }

        /// <summary>
        /// Appends sql as a raw WHERE fragment after the Tabelle filter, so the caller must escape
        /// its values. It returns the DSN of the first matching row in lower case, or an empty
        /// string if no row matches.
        /// </summary>
        private string GetItemBySQL(string sql, MappingResultType resultType)
        {
            if (_con.State != ConnectionState.Open)
            {
                _con.Open();
            }

            string strReturn = string.Empty;
            string returnField = string.Empty;

            SqlCommand cmdExecReader = new SqlCommand("", _con);
            cmdExecReader.CommandText = "Select DSN from [X_Ixbeno_IDMapping] Where [Tabelle] = '" + this.CurrentTable.Replace("'", "''") + "' AND " + sql;

            SqlDataReader dr = cmdExecReader.ExecuteReader();
            // If several rows match, only the first row the server returns is used.
            if (dr.HasRows)
            {
                dr.Read();

                switch (resultType)
                {
                    case MappingResultType.DSN:
                        returnField = "DSN";
                        break;
                }

                if (!string.IsNullOrEmpty(returnField))
                {
                    // Lower-cases the GUID text, so callers compare DSNs in lower case.
                    strReturn = dr[returnField].ToString().ToLower();
                }
            }
            dr.Close();

            _con.Close();
            return strReturn;
        }

        /// <summary>
        /// id_Nr and lfdnr must not be null, because Replace is called on them. An empty gruppe
        /// adds no group filter and matches any group. Example: ("12", "3", "") builds ID_Nr = '12'
        /// AND LFDNR = '3'.
        /// </summary>
        public string GetItemDSNByIds(string id_Nr, string lfdnr, string gruppe)
        {
            string sql = string.Empty;

            sql = "ID_Nr = '" + id_Nr.Replace("\0", "0").Replace("'", "''") + "' AND LFDNR = '" + lfdnr.Replace("\0", "0").Replace("'", "''") + "'";

            if (!string.IsNullOrEmpty(gruppe))
            {
                sql = sql + " AND GRUPPE = '" + gruppe.Replace("\0", "0").Replace("'", "''") + "'";
            }

            return this.GetItemBySQL(sql, MappingResultType.DSN);
        }

        /// <summary>
        /// Deletes every mapping row tagged with CurrentTable and leaves rows of other tables
        /// untouched. With CurrentTable still empty, it deletes the rows tagged ''.
        /// </summary>
        public void ClearMappingTable()
        {
            if (_con.State != ConnectionState.Open)
            {
                _con.Open();
            }

            SqlCommand cmdExecReader = new SqlCommand("", _con);
            cmdExecReader.CommandText = "Delete from [X_Ixbeno_IDMapping] Where [Tabelle] = '" + this.CurrentTable.Replace("'", "''") + "'";
            cmdExecReader.ExecuteNonQuery();

            _con.Close();
        }

    }

    /// <summary>
    /// Holds a DSN and its key values, plus a second set with the _AD suffix. The constructors
    /// replace "\0" with "0" in every key field but not in the DSNs. A null key argument throws,
    /// because Replace is called on it.
    /// </summary>
    public class CurrentItem
    {
        public string DSN = string.Empty;
        public string ID_Nr = string.Empty;
        public string LFDNR = string.Empty;
        public string Gruppe = string.Empty;

        public string DSN_AD = string.Empty;
        public string ID_Nr_AD = string.Empty;
        public string LFDNR_AD = string.Empty;
        public string Gruppe_AD = string.Empty;

        public CurrentItem() { }

        public CurrentItem(string dsn, string id, string lfdnr, string gruppe)
        {
            this.DSN = dsn;
            this.ID_Nr = id.Replace("\0", "0");
            this.LFDNR = lfdnr.Replace("\0", "0");
            this.Gruppe = gruppe.Replace("\0", "0");
        }

        public CurrentItem(string dsn, string id, string lfdnr, string gruppe, string dsn_ad, string id_ad, string lfdnr_ad, string gruppe_ad)
        {
            this.DSN = dsn;
            this.ID_Nr = id.Replace("\0", "0");
            this.LFDNR = lfdnr.Replace("\0", "0");
            this.Gruppe = gruppe.Replace("\0", "0");

            this.DSN_AD = dsn_ad;
            this.ID_Nr_AD = id_ad.Replace("\0", "0");
            this.LFDNR_AD = lfdnr_ad.Replace("\0", "0");
            this.Gruppe_AD = gruppe_ad.Replace("\0", "0");
        }
    }
}
