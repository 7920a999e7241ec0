/*
 * Finds the DSN of a record in one of four main tables, from a search term that the user types or
 * the caller passes. SearchDSNGetSQL builds a per-pane query that matches the term exactly against
 * a padded Kennung, or as a prefix against name and keyword columns, limited by the caller's
 * filter and an ACL clause. SearchDSNFromPane runs that query. One hit returns its DSN directly;
 * several hits return a '|'-joined list or open SearchForm for the user to choose; no hit returns
 * an empty string. The prompting overloads return null when the prompt yields nothing.
 */
using System;
using System.Diagnostics;

using BelteRel.Solution.Classic.Common;
using Database = BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    public static class Search
    {
        /// <summary>
        /// Always asks for a term and then takes the list path, so several hits come back as
        /// separate array elements without a dialog. A search with no hit yields an array holding
        /// one empty string.
        /// </summary>
        public static string[] SearchList(BelteRel.Solution.Classic.Common.Typs.Pane Pane)
        {
            string sSearch = InputBox.Show("Suchen", "Bitten geben Sie eine Kennung\noder einen Suchbegriff ein ...", "");

            if (sSearch == null) return null;
            if (sSearch == "") return null;

            string dsn = SearchDSNFromPane(Pane, sSearch, "", true, false);

            return dsn.Split('|');
        }

        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane)
        {
            return SearchDSN(Pane, false);
        }

        /// <summary>
        /// multiSelect lets the SearchForm grid accept several rows when more than one record
        /// matches.
        /// </summary>
        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane, bool multiSelect)
        {
            string sSearch = InputBox.Show("Daten manuell zuweisen", "Bitten geben Sie eine Kennung\noder einen Suchbegriff ein ...", "");

            // If no search request is found, return null (no selection)
            if (sSearch == null) return null;
            if (sSearch == "") return null;

            // If a search request is found, seach for the search request in datasource and return a DSN
            return SearchDSN(Pane, sSearch, multiSelect);
        }

        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch)
        {
            return SearchDSN(Pane, sSearch, false);
        }

        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, bool multiSelect)
        {
            return SearchDSN(Pane, sSearch, "", multiSelect);
        }

        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere)
        {
            return SearchDSN(Pane, sSearch, sWhere, false);
        }

        /// <summary>
        /// An empty term prompts once more; if that prompt is also left empty, the result is ""
        /// rather than null.
        /// </summary>
        public static string SearchDSN(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere, bool multiSelect)
        {
            if (sSearch == "")
            {
                sSearch = InputBox.Show("Daten manuell zuweisen", "Bitten geben Sie eine Kennung\noder einen Suchbegriff ein ...", "");
                if (sSearch == "") return "";
            }

            // Wenn ein Suchbegriff gefunden wurde, dann suche in den Daten nach dem Suchbegriff, und gib eine DSN zurück
            return SearchDSNFromPane(Pane, sSearch, sWhere, multiSelect);
        }


        /// <summary>
        /// Diese Funktion sucht in den Hauptdateien nach einem Datensatz der z.B. die Kennung enthält.
        /// 
        /// Diese Funktion sollte nicht mehr verwendet werden !!! 
        /// </summary>
        /// <param name="Pane">Gibt an in welcher Datei der Suchbegriff gefunden werden soll</param>
        /// <param name="sSearch">Gibt den Suchbegriff an</param>
        private static string SearchDSNFromPane(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere)
        {
            return SearchDSNFromPane(Pane, sSearch, sWhere, false);
        }

        private static string SearchDSNFromPane(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere, bool multiSelect)
        {
            return SearchDSNFromPane(Pane, sSearch, sWhere, false, multiSelect);
        }

        /// <summary>
        /// list chooses between returning every hit and letting the user pick one; multiSelect
        /// matters only in the picking case.
        /// </summary>
        private static string SearchDSNFromPane(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere, bool list, bool multiSelect)
        {
            string functionReturnValue = "";
            string sSQL;
            System.Data.DataTable dT;

            sSQL = SearchDSNGetSQL(Pane, sSearch, sWhere);

            Debug.Print(sSQL);

            dT = Database.Connectivity.GetDataTable(sSQL);

            if (dT.Rows.Count == 1)
            {
                // Column 0 is DSN in every query that SearchDSNGetSQL builds.
                functionReturnValue = dT.Rows[0][0].ToString();
            }
            else if (dT.Rows.Count > 1)
            {
                if (list)
                {
                    foreach (System.Data.DataRow dr in dT.Rows)
                    {
                        // Example: hits with DSNs a and b give "a|b|", which is trimmed below to
                        // "a|b".
                        functionReturnValue = functionReturnValue + dr["DSN"].ToString() + "|";
                    }

                    if (functionReturnValue != string.Empty)
                    {
                        functionReturnValue = functionReturnValue.Substring(0, functionReturnValue.Length - 1);
                    }
                }
                else
                {
                    SearchForm ocs = new SearchForm();

                    if (multiSelect)
                    {
                        ocs.dataGridView.MultiSelect = true;
                    }

                    // Values to be used for binding to the grid on the search form
                    ocs.dT = dT;
                    ocs.Pane = Pane;

                    ocs.ShowDialog();
                    // If the form leaves ResultDSN empty, the result stays "".
                    if (ocs.ResultDSN != "")
                    {
                        functionReturnValue = ocs.ResultDSN;
                    }

                    ocs.Dispose();
                }
            }
            else
            {
                functionReturnValue = string.Empty;
            }

            return functionReturnValue ?? string.Empty;
        }

        /// <summary>
        /// sWhere is wrapped as "AND (...) " so that it joins the search conditions. In the term,
        /// '*' becomes the SQL wildcard '%' and single quotes are doubled before the term is placed
        /// inside quoted literals.
        /// </summary>
        private static string SearchDSNGetSQL(BelteRel.Solution.Classic.Common.Typs.Pane Pane, string sSearch, string sWhere)
        {
            string sSQL = "";
            string sLand = "";
            string[] sSearchList;

            if (sWhere != "")
            {
                sWhere = "AND (" + sWhere + ") ";
            }

            string sSearchPlzOrt = sSearch.Replace("*", "%").Replace("'", "''");
            // ACL clause for the pane's main table, appended after " and " in every query, so hits
            // are limited to records the ACL statement admits.
            string sAcl = Database.Search.GetSQLStatementWithACL(Typs.ToMainTable(Pane), "");

            Debug.Print(sAcl);

            switch (Pane)
            {
                case BelteRel.Solution.Classic.Common.Typs.Pane.F_AD:
                    // For addresses, "term,place" with the comma at index 2 or later searches the
                    // term as usual and adds a prefix match on Ort; for example, "abc,xy" adds and
                    // (Ort like 'xy%'). A comma at index 0 or 1 is left in the term.
                    if (sSearchPlzOrt.IndexOf(",") > 1)
                    {
                        sSearchList = sSearchPlzOrt.Split(',');
                        sSearchPlzOrt = sSearchList[0];
                        sLand = "and (Ort like '" + sSearchList[1] + "%') ";
                    }
                    // Kennung must equal the padded form from ConvertSearchKennung, while the
                    // other columns match anything that starts with the term.
                    sSQL = "Select TOP 100 PERCENT [DSN], [Kennung], [NAME], [FIRMA], [STRAßE], [LAND_PLZ], [ORT] from AD where (Kennung = '" + ConvertSearchKennung(sSearchPlzOrt) + "' or IDX_Name like '" + sSearchPlzOrt +
                            "%' or IDX_Firma like '" + sSearchPlzOrt + "%' or Stichwort like '" + sSearchPlzOrt +
                            "%' or Stichwort2 like '" + sSearchPlzOrt + "%') " + sLand + sWhere + " and " + sAcl +
                            "order by Kennung";
                    break;
                case BelteRel.Solution.Classic.Common.Typs.Pane.F_OBJ:
                    sSQL = "Select TOP 100 PERCENT [DSN], [KENNUNG], [INTERN]  from OBJ where (Kennung = '" + ConvertSearchKennung(sSearchPlzOrt) + "' or Intern like '" + sSearchPlzOrt + "%' or Stichwort like '" + sSearchPlzOrt + "%') " + sWhere + " and " + sAcl + "order by Kennung";
                    break;
                case BelteRel.Solution.Classic.Common.Typs.Pane.F_AKT:
                    sSQL = "Select  TOP 100 PERCENT [DSN], [KENNUNG], [SUBJECT]  from AKT where (Kennung = '" + ConvertSearchKennung(sSearchPlzOrt) + "' or Stichwort1 like '" + sSearchPlzOrt + "%' or Stichwort2 like '" + sSearchPlzOrt + "%') " + sWhere + " and " + sAcl + "order by Kennung";
                    break;
                case BelteRel.Solution.Classic.Common.Typs.Pane.F_PROJEKTE:
                    sSQL = "Select TOP 100 PERCENT [DSN], [KENNUNG], [BEZEICHNUNG] from PROJEKTE where (Kennung = '" + ConvertSearchKennung(sSearchPlzOrt) + "' or Bezeichnung like '" + sSearchPlzOrt + "%' or Stichwort like '" + sSearchPlzOrt + "%' or Stichwort2 like '" + sSearchPlzOrt + "%') " + sWhere + " and " + sAcl + "order by Kennung";
                    break;
                default:
                    sSQL = "";
                    break;
            }

            return sSQL;
        }

        /// <summary>
        /// Rebuilds the term as its non-digit characters, then spaces, then its digits, to a total
        /// width of 10. For example, "A12" gives "A", 7 spaces and "12", and "1A2" gives "A", 8
        /// spaces and "12". A term of 10 or more characters gives "", since the padding would be
        /// below 1.
        /// </summary>
        private static string ConvertSearchKennung(string strValue)
        {
            int i;
            string strZahlen = "";
            string strText = "";

            for (i = 0; i < strValue.Length; i++)
            {
                if (Utils.IsNumeric(strValue.Substring(i, 1)))
                {
                    strZahlen += strValue.Substring(i, 1);
                }
                else
                {
                    strText += strValue.Substring(i, 1);
                }
            }

            string strGesamt;
            double lngBreite;
            string strZeichen = "          "; //10x Leerzeichen
            
            lngBreite = 10 - (double)strZahlen.Length - (double)strText.Length;

            if (lngBreite < 1)
            {
                strGesamt = "";
            }
            else
            {
                strGesamt = strText + strZeichen.Substring(0, 10 - strZahlen.Length - strText.Length) + strZahlen;
            }
            
            return strGesamt;
        }


    }
}
