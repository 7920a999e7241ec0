/*
 * Imports estate records from Makler2000 tables into the FF import model. Import first loads five
 * tables in full, then walks the object address rows one by one. For each row it builds an Estate
 * and fills it from the matching rows of the processing, unit, criteria and link tables, filtered
 * by address number and branch. The order of these steps matters: the trade type set from the
 * processing table picks the purchase or rent category in the unit step, and the unit step hands
 * the source category on to the criteria step. Finished estates are appended to the controller's
 * FfImport.Estates while a progress bar is updated.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

#endregion

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Keeps the loaded source tables between LoadImportData and ImportData, and the helper methods
    /// read them through the properties.
    /// </summary>
    internal class ImportEstates : ImportClass
    {
        #region Fields

        /// <summary>
        /// Holds the object address rows (OADRESSEN), the table that drives the loop in ImportData.
        /// </summary>
        private DataTable _dtObj;

        private DataTable _dtObearb;

        private DataTable _dtEinh;

        private DataTable _dtObjKrit;

        private DataTable _dtObjAd;

        #endregion

        #region Constructors and Destructors

        public ImportEstates(
            Controller controller,
            Config cfg,
            ConfigCurrentItems cfgCurrentItems,
            BaseConnection connection)
            : base(controller, cfg, cfgCurrentItems, connection)
        {
        }

        #endregion

        #region Properties

        public DataTable DtObj
        {
            get
            {
                return this._dtObj;
            }

            set
            {
                this._dtObj = value;
            }
        }

        public DataTable DtObearb
        {
            get
            {
                return this._dtObearb;
            }

            set
            {
                this._dtObearb = value;
            }
        }

        public DataTable DtEinh
        {
            get
            {
                return this._dtEinh;
            }

            set
            {
                this._dtEinh = value;
            }
        }

        public DataTable DtObjKrit
        {
            get
            {
                return this._dtObjKrit;
            }

            set
            {
                this._dtObjKrit = value;
            }
        }

        public DataTable DtObjAd
        {
            get
            {
                return this._dtObjAd;
            }

            set
            {
                this._dtObjAd = value;
            }
        }

        #endregion

        /// <summary>
        /// Loading must finish first, because ImportData reads the tables filled there.
        /// </summary>
        public override void Import()
        {
            this.LoadImportData();
            this.ImportData();
        }

        internal override void LoadImportData()
        {
            var sql = string.Empty;
            // Each query reads a whole table sorted by obadrnr. The helpers later select the
            // matching rows in memory instead of querying once per estate.
            sql = "Select * FROM OADRESSEN order by obadrnr";
            this.DtObj = this.Connection.GetDataTable(sql);
            sql = "Select * FROM OBEARB order by obadrnr";
            this.DtObearb = this.Connection.GetDataTable(sql);
            sql = "Select * FROM OEinheiten order by obadrnr";
            this.DtEinh = this.Connection.GetDataTable(sql);
            sql = "Select * FROM OKrit order by obadrnr";
            this.DtObjKrit = this.Connection.GetDataTable(sql);
            // Link rows are also sorted by change date ascending, so when several rows match one
            // estate the newest is processed last and its addresses remain.
            sql = "Select * FROM VERBINDUNG order by obadrnr, dcchangedate asc";
            this.DtObjAd = this.Connection.GetDataTable(sql);
        }

        internal override void ImportData()
        {
            var i = 1;
            // The bar is sized for all object rows and is stepped once per ImportItemCount rows.
            this.Event_ProgressBarInit(this.DtObj.Rows.Count, this.ImpConfig.ImportItemCount);

            foreach (DataRow dr in this.DtObj.Rows)
            {
                // With ImportItemCount 50, for example, the bar advances at rows 50, 100, 150 and
                // so on.
                if (i % this.ImpConfig.ImportItemCount == 0)
                {
                    this.Event_ProgressBarValueAdd();
                }

                try
                {
                    // Any exception raised here is only shown as an information message, and the
                    // row is still imported.
                    this.CheckItemCountReady(i);
                }
                catch (Exception e)
                {
                    this.Event_SetInformationMessage(e.Message);
                }

                var est = new Estate();
                // Looks up an existing DSN among the current estates by address number and branch,
                // so a repeated import can reuse it.
                est.Id.Dsn = this.ConfCurrentItems.CurrentEstates.GetItemObjDsnByObAdrNr(
                    dr["ObAdrNr"].ToString(),
                    dr["ObFil"].ToString());
                // When no DSN is known, a new GUID in upper case serves as the id.
                if (string.IsNullOrEmpty(est.Id.Dsn))
                {
                    est.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }

                // The FF id and the external id both reuse the DSN.
                est.Id.FF = est.Id.Dsn;
                est.Id.Extern = est.Id.Dsn;
                this.SetObjAdress(ref est, dr["ObAdrNr"].ToString(), dr["ObFil"].ToString());
                est.Priority = "1";
                est.Department = "0";
                est.Title = dr["Stichworte"].ToString();
                // Turns each CR into " - " and drops each LF, so "Garten\r\nGarage" becomes
                // "Garten - Garage". SetEinhDetails replaces this title whenever a unit row
                // exists.
                est.Title = est.Title.Replace("\r", " - ").Replace("\n", "");
                est.Street = dr["Strasse"].ToString();
                est.Country_Zipcode_City = dr["PLZ"].ToString() + " " + dr["Ort"].ToString();
                // SetEinhDetails fills this through ref and SetObjKrit then reads it, so those two
                // calls must stay in this order.
                var estateType = string.Empty;
                this.SetEstateDetail(ref est, "GeolagenBeispiel", dr["GebietsText"].ToString());
                this.SetEstateDetail(ref est, "Schlüssel", dr["ObUserKey"].ToString());
                // Must run before SetEinhDetails, which reads the TradeType set here to choose
                // between purchase and rent categories.
                this.SetObearbDetails(ref est, dr["ObAdrNr"].ToString(), dr["ObFil"].ToString());
                this.SetEinhDetails(ref est, dr["ObAdrNr"].ToString(), ref estateType, dr["ObFil"].ToString());
                this.SetObjKrit(ref est, dr["ObAdrNr"].ToString(), estateType, dr["ObFil"].ToString());
                if (!string.IsNullOrEmpty(dr["BeNr"].ToString()))
                {
                    // The agent mapping is looked up twice with the same BeNr: once for the
                    // characteristic name and once for the contact-person detail.
                    var benValue = this.ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(dr["BeNr"].ToString())
                        .BelteRelMkmName;
                    est.Characteristics.Add(benValue);
                    var benName = this.ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(dr["BeNr"].ToString())
                        .Makler2000FieldName;
                    this.SetEstateDetail(ref est, "Ansprechpartner", benName);
                }

                // Every imported estate gets the configured import characteristic.
                est.Characteristics.Add(ImpConfig.ImportMKM);
                est.Touch = dr["dcChangeDate"].ToString();
                var det = new Detail { Name = "Angelegt", Value = dr["dcCreateDate"].ToString() };
                est.Details.Add(det);
                // The current user DSN is lower-cased and stripped of braces, so "{AB-12}" becomes
                // "ab-12". The same value fills both the creator and the changer field.
                det = new Detail
                          {
                              Name = "NEU_BEN_DSN",
                              Value = Core.CurrentUserDSN.ToLower().Replace("{", string.Empty).Replace("}", string.Empty)
                          };
                est.Details.Add(det);
                det = new Detail
                          {
                              Name = "ÄN_BEN_DSN",
                              Value = Core.CurrentUserDSN.ToLower().Replace("{", string.Empty).Replace("}", string.Empty)
                          };
                est.Details.Add(det);
                // Kennung comes from MakeFFId with address number and branch. Its value without
                // spaces forms the Datei path as "X\X", so "12 3" gives "123\123".
                det = new Detail { Name = "Kennung", Value = this.MakeFFId(dr["ObAdrNr"].ToString(), dr["ObFil"].ToString()) };
                var fileName = det.Value;
                est.Details.Add(det);
                det = new Detail { Name = "Datei", Value = fileName.Replace(" ", string.Empty) + "\\" + fileName.Replace(" ", string.Empty) };
                est.Details.Add(det);

                // Estates are appended without any duplicate check.
                this.ImpController.FfImport.Estates.Add(est);
                i++;
            }

            try
            {
                // Called once more after the loop with the configured count, and failures are
                // again only reported.
                this.CheckItemCountReady(this.ImpConfig.ImportItemCount);
            }
            catch (Exception e)
            {
                this.Event_SetInformationMessage(e.Message);
            }

            this.Event_ProgressBarDispose();

            // When enabled, lets the window process pending messages.
            if (this.DoEvents)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        ///     Ermitteln der Mapping-Kategorie und Auftragsinformationen
        /// </summary>
        /// <param name="est">
        ///     Das Estate-Objekt in dem alle Informationen gespeichert werden
        /// </param>
        /// <param name="obadrnr">
        ///     Die ObjektAdressennummer
        /// </param>
        /// <param name="obfil">
        ///     Die Makler2000 Filiale
        /// </param>
        private void SetObearbDetails(ref Estate est, string obadrnr, string obfil)
        {
            var objObearb = this.DtObearb;
            // Each matching processing row overwrites the scalar fields, so the last row wins,
            // while the details from every row accumulate.
            foreach (DataRow dr in objObearb.Select(" ObAdrNr ='" + obadrnr + "' and ObFil = '" + obfil + "'"))
            {
                // Status "3" marks the estate as enabled ("1"), and any other status disables it.
                if (dr["ObStatus"].ToString() == "3")
                {
                    est.Enabled = "1";
                }
                else
                {
                    est.Enabled = "0";
                }

                // A fresh Comission is created for each row and holds only the prospect rate.
                est.Comission = new Comission();
                est.Comission.Prospect = dr["PRKAUFSATZ"].ToString();
                // GetEart turns ObBearb "1" into "0", "2" into "1" and anything else into "2". The
                // code below handles "0" as purchase.
                est.TradeType = this.GetEart(dr["ObBearb"].ToString());
                est.Price = dr["PreisBrutto"].ToString();
                this.SetEstateDetail(ref est, "Nebenkosten", dr["NKBrutto"].ToString());
                this.SetEstateDetail(ref est, "Preisqm", dr["qmPreisBrutto"].ToString());
                // The same gross price per square metre is stored under both detail names.
                this.SetEstateDetail(ref est, "QmMiete", dr["qmPreisBrutto"].ToString());
                est.Description.Provision = dr["PRKAUFTEXT"].ToString();
                // Kaution is written only when it parses as a double, and it is then re-formatted.
                // For example, "500.0" becomes "500" under a culture that uses a dot as decimal
                // separator.
                var firstDepositAmount = double.MinValue;
                if (double.TryParse(dr["Kaution"].ToString(), out firstDepositAmount)) this.SetEstateDetail(ref est, "Kaution", firstDepositAmount.ToString());
                // For a purchase the parking price goes to Stellplatzkaufpreis, and for any other
                // trade type it is stored as Stellplatzmiete.
                if (est.TradeType == "0")
                {
                    this.SetEstateDetail(ref est, "Stellplatzkaufpreis", dr["StellplBrutto"].ToString());
                }
                else
                {
                    this.SetEstateDetail(ref est, "Stellplatzmiete", dr["StellplBrutto"].ToString());
                }

                var det = new Detail();
                det.Name = "Auftragsart";
                // Unknown order-type codes map to an empty string, so no Auftragsart detail is
                // added for them.
                det.Value = this.GetOrderTypeByID(dr["Auftragsart"].ToString().Trim());
                if (!string.IsNullOrEmpty(det.Value)) est.Details.Add(det);
                det = new Detail();
                det.Name = "Auftrag vom";
                det.Value = dr["Auftragvon"].ToString().Trim();
                if (!string.IsNullOrEmpty(det.Value)) est.Details.Add(det);
                det = new Detail();
                det.Name = "Auftragsende";
                det.Value = dr["Auftragbis"].ToString().Trim();
                if (!string.IsNullOrEmpty(det.Value)) est.Details.Add(det);

                // Only a non-blank TZusatz1 replaces the free description text.
                if (!string.IsNullOrEmpty(dr["TZusatz1"].ToString().Trim())) est.Description.Free = dr["TZusatz1"].ToString();
                
                if (!string.IsNullOrEmpty(dr["TAnzeige2"].ToString().Trim())) this.SetEstateDetail(ref est, "ZV-Termin", dr["TAnzeige2"].ToString());
            }
        }

        /// <summary>
        /// Codes 1 and 5 both mean a sole order and code 3 a general order. Any other code returns
        /// an empty string.
        /// </summary>
        private string GetOrderTypeByID(string id)
        {
            var orderType = string.Empty;
            switch (id)
            {
                case "1":
                    orderType = "Alleinauftrag";
                    break;
                case "3":
                    orderType = "Normaler allgemeiner Auftrag";
                    break;
                case "5":
                    orderType = "Alleinauftrag";
                    break;
            }

            return orderType;
        }

        /// <summary>
        ///     Ermitteln der Angebotsdetails
        /// </summary>
        /// <param name="est">
        ///     Das Estate-Objekt in dem alle Informationen gespeichert werden
        /// </param>
        /// <param name="obadrnr">
        ///     Die ObjektAdressennummer
        /// </param>
        /// <param name="oldEstateType">
        ///     Die Makler2000 Objektkategorie
        /// </param>
        /// <param name="obfil">
        ///     Die Makler2000 Filiale
        /// </param>
        private void SetEinhDetails(ref Estate est, string obadrnr, ref string oldEstateType, string obfil)
        {
            var objEinh = this.DtEinh;
            // Rows match on the same address number and branch as in the other helpers. With
            // several unit rows, later ones overwrite headline, category, type and title.
            foreach (DataRow dr in objEinh.Select(" ObAdrNr ='" + obadrnr + "' and ObFil = '" + obfil + "'"))
            {
                var avaibleFrom = string.Empty;
                if (!string.IsNullOrEmpty(dr["Bezugsdatum"].ToString()))
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot read.
                    // The time part is dropped, yet ToString still prints a midnight time.
                    var dt = DateTime.Parse(dr["Bezugsdatum"].ToString());
                    DateTime bdt = dt.Date;
                    avaibleFrom = bdt.ToString();
                }

                if (!string.IsNullOrEmpty(dr["Bezugstext"].ToString()))
                {
                    // Date and Bezugstext are joined with one space, and either may be missing. An
                    // empty result adds no detail.
                    if (!string.IsNullOrEmpty(avaibleFrom)) avaibleFrom = avaibleFrom + " ";
                    avaibleFrom = avaibleFrom + dr["Bezugstext"].ToString();
                }

                this.SetEstateDetail(ref est, "Bezugstermin", avaibleFrom);
                this.SetEstateDetail(ref est, "Baujahr", dr["Baujahr"].ToString());
                // Beschreibung becomes the headline when present, otherwise the unit's Stichworte.
                if (!string.IsNullOrEmpty(dr["Beschreibung"].ToString()))
                {
                    est.Headline = dr["Beschreibung"].ToString();
                }
                else
                {
                    est.Headline = dr["Stichworte"].ToString();
                }

                if (!String.IsNullOrEmpty(dr["TBauArtGrund"].ToString())) est.Notice = dr["TBauArtGrund"].ToString();
                // Immoart selects the category mapping. TradeType "0", set earlier from the
                // processing row, chooses the purchase name and DSN; any other value chooses the
                // rent pair.
                var emsk = this.ImpConfig.EmskTypeMapping.GetEstateTypeByMakler2000Id(dr["Immoart"].ToString());
                if (est.TradeType == "0")
                {
                    est.EstateCategory = emsk.EstEmskNameKauf;
                    est.Id.EstateCategoryId = emsk.EstEmskKaufDsn;
                }
                else
                {
                    est.EstateCategory = emsk.EstEmskNameMiete;
                    est.Id.EstateCategoryId = emsk.EstEmskMieteDsn;
                }

                var type = this.ImpConfig.EstateTypeMapping.GetEstateTypeByMakler2000Id(dr["Objektkategorie"].ToString());
                est.EstateType = type.EstateType;
                // The source category name goes back to the caller for the main-area lookup in
                // SetObjKrit.
                oldEstateType = type.Makler2000FieldName;
                if (!string.IsNullOrEmpty(dr["TAusstattung"].ToString().Trim()))
                {
                    est.Description.Situation = dr["TAusstattung"].ToString().Trim();
                }

                if (!string.IsNullOrEmpty(dr["TZusatz2"].ToString().Trim()))
                {
                    est.Description.Estate = dr["TZusatz2"].ToString().Trim();
                }

                // Here the unit row's TZusatz1 becomes an Internetlink detail, separate from the
                // processing table's TZusatz1.
                this.SetEstateDetail(ref est, "Internetlink", dr["TZusatz1"].ToString());
                est.Keyword = dr["obuserkey"].ToString();
                // Rebuilds the title from street, zip code and city, with the user key in
                // brackets, for example "Hauptstr. 1, 12345 Musterstadt (A17)".
                est.Title = est.Street + ", " + est.Country_Zipcode_City + " (" + dr["obuserkey"] + ")";
            }
        }

        /// <summary>
        ///     Ermitteln der Kriterien.
        /// </summary>
        /// <param name="est">
        ///     Das Estate-Objekt in dem alle Informationen gespeichert werden
        /// </param>
        /// <param name="obadrnr">
        ///     Die ObjektAdressennummer
        /// </param>
        /// <param name="oldEstateType">
        ///     Die Makler2000 Objektkategorie
        /// </param>
        /// <param name="obfil">
        ///     Die Makler2000 Filiale
        /// </param>
        private void SetObjKrit(ref Estate est, string obadrnr, string oldEstateType, string obfil)
        {
            var objKrit = this.DtObjKrit;
            foreach (DataRow dr in objKrit.Select(" ObAdrNr ='" + obadrnr + "' and ObFil = '" + obfil + "'"))
            {
                // Maps the criterion code to a detail field name.
                var dfType = this.ImpConfig.DetailFieldMapping.GetDetailFieldByMakler2000Id(dr["KzKriterium"].ToString());
                // For the main area, the field name depends on the source category passed in. The
                // mapping object returned above is changed in place.
                if (dfType.Makler2000FieldName == "Hauptfläche")
                {
                    dfType.BelteRelFieldName =
                        this.ImpConfig.MainAreaFieldMapping.GetMainAreaFieldNameByEstateType(oldEstateType).BelteRelFieldName;
                }

                // Gesamt takes precedence over infotext, and a criterion with neither adds no
                // detail.
                if (!string.IsNullOrEmpty(dr["Gesamt"].ToString()))
                {
                    var det = new Detail();
                    det.Name = dfType.BelteRelFieldName;
                    det.Value = dr["Gesamt"].ToString();
                    est.Details.Add(det);
                }
                else if (!string.IsNullOrEmpty(dr["infotext"].ToString()))
                {
                    var det = new Detail();
                    det.Name = dfType.BelteRelFieldName;
                    det.Value = dr["infotext"].ToString();
                    est.Details.Add(det);
                }
            }
        }

        /// <summary>
        ///     Ermittelt die Adressen des Bestandsobjektes
        /// </summary>
        /// <param name="est">
        ///     Das Estate-Objekt in dem alle Informationen gespeichert werden
        /// </param>
        /// <param name="obadrnr">
        ///     Die ObjektAdressennummer
        /// </param>
        /// <param name="obfil">
        ///     Die Makler2000 Filiale
        /// </param>
        private void SetObjAdress(ref Estate est, string obadrnr, string obfil)
        {
            var objAd = this.DtObjAd;
            // adrnr1 resolves to the prospect address and adrnr2 to the source address. With
            // several link rows, the last one processed wins.
            foreach (DataRow dr in objAd.Select(" ObAdrNr ='" + obadrnr + "' and ObFil = '" + obfil + "'"))
            {
                est.Id.AddressProspect = this.ConfCurrentItems.CurrentAddresses.GetItemAdDsnByAdNr(dr["adrnr1"].ToString(), dr["obfil"].ToString());
                est.Id.AddressSource = this.ConfCurrentItems.CurrentAddresses.GetItemAdDsnByAdNr(dr["adrnr2"].ToString(), dr["obfil"].ToString());
            }
        }

        /// <summary>
        ///     Erstellet die Detailfelder
        /// </summary>
        /// <param name="est">
        ///     Das Estate-Objekt in dem alle Informationen gespeichert werden
        /// </param>
        /// <param name="name">
        ///     Feldname
        /// </param>
        /// <param name="value">
        ///     Feldwert
        /// </param>
        private void SetEstateDetail(ref Estate est, string name, string value)
        {
            // Null or empty values are skipped, so callers can pass raw column text without
            // checking it first.
            if (!string.IsNullOrEmpty(value))
            {
                var det = new Detail { Name = name, Value = value };
                est.Details.Add(det);
            }
        }

        /// <summary>
        ///     Konvertiert den Wert auf BelteRel-Style
        /// </summary>
        /// <param name="obBearb">
        ///     Zu konvertierender Wert
        /// </param>
        /// <returns>
        ///     Konvertierter Wert
        /// </returns>
        private string GetEart(string obBearb)
        {
            var eart = string.Empty;
            switch (obBearb)
            {
                case "1":
                    eart = "0";
                    break;
                case "2":
                    eart = "1";
                    break;
                // Every code other than "1" and "2", including an empty one, maps to "2".
                default:
                    eart = "2";
                    break;
            }

            return eart;
        }
    }
}
