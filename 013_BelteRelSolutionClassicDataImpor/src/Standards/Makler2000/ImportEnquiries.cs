/*
 * Imports enquiry records from the Makler2000 tables into the import model. Import first loads
 * every enquiry row and the criteria rows into DataTables; only the criteria are narrowed by
 * AddWherePeriod. ImportData then walks the enquiry rows. For each one it looks up the linked
 * address, state and configured mappings, builds an Enquiry with ids, notes, price, area, location
 * and estate-type details, and adds it to the controller's enquiry list. The field
 * _currentEstateType passes the first mapped estate type from GetEstateTypes to AddAnfKrits, so
 * within a row those two calls must keep that order.
 */
#region Using Directives

using System;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;

using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;

#endregion

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    public class ImportEnquiries : ImportClass
    {
        /// <summary>
        /// Reset for every enquiry row. GetEstateTypes sets it from the first category whose mapped
        /// field name is not empty, and AddAnfKrits reads it to pick the main-area field.
        /// </summary>
        private string _currentEstateType = string.Empty;

        public ImportEnquiries(BelteRel.Solution.Classic.DataImport.Engine.Controller controller, Config cfg, ConfigCurrentItems cfgCurrentItems, BaseConnection connection)
            : base(controller, cfg, cfgCurrentItems, connection)
        {
        }


        #region Properties
        private DataTable _dtAnf;
        /// <summary>
        /// importierte DataTable Anforderungen
        /// </summary>
        public DataTable DtAnf
        {
            get { return _dtAnf; }
            set { _dtAnf = value; }
        }

        private DataTable _dtAnfKrit;
        /// <summary>
        /// importierte DataTable Anforderungskriterien
        /// </summary>
        public DataTable DtAnfKrit
        {
            get { return _dtAnfKrit; }
            set { _dtAnfKrit = value; }
        }

        /// <summary>
        /// Reassigned for every enquiry that has an address number, so it only ever holds the rows
        /// of the current enquiry's address.
        /// </summary>
        private DataTable _dtAd;
        /// <summary>
        /// importierte DataTable Anforderungs-Empfänger
        /// </summary>
        public DataTable dtAD
        {
            get { return _dtAd; }
            set { _dtAd = value; }
        }
        #endregion


        /// <summary>
        /// LoadImportData must run first, because ImportData dereferences DtAnf and AddAnfKrits
        /// dereferences DtAnfKrit.
        /// </summary>
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }


        /// <summary>
        /// holt die zu importierenden Datasets
        /// </summary>
        internal override void LoadImportData()
        {
            string strSql = string.Empty;

            strSql = "Select * FROM AdrAnforder ";
            DtAnf = Connection.GetDataTable(strSql);

            // Criteria are later matched to their enquiry by AnfGuid, so enquiries whose criteria
            // fall outside the period simply get no criteria details.
            strSql = "Select * from Adranfkrit ";
            strSql = AddWherePeriod(strSql);
            DtAnfKrit = Connection.GetDataTable(strSql);


        }

        internal override void ImportData()
        {
            string strExtType = string.Empty;
            string enquiryDsn = string.Empty;

            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Enquiry ffObjInquiry;

            #region Progressbar initialisieren
            // Starts at 1 so the progress step fires after each full block of rows. The counter
            // also feeds the Kennung detail through MakeFFId.
            int itemCounter = 1;
            Event_ProgressBarInit(DtAnf.Rows.Count, ImpConfig.ImportItemCount);
            #endregion


            #region Anforderungen

            foreach (DataRow dr in DtAnf.Rows)
            {
                _currentEstateType = string.Empty;

                //Applikation erlaubt neue Messages aufzunehmen/zu verdauen 
                Application.DoEvents();

                #region Progressbar aktivitäten (neuer Import Block starten)

                // With ImportItemCount 100, the progress bar advances at rows 100, 200 and so on.
                if (itemCounter % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                // Errors from CheckItemCountReady only produce an information message; the row is
                // still imported.
                try { CheckItemCountReady(itemCounter); }
                catch (Exception ex) { Event_SetInformationMessage(ex.Message); }
                #endregion

                ffObjInquiry = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Enquiry();
                ffObjInquiry.Id = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.EnquiryId();
                ffObjInquiry.Details = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Details();
                ffObjInquiry.Characteristics = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristics();
                // An existing enquiry matched by address number, dcGuid and branch keeps its DSN,
                // so a reimport reuses the same id. Otherwise a new upper-case GUID is generated.
                enquiryDsn = ConfCurrentItems.CurrentEnquireies.GetItemADDsnByIds(dr["adrnr"].ToString(), dr["dcGuid"].ToString(), dr["AdrFil"].ToString());
                if (enquiryDsn != string.Empty)
                {
                    ffObjInquiry.Id.Dsn = enquiryDsn;
                }
                else
                {
                    ffObjInquiry.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }

                // The address link is set only when the row has an address number; the lookup also
                // uses the branch AdrFil.
                if (!string.IsNullOrEmpty(dr["AdrNr"].ToString()))
                {
                    ffObjInquiry.Id.Address = ConfCurrentItems.CurrentAddresses.GetItemAdDsnByAdNr(dr["AdrNr"].ToString(), dr["AdrFil"].ToString());
                }

                // The Extern and FF ids both copy the DSN, whether it was reused or newly
                // generated.
                ffObjInquiry.Id.Extern = ffObjInquiry.Id.Dsn;
                ffObjInquiry.Id.FF = ffObjInquiry.Id.Dsn;
                ffObjInquiry.Priority = "1";
                ffObjInquiry.Transfer = "0";
                ffObjInquiry.Department = "0";

                strExtType = string.Empty;
                strExtType = dr["immoart"].ToString();
                // An empty immoart falls back to "1" before the category mapping is looked up.
                if (string.IsNullOrEmpty(strExtType))
                {
                    strExtType = "1";
                }

                EmskTypeMapping oEnqMapping = ImpConfig.EmskTypeMapping.GetEstateTypeByMakler2000Id(strExtType);
                ffObjInquiry.Id.EnquiryCategoryId = oEnqMapping.EnqEmskDsn;
                ffObjInquiry.EnquiryCategory = oEnqMapping.EnqEmskName;

                PrileLix.Model.Detail _ffObjDetail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();

                if (!string.IsNullOrEmpty(dr["erwerbsart"].ToString()))
                {
                    // erwerbsart is shifted down by one, for example "1" becomes "0" and "2"
                    // becomes "1". TradeType is not touched here when the column is empty.
                    ffObjInquiry.TradeType = Convert.ToString(int.Parse(dr["erwerbsart"].ToString()) - 1);
                }

                string sqlAD = string.Empty;

                if (!string.IsNullOrEmpty(dr["AdrNr"].ToString()))
                {
                    sqlAD = "Select * from Adressen where AdrNr = " + dr["AdrNr"] + " and AdrFil = " + dr["AdrFil"];
                    dtAD = Connection.GetDataTable(sqlAD);

                    foreach (DataRow ad in dtAD.Rows)
                    {
                        // A Sperre of "1" gives Enabled "1" and ArchiveState "0"; any other value
                        // gives the reverse. With several rows the last one decides, and with none
                        // both stay as constructed.
                        if (ad["Sperre"].ToString() == "1")
                        {
                            ffObjInquiry.Enabled = "1";
                            ffObjInquiry.ArchiveState = "0";
                        }
                        else
                        {
                            ffObjInquiry.Enabled = "0";
                            ffObjInquiry.ArchiveState = "1";
                        }
                    }
                }


                if (!string.IsNullOrEmpty(dr["anforderungstext"].ToString()))
                {
                    ffObjInquiry.Notice = dr["anforderungstext"].ToString();
                }

                // The keywords are appended to the note on a new line, or become the note
                // themselves when there is no text yet.
                if (!string.IsNullOrEmpty(dr["stichworte"].ToString()))
                {
                    if (!string.IsNullOrEmpty(ffObjInquiry.Notice))
                    {
                        ffObjInquiry.Notice += "\r\n" + dr["stichworte"].ToString();
                    }
                    else
                    {
                        ffObjInquiry.Notice += dr["stichworte"].ToString();
                    }
                }

                if (!string.IsNullOrEmpty(dr["kategorien"].ToString()))
                {
                    GetEstateTypes(ref ffObjInquiry, dr["kategorien"].ToString());
                }

                AddAnfKrits(ref ffObjInquiry, dr["AnfGuid"].ToString());

                string strApoFieldFlow = string.Empty;
                string strApoFieldMakler = string.Empty;
                
                // TradeType "0" selects the purchase fields; any other value, including an unset
                // one, selects the rent fields. The first name receives the GPreis range and the
                // second the ePreis range.
                if (ffObjInquiry.TradeType == "0")
                {
                    strApoFieldFlow = "Kaufpreis";
                    strApoFieldMakler = "PreisQm";
                }
                else
                {
                    strApoFieldFlow = "Warmmiete";
                    strApoFieldMakler = "QmMiete";
                }

                double priceFrom = double.MinValue;
                double priceTo = double.MinValue;
                string strPriceFrom = string.Empty;
                string strPriceTo = string.Empty;

                // double.TryParse sets the out value to 0 when the text is empty or unparsable, so
                // such a column yields "0" below. The raw text is used only if the parsed value
                // equals double.MinValue.
                double.TryParse(dr["GPreisV"].ToString(), out priceFrom);
                double.TryParse(dr["GPreisB"].ToString(), out priceTo);
                if (priceFrom != double.MinValue)
                {
                    strPriceFrom = priceFrom.ToString();
                }
                else
                {
                    strPriceFrom = dr["GPreisV"].ToString();
                }
                if (priceTo != double.MinValue)
                {
                    strPriceTo = priceTo.ToString();
                }
                else
                {
                    strPriceTo = dr["GPreisB"].ToString();
                }

                // The GPreis range becomes a mandatory detail (Must "1") and is added under the
                // field name chosen above.
                _ffObjDetail = GetDetialField(strPriceFrom, strPriceTo, string.Empty, strApoFieldFlow, "0", false);
                _ffObjDetail.Must = "1";
                if (!string.IsNullOrEmpty(strApoFieldFlow))
                {
                    ffObjInquiry.Details.Add(_ffObjDetail);
                }

                // Reset before the same variables are reused for the ePreis columns.
                priceFrom = double.MinValue;
                priceTo = double.MinValue;
                strPriceFrom = string.Empty;
                strPriceTo = string.Empty;

                double.TryParse(dr["ePreisV"].ToString(), out priceFrom);
                double.TryParse(dr["ePreisB"].ToString(), out priceTo);
                if (priceFrom != double.MinValue)
                {
                    strPriceFrom = priceFrom.ToString();
                }
                else
                {
                    strPriceFrom = dr["ePreisV"].ToString();
                }
                if (priceTo != double.MinValue)
                {
                    strPriceTo = priceTo.ToString();
                }
                else
                {
                    strPriceTo = dr["ePreisB"].ToString();
                }

                _ffObjDetail = GetDetialField(strPriceFrom, strPriceTo, string.Empty, strApoFieldMakler, "0", false);
                // Unlike the first price detail, this one is not mandatory and is added only when
                // GetDetialField returned a named detail.
                if (!string.IsNullOrEmpty(_ffObjDetail.Name))
                {
                    ffObjInquiry.Details.Add(_ffObjDetail);
                }

                GetGeolagen(ref ffObjInquiry, dr["Gebietstext"].ToString());

                if (!string.IsNullOrEmpty(dr["BeNr"].ToString()))
                {
                    // The characteristic mapped from BeNr is added by name only when BeNr is set.
                    ffObjInquiry.Characteristics.Add(ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(dr["BeNr"].ToString()).BelteRelMkmName);
                }

                // Every imported enquiry is also tagged with the configured import characteristic.
                ffObjInquiry.Characteristics.Add(ImpConfig.ImportMKM);
                if (!string.IsNullOrEmpty(dr["dcChangeDate"].ToString()))
                {
                    ffObjInquiry.Touch = dr["dcChangeDate"].ToString();
                }

                // Angelegt is added for every row, even when dcCreateDate is empty.
                _ffObjDetail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                _ffObjDetail.Name = "Angelegt";
                _ffObjDetail.Value = dr["dcCreateDate"].ToString();
                ffObjInquiry.Details.Add(_ffObjDetail);

                _ffObjDetail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                _ffObjDetail.Name = "NEU_BEN_DSN";
                // Creator and changer are both set to the current user DSN in lower case without
                // braces; for example "{AB-12}" becomes "ab-12".
                _ffObjDetail.Value = Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                ffObjInquiry.Details.Add(_ffObjDetail);

                _ffObjDetail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                _ffObjDetail.Name = "ÄN_BEN_DSN";
                _ffObjDetail.Value = Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                ffObjInquiry.Details.Add(_ffObjDetail);

                _ffObjDetail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                _ffObjDetail.Name = "Kennung";
                // Derived from the running row counter, so the value depends on the row order of
                // DtAnf.
                _ffObjDetail.Value = MakeFFId(itemCounter.ToString());
                ffObjInquiry.Details.Add(_ffObjDetail);

                // Runs for every row, whatever BeNr holds, and adds a Characteristic object built
                // from the same mapping lookup.
                ffObjInquiry.Characteristics.Add(new PrileLix.Model.Characteristic(ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(dr["BeNr"].ToString()).BelteRelMkmName));

                ImpController.FfImport.Enquiries.Add(ffObjInquiry);

                itemCounter++;
            }
            // A final check after the loop uses the block size; errors again only produce an
            // information message.
            try { CheckItemCountReady(ImpConfig.ImportItemCount); }
            catch (Exception ex) { Event_SetInformationMessage(ex.Message); }
            Event_ProgressBarDispose();

            #endregion
        }

        /// <summary>
        /// Adds one detail per criteria row whose AnfGuid matches the enquiry. KzKriterium selects
        /// the target field through DetailFieldMapping, and details that come back without a name
        /// are skipped.
        /// </summary>
        private void AddAnfKrits(ref PrileLix.Model.Enquiry anf, string anfGuid)
        {
            foreach (DataRow dr in DtAnfKrit.Select(" AnfGuid ='" + anfGuid + "'"))
            {
                DetailFieldMapping oMapping = ImpConfig.DetailFieldMapping.GetDetailFieldByMakler2000Id(dr["KzKriterium"].ToString());
                string fieldName = oMapping.BelteRelFieldName;
                // The generic main area is replaced by the estate-type-specific field. If no
                // estate type was set for this row, "Garconniere" is used for the lookup.
                if (fieldName == "Hauptfläche")
                {
                    string estateType = _currentEstateType;
                    if (string.IsNullOrEmpty(estateType))
                    {
                        estateType = "Garconniere";
                    }
                    fieldName = ImpConfig.MainAreaFieldMapping.GetMainAreaFieldNameByEstateType(estateType).BelteRelFieldName;
                }

                // EinheitV and EinheitB are passed in the same two positions as the GPreis and
                // ePreis pairs.
                PrileLix.Model.Detail detail = GetDetialField(dr["EinheitV"].ToString(), dr["EinheitB"].ToString(), string.Empty, fieldName, "0", false);
                if (!string.IsNullOrEmpty(detail.Name))
                {
                    anf.Details.Add(detail);
                }
            }
        }

        /// <summary>
        /// Splits the backslash-separated area text, trims each part, skips empty parts and adds
        /// each distinct value once as a Geolage detail. A scratch DataTable tracks the values
        /// already added; for example "Wien\ Graz \Wien" yields Wien and Graz.
        /// </summary>
        private void GetGeolagen(ref PrileLix.Model.Enquiry anf, string gebietsText)
        {
            if (!string.IsNullOrEmpty(gebietsText))
            {
                char[] sep = { '\\' };
                string[] strTemp = gebietsText.ToString().Split(sep);
                DataTable _dt = new DataTable();
                DataColumn dc = new DataColumn();
                dc.ColumnName = "Geolage";
                _dt.Columns.Add(dc);
                for (int i = 0; i < strTemp.Length; i++)
                {
                    string strVal = string.Empty;
                    strVal = strTemp[i].Trim();
                    if (!string.IsNullOrEmpty(strVal))
                    {
                        BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail dtFF = new PrileLix.Model.Detail();
                        dtFF.Name = "Geolage";
                        dtFF.Value = strVal;
                        dtFF.Overwrite = false;
                        // Single quotes are doubled so that values containing them still form a
                        // valid Select filter.
                        if (_dt.Select(" Geolage ='" + dtFF.Value.Replace("'", "''") + "'").Length < 1)
                        {
                            System.Data.DataRow dr = _dt.NewRow();
                            dr["Geolage"] = dtFF.Value;
                            _dt.Rows.Add(dr);
                            anf.Details.Add(dtFF);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each backslash-separated category into a mandatory Objektart detail with
        /// quantifier "5", adding each mapped estate type once. For room-based types it also adds a
        /// Zimmer detail.
        /// </summary>
        private void GetEstateTypes(ref BelteRel.Solution.Classic.DataImport.PrileLix.Model.Enquiry anf, string objKategorien)
        {
            char[] sep = { '\\' };
            string[] strTemp = objKategorien.Split(sep);
            DataTable _dt = new DataTable();
            DataColumn dc = new DataColumn();
            dc.ColumnName = "EstateType";
            _dt.Columns.Add(dc);
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (!string.IsNullOrEmpty(strTemp[i].Trim()))
                {
                    PrileLix.Model.Detail dtFF = new PrileLix.Model.Detail();
                    dtFF.Name = "Objektart";
                    dtFF.Overwrite = false;
                    dtFF.Must = "1";
                    dtFF.Quantifier = "5";
                    // The lookup uses the untrimmed part, while the emptiness check above trims
                    // it.
                    EstateTypeMapping map = ImpConfig.EstateTypeMapping.GetEstateTypeByMakler2000Id(strTemp[i]);
                    // Only the first non-empty mapped field name of the row is kept; later
                    // categories do not replace it.
                    if (string.IsNullOrEmpty(_currentEstateType))
                    {
                        _currentEstateType =  map.Makler2000FieldName;
                    }
                    
                    dtFF.Value = map.EstateType;
                    // A repeated or empty mapped estate type adds neither the Objektart detail nor
                    // any room detail.
                    if (!string.IsNullOrEmpty(dtFF.Value) && _dt.Select(" EstateType ='" + dtFF.Value + "'").Length < 1)
                    {
                        System.Data.DataRow dr = _dt.NewRow();
                        dr["EstateType"] = dtFF.Value;
                        _dt.Rows.Add(dr);
                        anf.Details.Add(dtFF);

                        // Containing "Zimmer" guarantees at least six characters, so Substring(1,
                        // 1) is in range. A name like "3+Zimmer" gives "ab 3" with Von_Num 3, one
                        // like "2-Zimmer" gives "2", and any other second character adds no room
                        // detail.
                        if (map.Makler2000FieldName.Contains("Zimmer"))
                        {
                            dtFF = new PrileLix.Model.Detail();
                            dtFF.Name = "Zimmer";
                            if (map.Makler2000FieldName.Substring(1, 1) == "-")
                            {
                                dtFF.Value = map.Makler2000FieldName.Substring(0, 1);
                                anf.Details.Add(dtFF);
                            }
                            else if (map.Makler2000FieldName.Substring(1, 1) == "+")
                            {
                                double tmp = 0.0; 
                                double.TryParse(map.Makler2000FieldName.Substring(0, 1), out tmp);
                                dtFF.Value = "ab " + map.Makler2000FieldName.Substring(0, 1);
                                dtFF.Von_Num = tmp;
                                anf.Details.Add(dtFF);
                            }
                        }

                        else if (map.Makler2000FieldName.Contains("Garconniere"))
                        {
                            // A Garconniere is recorded as one room.
                            dtFF = new PrileLix.Model.Detail();
                            dtFF.Name = "Zimmer";
                            dtFF.Value = "1";
                            anf.Details.Add(dtFF);
                        }
                    }
                }
                #region Progressbar aktivitäten (neuer Import Block starten)
                // When the DoEvents flag is set, the UI gets to process its pending messages after
                // each category.
                if (DoEvents)
                {
                    Application.DoEvents();
                }
                #endregion
            }
        }
    }
}
