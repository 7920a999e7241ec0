/*
 * Reads estate rows from the joined STA_OBJ_STD, STA_OBJ_SPEZ and STA_OBJ_KUNDE tables into the
 * shared Obj table, then turns each row into an Estate that is queued on ImpController.FfImport.
 * Each row reuses the DSN already known to ImpConfig.CurrentEstates, or gets a new GUID, and is
 * filled through the ImpConfig type mappings and a list of details. Import must run LoadImportData
 * before ImportData, because ImportData reads Obj without loading it. SetMkm walks the same table,
 * loading it first if it is null, and adds features straight through Core.oDev, but only to
 * estates that already have a DSN. Progress events wrap each loop.
 */
using System;
using System.Linq;
using BelteRel.Solution.Classic.Connectors;
using System.Data;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.Common;
using ADODB;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    public class ImportEstates : ImportClass
    {
        #region properties
        /// <summary>
        /// Backing field for Obj. LoadImportData sets it, and ImportData and SetMkm read it.
        /// </summary>
        private DataTable _obj;
        #endregion

        #region ctor
        public ImportEstates(Engine.Controller controller, Config cfg, BaseConnection connection) :
            base(controller, cfg, connection)
        {
           
        }

        #endregion

        #region public methods
        /// <summary>
        /// Obj can be set from outside, which is why SetMkm reloads only when it is null.
        /// </summary>
        public DataTable Obj
        {
            get { return _obj; }
            set { _obj = value; }
        }

        /// <summary>
        /// The order matters: ImportData reads Obj.Rows with no null check, so the table must be
        /// loaded first.
        /// </summary>
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        internal override void LoadImportData()
        {
            // Builds one SELECT over the standard columns of STA_OBJ_STD and the specification
            // columns of STA_OBJ_SPEZ. Every column name read through row[...] below must appear
            // in this list.
            string objSQL = string.Empty;
            objSQL += "select " + "\r\n";
            objSQL += "	STA_OBJ_STD.Gruppe, " + "\r\n";
            objSQL += "	STA_OBJ_STD.ID_NR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.LINDEX, " + "\r\n";
            objSQL += "	STA_OBJ_STD.LFDNR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Code, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Status, " + "\r\n";
            objSQL += "	STA_OBJ_STD.ID_NR_ADR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.LFDNR_ADR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.ERSTER_KONTAKT, " + "\r\n";
            objSQL += "	STA_OBJ_STD.L_KONTAKT, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Gruppe_ADR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.BKZ, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Kaufpreis_Angebot, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Mietpreis, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Strasse, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Hausnr, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_LandPLZ, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_ORT, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Ortsteil, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_ARTSL, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_ORTSL, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_LAGEGEOSL_1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_LAGEGEOSL_2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_LAGESTRUKSL_1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_LAGESTRUKSL_2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Infrastruksl_1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Infrastruksl_2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Infrastruksl_3, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Infrastruksl_4, " + "\r\n";
            objSQL += "	STA_OBJ_STD.OBJ_Infrastruksl_5, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Kurzbezeichnung, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Auftrag_bis, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Verk_prov_in_Prozent, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Kaeufer_prov_in_Prozent, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Verm_Prov_X_Fache, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Mieter_Prov_X_Fache, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Schlagwort_Highlight, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_3, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_4, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_5, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Beschreibung_6, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_3, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_4, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_5, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Interne_Bemerkung_6, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL1, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL2, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL3, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL4, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL5, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL6, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL7, " + "\r\n";
            objSQL += "	STA_OBJ_STD.EXTRA_SL8, " + "\r\n";
            objSQL += "	STA_OBJ_STD.GRDST_QM, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Nebenkosten, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Heizkosten, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Wohngeld, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Baujahr, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Jahresmiete, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Faktor, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Kaution, " + "\r\n";
            objSQL += "	STA_OBJ_STD.Grundbuch, " + "\r\n";
            objSQL += "	STA_OBJ_STD.BAND, " + "\r\n";
            objSQL += "	STA_OBJ_STD.BLATT, " + "\r\n";
            objSQL += "	STA_OBJ_STD.FLUR, " + "\r\n";
            objSQL += "	STA_OBJ_STD.FLURSTUECK, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.GESAMT_RM_Anzahl, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.GESAMT_Etagen, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_1_FL_ART, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_1_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_2_FL_ART, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_2_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_3_FL_ART, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_3_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_4_FL_ART, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_4_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_5_FL_ART, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.EH_5_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.GESAMT_FL_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.ANZAHL_GARAGEN, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.ANZAHL_PARKPLAETZE, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_1, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_2, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_3, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_4, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_5, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_6, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_7, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Eignung_zweck_sl_8, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Wohnen_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Nutzraeume_QM, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.GRZ, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.GFZ, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.BMZ, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Kaufpreis_Garage, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Kaufpreis_Stellplatz, " + "\r\n";
            objSQL += "	STA_OBJ_SPEZ.Garagen_Miete_Monat " + "\r\n";

            // LEFT OUTER JOIN keeps estates that have no STA_OBJ_SPEZ row. Their SPEZ columns come
            // back as DBNull, whose ToString() is an empty string, so the empty and "0" checks
            // below treat them as missing.
            objSQL += "from STA_OBJ_STD " + "\r\n";
            objSQL += "LEFT OUTER JOIN STA_OBJ_SPEZ " + "\r\n";
            objSQL += "on STA_OBJ_STD.Gruppe = STA_OBJ_SPEZ.Gruppe " + "\r\n";
            objSQL += "AND STA_OBJ_STD.ID_Nr = STA_OBJ_SPEZ.Id_Nr " + "\r\n";
            objSQL += "AND STA_OBJ_STD.LFDNR = STA_OBJ_SPEZ.LFDNR " + "\r\n";

            // DISTINCT leaves at most one STA_OBJ_KUNDE row per Gruppe/Id_Nr/LFDNR key, so several
            // customer rows for one estate do not repeat that estate in the result.
            objSQL += "LEFT OUTER JOIN (SELECT DISTINCT Gruppe, Id_Nr, LFDNR FROM STA_OBJ_KUNDE) AS STA_OBJ_KUNDE " + "\r\n";
            objSQL += "on STA_OBJ_STD.Gruppe = STA_OBJ_KUNDE.Gruppe " + "\r\n";
            objSQL += "AND STA_OBJ_STD.ID_Nr = STA_OBJ_KUNDE.Id_Nr " + "\r\n";
            objSQL += "AND STA_OBJ_STD.LFDNR = STA_OBJ_KUNDE.LFDNR " + "\r\n";

            // Replaces any earlier contents of Obj with the fresh query result.
            Obj = Connection.GetDataTable(objSQL);
        }

        internal override void ImportData()
        {
            string objDSN = string.Empty;
            Estate newObj;

            // One-based row counter that drives both the progress steps and CheckItemCountReady.
            int i = 1;

            // The progress bar is sized by the row count and advanced in steps of ImportItemCount.
            Event_ProgressBarInit(Obj.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow row in Obj.Rows)
            {
                // Lets the WinForms message loop run so the UI keeps responding during a long
                // import.
                Application.DoEvents();

                // Advances the bar on every ImportItemCount-th row; with 100 it steps at rows 100,
                // 200 and so on. ImportItemCount must be nonzero, or the modulo throws
                // DivideByZeroException.
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                // Any exception from CheckItemCountReady is only shown as a message, and the
                // current row is still imported.
                try
                {
                    CheckItemCountReady(i);
                }
                catch (Exception e)
                {
                    Event_SetInformationMessage(e.Message);
                }

                newObj = new Estate();
                // A known estate is matched on ID_Nr, LFDNR and Gruppe. A non-empty DSN means the
                // record already exists, so it is reused and the import refers to the same estate.
                objDSN = ImpConfig.CurrentEstates.GetItemDSNByIds(row["ID_Nr"].ToString(), row["LFDNR"].ToString(),
                    row["Gruppe"].ToString());

                if (objDSN != string.Empty)
                {
                    newObj.Id.Dsn = objDSN;
                }
                else
                {
                    // A new estate gets a fresh GUID in upper case, in the 36-character hyphenated
                    // form.
                    newObj.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }
              
                // FF and Extern both take the DSN, so all three identifiers of a row are the same
                // string.
                newObj.Id.FF = newObj.Id.Dsn;
                newObj.Id.Extern = newObj.Id.Dsn;

                // The keyword is the group plus the last four characters of LFDNR, e.g. group "W"
                // and LFDNR "000123" give "W-0123"; an LFDNR shorter than four characters is used
                // whole.
                string lfdnr = row["LFDNR"].ToString();
                newObj.Keyword = row["Gruppe"].ToString().Trim() + "-" + lfdnr.Substring(Math.Max(0, lfdnr.Length - 4));

                // The prospect address is found the same way from the address key columns, and the
                // result is stored as returned.
                newObj.Id.AddressProspect = ImpConfig.CurrentAddresses.GetItemDSNByIds(row["ID_NR_ADR"].ToString(),
                    row["LFDNR_ADR"].ToString(),
                    row["Gruppe_ADR"].ToString());

                newObj.Enabled = "1";

                // A purchase price means a sale, TradeType "0". An empty or "0" price means a
                // rental, TradeType "1", priced from Mietpreis. For example, Kaufpreis_Angebot
                // "250000" gives a sale at 250000, while "" with Mietpreis "800" gives a rental at
                // 800. Only the exact texts "" and "0" count as no price.
                newObj.Price = row["Kaufpreis_Angebot"].ToString();

                if ((newObj.Price == string.Empty) ||
                    (newObj.Price == "0"))
                {
                    newObj.TradeType = "1";
                    newObj.Price = row["Mietpreis"].ToString();
                }
                else
                {
                    newObj.TradeType = "0";
                }

                // LINDEX "0" maps to ArchiveState "0" and "-1" maps to "1". Any other value leaves
                // ArchiveState untouched.
                if (row["LINDEX"].ToString().Equals("0"))
                {
                    newObj.ArchiveState = "0";
                }
                else if (row["LINDEX"].ToString().Equals("-1"))
                {
                    newObj.ArchiveState = "1";
                }

                // Trimming removes the joining space when one part is missing; "Hauptstr." with an
                // empty house number becomes "Hauptstr.".
                newObj.Street = row["OBJ_Strasse"].ToString() + " " + row["OBJ_Hausnr"].ToString();
                newObj.Street = newObj.Street.Trim();

                // Same join-and-trim for postcode and town.
                newObj.Country_Zipcode_City = row["OBJ_LandPLZ"].ToString() + " " + row["OBJ_ORT"].ToString();
                newObj.Country_Zipcode_City = newObj.Country_Zipcode_City.Trim();

                newObj.EndOfContract = row["Auftrag_bis"].ToString();
                // The estate stays enabled unless the end of contract below parses as a date in
                // the past.
                newObj.Enabled = "1";
                DateTime date= DateTime.MinValue;
                // On a failed parse TryParse sets date to DateTime.MinValue, so an empty or
                // unreadable Auftrag_bis keeps the estate enabled. Parsing follows the current
                // culture.
                DateTime.TryParse(newObj.EndOfContract, out date);
                if (date != DateTime.MinValue && date < DateTime.Now)
                {
                    newObj.Enabled = "0";
                }
                

                // The mapping found for OBJ_ARTSL feeds Notice, EstateType and, below, the
                // category for the chosen trade type.
                ObjektartFieldTypeMapping oArt = ImpConfig.ObjektartFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_ARTSL"].ToString());

                

                // Keeps the old object type as text: appended on a new line if Notice already
                // holds text, otherwise set as the whole Notice.
                if (string.IsNullOrEmpty(newObj.Notice))
                {
                    newObj.Notice = "Alte Ixbeno Objektart: " +
                                        oArt.IxbenoFieldID + " - " +
                                        oArt.IxbenoFieldName;
                }
                else
                {
                    newObj.Notice = newObj.Notice + "\r\n" +
                                        "Alte Ixbeno Objektart: " +
                                        oArt.IxbenoFieldID + " - " +
                                        oArt.IxbenoFieldName;
                }

                newObj.EstateType = oArt.BelteRelFieldOptionName;

                newObj.Title = row["Kurzbezeichnung"].ToString();

                // For a sale, commissions are percentages with a " %" suffix. An empty column
                // would leave only " %", which is cleared; "3,57" becomes "3,57 %" and "" stays
                // "".
                if (newObj.TradeType == "0")
                {
                    newObj.Comission.Prospect = row["Verk_prov_in_Prozent"].ToString() + " %";
                    if (newObj.Comission.Prospect == " %")
                    {
                        newObj.Comission.Prospect = string.Empty;
                    }

                    newObj.Comission.Supplier = row["Kaeufer_prov_in_Prozent"].ToString() + " %";
                    if (newObj.Comission.Supplier == " %")
                    {
                        newObj.Comission.Supplier = string.Empty;
                    }

                    // Category name and DSN come from the purchase variant of the mapping. The
                    // rental branch uses the rent variant.
                    newObj.EstateCategory = oArt.BelteRelObjKaufEmskName;
                    newObj.Id.EstateCategoryId = oArt.BelteRelObjKaufEmskDsn;
                }
                else
                {
                    // For a rental, commissions are multiples with an " MM" suffix; an empty value
                    // is cleared the same way.
                    newObj.Comission.Prospect = row["Verm_Prov_X_Fache"].ToString() + " MM";
                    if (newObj.Comission.Prospect == " MM")
                    {
                        newObj.Comission.Prospect = string.Empty;
                    }

                    newObj.Comission.Supplier = row["Mieter_Prov_X_Fache"].ToString() + " MM";
                    if (newObj.Comission.Supplier == " MM")
                    {
                        newObj.Comission.Supplier = string.Empty;
                    }

                    newObj.EstateCategory = oArt.BelteRelObjMieteEmskName;
                    newObj.Id.EstateCategoryId = oArt.BelteRelObjMieteEmskDsn;
                }

                // Every imported estate is marked as including VAT.
                newObj.Comission.InclVAT = "Ja";

                newObj.Headline = row["Schlagwort_Highlight"].ToString();

                // Joins six trimmed description parts with spaces and then trims the ends. Empty
                // middle parts still leave double spaces: "A", "", "B" and three empty parts give
                // "A  B".
                newObj.Description.Estate = row["Beschreibung_1"].ToString().Trim() +
                                                " " + row["Beschreibung_2"].ToString().Trim() +
                                                " " + row["Beschreibung_3"].ToString().Trim() +
                                                " " + row["Beschreibung_4"].ToString().Trim() +
                                                " " + row["Beschreibung_5"].ToString().Trim() +
                                                " " + row["Beschreibung_6"].ToString().Trim();

                newObj.Description.Estate = newObj.Description.Estate.Trim();

                // Internal remarks are joined into Extra1 in the same way.
                newObj.Description.Extra1 = row["Interne_Bemerkung_1"].ToString().Trim() +
                                                " " + row["Interne_Bemerkung_2"].ToString().Trim() +
                                                " " + row["Interne_Bemerkung_3"].ToString().Trim() +
                                                " " + row["Interne_Bemerkung_4"].ToString().Trim() +
                                                " " + row["Interne_Bemerkung_5"].ToString().Trim() +
                                                " " + row["Interne_Bemerkung_6"].ToString().Trim();

                newObj.Description.Extra1 = newObj.Description.Extra1.Trim();

                // These four fields are set only for a non-empty value other than "0"; otherwise
                // they keep the Estate's default.
                if ((row["GRDST_QM"].ToString().Trim() != "") && (row["GRDST_QM"].ToString().Trim() != "0"))
                {
                    newObj.SurfaceProperty = row["GRDST_QM"].ToString().Trim();
                }

                if ((row["Nebenkosten"].ToString().Trim() != "") && (row["Nebenkosten"].ToString().Trim() != "0"))
                {
                    newObj.RentExtra = row["Nebenkosten"].ToString().Trim();
                }

                if ((row["Heizkosten"].ToString().Trim() != "") && (row["Heizkosten"].ToString().Trim() != "0"))
                {
                    newObj.HeatingCosts = row["Heizkosten"].ToString().Trim();
                }

                if ((row["Baujahr"].ToString().Trim() != "") && (row["Baujahr"].ToString().Trim() != "0"))
                {
                    newObj.YearBuilt = row["Baujahr"].ToString().Trim();
                }

                // Floor, room, living-area and usable-area values are always assigned, but "0" is
                // turned into an empty string.
                newObj.FloorNumber = row["GESAMT_Etagen"].ToString().Trim();
                if (newObj.FloorNumber == "0")
                {
                    newObj.FloorNumber = string.Empty;
                }

                newObj.RoomNumber = row["GESAMT_RM_Anzahl"].ToString().Trim();
                if (newObj.RoomNumber == "0")
                {
                    newObj.RoomNumber = string.Empty;
                }

                newObj.SurfaceLiving = row["Wohnen_QM"].ToString().Trim();
                if (newObj.SurfaceLiving == "0")
                {
                    newObj.SurfaceLiving = string.Empty;
                }

                newObj.SurfaceUsable = row["Nutzraeume_QM"].ToString().Trim();
                if (newObj.SurfaceUsable == "0")
                {
                    newObj.SurfaceUsable = string.Empty;
                }

                // Plain details are added first and mapped details after them, which fixes their
                // order in Details.
                AddObjDetails(ref newObj, row);
                AddObjMappingDetails(ref newObj, row);

                // Every estate gets one characteristic built from ImpConfig.ImportMKM.
                var objExtCharacteristic = new Characteristic(ImpConfig.ImportMKM);

                newObj.Characteristics.Add(objExtCharacteristic);

                // The estate is only queued in the controller's collection here; nothing is
                // written to the target.
                ImpController.FfImport.Estates.Add(newObj);

                i++;
            }

            try
            {
                // Called once more after the loop with ImportItemCount; failures again only show a
                // message.
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception e)
            {
                Event_SetInformationMessage(e.Message);
            }

            // Closes the progress display when the loop ends, including when the table had no
            // rows.
            Event_ProgressBarDispose();
        }

        /// <summary>
        /// Adds features for Status and BKZ straight through Core.oDev. It works only for rows
        /// whose estate already has a DSN in CurrentEstates, so it is meant to run after those
        /// estates exist.
        /// </summary>
        public void SetMkm()
        {
            string mkmDsn = string.Empty;
            string statusValue = string.Empty;
            string objDSN = string.Empty;
            int i = 1;

            // Loads the table only when no earlier call has filled Obj.
            if (Obj == null)
            {
                LoadImportData();
            }
            Event_ProgressBarInit(Obj.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow row in Obj.Rows)
            {
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    CheckItemCountReady(i);
                }
                catch (Exception e)
                {
                    Event_SetInformationMessage(e.Message);
                }


                objDSN = ImpConfig.CurrentEstates.GetItemDSNByIds(row["ID_Nr"].ToString(), row["LFDNR"].ToString(),
                    row["Gruppe"].ToString());

                // Rows whose estate has no DSN are skipped entirely.
                if (objDSN != string.Empty)
                {
                    
                    //STA_OBJ_STD.Status
                    statusValue = row["Status"].ToString();
                    if (statusValue != string.Empty)
                    {
                        // Status codes are mapped with the table name "STA_OBJ_STD" as a second
                        // key. An empty mapped DSN adds nothing.
                        mkmDsn = ImpConfig.StatusMkmMappings.GetMkmByIxbenoId(statusValue, "STA_OBJ_STD").
                            BelteRelMkmDSN;

                        if (mkmDsn != string.Empty)
                        {
                            // The estate DSN is passed wrapped in braces, so "ABC" becomes
                            // "{ABC}".
                            Core.oDev.OBJ_Merkmal_Add("{" + objDSN + "}", mkmDsn);
                        }
                    }
                    //BKZ
                    statusValue = row["BKZ"].ToString();
                    if (statusValue != string.Empty)
                    {
                        // BKZ codes use their own mapping table, keyed by the code alone.
                        mkmDsn = ImpConfig.bkzMkmMappings.GetMkmByIxbenoId(statusValue).BelteRelMkmDSN;

                        if (mkmDsn != string.Empty)
                        {
                            Core.oDev.OBJ_Merkmal_Add("{" + objDSN + "}", mkmDsn);
                        }
                    }
                }
                i++;
                // Here the message loop runs after each row, whereas ImportData runs it before
                // each row.
                Application.DoEvents();
            }

            Event_ProgressBarDispose();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Turns each coded column into a detail holding the mapped option name plus the field and
        /// option DSNs. The column names are built from loop counters and must match the SELECT.
        /// Only the location detail uses overwrite true, apart from the area details. As with all
        /// details, an empty or "0" value is dropped.
        /// </summary>
        private void AddObjMappingDetails(ref Estate obj, DataRow row)
        {
            //Ortslage
            OrteFieldTypeMapping emskFieldType;
            
            emskFieldType = ImpConfig.OrteFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_ORTSL"].ToString());
            AddDetialFieldToObj(ref obj, "", "", emskFieldType.BelteRelFieldOptionName, emskFieldType.BelteRelFieldName, "0", true
                ,emskFieldType.BelteRelFieldDSN, emskFieldType.BelteRelFieldOptionDSN);
            
            //Geologische Lage 1-2

            GeolageFieldTypeMapping emsk2;
            // f takes the values 1 and 2, which gives OBJ_LAGEGEOSL_1 and OBJ_LAGEGEOSL_2.
            for (int f = 1; f < 3; f++)
            {
                emsk2 = ImpConfig.GeolageFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_LAGEGEOSL_" + f.ToString()].ToString());

                AddDetialFieldToObj(ref obj, "", "", 
                    emsk2.BelteRelFieldOptionName, 
                    emsk2.BelteRelFieldName, "0", false,
                emsk2.BelteRelFieldDSN, emsk2.BelteRelFieldOptionDSN);
            }
            //Lagestruktur 1-2
            LageStrukturFieldTypeMapping emsk5;
            // f takes the values 1 and 2, which gives OBJ_LAGESTRUKSL_1 and OBJ_LAGESTRUKSL_2.
            for (int f = 1; f < 3; f++)
            {
                emsk5 = ImpConfig.LageStrukturFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_LAGESTRUKSL_" + f.ToString()].ToString());

                AddDetialFieldToObj(ref obj, "", "", 
                    emsk5.BelteRelFieldOptionName, 
                    emsk5.BelteRelFieldName, "0",false,
                    emsk5.BelteRelFieldDSN,  emsk5.BelteRelFieldOptionDSN);
            }

            //Infrastruktur 1-5
            InfrastrukturFieldTypeMapping emsk7;
            // f runs from 1 to 5 for OBJ_Infrastruksl_1 to OBJ_Infrastruksl_5.
            for (int f = 1; f < 6; f++)
            {
                emsk7 = ImpConfig.InfrastrukturFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_Infrastruksl_" + f.ToString()].ToString());

                AddDetialFieldToObj(ref obj, "", "",
                    emsk7.BelteRelFieldOptionName,
                     emsk7.BelteRelFieldName, "0",false,
                     emsk7.BelteRelFieldDSN,  emsk7.BelteRelFieldOptionDSN);
            }

            //extras 1-8
            ExtrasFieldTypeMapping emsk10;
            // f runs from 1 to 8 for EXTRA_SL1 to EXTRA_SL8; these names have no underscore before
            // the digit.
            for (int f = 1; f < 9; f++)
            {
                emsk10 = ImpConfig.ExtrasFieldTypeMappings.GetFieldTypeByIxbenoId(row["EXTRA_SL" + f.ToString()].ToString());

                AddDetialFieldToObj(ref obj, "", "",
                    emsk10.BelteRelFieldOptionName,
                    emsk10.BelteRelFieldName, "0",false,
                    emsk10.BelteRelFieldDSN,  emsk10.BelteRelFieldOptionDSN);
            }

            //flächen 1-5
            AreaFieldTypeMapping emsk12;

            // For areas the mapping supplies only the field. The value is the matching
            // square-metre column and there is no option DSN: EH_2_FL_ART picks the field and
            // EH_2_FL_QM "45" becomes the value "45".
            for (int f = 1; f < 6; f++)
            {
                emsk12 = ImpConfig.AreaFieldTypeMappings.GetFieldTypeByIxbenoId(row["EH_" + f.ToString() + "_FL_ART"].ToString());

                AddDetialFieldToObj(ref obj, "", "",
                   row["EH_" + f.ToString() + "_FL_QM"].ToString(),
                    emsk12.BelteRelFieldName, "0",true,
                    emsk12.BelteRelFieldDSN, "");
            }

            //nutzung 1-8
            ReasonFieldTypeMapping emskX;
            // f runs from 1 to 8 for Eignung_zweck_sl_1 to Eignung_zweck_sl_8.
            for (int f = 1; f < 9; f++)
            {
                emskX = ImpConfig.ReasonFieldTypeMappings.GetFieldTypeByIxbenoId(row["Eignung_zweck_sl_" + f.ToString()].ToString());

                AddDetialFieldToObj(ref obj, "", "",
                    emskX.BelteRelFieldOptionName,
                    emskX.BelteRelFieldName, "0",false,
                    emskX.BelteRelFieldDSN,  emskX.BelteRelFieldOptionDSN);
            }
        }

        /// <summary>
        /// Copies 18 free-value columns into details with fixed German field names, each with must
        /// "0" and overwrite true. Columns that are empty or "0" add no detail.
        /// </summary>
        private void AddObjDetails(ref Estate obj, DataRow row)
        {
            AddDetialFieldToObj(ref obj, "", "", row["OBJ_Ortsteil"].ToString(), "Ortsangaben", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["Jahresmiete"].ToString(), "Jahresnettomiete", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["Faktor"].ToString(), "Faktor", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["Kaution"].ToString(), "Kaution", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["Grundbuch"].ToString(), "Grundbuch", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["BAND"].ToString(), "Band", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["BLATT"].ToString(), "Blatt", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["FLUR"].ToString(), "Flur", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["FLURSTUECK"].ToString(), "Flurstück", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["GESAMT_FL_QM"].ToString(), "Gesamtfläche", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["ANZAHL_GARAGEN"].ToString(), "Garagenanzahl", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["ANZAHL_PARKPLAETZE"].ToString(), "Stellplatzanzahl", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["GFZ"].ToString(), "Geschossflächenzahl", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["GRZ"].ToString(), "Grundflächenzahl", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["BMZ"].ToString(), "Baumassenzahl", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["Garagen_Miete_Monat"].ToString(), "Garagenmiete", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["ERSTER_KONTAKT"].ToString(), "erster Kontakt", "0", true);

            AddDetialFieldToObj(ref obj, "", "", row["L_KONTAKT"].ToString(), "letzter Kontakt", "0", true);
        }


        private void AddDetialFieldToObj(ref Estate obj, string von, string bis, string eingabe,
            string fieldName, string must, bool overwrite)
        {
            // GetDetialField builds the Detail. It is discarded when its Value is null, empty or
            // "0", so a Kaution of "0" adds nothing.
            Detail detail = GetDetialField(von, bis, eingabe, fieldName, must, overwrite);

            if ((string.IsNullOrEmpty(detail.Value)) || (detail.Value == "0"))
            {
                return;
            }

            obj.Details.Add(detail);

        }

        private void AddDetialFieldToObj(ref Estate obj, string von, string bis, string eingabe,
            string fieldName, string must, bool overwrite, 
            string fldart_dsn,  string fldartop_dsn)
        {
            // Same as the overload above, but it also passes the field and option DSNs and a fixed
            // "5" on to GetDetialField.
            Detail detail = GetDetialField(von, bis, eingabe, 
                fieldName, must, overwrite, 
                fldart_dsn,  fldartop_dsn,"5");

            if ((string.IsNullOrEmpty(detail.Value)) || (detail.Value == "0"))
            {
                return;
            }

            obj.Details.Add(detail);
        }



        #endregion

    }
}
