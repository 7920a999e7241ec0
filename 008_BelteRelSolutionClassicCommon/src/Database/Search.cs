using System;
using System.IO;
using System.Text;

using BelteRel.Solution.Classic.Interop;
using System.Text.RegularExpressions;

using BelteRel.Solution.Classic.Common.Manager;

namespace BelteRel.Solution.Classic.Common.Database
{
    public static class Search
    {
        #region Custom Methods
        /// <summary>
        /// Generiert einen SQL-Befehl, mit einem ACL(Berechtigungs) Abfrage für den jeweiligen Benutzer
        /// </summary>
        /// <param name="MainTable">Haupttabelle für die Abfrage</param>
        /// <param name="sWhere">Die Where Anweisung mit der der SQL-Statement erweitertwerden soll.</param>
        /// <returns>SQL-Bedingung als String</returns>
        public static string GetSQLStatementWithACL(Typs.MainTable MainTable, string sWhere)
        {
            string sBefehl = "";
            string sAclString = "";
            bool isArchiv = false;

            // A null sWhere throws; a non-empty one is joined to the ACL condition with AND.
            if (sWhere.Length > 0)
            {
                sBefehl = sWhere + " AND ";
            }

            // ARCHIV reads the AKT table and gets no fArchiv filter, only the ACL condition.
            if (MainTable == Typs.MainTable.ARCHIV)
            {
                MainTable = Typs.MainTable.AKT;
                isArchiv = true;
            }

            string sMainTable = MainTable + ".";
            string[] aUser;
            aUser = Benutzer.CurrentUserGroups();
            int intUserCount = aUser.Length;

            if (sAclString == "")
            {
                // Rows are visible when ACL is NULL or contains any group token or the user token;
                // LIKE makes each test a substring match. Example: groups {"G5","G{1}R"} and user
                // DSN 7 give "(AKT.ACL IS Null OR AKT.ACL LIKE '%G5%' OR AKT.ACL LIKE '%G{1}R%' OR
                // AKT.ACL LIKE '%U7%' )".
                sAclString = "(" + sMainTable + "ACL IS Null ";
                for (int intUser = 0; intUser < intUserCount; intUser++)
                {
                    sAclString = sAclString + "OR " + sMainTable + "ACL LIKE '%" + aUser[intUser] + "%' ";
                }
                sAclString = sAclString + "OR " + sMainTable + "ACL LIKE '%U" + Core.CurrentUserDSN + "%' ";
                sAclString += ")";
            }

            if (!isArchiv)
            {
                if (Core.oDev.BelteRel_InitType == DevApplication.enumInitType.INITTYPE_APPLICATION)
                {
                    if ((bool)Core.oFF.Commands("FCMDUSEARCHIV").Checked)
                    {
                        // The archive command is consulted only in the application init type; when
                        // it is checked, fArchiv values 0 and 1 pass, otherwise only 0.
                        sBefehl = sBefehl + "(" + sMainTable + "fArchiv < 2 AND" + sAclString + ")";
                    }
                    else
                    {
                        sBefehl = sBefehl + "(" + sMainTable + "fArchiv = 0 AND" + sAclString + ")";
                    }
                }
                else
                {
                    sBefehl = sBefehl + "(" + sMainTable + "fArchiv = 0 AND" + sAclString + ")";
                }
            }
            else
            {
                sBefehl = sBefehl + "(" + sAclString + ")";
            }


            return sBefehl;
        }

        /// <summary>
        /// Gibt den String aus einer txt-Datei zurück (vorallem für das Auslesen von SQL-Daten)
        /// </summary>
        /// <param name="sFilename">Dateiname der txt-Datei</param>
        /// <returns>sSQL erfolgreich dann wird die entsprechende Textdatei in einen geeigneten
        /// String zurückgegeben</returns>       
        public static string GetSQLStatementFromFile(string sFilename)
        {

            // Encoding.Default is the system ANSI code page.
            StreamReader oRead = new StreamReader(sFilename, Encoding.Default);
            string sSQL = oRead.ReadToEnd();
            sSQL = GetSQLStatementFromString(sSQL);

            return sSQL;
        }

        /// <summary>
        /// Gibt einen String aufgearbeiteten String zurück
        /// </summary>
        /// <param name="sSQL">Input String</param>
        /// <returns>sSQL erfolgreich dann wird die entsprechende Textdatei in einen geeigneten
        /// String zurückgegeben</returns> 
        public static string GetSQLStatementFromString(string sSQL)
        {
            sSQL = sSQL.Replace("\t", " ");
            // A CRLF pair becomes two spaces here, which the loop below merges into one.
            sSQL = sSQL.Replace("\n\r", " ");
            sSQL = sSQL.Replace("\r", " ");
            sSQL = sSQL.Replace("\n", " ");

            // The loop stops once the only double space left is at position 0, so leading spaces
            // can remain.
            while (sSQL.IndexOf("  ") > 0)
                sSQL = sSQL.Replace("  ", " ");

            return sSQL;
        }

        /// <summary>
        /// Wechselt die Maintables aus (Für den Fall falls man Read Only Ansichten verwendet)
        /// </summary>
        /// <param name="sSQL">SQL Befehl</param>
        /// <returns>sSQL den SQLBefehl für die Abfrage</returns> 
        public static string GetSQLStatementFromStringReplaceACL(string sSQL)
        {
            string sNew = string.Empty;
            string sMainTable;
            foreach (Typs.MainTable mn in Enum.GetValues(typeof(Typs.MainTable)))
            {
                // Looks for the always-true placeholder 'AKT'='AKT' (for each enum name) and
                // replaces it, ignoring case, with that table's ACL condition. A placeholder at
                // position 0 is not replaced.
                sMainTable = "'" + mn + "'='" + mn + "'";
                if (sSQL.IndexOf(sMainTable, StringComparison.CurrentCultureIgnoreCase) > 0)
                {
                    sNew = GetSQLStatementWithACL(mn, "");
                    sSQL = Regex.Replace(sSQL, "(?i)" + sMainTable, sNew);
                }
            }

            return sSQL;
        }

        /// <summary>
        /// Gibt einen SQL-Befehl anhand eines Panes zurück
        /// </summary>
        /// <remarks> Diese Funktion kann mit vorhandenen SQL-Befehlen verrechnet werden</remarks>
        /// <param name="Pane">Ein Typs.Pane Objekt</param>
        /// <param name="sSQL">Ein bestehenden SQL-Befehl</param>
        /// <param name="sColumnName">Ein Spaltenname</param>
        /// <returns>SQL-Befehl für den SQL-Befehl </returns>           
        public static string GetSQLStatementWithWhereFromPane(Typs.Pane Pane, string sSQL, string sColumnName)
        {
            string sNewString = "";

            // Returns an empty string rather than sSQL when the pane has no DSNs. The DSN list is
            // used in IN (...) as it is.
            string dsn = Panes.DSNs(Pane);
            if (dsn != "")
                sNewString = "SELECT * FROM (" + sSQL + ") AS DATA WHERE DATA.DSN in (" + dsn + ")";
            
            return sNewString;
        }

        #endregion
    }
}
