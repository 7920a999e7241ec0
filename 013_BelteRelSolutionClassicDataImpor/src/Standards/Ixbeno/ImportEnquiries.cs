/*
 * Reads enquiry rows from an Ixbeno database and turns each into an Enquiry object for the
 * BelteRel import controller, then separately attaches characteristic (Merkmal) links to enquiries
 * that already exist. LoadImportData runs one joined query and caches the result in Anf;
 * ImportData walks those rows, builds each Enquiry's ids, trade type, archive state, notice text
 * and detail fields, and adds it to ImpController.FfImport.Enquiries. The detail fields come from
 * AddAnfDetails (fixed numeric and text fields) and AddAnfMappingDetails (list fields translated
 * through the ImpConfig mapping tables), and both funnel through the AddDetialFieldToAnf
 * overloads. SetMkm reuses Anf, loading it first if needed, and writes Status and BKZ
 * characteristics directly through Core.oDev.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.Solution.Classic.Common;


namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Enquiry import for the Ixbeno standard, built on ImportClass, which supplies Connection,
    /// ImpConfig, ImpController, the progress events and GetDetialField.
    /// </summary>
    public class ImportEnquiries : ImportClass
    {
        /// <summary>
        /// Table of source rows filled by LoadImportData and read by ImportData and SetMkm.
        /// </summary>
        private DataTable _anf;

        /// <summary>
        /// All state lives in the base class; the constructor only forwards the controller,
        /// configuration and connection.
        /// </summary>
        public ImportEnquiries(Controller controller, Config cfg, BaseConnection connection) : base(controller, cfg, connection)
        {

        }

        /// <summary>
        /// The public setter lets a caller supply the row table directly, and ImportData reads it
        /// without a null check, so it must be set or loaded before ImportData runs.
        /// </summary>
        public DataTable Anf
        {
            get { return _anf; }
            set { _anf = value; }
        }

        /// <summary>
        /// The order matters: ImportData iterates Anf, which LoadImportData fills.
        /// </summary>
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        /// <summary>
        /// Builds one SELECT over the enquiry tables and stores the whole result in Anf; every
        /// column read by ImportData must be listed here or the row indexer throws.
        /// </summary>
        internal override void LoadImportData()
        {
            string sql = string.Empty;
            sql += "Select " + "\r\n";
            sql += "	STA_INT_STD.Gruppe, " + "\r\n";
            sql += "	STA_INT_STD.ID_NR, " + "\r\n";
            sql += "	STA_INT_STD.LFDNR, " + "\r\n";
            sql += "	STA_INT_STD.Status, " + "\r\n";
            sql += "	STA_INT_STD.Gruppe_ADR, " + "\r\n";
            sql += "	STA_INT_STD.ID_NR_ADR, " + "\r\n";
            sql += "	STA_INT_STD.LFDNR_ADR, " + "\r\n";
            sql += "	STA_INT_STD.ERSTER_KONTAKT, " + "\r\n";
            sql += "	STA_INT_STD.L_KONTAKT, " + "\r\n";
            sql += "	STA_INT_STD.BKZ, " + "\r\n";
            sql += "	STA_INT_STD.LINDEX, " + "\r\n";
            sql += "	STA_INT_SPEZ.RENDITE_PROZENT_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.KELLER_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_ZIMMER_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_ZIMMER_BIS, " + "\r\n";
            sql += "	STA_INT_STD.KAUFPREIS_VON, " + "\r\n";
            sql += "	STA_INT_STD.KAUFPREIS_BIS, " + "\r\n";
            sql += "	STA_INT_STD.KAUFPREIS_IDEAL, " + "\r\n";
            sql += "	STA_INT_STD.MIETPREIS_VON, " + "\r\n";
            sql += "	STA_INT_STD.MIETPREIS_BIS, " + "\r\n";
            sql += "	STA_INT_STD.MIETPREIS_IDEAL, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_1, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_2, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_3, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_4, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_5, " + "\r\n";
            sql += "	STA_INT_STD.AKTUELLES_6, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_1, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_2, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_3, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_4, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_5, " + "\r\n";
            sql += "	STA_INT_STD.BEMERKUNG_6, " + "\r\n";
            sql += "	STA_INT_SPEZ.JAHRESMIETE_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.JAHRESMIETE_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_PERSONEN, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_QM_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_QM_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_QM_FL_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_QM_FL_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_QM_FL_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_QM_FL_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_QM_FL_IDEAL, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_QM_FL_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_QM_FL_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_QM_FL_IDEAL, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_ZIMMER_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_ZIMMER_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_1_ZIMMER_IDEAL, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_ZIMMER_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_ZIMMER_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.WE_2_ZIMMER_IDEAL, " + "\r\n";
            sql += "	STA_INT_SPEZ.BAUJAHR_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.BAUJAHR_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.OBJEKT_VERMIETET_JN, " + "\r\n";
            sql += "	STA_INT_SPEZ.GFZ_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GFZ_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.GRZ_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GRZ_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.BMZ_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.BMZ_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_RAEUME_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GESAMT_RAEUME_BIS, " + "\r\n";
            // These two parking-space columns come from the customer table rather than from
            // STA_INT_STD or STA_INT_SPEZ.
            sql += "	STA_INT_Kunde.ANZ_STELLPL_VON, " + "\r\n";
            sql += "	STA_INT_Kunde.ANZ_STELLPL_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.GARAGEN_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.GARAGEN_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.PARKPLAETZE_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.PARKPLAETZE_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_1_FL_ART, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_1_QM_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_1_QM_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_2_FL_ART, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_2_QM_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_2_QM_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_3_FL_ART, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_3_QM_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_3_QM_BIS, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_4_FL_ART, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_4_QM_VON, " + "\r\n";
            sql += "	STA_INT_SPEZ.EH_4_QM_BIS, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_1, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_2, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_3, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_4, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_5, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_6, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_7, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_8, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_9, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_ART_SL_10, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_1, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_2, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_3, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_4, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_5, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_6, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_7, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_8, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_9, " + "\r\n";
            sql += "	STA_INT_STD.OBJEKT_Ort_SL_10, " + "\r\n";
            sql += "	STA_INT_STD.Extras_SL_1, " + "\r\n";
            sql += "	STA_INT_STD.Extras_SL_2, " + "\r\n";
            sql += "	STA_INT_STD.Extras_SL_3, " + "\r\n";
            sql += "	STA_INT_STD.Extras_SL_4, " + "\r\n";
            sql += "	STA_INT_STD.Extras_SL_5, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_1, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_2, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_3, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_4, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_5, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_6, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_7, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_8, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_9, " + "\r\n";
            sql += "	STA_INT_STD.OBJ_GEOLAGE_SL_10, " + "\r\n";
            sql += "	STA_INT_STD.Infra_Struktur1, " + "\r\n";
            sql += "	STA_INT_STD.Infra_Struktur2, " + "\r\n";
            sql += "	STA_INT_STD.Infra_Struktur3, " + "\r\n";
            sql += "	STA_INT_STD.Infra_Struktur4, " + "\r\n";
            sql += "	STA_INT_STD.Infra_Struktur5, " + "\r\n";
            sql += "	STA_INT_STD.Zweck_SL_1, " + "\r\n";
            sql += "	STA_INT_STD.Zweck_SL_2, " + "\r\n";
            sql += "	STA_INT_STD.Zweck_SL_3, " + "\r\n";
            sql += "	STA_INT_STD.Zweck_SL_4, " + "\r\n";
            sql += "	STA_INT_STD.Zweck_SL_5 " + "\r\n";
            // STA_INT_STD drives the query, so each of its rows yields exactly one result row as
            // long as the joined tables hold at most one row per key.
            sql += "from STA_INT_STD " + "\r\n";
            // Left joins on the three-part key Gruppe, ID_NR, LFDNR keep enquiries that have no
            // matching rows; their columns arrive as DBNull, whose ToString() is the empty string,
            // so later checks treat them as blank.
            sql += "LEFT OUTER JOIN STA_INT_SPEZ on STA_INT_STD.Gruppe = STA_INT_SPEZ.Gruppe AND STA_INT_STD.ID_NR = STA_INT_SPEZ.ID_NR AND STA_INT_STD.LFDNR = STA_INT_SPEZ.LFDNR " + "\r\n";
            sql += "LEFT OUTER JOIN STA_INT_KUNDE on STA_INT_STD.Gruppe = STA_INT_KUNDE.Gruppe AND STA_INT_STD.ID_NR = STA_INT_KUNDE.ID_NR AND STA_INT_STD.LFDNR = STA_INT_KUNDE.LFDNR " + "\r\n";
            sql += "LEFT OUTER JOIN STA_INT_SUCH on STA_INT_STD.Gruppe = STA_INT_SUCH.Gruppe AND STA_INT_STD.ID_NR = STA_INT_SUCH.ID_NR AND STA_INT_STD.LFDNR = STA_INT_SUCH.LFDNR " + "\r\n";

            // The query is sent as a fixed string with no parameters.
            Anf = Connection.GetDataTable(sql);
        }

        /// <summary>
        /// Converts each cached row into an Enquiry and queues it on the controller, reporting
        /// progress along the way.
        /// </summary>
        internal override void ImportData()
        {
            string sql = string.Empty;
            Enquiry anf;
            // Counts rows from 1 so the modulo test fires on every ImportItemCount-th row, e.g.
            // with ImportItemCount 100 the bar advances at rows 100, 200 and so on.
            int counter = 1;

            // The bar is sized from the total row count and the step size, matching the per-step
            // increments below.
            Event_ProgressBarInit(Anf.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow row in Anf.Rows)
            {
                // Lets the WinForms message loop run so the window stays responsive during a long
                // import.
                Application.DoEvents();
                if ((counter % ImpConfig.ImportItemCount) == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                // Failures from CheckItemCountReady are shown as information messages and the row
                // is still imported.
                try
                {
                    CheckItemCountReady(counter);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                // A fresh Enquiry per row, so no field values carry over between rows.
                anf = new Enquiry();

                // Looks up an enquiry DSN already known for this Ixbeno key (argument order: ID,
                // LFDNR, Gruppe); a hit makes the import reuse that id instead of creating a new
                // one.
                sql = ImpConfig.CurrentEnquireies.GetItemDSNByIds(row["ID_Nr"].ToString(), row["LFDNR"].ToString(), row["Gruppe"].ToString());
                if (sql != string.Empty)
                {
                    anf.Id.Dsn = sql;
                }
                else
                {
                    // New enquiries get an upper-case GUID string as their DSN.
                    anf.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }

                // External and FF ids mirror the DSN, so all three ids are identical for every
                // imported enquiry.
                anf.Id.Extern = anf.Id.Dsn;
                anf.Id.FF = anf.Id.Dsn;
                // Links the enquiry to its owner address through the *_ADR key columns, resolved
                // against the addresses already known to the configuration.
                anf.Id.Address = ImpConfig.CurrentAddresses.GetItemDSNByIds(row["ID_Nr_ADR"].ToString(), row["LFDNR_ADR"].ToString(), row["Gruppe_ADR"].ToString());

                // Default for rows whose LINDEX is neither "0" nor "-1"; the LINDEX branch below
                // may override it.
                anf.Enabled = "1";

                // Any purchase price that is neither blank nor the text "0" marks a purchase
                // enquiry (TradeType "0"); otherwise it counts as rental ("1"). The test is
                // textual, so only the exact text "0" counts as unset.
                if ((row["KAUFPREIS_VON"].ToString() != string.Empty && row["KAUFPREIS_VON"].ToString() != "0") || (row["KAUFPREIS_BIS"].ToString() != string.Empty && row["KAUFPREIS_BIS"].ToString() != "0") ||
                    (row["KAUFPREIS_IDEAL"].ToString() != string.Empty && row["KAUFPREIS_IDEAL"].ToString() != "0"))
                {
                    anf.TradeType = "0";
                }
                else
                {
                    anf.TradeType = "1";
                }

                // LINDEX "0" gives an active, unarchived enquiry and "-1" an archived, disabled
                // one; any other value leaves ArchiveState untouched and Enabled at "1".
                if (row["LINDEX"].ToString().Equals("0"))
                {
                    anf.ArchiveState = "0";
                    anf.Enabled = "1";
                }
                else if (row["LINDEX"].ToString().Equals("-1"))
                {
                    anf.ArchiveState = "1";
                    anf.Enabled = "0";
                }

                // The block runs if the six lines joined together are non-empty, so a row whose
                // lines hold only spaces still produces a bare "Aktuelles:" header after trimming.
                if (!string.IsNullOrEmpty(row["AKTUELLES_1"].ToString() + row["AKTUELLES_2"].ToString() + row["AKTUELLES_3"].ToString() +
                    row["AKTUELLES_4"].ToString() + row["AKTUELLES_5"].ToString() + row["AKTUELLES_6"].ToString()))
                {
                    sql = string.Empty;
                    sql = "Aktuelles:" + "\r\n" + row["AKTUELLES_1"].ToString() + "\r\n" + row["AKTUELLES_2"].ToString() + "\r\n" +
                        row["AKTUELLES_3"].ToString() + "\r\n" + row["AKTUELLES_4"].ToString() + "\r\n" + row["AKTUELLES_5"].ToString() + "\r\n" +
                        row["AKTUELLES_6"].ToString();

                    // Trim removes the line breaks left by empty trailing lines, e.g.
                    // "Aktuelles:\r\na\r\n\r\n" becomes "Aktuelles:\r\na".
                    sql = sql.Trim();
                    // Repeats until no blank lines remain, so empty middle lines collapse:
                    // "a\r\n\r\n\r\nb" becomes "a\r\nb".
                    while (sql.Contains("\r\n\r\n"))
                    {
                        sql = sql.Replace("\r\n\r\n", "\r\n");
                    }

                    if (string.IsNullOrEmpty(anf.Notice))
                    {
                        anf.Notice = sql + "\r\n";
                    }
                    else
                    {
                        // New text is put in front of any existing notice with a blank line
                        // between.
                        anf.Notice = sql + "\r\n\r\n" + anf.Notice;
                    }
                }

                // Same handling as the Aktuelles block; because it also prepends, the Bemerkung
                // section ends up above the Aktuelles section in the final notice.
                if (!string.IsNullOrEmpty(row["BEMERKUNG_1"].ToString() + row["BEMERKUNG_2"].ToString() + row["BEMERKUNG_3"].ToString() +
                    row["BEMERKUNG_4"].ToString() + row["BEMERKUNG_5"].ToString() + row["BEMERKUNG_6"].ToString()))
                {
                    sql = string.Empty;
                    sql = "Bemerkung:" + "\r\n" + row["BEMERKUNG_1"].ToString() + "\r\n" + row["BEMERKUNG_2"].ToString() + "\r\n" +
                        row["BEMERKUNG_3"].ToString() + "\r\n" + row["BEMERKUNG_4"].ToString() + "\r\n" + row["BEMERKUNG_5"].ToString() + "\r\n" +
                        row["BEMERKUNG_6"].ToString();

                    sql = sql.Trim();
                    while (sql.Contains("\r\n\r\n"))
                    {
                        sql = sql.Replace("\r\n\r\n", "\r\n");
                    }

                    if (string.IsNullOrEmpty(anf.Notice))
                    {
                        anf.Notice = sql + "\r\n";
                    }
                    else
                    {
                        // Prepends as above, keeping the Aktuelles text below it.
                        anf.Notice = sql + "\r\n\r\n" + anf.Notice;
                    }
                }

                // Detail fields run after the notice is built, because AddAnfMappingDetails
                // appends old object-type lines to the end of Notice.
                AddAnfDetails(ref anf, row);
                AddAnfMappingDetails(ref anf, row);
                // Every imported enquiry gets the configured import characteristic, marking it as
                // coming from this import.
                anf.Characteristics.Add(new Characteristic(ImpConfig.ImportMKM));

                // The enquiry is only queued here; writing it to the target happens elsewhere
                // through the controller.
                ImpController.FfImport.Enquiries.Add(anf);
                counter++;
            }
            // A final check with ImportItemCount after the loop; its exceptions are also only
            // reported, so the progress bar is still disposed.
            try
            {
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }

            Event_ProgressBarDispose();
        }


        /// <summary>
        /// Attaches Status and BKZ characteristics to enquiries whose DSN is already known to
        /// CurrentEnquireies, writing each link immediately through Core.oDev rather than through
        /// the import controller.
        /// </summary>
        public void SetMkm()
        {
            string dsnMkm = string.Empty;
            string key = string.Empty;
            string dsnAnf = string.Empty;

            int counter = 1;

            // Loads the rows on demand so SetMkm can run without a prior Import call.
            if (Anf == null)
            {
                LoadImportData();
            }

            Event_ProgressBarInit(Anf.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow row in Anf.Rows)
            {
                Application.DoEvents();
                if ((counter % ImpConfig.ImportItemCount) == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    CheckItemCountReady(counter);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                // Rows with no known enquiry DSN are skipped entirely but still counted for
                // progress.
                dsnAnf = ImpConfig.CurrentEnquireies.GetItemDSNByIds(row["ID_Nr"].ToString(), row["LFDNR"].ToString(), row["Gruppe"].ToString());
                if (dsnAnf != string.Empty)
                {

                    // Status is mapped in the context of table STA_INT_STD; an empty status or a
                    // mapping with an empty DSN adds nothing.
                    key = row["Status"].ToString();
                    if (key != string.Empty)
                    {
                        dsnMkm = ImpConfig.StatusMkmMappings.GetMkmByIxbenoId(key, "STA_INT_STD").BelteRelMkmDSN;
                        if (dsnMkm != string.Empty)
                        {
                            // The enquiry DSN is wrapped in braces for this call, while the
                            // characteristic DSN is passed as the mapping returns it.
                            Core.oDev.ANF_Merkmal_Add("{" + dsnAnf + "}", dsnMkm);
                        }
                    }

                    // BKZ goes through its own mapping table and is added alongside the status
                    // characteristic, so a row can receive two links.
                    key = row["BKZ"].ToString();
                    if (key != string.Empty)
                    {
                        dsnMkm = ImpConfig.bkzMkmMappings.GetMkmByIxbenoId(key).BelteRelMkmDSN;
                        if (dsnMkm != string.Empty)
                        {
                            Core.oDev.ANF_Merkmal_Add("{" + dsnAnf + "}", dsnMkm);
                        }
                    }
                }
                counter++;
            }

            Event_ProgressBarDispose();
        }

        /// <summary>
        /// Translates the row's list-type columns (area types, object types, places, extras,
        /// locations, infrastructure, purposes) into detail fields using the ImpConfig mapping
        /// tables, each via the DSN-based AddDetialFieldToAnf overload.
        /// </summary>
        private void AddAnfMappingDetails(ref Enquiry anf, DataRow row)
        {
            AreaFieldTypeMapping areaFieldType;
            // Covers the four area slots EH_1 to EH_4 (i runs 1 to 4).
            for (int i = 1; i < 5; i++)
            {
                areaFieldType = ImpConfig.AreaFieldTypeMappings.GetFieldTypeByIxbenoId(row["EH_" + i.ToString() + "_FL_ART"].ToString());
                // An empty IxbenoFieldID means the area type has no mapping; the slot then falls
                // back to the field named "GewerbeFläche" and its DSN is looked up by that name.
                if (string.IsNullOrEmpty(areaFieldType.IxbenoFieldID)) // NO EXIST
                {
                    areaFieldType.BelteRelFieldName = "GewerbeFläche";
                    areaFieldType.BelteRelFieldDSN = Core.oDev.FldArt_FindDsnByName(areaFieldType.BelteRelFieldName);
                }
                // Area slots carry a from/to range in square metres, are not required ("0") and
                // use overwrite true.
                AddDetialFieldToAnf(ref anf, row["EH_" + i.ToString() + "_QM_VON"].ToString(), row["EH_" + i.ToString() + "_QM_BIS"].ToString(), string.Empty, areaFieldType.BelteRelFieldName, "0", true, areaFieldType.BelteRelFieldDSN, string.Empty);
            }

            ObjektartFieldTypeMapping mapType;
            // The enquiry category always comes from the first object-type slot; slots 2 to 10
            // only add details and notice lines.
            mapType = ImpConfig.ObjektartFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJEKT_ART_SL_1"].ToString());
            anf.EnquiryCategory = mapType.BelteRelAnfEmskName;
            anf.Id.EnquiryCategoryId = mapType.BelteRelAnfEmskDsn;
            // Ten object-type slots (i runs 1 to 10).
            for (int i = 1; i < 11; i++)
            {
                mapType = ImpConfig.ObjektartFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJEKT_ART_SL_" + i.ToString()].ToString());
                // Each slot with a known Ixbeno object-type name adds a line "Alte Ixbeno
                // Objektart: id - name" to the end of the notice, keeping the source
                // classification visible.
                if (!string.IsNullOrEmpty(mapType.IxbenoFieldName))
                {
                    if (string.IsNullOrEmpty(anf.Notice))
                    {
                        anf.Notice = "Alte Ixbeno Objektart: " + mapType.IxbenoFieldID + " - " + mapType.IxbenoFieldName;
                    }
                    else
                    {
                        anf.Notice = anf.Notice + "\r\n" + "Alte Ixbeno Objektart: " + mapType.IxbenoFieldID + " - " + mapType.IxbenoFieldName;
                    }
                }
                // Object-type options are marked required ("1") and carry no range, only the
                // mapped option name and its DSN.
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, mapType.BelteRelFieldOptionName, mapType.BelteRelFieldName, "1", false, mapType.BelteRelFieldDSN, mapType.BelteRelFieldOptionDSN);
            }

            OrteFieldTypeMapping orteType;
            // Ten place slots, also marked required.
            for (int i = 1; i < 11; i++)
            {
                orteType = ImpConfig.OrteFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJEKT_Ort_SL_" + i.ToString()].ToString());
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, orteType.BelteRelFieldOptionName, orteType.BelteRelFieldName, "1", false, orteType.BelteRelFieldDSN, orteType.BelteRelFieldOptionDSN);
            }

            ExtrasFieldTypeMapping extrasType;
            // Five extras slots, marked not required.
            for (int i = 1; i < 6; i++)
            {
                extrasType = ImpConfig.ExtrasFieldTypeMappings.GetFieldTypeByIxbenoId(row["Extras_SL_" + i.ToString()].ToString());
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, extrasType.BelteRelFieldOptionName, extrasType.BelteRelFieldName, "0", false, extrasType.BelteRelFieldDSN, extrasType.BelteRelFieldOptionDSN);
            }

            GeolageFieldTypeMapping geolageType;
            for (int i = 1; i < 11; i++)
            {
                geolageType = ImpConfig.GeolageFieldTypeMappings.GetFieldTypeByIxbenoId(row["OBJ_GEOLAGE_SL_" + i.ToString()].ToString());
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, geolageType.BelteRelFieldOptionName, geolageType.BelteRelFieldName, "1", false, geolageType.BelteRelFieldDSN, geolageType.BelteRelFieldOptionDSN);
            }

            InfrastrukturFieldTypeMapping infratrukType;
            for (int i = 1; i < 6; i++)
            {
                infratrukType = ImpConfig.InfrastrukturFieldTypeMappings.GetFieldTypeByIxbenoId(row["Infra_Struktur" + i.ToString()].ToString());
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, infratrukType.BelteRelFieldOptionName, infratrukType.BelteRelFieldName, "0", false, infratrukType.BelteRelFieldDSN, infratrukType.BelteRelFieldOptionDSN);
            }

            ReasonFieldTypeMapping reasonType;
            for (int i = 1; i < 6; i++)
            {
                reasonType = ImpConfig.ReasonFieldTypeMappings.GetFieldTypeByIxbenoId(row["Zweck_SL_" + i.ToString()].ToString());
                AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, reasonType.BelteRelFieldOptionName, reasonType.BelteRelFieldName, "0", false, reasonType.BelteRelFieldDSN, reasonType.BelteRelFieldOptionDSN);
            }
        }

        /// <summary>
        /// Adds the fixed scalar fields as details under fixed field names; each call passes
        /// required "0", a weight, and an overwrite flag, and the overload drops any detail whose
        /// resulting Value is empty or "0".
        /// </summary>
        private void AddAnfDetails(ref Enquiry anf, DataRow row)
        {
            // For single-value fields only the "von" argument is filled and "bis" stays empty.
            AddDetialFieldToAnf(ref anf, row["Rendite_prozent_von"].ToString(), string.Empty, string.Empty, "Faktor", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["Keller_von"].ToString(), string.Empty, string.Empty, "Kellerfläche", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["GESAMT_ZIMMER_VON"].ToString(), row["GESAMT_ZIMMER_Bis"].ToString(), string.Empty, "Zimmer", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["KAUFPREIS_VON"].ToString(), row["KAUFPREIS_BIS"].ToString(), row["KAUFPREIS_IDEAL"].ToString(), "Kaufpreis", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["MIETPREIS_VON"].ToString(), row["MIETPREIS_BIS"].ToString(), row["MIETPREIS_IDEAL"].ToString(), "Miete", "0", "5", true);
            // Purchase and rent ideals are added a second time under the same field names with
            // weight "4" and overwrite false, next to the weight "5" range details above.
            AddDetialFieldToAnf(ref anf, "0", row["KAUFPREIS_IDEAL"].ToString(), row["KAUFPREIS_IDEAL"].ToString(), "Kaufpreis", "0", "4", false);
            AddDetialFieldToAnf(ref anf, "0", row["MIETPREIS_IDEAL"].ToString(), row["MIETPREIS_IDEAL"].ToString(), "Miete", "0", "4", false);
            AddDetialFieldToAnf(ref anf, row["JAHRESMIETE_VON"].ToString(), row["JAHRESMIETE_BIS"].ToString(), string.Empty, "Jahresnettomiete", "0", "5", true);
            AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, row["GESAMT_PERSONEN"].ToString(), "Anzahl Personen", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["WE_1_QM_FL_VON"].ToString(), row["WE_1_QM_FL_BIS"].ToString(), string.Empty, "Wohnfläche", "0", "5", true);
            // The second residential unit reuses "Wohnfläche" with overwrite false, the first
            // unit's call uses true.
            AddDetialFieldToAnf(ref anf, row["WE_2_QM_FL_VON"].ToString(), row["WE_2_QM_FL_BIS"].ToString(), string.Empty, "Wohnfläche", "0", "5", false);
            // Ideal living areas are passed as "von" with a "bis" of "0" and weight "4".
            AddDetialFieldToAnf(ref anf, row["WE_1_QM_FL_IDEAL"].ToString(), "0", string.Empty, "Wohnfläche", "0", "4", false);
            AddDetialFieldToAnf(ref anf, row["WE_2_QM_FL_IDEAL"].ToString(), "0", string.Empty, "Wohnfläche", "0", "4", false);
            AddDetialFieldToAnf(ref anf, row["GESAMT_QM_VON"].ToString(), row["GESAMT_QM_BIS"].ToString(), string.Empty, "Gesamtfläche", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["BAUJAHR_VON"].ToString(), row["BAUJAHR_BIS"].ToString(), string.Empty, "Baujahr", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["GFZ_VON"].ToString(), row["GFZ_BIS"].ToString(), string.Empty, "Geschossflächenzahl", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["GRZ_VON"].ToString(), row["GRZ_BIS"].ToString(), string.Empty, "Grundflächenzahl", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["BMZ_VON"].ToString(), row["BMZ_BIS"].ToString(), string.Empty, "Bemessungszahl", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["ANZ_STELLPL_VON"].ToString(), row["ANZ_STELLPL_BIS"].ToString(), string.Empty, "Stellplatzanzahl", "0", "5", true);
            AddDetialFieldToAnf(ref anf, row["GARAGEN_VON"].ToString(), row["GARAGEN_BIS"].ToString(), string.Empty, "Garagenanzahl", "0", "5", true);
            AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, row["ERSTER_KONTAKT"].ToString(), "erster Kontakt", "0", "5", true);
            AddDetialFieldToAnf(ref anf, string.Empty, string.Empty, row["L_KONTAKT"].ToString(), "letzter Kontakt", "0", "5", true);
        }

        /// <summary>
        /// Detail overload addressed by field name and weight; note that GetDetialField takes
        /// overwrite before weight, unlike this method's parameter order.
        /// </summary>
        private void AddDetialFieldToAnf(ref Enquiry anf, string von, string bis, string eingabe, string fieldName, string must, string weigth, bool overwrite)
        {
            Detail detailField = GetDetialField(von, bis, eingabe, fieldName, must, overwrite, weigth);
            // Details whose Value comes back empty or exactly "0" are not added, so blank source
            // columns leave no detail on the enquiry.
            if (!string.IsNullOrEmpty(detailField.Value) && detailField.Value != "0")
            {
                anf.Details.Add(detailField);
            }
        }

        /// <summary>
        /// Detail overload addressed by field-type and option DSNs from the mapping tables, with
        /// weight fixed at "5"; it applies the same empty/"0" filter before adding.
        /// </summary>
        private void AddDetialFieldToAnf(ref Enquiry anf, string von, string bis, string eingabe, string fieldName, string must, bool overwrite, string fldart_dsn, string fldartop_dsn)
        {
            Detail detailField = GetDetialField(von, bis, eingabe, fieldName, must, overwrite, fldart_dsn, fldartop_dsn, "5");
            if (!string.IsNullOrEmpty(detailField.Value) && detailField.Value != "0")
            {
                anf.Details.Add(detailField);
            }
        }
    }
}
