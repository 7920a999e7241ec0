/*
 * Reads and writes rows of the table named by a Typs.MainTable value, each row found by its DSN
 * column. Save writes one field of an existing row through oFF, with an optional password, and
 * shows a message box instead of throwing when the COM error code equals DBE_E_NOTABLE. GetTopDSN
 * follows the row's own <table>_DSN column one step to another row of the same table.
 * GetLinkCaption builds a short display text for a row of AD, AKT, OBJ or PROJEKTE through
 * oDevBase, and hands AD rows to GetCaptionAD. The methods share no state, and each call runs its
 * own queries.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;

using ADODB;
using Microsoft.VisualBasic;

using BelteRel.Classic;

using static BelteRel.Solution.Classic.Common.Core;

namespace BelteRel.Solution.Classic.Common.DatabaseTables
{
    public static class MainTable
    {
        /// <summary>
        /// COM error code compared with COMException.ErrorCode in Save; it is the only code Save
        /// handles itself.
        /// </summary>
        private const int DBE_E_NOTABLE = -2146825023;

        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sMainTableField, string sEingabe)
        {
            // Passes an empty password, which makes the five-argument overload use the
            // GetRecordset and UpdateRecordset calls that take no password.
            Save(MainTable, sMainTableDSN, sMainTableField, sEingabe, "");
        }

        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sMainTableField, string sEingabe, string sPwd)
        {
            try
            {
                // Selects the row by DSN; the table name is the enum value's name, so it must
                // match a table in the database.
                var strSQLQuery = "Select * from " + MainTable.ToString() + " where DSN = " + oFFUtil.SqlUid(sMainTableDSN);
                Recordset oRS;
                // An empty password selects the calls without a password argument; the same test
                // is repeated for the update, so the read and the write use the same pair of
                // calls.
                if (sPwd != "")
                {
                    oRS = oFF.GetRecordset(strSQLQuery, sPwd);
                }
                else
                {
                    oRS = oFF.GetRecordset(strSQLQuery);
                }

                // When no row has this DSN, nothing is written and no error is raised; Save never
                // inserts a row.
                if (!oRS.EOF)
                {
                    // A null input clears the field to database NULL, while an empty string stores
                    // an empty string.
                    if (sEingabe == null)
                    {
                        oRS.Fields[sMainTableField].Value = DBNull.Value;
                    }
                    else
                    {
                        oRS.Fields[sMainTableField].Value = sEingabe;
                    }

                    if (sPwd != "")
                    {
                        oFF.UpdateRecordset(oRS, sPwd);
                    }
                    else
                    {
                        oFF.UpdateRecordset(oRS);
                    }
                }
            }
            catch (COMException ex)
            {
                string sMsg;
                // Only DBE_E_NOTABLE produces a message, naming the field and table that were
                // passed in. Every other COM error is passed on to the caller.
                switch (ex.ErrorCode)
                {
                    case DBE_E_NOTABLE:

                        sMsg = "";
                        sMsg += "Fehler in der Konfiguration:" + "\r\n" + Environment.NewLine;
                        sMsg += "Das Feld [{0}] existiert nicht in der Tabelle [{1}]." + "\r\n" + Environment.NewLine;
                        sMsg += "Lösung: Wenden Sie sich an Ihren BelteRel Administrator und prüfen Sie bitte die Konfiguaration.";

                        // The German template goes through LanguagePack before string.Format fills
                        // {0} with the field and {1} with the table, so a translation must keep
                        // both placeholders. Each line ends with "\r\n" plus Environment.NewLine,
                        // which leaves a blank line between lines.
                        sMsg = string.Format(LanguagePack.TranslateStringUnicode(sMsg), sMainTableField.ToString(), MainTable.ToString());
                        MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Returns "" when the row is missing, when its link column is empty or NULL, or when the
        /// linked row cannot be found.
        /// </summary>
        public static string GetTopDSN(Typs.MainTable MainTable, string sMainTableDSN)
        {
            string sOutPutDSN = "";
            var strSQLQuery = "Select * from " + MainTable.ToString() + " where DSN = " + oFFUtil.SqlUid(sMainTableDSN);

            DataTable oDataTableTop = Database.Connectivity.GetDataTable(strSQLQuery);
            if (oDataTableTop != null && oDataTableTop.Rows.Count > 0)
            {
                // The link column is named after the table plus "_DSN", so for a table value T the
                // column is T_DSN. A NULL here becomes "" through ToString, which ends the lookup.
                string sTopMainTableDSN = oDataTableTop.Rows[0][MainTable + "_DSN"].ToString();
                if (sTopMainTableDSN != "")
                {
                    // Only one step is followed: if row X links to Y, the result is Y's DSN when a
                    // row Y exists, and Y's own link is not read.
                    strSQLQuery = "Select * from " + MainTable.ToString() + " where DSN = " + oFFUtil.SqlUid(sTopMainTableDSN);
                    var oDataTableTopTop = Database.Connectivity.GetDataTable(strSQLQuery);
                    if (oDataTableTopTop != null && oDataTableTopTop.Rows.Count > 0)
                    {
                        sOutPutDSN = oDataTableTopTop.Rows[0]["DSN"].ToString();
                    }
                }

            }
            return sOutPutDSN;
        }

        public static string GetLinkCaption(Typs.MainTable MainTable, string sDSN)
        {
            return GetLinkCaption(MainTable, sDSN, false);
        }

        public static string GetLinkCaption(Typs.MainTable MainTable, string sDSN, bool bLongOutPutFormat)
        {
            string strSQLQuery;
            Recordset oRS;
            string sOutPut;
            // A null or empty DSN returns "" before any query runs.
            if (sDSN == null || sDSN == "")
            {
                return "";
            }
            // The name is compared in upper case, so the casing of the enum name does not matter;
            // any other table yields "".
            switch (MainTable.ToString().ToUpper())
            {
                case "AD":
                    sOutPut = GetCaptionAD(sDSN, bLongOutPutFormat);
                    break;
                case "AKT":
                    strSQLQuery = "Select * From AKT where DSN = " + oFFUtil.SqlUid(sDSN);
                    oRS = oDevBase.FF_GetRecordset(strSQLQuery);
                    if (!oRS.EOF)
                    {
                        // Kennung and Subject are joined by a space, trimmed and cut to at most
                        // 100 characters; a NULL field adds nothing to the text.
                        sOutPut = oRS.Fields["Kennung"].Value + " " + oRS.Fields["Subject"].Value;
                        sOutPut = Strings.Left(sOutPut.Trim(), 100);
                    }
                    else
                    {
                        // A fixed text is returned when the query finds no row, and this text is
                        // not cut to 100 characters.
                        return "archiviert oder keine Leseberechtigung";
                    }
                    break;
                case "OBJ":
                    strSQLQuery = "Select * From OBJ where DSN = " + oFFUtil.SqlUid(sDSN);
                    oRS = oDevBase.FF_GetRecordset(strSQLQuery);
                    if (!oRS.EOF)
                    {
                        sOutPut = oRS.Fields["Kennung"].Value + " " + oRS.Fields["INTERN"].Value;
                        sOutPut = Strings.Left(sOutPut.Trim(), 100);
                    }
                    else
                    {
                        return "archiviert oder keine Leseberechtigung";
                    }
                    break;
                case "PROJEKTE":
                    strSQLQuery = "Select * From PROJEKTE where DSN = " + oFFUtil.SqlUid(sDSN);
                    oRS = oDevBase.FF_GetRecordset(strSQLQuery);
                    if (!oRS.EOF)
                    {
                        sOutPut = oRS.Fields["Kennung"].Value + " " + oRS.Fields["BEZEICHNUNG"].Value;
                        sOutPut = Strings.Left(sOutPut.Trim(), 100);
                    }
                    else
                    {
                        return "archiviert oder keine Leseberechtigung";
                    }

                    break;
                default:
                    sOutPut = "";
                    break;
            }
            return sOutPut;

        }

        /// <summary>
        /// The short form is one line joined by ", ", and the long form puts each part on its own
        /// "\r\n" line. Both are trimmed and cut to 100 characters.
        /// </summary>
        private static string GetCaptionAD(string sDSN, bool bLongOutPutFormat)
        {
            string outPutstring = "";
            var strSQLQuery = "Select * from AD where DSN = " + oFFUtil.SqlUid(sDSN);
            Recordset oRS = oDevBase.FF_GetRecordset(strSQLQuery);
            if (oRS.EOF)
            {
                return "archiviert oder keine Leseberechtigung";
            }
            if (!bLongOutPutFormat)
            {
                // Adding "" turns a NULL field into an empty string, so NULL and empty are treated
                // alike.
                if (oRS.Fields["FIRMA"].Value + "" != "") { outPutstring += oRS.Fields["FIRMA"].Value; }
                if (oRS.Fields["NAME"].Value + "" != "")
                {
                    if (outPutstring != "") { outPutstring = outPutstring + ", "; }
                    outPutstring += oRS.Fields["NAME"].Value;
                }
                // The postal code is written only together with the place. Example: FIRMA "A",
                // NAME empty, LAND_PLZ "D-1" and ORT "B" give "A, D-1 B".
                if (oRS.Fields["Ort"].Value + "" != "")
                {
                    if (outPutstring != "") { outPutstring = outPutstring + ", "; }
                    if (oRS.Fields["LAND_PLZ"].Value + "" != "")
                    {
                        outPutstring = outPutstring + oRS.Fields["LAND_PLZ"].Value + " " + oRS.Fields["ORT"].Value;
                    }
                    else
                    {
                        outPutstring += oRS.Fields["ORT"].Value;
                    }

                    outPutstring = outPutstring.Trim();
                }
            }
            else
            {
                outPutstring = oRS.Fields["FIRMA"].Value + "";
                if (outPutstring != "") { outPutstring += "\r\n"; }
                outPutstring += oRS.Fields["Name"].Value;
                // Trimming after each part removes the line break added before an empty part, so
                // empty fields leave no blank lines; with FIRMA empty and Name "N", the text
                // starts with "N".
                outPutstring = outPutstring.Trim();
                if (outPutstring != "") { outPutstring += "\r\n"; }
                outPutstring += oRS.Fields["STRAßE"].Value;
                outPutstring = outPutstring.Trim();
                if (outPutstring != "") { outPutstring += "\r\n"; }
                outPutstring = outPutstring + oRS.Fields["LAND_PLZ"].Value + " " + oRS.Fields["ORT"].Value;
                outPutstring = outPutstring.Trim();
                if (outPutstring != "") { outPutstring += "\r\n"; }
                outPutstring += oRS.Fields["TELEFON"].Value;
                // Tabs in any field become " - ".
                outPutstring = outPutstring.Replace("\t", " - ");

            }
            outPutstring = outPutstring.Trim();
            // Strings.Left cuts the text to at most 100 characters and returns all of it when it
            // is shorter.
            outPutstring = Strings.Left(outPutstring, 100);
            return outPutstring;
        }
    }
}
