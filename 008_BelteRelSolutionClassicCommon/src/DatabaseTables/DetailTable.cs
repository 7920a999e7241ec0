/*
 * Reads and writes field contents (detail rows) that belong to a main-table record, using ADODB
 * recordsets for writing and DataTables for reading. Save looks up the field type in FLDART.
 * SaveFast gets the field type's DSN, type code and format from the caller instead. Both either
 * delete the matching detail rows when the value is empty, or reuse or insert one row and fill its
 * display text and its string and numeric range columns according to the type code. The
 * FormatField overloads convert values to display text, both for these writes and for callers. Get
 * reads rows back and can walk up the main-table hierarchy.
 */
using System;


using System.Windows.Forms;
using ADODB;
using System.Data;
using Microsoft.VisualBasic;
using BelteRel.Classic;

namespace BelteRel.Solution.Classic.Common.DatabaseTables
{
    /// <summary>
    /// Holds no state of its own: every member works through Core.oFF, Core.oFFUtil, LanguagePack
    /// and the database helpers, so calls can be made in any order.
    /// </summary>
    public static class DetailTable
    {
        #region Save
        /// <summary>
        /// Speichert die Feldartinhalte zu einem bestimmten Haupttabellendatensatz.
        /// </summary>
        /// <param name="MainTable">Haupttabelle</param>
        /// <param name="sMainTableDSN">DSN der Haupttabelle</param>
        /// <param name="sFldArtKuerzel">Feldart-Identifkation mittels des Kurzzeichens</param>
        /// <param name="sEingabe">Eingabeinhalt</param>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sFldArtKuerzel, string sEingabe)
        {
            // The shorter overloads all forward to the nine-argument Save. The defaults are: an
            // empty detail DSN, so an existing row of this field type is reused or a new one is
            // created; no option identifier, so Bezeichnung is used later; an empty ACL, which is
            // stored as null; and no automatic creation of missing options. This overload
            // identifies the field type by Kürzel.
            Save(MainTable, sMainTableDSN, "", Typs.FldArtIdentifier.Kürzel, sFldArtKuerzel, null, sEingabe, "", false);
        }

        /// <summary>
        /// Same as the Kürzel overload, but writes sACL into the ACL column when it is non-empty.
        /// </summary>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sFldArtKuerzel, string sEingabe, string sACL)
        {
            Save(MainTable, sMainTableDSN, "", Typs.FldArtIdentifier.Kürzel, sFldArtKuerzel, null, sEingabe, sACL, false);
        }

        /// <summary>
        /// Lets the caller choose which FLDART column the identifier string is compared against.
        /// </summary>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, string sEingabe)
        {
            Save(MainTable, sMainTableDSN, "", FldArtIdentifier, sFldArtIdentifier, null, sEingabe, "", false);
        }

        /// <summary>
        /// Passing a detail DSN restricts the write to that one row, or creates a row with that DSN
        /// if none matches.
        /// </summary>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, string sEingabe)
        {
            Save(MainTable, sMainTableDSN, sDetTableDSN, FldArtIdentifier, sFldArtIdentifier, null, sEingabe, "", false);
        }

        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, string sEingabe, string sACL)
        {
            Save(MainTable, sMainTableDSN, "", FldArtIdentifier, sFldArtIdentifier, null, sEingabe, sACL, false);
        }

        /// <summary>
        /// The option identifier only matters for option-type fields (TYP 0). It selects the
        /// FLDARTOP column that the value is matched against.
        /// </summary>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, Typs.FldArtOpIdentifier? FldArtOpIdentifier, string sValue)
        {
            Save(MainTable, sMainTableDSN, sDetTableDSN, FldArtIdentifier, sFldArtIdentifier, FldArtOpIdentifier, sValue, "", false);
        }


        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, Typs.FldArtOpIdentifier? FldArtOpIdentifier, string sValue, string sACL)
        {
            Save(MainTable, sMainTableDSN, sDetTableDSN, FldArtIdentifier, sFldArtIdentifier, FldArtOpIdentifier, sValue, sACL, false);
        }

        /// <summary>
        /// Validates the main DSN, resolves the field type row from FLDART, selects the target
        /// detail rows, then either deletes them (empty value) or converts the value by field type
        /// and commits one row. Failures in validation or lookup show a translated message box and
        /// return without writing.
        /// </summary>
        public static void Save(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifier, Typs.FldArtOpIdentifier? FldArtOpIdentifier, string sValue, string sACL, bool bAddFldArtOpIfMissing)
        {
            //Bei leeren sMainTableDSN kann nicht gespeichert werden.
            #region Leere MainTableDSN abfangen
            if (sMainTableDSN == null || sMainTableDSN == "")
            {
                // Nothing is written and the caller receives no result other than this message
                // box.
                MessageBox.Show(LanguagePack.TranslateStringUnicode("DSN der Haupttabelle nicht angegeben!"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            #endregion

            //Feldart holen
            #region Feldart holen
            Recordset rsFldArt = Core.oFF.GetRecordset("Select * from FLDART where " + FldArtIdentifier.ToString() + " = '" + (sFldArtIdentifier ?? "").Replace("'", "''") + "'");
            // The enum name of FldArtIdentifier is used as the column name. For example, Kürzel
            // produces "where Kürzel = '...'", with single quotes in the value doubled. EOF means
            // no such field type exists, so the save is abandoned.
            if (Object.Equals(rsFldArt.EOF, true))
            {
                string sMsg = "Feldart [{0}] konnte nicht über {1} gefunden werden!";
                sMsg = String.Format(LanguagePack.TranslateStringUnicode(sMsg), sFldArtIdentifier, FldArtIdentifier.ToString());
                MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            #endregion

            //Zu verwendende Tabelle holen
            #region Zu verwendende Tabelle definieren
            /*Wenn die DSN Detailtabelle nicht angegeben wird, ziehe ich die letzte Detailtabelle zu de Haupttabelle.
             * 
             *  Andernfalls überschreibe ich diesen Feldartinhalt
             */
            string sQry = "";
            // Both query variants join the main table to its detail table, and the table names are
            // built from the enum name. For example, AKT reads from AKT joined with AKTDet on
            // AKTDet.AKT_DSN. Without a detail DSN, the query selects every row of this field type
            // for the record. With one, it selects only that row.
            if (sDetTableDSN == null || sDetTableDSN == "")
            {
                // This fresh GUID is only used if the query finds no row, as the DSN of the
                // inserted row.
                sDetTableDSN = Core.oFFUtil.NewGUID();

                sQry = sQry + "SELECT " + MainTable.ToString() + "Det.* ";
                sQry = sQry + "FROM " + MainTable.ToString() + " INNER JOIN ";
                sQry = sQry + MainTable.ToString() + "Det ";
                sQry = sQry + "ON " + MainTable + ".dsn = " + MainTable.ToString() + "Det." + MainTable.ToString() + "_dsn ";
                sQry = sQry + "WHERE (" + MainTable.ToString() + ".DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + ") AND ";
                sQry = sQry + "(" + MainTable.ToString() + "Det.FLDART_DSN =" + Core.oFFUtil.SqlUid(rsFldArt.Fields["DSN"].Value.ToString()) + ") ";
                // Ordered by detail DSN. When several rows match, the row that gets overwritten is
                // the one the recordset is positioned on after opening.
                sQry = sQry + "ORDER BY " + MainTable.ToString() + "Det.DSN";
            }
            else
            {
                sQry = sQry + "SELECT " + MainTable.ToString() + "Det.* ";
                sQry = sQry + "FROM " + MainTable.ToString() + " INNER JOIN ";
                sQry = sQry + MainTable.ToString() + "Det ";
                sQry = sQry + "ON " + MainTable + ".dsn = " + MainTable.ToString() + "Det." + MainTable.ToString() + "_dsn ";
                sQry = sQry + "WHERE (" + MainTable.ToString() + ".DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + ") AND ";
                sQry = sQry + "(" + MainTable.ToString() + "Det.FLDART_DSN =" + Core.oFFUtil.SqlUid(rsFldArt.Fields["DSN"].Value.ToString()) + ") AND ";
                // If the given detail DSN does not exist yet, the result is empty and a row with
                // exactly this DSN is inserted below.
                sQry = sQry + "(" + MainTable.ToString() + "Det.DSN = " + Core.oFFUtil.SqlUid(sDetTableDSN) + ") ";
                sQry = sQry + "ORDER BY " + MainTable.ToString() + "Det.DSN";
            }
            #endregion

            Recordset rs = Core.oFF.GetRecordset(sQry);

            #region Lösche-Bedingung für leeren Eingabefeldartinhalt
            // An empty or null value means delete. Every row the query selected is removed:
            // without a detail DSN that is all rows of this field type for the main record, with
            // one it is just that row. No new row is created.
            if (sValue == null || sValue == "")
            {
                while (!rs.EOF)
                {
                    rs.Delete();
                    rs.MoveNext();
                }
                // Commits the deletions. It is also reached when the query returned no rows.
                Core.oFF.UpdateRecordset(rs);
                return;
            }
            #endregion

            // A new row is only added when nothing matched, keyed by the caller's detail DSN or
            // the GUID created above. Otherwise the existing row is overwritten in place.
            if (Object.Equals(rs.EOF, true))
            {
                rs.AddNew("DSN", sDetTableDSN);
            }

            #region Länge Eingabestring ermitteln
            // Eingabe may hold 254 characters for AKT and OBJ, and 50 for every other main table,
            // while von_str and bis_str are always cut to 50. Example: a 300-character text on AKT
            // keeps 254 characters in Eingabe and 50 in von_str.
            int iLenEingabe = 50;
            switch (MainTable)
            {
                case Typs.MainTable.AKT:
                case Typs.MainTable.OBJ:
                    iLenEingabe = 254;
                    break;
                default:
                    break;
            }
            #endregion

            double dValue;
            DateTime dtValue;

            // The TYP code of the field type selects the conversion. Each case fills Eingabe
            // (display text), von_str and bis_str (string range) and von_num and bis_num (numeric
            // or date range). An unknown code leaves these columns untouched, but the keys, flags
            // and ACL below are still written and committed.
            switch ((int)rsFldArt.Fields["TYP"].Value)
            {
                case 0: //Option
                    #region Option
                    // Without an explicit identifier, option values are matched against the
                    // option's Bezeichnung.
                    if (!(FldArtOpIdentifier.HasValue))
                    {
                        FldArtOpIdentifier = Typs.FldArtOpIdentifier.Bezeichnung;
                    }
					
                    // Searches this field type's options for one whose chosen column equals the
                    // input, with quotes doubled. Exactly one match is required.
                    sQry = "Select * from FLDARTOP where FLDART_DSN = " + Core.oFFUtil.SqlUid(rsFldArt.Fields["DSN"].Value) + " ";
                    sQry = sQry + "AND " + FldArtOpIdentifier.ToString() + " = '" + sValue.Replace("'", "''") + "'";
					
                    Recordset rsFldArtOp = Core.oFF.GetRecordset(sQry);
                    // Zero matches, or more than one, count as "not unique". Without the add flag,
                    // Save reports this and returns before committing the detail row.
                    if (rsFldArtOp.EOF || rsFldArtOp.RecordCount > 1)
                    {
                        if (bAddFldArtOpIfMissing == false)
                        {
                            string sMsg1 = "Feldartoption mit {0} [{1}] konnte für das Feld [{2}] nicht eindeutig gefunden werden!";
                            sMsg1 = String.Format(LanguagePack.TranslateStringUnicode(sMsg1),  FldArtOpIdentifier.ToString(), sValue, rsFldArt.Fields["Kürzel"].Value.ToString());
                            MessageBox.Show(sMsg1, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else //Feldartoption nicht gefundne, aber als add neu angegeben
                        {
                            //Ich setze den hier eine neue Feldartoption.
                            string sNewDSNFldArtOp = Core.oFFUtil.NewGUID();

                            // With the add flag, a new option is inserted even if several matches
                            // existed. Wert gets a fixed placeholder text and Bezeichnung gets the
                            // input, so a later save with the same text by Bezeichnung finds this
                            // option.
                            rsFldArtOp.AddNew("DSN", sNewDSNFldArtOp);
                            rsFldArtOp.Fields["FLDART_DSN"].Value = rsFldArt.Fields["DSN"].Value;
                            rsFldArtOp.Fields["Wert"].Value = "Bitte ändern";
                            rsFldArtOp.Fields["Bezeichnung"].Value = sValue;
                            Core.oFF.UpdateRecordset(rsFldArtOp);
                        }
                    }

                    //Ich setze den Eingabewert gleich der Bezeichnung der Feldartoption, damit man diesen wieder erkennt.
                    sValue = rsFldArtOp.Fields["Bezeichnung"].Value.ToString();

                    // The detail row references the option, and its text becomes the option's
                    // Bezeichnung whichever column matched. For example, a match on Wert stores
                    // that option's Bezeichnung, not the input; after an insert it is the new
                    // option's Bezeichnung, that is, the input.
                    rs.Fields["FLDARTOP_DSN"].Value = rsFldArtOp.Fields["DSN"].Value;

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    // Options carry no numeric range, so both numeric bounds are zero.
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;
                    break;
                #endregion
                case 1: //Währung
                    #region Währung
                    // My_Val normalises the input before Double.Parse. If its result cannot be
                    // parsed, the FormatException leaves Save uncaught, unlike the message-box
                    // failures above.
                    dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));
                    sValue = FormatField(dValue, rsFldArt.Fields["Formatierung"].Value.ToString());
                    // Prefixes the currency from the STDRS record. Trim removes the leading blank
                    // when that currency is empty. Example: "EUR" and "12.50" give "EUR 12.50",
                    // while "" and "12.50" give "12.50".
                    sValue = Core.oFF.STDRS().Fields["WÄHRUNG"].Value.ToString() + " " + sValue;
                    sValue = sValue.Trim();

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    // The numeric range stores the unformatted double, so range searches are
                    // independent of the format string and the currency prefix.
                    rs.Fields["von_num"].Value = dValue;
                    rs.Fields["bis_num"].Value = dValue;
                    break;
                #endregion
                case 2: //Numerisch
                    #region Numerisch
                    // Numbers follow the currency path without the prefix: parsed, formatted with
                    // the field's Formatierung, trimmed, with the raw double as range.
                    dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));

                    sValue = FormatField(dValue, rsFldArt.Fields["Formatierung"].Value.ToString());
                    sValue = sValue.Trim();

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = dValue;
                    rs.Fields["bis_num"].Value = dValue;
                    break;
                #endregion
                case 3: //Text
                case 6: //PLZ_Ort
                    #region Text oder PLZ_Ort
                    // Text and postal-code/city values are only trimmed and truncated. Their
                    // numeric range is zero.
                    sValue = sValue.Trim();
                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;
                    break;
                #endregion
                case 4: //J/N
                    #region JN
                    // The accepted "yes" spellings are compared case-insensitively. Every other
                    // non-empty value, for example "no", "0" or "x", is stored as "Nein".
                    if(sValue.ToUpper() == "JA" | sValue.ToUpper() == "TRUE" | sValue.ToUpper() == "1" | sValue.ToUpper() == "YES")
                    {
                        rs.Fields["Eingabe"].Value = "Ja";
                        rs.Fields["von_str"].Value = "JA";
                        rs.Fields["bis_str"].Value = null;
                        // Yes is stored as 1 and no as 0 in both numeric bounds, and bis_str is
                        // cleared in both branches.
                        rs.Fields["von_num"].Value = 1;
                        rs.Fields["bis_num"].Value = 1;
                    }
                    else
                    {
                        rs.Fields["Eingabe"].Value = "Nein";
                        rs.Fields["von_str"].Value = "NEIN";
                        rs.Fields["bis_str"].Value = null;
                        rs.Fields["von_num"].Value = 0;
                        rs.Fields["bis_num"].Value = 0;
                    }
                    break;
                #endregion
                case 5: //Datum/Uhrzeit
                    #region Datum/Uhrzeit
                    // An unparseable date is not rejected but replaced by a fixed fallback date.
                    // Parsing uses the current culture.
                    if (! DateTime.TryParse (sValue, out dtValue))
                    {
                        dtValue = DateTime.Parse("01.01.1990");
                    }

                    // Formatting goes through the DateTime overload, which converts the field's
                    // upper-case patterns.
                    sValue = FormatField(dtValue, rsFldArt.Fields["Formatierung"].Value.ToString());

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    // For dates, the numeric bounds receive the DateTime itself rather than a
                    // double.
                    rs.Fields["von_num"].Value = dtValue;
                    rs.Fields["bis_num"].Value = dtValue;
                    break;
                #endregion
                case 7: //Link
                    #region Link
                    sValue = sValue.Trim();

                    // The trimmed input is treated as a DSN. The caption is always resolved
                    // against the AD main table, whatever MainTable is. Link_DSN receives the
                    // value converted by SqlDsn.
                    rs.Fields["Eingabe"].Value = Strings.Left(DatabaseTables.MainTable.GetLinkCaption(Typs.MainTable.AD, sValue), iLenEingabe);
                    rs.Fields["Link_DSN"].Value = Core.oFFUtil.SqlDsn(sValue);

                    // The string range is taken from Eingabe after it was cut to the Eingabe
                    // limit, then cut again to 50.
                    rs.Fields["von_str"].Value = Strings.Left(rs.Fields["Eingabe"].Value.ToString(), 50);
                    rs.Fields["bis_str"].Value = Strings.Left(rs.Fields["Eingabe"].Value.ToString(), 50);
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;

                    break;
                    #endregion
                default:
                    break;
            }

            #region Muss und gewichtung setzen
            // Rows of ANF and OBJ get MUSS 0 and GEWICHTUNG 5 on every save, which also overwrites
            // the values of an existing row.
            if (MainTable == Typs.MainTable.ANF | MainTable == Typs.MainTable.OBJ)
            {
                rs.Fields["MUSS"].Value = 0;
                rs.Fields["GEWICHTUNG"].Value = 5;
            }
            #endregion

            // The foreign key column is named after the main table, for example AKT_DSN, and is
            // set on new and existing rows alike.
            rs.Fields[MainTable + "_DSN"].Value = sMainTableDSN;
            rs.Fields["FLDART_DSN"].Value = rsFldArt.Fields["DSN"].Value.ToString();


            #region ACl
            // A non-empty ACL is stored. An empty string becomes null, and a null sACL also
            // reaches the first branch and writes null.
            if (sACL != "")
            {
                rs.Fields["ACL"].Value = sACL;
            }
            else
            {
                rs.Fields["ACL"].Value = null;
            }
            #endregion

            // Single commit of the inserted or updated detail row.
            Core.oFF.UpdateRecordset(rs);
        }

        /// <summary>
        /// Shows error messages and discards the error text, returning only whether the save
        /// succeeded.
        /// </summary>
        public static bool SaveFast(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, string sFldArtDSN, string sValue, Typs.FldArtTyp FldArtTyp, Typs.FldArtOpIdentifier? FldArtOpIdentifier, string sFormat, string sACL, bool bAddFldArtOpIfMissing, string sPwd)
        {
            string sErrorMsg;
            return SaveFast(MainTable, sMainTableDSN, sDetTableDSN, sFldArtDSN, sValue, FldArtTyp, FldArtOpIdentifier, sFormat, sACL,bAddFldArtOpIfMissing, sPwd, false, out sErrorMsg);
        }

        /// <summary>
        /// Same flow as Save, but the field type's DSN, type code and format come from the caller,
        /// so FLDART is not read and the DSN is not checked against it. Returns true after a save
        /// or deletion. Returns false on a validation or option failure, with the translated text
        /// in sErrorMsg and a message box only when bSuppressErrorMsg is false.
        /// </summary>
        public static bool SaveFast(Typs.MainTable MainTable, string sMainTableDSN, string sDetTableDSN, string sFldArtDSN, string sValue, Typs.FldArtTyp FldArtTyp, Typs.FldArtOpIdentifier? FldArtOpIdentifier, string sFormat, string sACL, bool bAddFldArtOpIfMissing, string sPwd, bool bSuppressErrorMsg, out string sErrorMsg)
        {
            sErrorMsg = "";

            //Bei leeren sMainTableDSN kann nicht gespeichert werden.
            #region Leere MainTableDSN abfangen
            if (sMainTableDSN == null || sMainTableDSN == "")
            {
                sErrorMsg = LanguagePack.TranslateStringUnicode("DSN der Haupttabelle nicht angegeben!");
                if (bSuppressErrorMsg == false)
                {
                    MessageBox.Show(sErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            #endregion

            #region Leere Feldart-DSN abfangen
            // An empty field type DSN is rejected here, because it would otherwise go unchecked
            // into the queries and the FLDART_DSN column.
            if (sFldArtDSN == null || sFldArtDSN == "")
            {
                sErrorMsg = LanguagePack.TranslateStringUnicode("FldArtDSN nicht angegeben!");
                if (bSuppressErrorMsg == false)
                {
                    MessageBox.Show(sErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            #endregion
            //Zu verwendende Tabelle holen
            #region Zu verwendende Tabelle definieren
            /*Wenn die DSN Detailtabelle nicht angegeben wird, ziehe ich die letzte Detailtabelle zu de Haupttabelle.
             * 
             *  Andernfalls überschreibe ich diesen Feldartinhalt
             */
            string sQry = "";
            if (sDetTableDSN == null || sDetTableDSN == "")
            {
                sDetTableDSN = Core.oFFUtil.NewGUID();

                sQry = sQry + "SELECT " + MainTable.ToString() + "Det.* ";
                sQry = sQry + "FROM " + MainTable.ToString() + " INNER JOIN ";
                sQry = sQry + MainTable.ToString() + "Det ";
                sQry = sQry + "ON " + MainTable + ".dsn = " + MainTable.ToString() + "Det." + MainTable.ToString() + "_dsn ";
                sQry = sQry + "WHERE (" + MainTable.ToString() + ".DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + ") AND ";
                // The caller's field type DSN is used directly in the filter.
                sQry = sQry + "(" + MainTable.ToString() + "Det.FLDART_DSN =" + Core.oFFUtil.SqlUid(sFldArtDSN) + ") ";
                sQry = sQry + "ORDER BY " + MainTable.ToString() + "Det.DSN";
            }
            else
            {
                sQry = sQry + "SELECT " + MainTable.ToString() + "Det.* ";
                sQry = sQry + "FROM " + MainTable.ToString() + " INNER JOIN ";
                sQry = sQry + MainTable.ToString() + "Det ";
                sQry = sQry + "ON " + MainTable + ".dsn = " + MainTable.ToString() + "Det." + MainTable.ToString() + "_dsn ";
                sQry = sQry + "WHERE (" + MainTable.ToString() + ".DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + ") AND ";
                sQry = sQry + "(" + MainTable.ToString() + "Det.FLDART_DSN =" + Core.oFFUtil.SqlUid(sFldArtDSN) + ") AND ";
                sQry = sQry + "(" + MainTable.ToString() + "Det.DSN = " + Core.oFFUtil.SqlUid(sDetTableDSN) + ") ";
                sQry = sQry + "ORDER BY " + MainTable.ToString() + "Det.DSN";
            }
            #endregion

            Recordset rs;
            // The password only applies to opening and committing this detail recordset. The
            // FLDARTOP query and insert below run without it.
            if (sPwd == null || sPwd == "")
            {
                rs = Core.oFF.GetRecordset(sQry);
            }
            else
            {
                rs = Core.oFF.GetRecordset(sQry, sPwd);
            }

            #region Lösche-Bedingung für leeren Eingabefeldartinhalt
            if (sValue == null || sValue == "")
            {
                while (!rs.EOF)
                {
                    rs.Delete();
                    rs.MoveNext();
                }
                Core.oFF.UpdateRecordset(rs);

                // Deleting counts as success, even when no row matched.
                return true;
            }
            #endregion

            if (Object.Equals(rs.EOF, true))
            {
                rs.AddNew("DSN", sDetTableDSN);
            }

            #region Länge Eingabestring ermitteln
            int iLenEingabe = 50;
            switch (MainTable)
            {
                case Typs.MainTable.AKT:
                case Typs.MainTable.OBJ:
                    iLenEingabe = 254;
                    break;
                default:
                    break;
            }
            #endregion

            double dValue;
            DateTime dtValue;
            // The FldArtTyp enum is switched on by its integer value, so its values select the
            // same cases as the TYP codes in Save.
            switch ((int)FldArtTyp)
            {
                case 0: //Option
                    #region Option
                    if (!(FldArtOpIdentifier.HasValue))
                    {
                        FldArtOpIdentifier = Typs.FldArtOpIdentifier.Bezeichnung;
                    }
                    
                    sQry = "Select * from FLDARTOP where FLDART_DSN = " + Core.oFFUtil.SqlUid(sFldArtDSN) + " ";
                    sQry = sQry + "AND " + FldArtOpIdentifier.ToString() + " = '" + sValue.Replace("'", "''") + "'";
                    
                    Recordset rsFldArtOp = Core.oFF.GetRecordset(sQry);
                    if (rsFldArtOp.EOF || rsFldArtOp.RecordCount > 1)
                    {
                        if (bAddFldArtOpIfMissing == false)
                        {
                            sErrorMsg = "Feldartoption mit {0} [{1}] konnte für das Feld [{2}] nicht eindeutig gefunden werden!";
                            // Without a FLDART row, the message names the field by its DSN instead
                            // of its Kürzel.
                            sErrorMsg = String.Format(LanguagePack.TranslateStringUnicode(sErrorMsg), FldArtOpIdentifier.ToString(), sValue, sFldArtDSN.ToString());
                            if (bSuppressErrorMsg == false)
                            {
                                MessageBox.Show(sErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            return false;
                        }
                        else //Feldartoption nicht gefundne, aber als add neu angegeben
                        {
                            //Ich setze den hier eine neue Feldartoption.
                            string sNewDSNFldArtOp = Core.oFFUtil.NewGUID();

                            rsFldArtOp.AddNew("DSN", sNewDSNFldArtOp);
                            rsFldArtOp.Fields["FLDART_DSN"].Value = sFldArtDSN;
                            rsFldArtOp.Fields["Wert"].Value = "Bitte ändern";
                            rsFldArtOp.Fields["Bezeichnung"].Value = sValue;
                            Core.oFF.UpdateRecordset(rsFldArtOp);
                        }
                    }

                    //Ich setze den Eingabewert gleich der Bezeichnung der Feldartoption, damit man diesen wieder erkennt.
                    sValue = rsFldArtOp.Fields["Bezeichnung"].Value.ToString();

                    rs.Fields["FLDARTOP_DSN"].Value = rsFldArtOp.Fields["DSN"].Value;

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;
                    break;
                #endregion
                case 1: //Währung
                    #region Währung
                    dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));
                    // The caller's sFormat replaces FLDART.Formatierung for currency, number and
                    // date values.
                    sValue = FormatField(dValue, sFormat);
                    sValue = Core.oFF.STDRS().Fields["WÄHRUNG"].Value.ToString() + " " + sValue;
                    sValue = sValue.Trim();

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = dValue;
                    rs.Fields["bis_num"].Value = dValue;
                    break;
                #endregion
                case 2: //Numerisch
                    #region Numerisch
                    dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));

                    sValue = FormatField(dValue, sFormat);
                    sValue = sValue.Trim();

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = dValue;
                    rs.Fields["bis_num"].Value = dValue;
                    break;
                #endregion
                case 3: //Text
                case 6: //PLZ_Ort
                    #region Text oder PLZ_Ort
                    sValue = sValue.Trim();
                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;
                    break;
                #endregion
                case 4: //J/N
                    #region JN
                    if (sValue.ToUpper() == "JA" | sValue.ToUpper() == "TRUE" | sValue.ToUpper() == "1" | sValue.ToUpper() == "YES")
                    {
                        rs.Fields["Eingabe"].Value = "Ja";
                        rs.Fields["von_str"].Value = "JA";
                        rs.Fields["bis_str"].Value = null;
                        rs.Fields["von_num"].Value = 1;
                        rs.Fields["bis_num"].Value = 1;
                    }
                    else
                    {
                        rs.Fields["Eingabe"].Value = "Nein";
                        rs.Fields["von_str"].Value = "NEIN";
                        rs.Fields["bis_str"].Value = null;
                        rs.Fields["von_num"].Value = 0;
                        rs.Fields["bis_num"].Value = 0;
                    }
                    break;
                #endregion
                case 5: //Datum/Uhrzeit
                    #region Datum/Uhrzeit
                    if (!DateTime.TryParse(sValue, out dtValue))
                    {
                        dtValue = DateTime.Parse("01.01.1990");
                    }

                    sValue = FormatField(dtValue, sFormat);

                    rs.Fields["Eingabe"].Value = Strings.Left(sValue, iLenEingabe);
                    rs.Fields["von_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["bis_str"].Value = Strings.Left(sValue, 50);
                    rs.Fields["von_num"].Value = dtValue;
                    rs.Fields["bis_num"].Value = dtValue;
                    break;
                #endregion
                case 7: //Link
                    #region Link
                    sValue = sValue.Trim();

                    rs.Fields["Eingabe"].Value = Strings.Left(DatabaseTables.MainTable.GetLinkCaption(Typs.MainTable.AD, sValue), iLenEingabe);
                    rs.Fields["Link_DSN"].Value = Core.oFFUtil.SqlDsn(sValue);

                    rs.Fields["von_str"].Value = Strings.Left(rs.Fields["Eingabe"].Value.ToString(), 50);
                    rs.Fields["bis_str"].Value = Strings.Left(rs.Fields["Eingabe"].Value.ToString(), 50);
                    rs.Fields["von_num"].Value = 0;
                    rs.Fields["bis_num"].Value = 0;

                    break;
                #endregion
                default:
                    break;
            }

            #region Muss und gewichtung setzen
            if (MainTable == Typs.MainTable.ANF | MainTable == Typs.MainTable.OBJ)
            {
                rs.Fields["MUSS"].Value = 0;
                rs.Fields["GEWICHTUNG"].Value = 5;
            }
            #endregion

            rs.Fields[MainTable + "_DSN"].Value = sMainTableDSN;
            rs.Fields["FLDART_DSN"].Value = sFldArtDSN;


            #region ACl
            if (sACL != "")
            {
                rs.Fields["ACL"].Value = sACL;
            }
            else
            {
                rs.Fields["ACL"].Value = null;
            }
            #endregion

            // Commits the same way the recordset was opened, with or without the password.
            if (sPwd == null || sPwd == "")
            {
                Core.oFF.UpdateRecordset(rs);
            }
            else
            {
                Core.oFF.UpdateRecordset(rs, sPwd);
            }
            return true;
        }

        #endregion

        #region FormatField
        /// <summary>
        /// Errors are suppressed: a failure returns an empty string without a message.
        /// </summary>
        public static string FormatField(Typs.FldArtTyp FldArtTyp, string sValue, string BelteRelFormatString)
        {
            return FormatField(FldArtTyp, sValue, BelteRelFormatString,true);
        }

        /// <summary>
        /// Produces the same display text as the save paths without touching the database, with two
        /// differences: option values and address links are only trimmed, with no option lookup or
        /// caption. Any exception, for example from a null value or an unparseable number, yields
        /// "" and shows a message only when SuppressErrors is false.
        /// </summary>
        public static string FormatField(Typs.FldArtTyp FldArtTyp, string sValue, string BelteRelFormatString, bool SuppressErrors)
        {
            double dValue;
            DateTime dValue_DateTime;
            try
            {
                switch (FldArtTyp)
                {
                    case Typs.FldArtTyp.OptionsField:
                    case Typs.FldArtTyp.TextField:
                    case Typs.FldArtTyp.Country_PostalCode_City:
                    case Typs.FldArtTyp.Adresslink:
                        sValue = sValue.Trim();
                        break;
                    case Typs.FldArtTyp.PriceField:
                        dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));
                        sValue = FormatField(dValue, BelteRelFormatString);
                        sValue = Core.oFF.STDRS().Fields["WÄHRUNG"].Value.ToString() + " " + sValue;
                        sValue = sValue.Trim();
                        break;
                    case Typs.FldArtTyp.NumberField:
                        dValue = Double.Parse(Core.oFFUtil.My_Val(sValue));
                        sValue = FormatField(dValue, BelteRelFormatString);
                        sValue = sValue.Trim();
                        break;
                    case Typs.FldArtTyp.YesNo:
                        if (sValue.ToUpper() == "JA" | sValue.ToUpper() == "TRUE" | sValue.ToUpper() == "1" | sValue.ToUpper() == "YES")
                        {
                            sValue = "Ja";
                        }
                        else
                        {
                            sValue = "Nein";
                        }
                        break;
                    case Typs.FldArtTyp.DateField:
                        if (!DateTime.TryParse(sValue, out dValue_DateTime))
                        {
                            dValue_DateTime = DateTime.Parse("01.01.1990");
                        }
                        sValue = FormatField(dValue_DateTime, BelteRelFormatString);
                        break;
                    default:
                        break;
                }
                return sValue;
            }
            catch (Exception ex)
            {
                if (!SuppressErrors)
                {
                    MessageBox.Show(LanguagePack.TranslateStringUnicode("Fehler in FormatField") + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return "";
            }
        }

        /// <summary>
        /// An empty format returns the default ToString. Otherwise the VB-style Strings.Format
        /// applies, for example 1234.5 with "0.00" gives "1234.50" with the culture's decimal
        /// separator. A formatting exception falls back to ToString.
        /// </summary>
        public static string FormatField(double Value, string BelteRelFormatString)
        {
            try
            {
                if (BelteRelFormatString != "")
                {
                    return Strings.Format(Value, BelteRelFormatString);
                }
                else
                {
                    return Value.ToString();
                }
            }
            catch (Exception)
            {
                return Value.ToString();
            }
        }

        public static string FormatField(DateTime Value, string BelteRelFormatString)
        {
            try
            {
                if (BelteRelFormatString != "")
                {
                    // The stored upper-case patterns are matched case-insensitively and mapped to
                    // .NET custom formats, so "dd.mm.yyyy" becomes "dd.MM.yyyy" and MM means
                    // month, not minutes. Unrecognised patterns go to Strings.Format unchanged.
                    switch (BelteRelFormatString.ToUpper())
                    {
                        case "DD.MM.YYYY":
                            BelteRelFormatString = "dd.MM.yyyy";
                            break;
                        case "DD.MM.YY":
                            BelteRelFormatString = "dd.MM.yy";
                            break;
                        case "HH:MM:SS":
                            BelteRelFormatString = "HH:mm:ss";
                            break;
                        case "DD.MM.YYYY HH:MM:SS":
                            BelteRelFormatString = "dd.MM.yyyy HH:mm:ss";
                            break;
                        case "DD.MM.YY HH:MM:SS":
                            BelteRelFormatString = "dd.MM.yy HH:mm:ss";
                            break;
                        default:
                            break;
                    }
                    return Strings.Format(Value, BelteRelFormatString);
                }
                else
                {
                    // Without a format only the short date is returned, so any time part is
                    // dropped.
                    return Value.ToShortDateString();
                }
            }
            catch (Exception)
            {
                // On a formatting exception the full default date and time text is returned.
                return Value.ToString();
            }
        }
        #endregion



        /// <summary>
        /// Returns every detail row for this record and field type through Database.Connectivity.
        /// It returns null when the field type cannot be resolved, and an empty table when nothing
        /// is stored. Callers must handle both cases separately.
        /// </summary>
        public static DataTable Get(Typs.MainTable MainTable, string sMainTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string FldArtIdentifierString)
        {
            //Feldart holen
            string sFldArtDSN = Manager.Configuration.GetFldArtDSN(FldArtIdentifier, FldArtIdentifierString);
            if (sFldArtDSN == null || sFldArtDSN == "")
            {
                return null;
            }

            //Ab hier kann die Abfrage starten.

            string sQry = "Select * From " + MainTable.ToString() + "Det where ";
            sQry = sQry + MainTable.ToString() + "_DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + " and ";
            sQry = sQry + "FldArt_DSN = " + Core.oFFUtil.SqlUid(sFldArtDSN);

            System.Data.DataTable dtResult = Database.Connectivity.GetDataTable(sQry);

            return dtResult;
        }


        /// <summary>
        /// Like the basic Get, but if the record itself has no rows and the flag is set, it looks
        /// for the value on parent records.
        /// </summary>
        public static DataTable Get(Typs.MainTable MainTable, string sMainTableDSN, Typs.FldArtIdentifier FldArtIdentifier, string sFldArtIdentifierString, Boolean bSearchHierchie)
        {
            DataTable dtDet = Get(MainTable, sMainTableDSN, FldArtIdentifier, sFldArtIdentifierString);
            if (dtDet == null)
            {
                return null; //Es ist ein Fehler aufgetreten.
            }

            if (dtDet.Rows.Count == 0)
            {
                if (bSearchHierchie == true)
                {
                    // Climbs at most 50 levels through GetTopDSN. An empty parent DSN ends the
                    // search with the empty table, and a null from Get is passed on. The first
                    // non-empty table found is returned. After 50 levels without a hit, the last
                    // empty table is returned.
                    int MaxHierarchie = 50;
                    for (int i = 0; i < MaxHierarchie; i++)
                    {
                        //Int. DSN holen
                        sMainTableDSN = DatabaseTables.MainTable.GetTopDSN(MainTable, sMainTableDSN);
                        if (sMainTableDSN == "")
                        {
                            return dtDet; //Kein Übergeordneter DSN mehr gefunden
                        }

                        dtDet = Get(MainTable, sMainTableDSN, FldArtIdentifier, sFldArtIdentifierString);
                        if (dtDet == null)
                        {
                            return null; //Es ist ein Fehler aufgetreten.
                        }
                        
                        if (dtDet.Rows.Count > 0)
                        {
                            return dtDet;//Wert gefunden
                        }


                    }
                }
                else
                {
                    return dtDet;
                }
            }

            // Reached with the record's own non-empty result, or with an empty one after the
            // hierarchy search has run through all its levels.
            return dtDet;
        }
    }
}
