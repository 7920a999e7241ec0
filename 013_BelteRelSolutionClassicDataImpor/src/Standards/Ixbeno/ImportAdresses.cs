/*
 * Reads address rows and contact-person rows from two source tables through a database connection,
 * turns each row into an Address object and appends it to ImpController.FfImport.Addresses.
 * LoadImportData fills Adr and Ansp, optionally limited to rows contacted since the last import
 * date. ImportData then walks Adr first and Ansp second, reusing an existing DSN or creating a
 * GUID, and filling phone, name and salutation fields through the static helpers. Notes, keyword
 * and country come from per-row queries against further tables. SetMkm reuses Adr, loading it when
 * null, and passes mapped status and BKZ values to Core.oDev.AD_Merkmal_Add for rows whose address
 * already exists in the target.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Overrides Import, LoadImportData and ImportData of ImportClass. The constructor only hands
    /// controller, config and connection to the base, and the inherited ImpConfig, ImpController
    /// and Connection members are what every method here reads from.
    /// </summary>
    public class ImportAdresses : ImportClass
    {
        /// <summary>
        /// Backing fields for Adr and Ansp. They stay null until LoadImportData runs or a caller
        /// assigns them, and SetMkm tests Adr for null to decide whether it must load first.
        /// </summary>
        private DataTable _adr, _ansp;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="cfg"></param>
        /// <param name="connection"></param>
        public ImportAdresses(Controller controller, Config cfg, BaseConnection connection)
            : base(controller, cfg, connection)
        {
        }

        /// <summary>
        /// Rows of STA_ADR_STD as returned by LoadImportData. The public setter lets a caller
        /// supply its own table, which ImportData and SetMkm then read instead of querying.
        /// </summary>
        public DataTable Adr
        {
            get { return _adr; }
            set { _adr = value; }
        }

        /// <summary>
        /// Contact-person rows of STA_ADR_ANSP, limited by the join in LoadImportData to those
        /// whose address row passes the same date filter as Adr.
        /// </summary>
        public DataTable Ansp
        {
            get { return _ansp; }
            set { _ansp = value; }
        }

        /// <summary>
        /// Loading must come first, because ImportData reads Adr and Ansp and would fail on the
        /// null fields otherwise.
        /// </summary>
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        /// <summary>
        /// With bMergeKeywords set to true only the source tables are loaded and no Address is
        /// added. Adr is then filled, so a following SetMkm call skips its own load.
        /// </summary>
        public void Import(bool bMergeKeywords)
        {
            LoadImportData();
            // Early exit leaves Adr and Ansp filled but the controller's address list untouched.
            if (bMergeKeywords) return;
            ImportData();
        }

        /// <summary>
        /// Runs two queries over the connection and stores the results in Adr and Ansp. Calling it
        /// again replaces both tables.
        /// </summary>
        internal override void LoadImportData()
        {
            string where = string.Empty;
            // DateTime.MinValue means no earlier import is recorded, so the where clause stays
            // empty and every row is loaded. Otherwise a row qualifies when either Erster_Kontakt
            // or L_Kontakt is on or after that date. ToShortDateString formats the date with the
            // current culture's short date pattern.
            if (ImpConfig.LastAddressImport != DateTime.MinValue)
            {
                where =
                    " Where [STA_ADR_STD].[Erster_Kontakt] >= '" + ImpConfig.LastAddressImport.ToShortDateString() + "' OR " +
                    "[STA_ADR_STD].[L_Kontakt] >= '" + ImpConfig.LastAddressImport.ToShortDateString() + "'";
            }

            string sql = string.Empty;
            // The where clause is simply appended. It is either empty or starts with a space and
            // Where, so the statement stays well formed in both cases.
            sql = "Select * from [STA_ADR_STD]" + where;
            Adr = Connection.GetDataTable(sql);

            // The join matches on Gruppe, ID_NR and LFDNR, so the same where clause, which names
            // STA_ADR_STD columns, can filter contacts by their address row's contact dates. Only
            // the STA_ADR_ANSP columns are selected.
            sql = "Select [STA_ADR_ANSP].* from [STA_ADR_ANSP] " +
                "INNER JOIN [STA_ADR_STD] ON [STA_ADR_ANSP].[Gruppe] = [STA_ADR_STD].[Gruppe] AND [STA_ADR_ANSP].[ID_NR] = [STA_ADR_STD].[ID_NR] AND [STA_ADR_ANSP].[LFDNR] = [STA_ADR_STD].[LFDNR]" + where;
            Ansp = Connection.GetDataTable(sql);
        }

        /// <summary>
        /// Two passes run in order: first every Adr row becomes an Address, then every Ansp row
        /// becomes another Address. Both passes append to ImpController.FfImport.Addresses, so all
        /// addresses come before all contacts.
        /// </summary>
        internal override void ImportData()
        {
            string dsn = string.Empty;
            Address newAddress;
            // Row counter starting at 1. It drives the progress steps and the value passed to
            // CheckItemCountReady.
            int i = 1;
            // The progress bar is sized from the address row count, with ImportItemCount as its
            // step size.
            Event_ProgressBarInit(Adr.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow row in Adr.Rows)
            {
                // Lets pending Windows messages run between rows so the form can repaint during a
                // long import.
                System.Windows.Forms.Application.DoEvents();
                // A progress step is raised every ImportItemCount rows. For example, with a value
                // of 100 and 250 rows, steps fire at rows 100 and 200. A value of zero makes the
                // modulo throw DivideByZeroException.
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    // Any exception from this check is shown as an information message, and the
                    // row is still imported afterwards.
                    CheckItemCountReady(i);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                newAddress = new Address();

                // The three source keys identify an address already known to the target. An empty
                // result means no match.
                dsn =
                    ImpConfig.CurrentAddresses.GetItemDSNByIds(
                        row["ID_NR"].ToString(),
                        row["LFDNR"].ToString(),
                        row["Gruppe"].ToString()
                    );

                // A found DSN is reused, so the imported data is tied to the existing target
                // record. Otherwise a new upper-case GUID string becomes the DSN.
                newAddress.Id.Dsn = dsn == string.Empty ? Guid.NewGuid().ToString().ToUpper() : dsn;
                // FF and Extern ids always carry the same value as the DSN.
                newAddress.Id.FF = newAddress.Id.Dsn;
                newAddress.Id.Extern = newAddress.Id.Dsn;

                newAddress.Street = row["STRASSE"].ToString();
                newAddress.Zipcode = row["LANDPLZ"].ToString();
                newAddress.City = row["ORT"].ToString();
                newAddress.District = row["ORTSTEIL"].ToString();
                // GetCountry turns the LANDSL1 code into a country name and returns an empty
                // string when the lookup finds no row.
                newAddress.Country = GetCountry(row["LANDSL1"].ToString());

                newAddress.Notice = string.Empty;
                // DataRow lookup by column name falls back to a case-insensitive match, so
                // Bemerkung and BEMERKUNG resolve to the same column here.
                if (!string.IsNullOrEmpty(row["Bemerkung"].ToString()))
                {
                    newAddress.Notice = row["BEMERKUNG"].ToString();
                }

                // Each call returns either an empty string or a block that starts with two line
                // breaks and the field name as a heading. An address with no STA_INT_STD entries
                // therefore keeps only its own remark.
                newAddress.Notice += GetIntNotices("Aktuelles", row["GRUPPE"].ToString(), row["ID_NR"].ToString(), row["LFDNR"].ToString());
                newAddress.Notice += GetIntNotices("Bemerkung", row["GRUPPE"].ToString(), row["ID_NR"].ToString(), row["LFDNR"].ToString());

                // Keyword comes from the address row itself; Keyword2 below comes from
                // STA_INT_STD.
                newAddress.Keyword = row["STICHWORT1"].ToString();

                try
                {
                    // Takes Stichwort1 of the first matching STA_INT_STD row. Any exception from
                    // the query is caught, and Keyword2 then keeps its previous value.
                    newAddress.Keyword2 = GetIntKeyword(row["GRUPPE"].ToString(), row["ID_NR"].ToString(), row["LFDNR"].ToString());
                }
                catch
                {
                }

                // The e-mail is added even when the column is empty, so every address gets at
                // least one e-mail entry.
                newAddress.Emails.Add(row["EMAIL_ADRESSE"].ToString());
                newAddress.Homepage = row["WWW_ADRESSE"].ToString();
                newAddress.Extra = row["Zusatz"].ToString();

                // LINDEX 0 maps to ArchiveState "0" and -1 maps to "1". Any other value leaves
                // ArchiveState as the new Address had it.
                if (row["LINDEX"].ToString().Equals("0"))
                {
                    newAddress.ArchiveState = "0";
                }
                else if (row["LINDEX"].ToString().Equals("-1"))
                {
                    newAddress.ArchiveState = "1";
                }

                // Weitere Felder - Hinweis: Was wo
                #region Namen/Anreden

                SetNameWithSalutations(row, newAddress);

                #endregion Namen/Anreden

                // Felder von Firma/Privat
                #region Telefon Privat/Firma

                SetPhone(row, newAddress);
                #endregion Telefon Privat/Firma

                // Benutzer Default Merkmal (Nur Ixbeno Standard, unsauber, ...)
                newAddress.Characteristics.Add(new Characteristic(ImpConfig.ImportMKM));

                // Hinzufügen
                ImpController.FfImport.Addresses.Add(newAddress);
                // The counter rises only after the row is complete, so the progress check for row
                // n sees n.
                i++;
            }

            // Import ready angeben (oder Fraktion sprengen ...)
            try
            {
                // After all rows, CheckItemCountReady is called once more with ImportItemCount
                // itself. A failure again becomes an information message and does not stop the
                // contact pass.
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }

            // The address progress bar is closed before the contact pass opens its own.
            Event_ProgressBarDispose();
            // Reset so the contact pass counts its rows from 1 again.
            i = 1;

            // Ansprechpartner verarbeiten
            Event_ProgressBarInit(Ansp.Rows.Count, ImpConfig.ImportItemCount);

            // Mirrors the address pass for contact rows, but calls Application.DoEvents at the end
            // of each row instead of the start.
            foreach (DataRow row in Ansp.Rows)
            {
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    CheckItemCountReady(i);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                // Each contact becomes its own Address entry in the same list as the address rows.
                newAddress = new Address();

                // Erstmal nachsehen ob es die Firma schon gibt
                dsn =
                    ImpConfig.CurrentAddresses.GetItemDSNByIds(
                        row["ID_NR"].ToString(),
                        row["LFDNR"].ToString(),
                        row["Gruppe"].ToString()
                    );

                // A contact whose address is found takes over its DSN; a missing match gets a fresh
                // upper-case GUID.
                if (dsn != string.Empty)
                {
                    newAddress.Id.Dsn = dsn;
                }
                else
                {
                    newAddress.Id.Dsn = Guid.NewGuid().ToString().ToUpper(); // Neue (DSN)
                }
                newAddress.Id.FF = newAddress.Id.Dsn; // Setzen
                newAddress.Id.Extern = newAddress.Id.Dsn;

                // Contact fields come from the P_ columns, which hold the contact's private
                // address data.
                newAddress.Street = row["P_STRASSE"].ToString();
                newAddress.Zipcode = row["P_PLZ"].ToString();
                newAddress.City = row["P_ORT"].ToString();
                newAddress.District = row["P_ORTSTEIL"].ToString();
                // The contact's own remark comes first. The Aktuelles and Bemerkung blocks are
                // looked up with the contact row's Gruppe, ID_NR and LFDNR, which equal those of
                // its address row because of the join, so they repeat the address's STA_INT_STD
                // notes.
                newAddress.Notice = row["P_BEMERKUNG"].ToString();
                newAddress.Notice += GetIntNotices("Aktuelles", row["GRUPPE"].ToString(), row["ID_NR"].ToString(), row["LFDNR"].ToString());
                newAddress.Notice += GetIntNotices("Bemerkung", row["GRUPPE"].ToString(), row["ID_NR"].ToString(), row["LFDNR"].ToString());

                // As for addresses, the e-mail is added even when P_EMAIL is empty.
                newAddress.Emails.Add(row["P_EMAIL"].ToString());
                newAddress.Homepage = row["P_WWW_ADRESSE"].ToString();

                // Felder von Firma/Privat
                #region Telefon Privat/Firma

                SetPhoneASP(row, newAddress);

                #endregion Telefon Privat/Firma

                // Anreden für Ansprechpartner festlegen ...
                newAddress.ShortSalutation = "Frau + Herr";
                // Every contact gets the same fixed salutations. This pass sets no Name or
                // Lastname from the contact row.
                newAddress.Salutation = "Frau und Herrn";
                newAddress.LetterSalutation = "Sehr geehrte Damen und Herren,";

                // Benutzer Default Merkmal (Nur Ixbeno Standard, unsauber, ...)
                newAddress.Characteristics.Add(new Characteristic(ImpConfig.ImportMKM));

                // Hinzufügen
                ImpController.FfImport.Addresses.Add(newAddress);
                i++;
                // Processes pending window messages after each contact row.
                System.Windows.Forms.Application.DoEvents();
            }

            // Here the progress bar is closed before the final check, the reverse of the order
            // used after the address pass.
            Event_ProgressBarDispose();

            // Import ready angeben (oder Fraktion sprengen ...)
            try
            {
                // Final check with ImportItemCount as the count; any exception becomes an
                // information message.
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }
        }

        /// <summary>
        /// Alle Merkmale
        /// </summary>
        public void SetMkm()
        {
            // ffDSN holds the target DSN of the current row, and mkmDSN holds the mapped value
            // passed on for each status or BKZ.
            string mkmDSN = string.Empty;
            string stringIxbeno = string.Empty;
            string ffDSN = string.Empty;
            int i = 1;
            // Loads only when Adr is null. A table left by an earlier load is reused with whatever
            // date filter it was loaded with.
            if (Adr == null) LoadImportData();

            // Progress is sized from the address rows only; contact rows are not visited by this
            // method.
            Event_ProgressBarInit(Adr.Rows.Count, ImpConfig.ImportItemCount);

            // Hier muss er leer erstellen: Weil wir auf die "Ixbeno-DSN" zugreifen wollen, bzw. die aktuelle FF-DSN holen wollen
            foreach (DataRow row in Adr.Rows)
            {
                // Progress step every ImportItemCount rows, as in ImportData.
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    // Exceptions from the check become information messages and the row is still
                    // processed.
                    CheckItemCountReady(i);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                // Same key lookup as in ImportData. Only rows whose address already exists in the
                // target receive characteristics.
                ffDSN =
                    ImpConfig.CurrentAddresses.GetItemDSNByIds(
                        row["ID_NR"].ToString(),
                        row["LFDNR"].ToString(),
                        row["Gruppe"].ToString()
                    );

                // Rows without a target DSN are skipped entirely, apart from the counter
                // increment.
                if (ffDSN != string.Empty)
                {
                    // Status koennte man auch in den default Standard (oder PZKW ...) gesondert hinzufuegen ...
                    // Nicht vorhandene muessen angelegt werden
                    stringIxbeno = row["Status"].ToString();
                    // An empty status is not looked up at all.
                    if (stringIxbeno != string.Empty)
                    {
                        // The status mapping is looked up per source table, so the same status
                        // code can map differently for STA_ADR_STD and STA_INT_STD. An empty
                        // BelteRelMkmDSN means the code is not mapped and nothing is added.
                        mkmDSN = ImpConfig.StatusMkmMappings.GetMkmByIxbenoId(stringIxbeno, "STA_ADR_STD").BelteRelMkmDSN;
                        if (mkmDSN != string.Empty)
                        {
                            // The DSN is passed wrapped in braces, for example ABC becomes {ABC}.
                            Core.oDev.AD_Merkmal_Add("{" + ffDSN + "}", mkmDSN);
                        }
                    }

                    // Selbiges mit BKZ
                    stringIxbeno = row["BKZ"].ToString();
                    if (stringIxbeno != string.Empty)
                    {
                        // BKZ is mapped through a separate mapping set that takes no table name,
                        // unlike the status lookup.
                        mkmDSN = ImpConfig.bkzMkmMappings.GetMkmByIxbenoId(stringIxbeno).BelteRelMkmDSN;
                        if (mkmDSN != string.Empty)
                        {
                            // A row can receive both its status and its BKZ characteristic.
                            Core.oDev.AD_Merkmal_Add("{" + ffDSN + "}", mkmDSN);
                        }
                    }

                    try
                    {
                        // GRUPPE is placed into the statement as a bare literal, while the two id
                        // values are quoted and escaped with EscapeSql. Any exception in this
                        // block, from the query or from the mapping lookup, is caught, and
                        // processing moves on to the BKZ block.
                        DataTable dt = Connection.GetDataTable(
                            "Select Status from STA_INT_STD Where GRUPPE_ADR = " + row["GRUPPE"].ToString() + " and ID_NR_ADR = '" + EscapeSql(row["ID_NR"].ToString())
                            + "' AND LFDNR_ADR = '" + EscapeSql(row["LFDNR"].ToString()) + "'");

                        // A status characteristic is added for every matching STA_INT_STD row that
                        // has a mapping, so several rows can add several characteristics.
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow intRow in dt.Rows)
                            {
                                // The column is read as status; DataRow name lookup ignores case,
                                // so this matches the selected Status column.
                                mkmDSN = ImpConfig.StatusMkmMappings.GetMkmByIxbenoId(intRow["status"].ToString(), "STA_INT_STD").BelteRelMkmDSN; // Merkmal zu dem Int-Status
                                if (mkmDSN != string.Empty)
                                {
                                    Core.oDev.AD_Merkmal_Add("{" + ffDSN + "}", mkmDSN);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Same pattern for BKZ values of the linked STA_INT_STD rows, in its own
                        // try block, so a failure in the status block does not skip this one.
                        DataTable dt = Connection.GetDataTable(
                        "Select BKZ from STA_INT_STD Where GRUPPE_ADR = " + row["GRUPPE"].ToString() + " and ID_NR_ADR = '" + EscapeSql(row["ID_NR"].ToString()) +
                        "' AND LFDNR_ADR = '" + EscapeSql(row["LFDNR"].ToString()) + "'");

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow intRow in dt.Rows)
                            {
                                // Each STA_INT_STD row's BKZ goes through the same BKZ mapping as
                                // the address row's BKZ.
                                mkmDSN = ImpConfig.bkzMkmMappings.GetMkmByIxbenoId(intRow["BKZ"].ToString()).BelteRelMkmDSN; // Merkmal zu dem Int-BKZ
                                if (mkmDSN != string.Empty)
                                {
                                    Core.oDev.AD_Merkmal_Add("{" + ffDSN + "}", mkmDSN);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Counted for every row, including skipped ones, so progress matches the table
                // size.
                i++;
            }

            // Closes the progress bar opened at the start, then lets pending window messages run
            // once more.
            Event_ProgressBarDispose();
            System.Windows.Forms.Application.DoEvents();
        }

        #region Helper

        /// <summary>
        /// Verdoppelt Hochkommas fuer SQL-Literale
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; for
            // example O'Neil becomes O''Neil. A null value gives an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Splittet Telefoneinträge mit / anhand Vorwahl
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ad"></param>
        private static void SetPhone(DataRow row, Address ad)
        {
            // Spaces are removed before splitting on '/'. For example "0711 / 12345" becomes
            // "0711/12345" and splits into "0711" and "12345", which go into the first and second
            // arguments.
            string phone1 = row["TELEFON_FIRMA"].ToString().Trim().Replace(" ", "");
            // Parts after a second slash are dropped. For example "01/2/3" passes only "01" and
            // "2".
            string[] phone1Sub = phone1.Split('/');

            // Person wird einfach leer gelassen ...
            if (phone1Sub.Length > 1)
            {
                // The third argument is always an empty string for this entry.
                ad.PhoneNumbers.Add(phone1Sub[0], phone1Sub[1], ""/*Person*/);
            }
            else
            {
                // Without a slash, the whole trimmed value is passed with its inner spaces kept,
                // because the original column is read again here instead of phone1.
                ad.PhoneNumbers.Add("", row["TELEFON_FIRMA"].ToString().Trim(), ""/*Person*/);
            }
            // An all-empty entry is always added in the second position. Because the Add calls run
            // in a fixed order, every address gets the same number and order of entries, apart
            // from the optional private fax entry.
            ad.PhoneNumbers.Add("", "", ""/*Person*/);

            // (1) Firma_Mobil
            // (2) Firma_Mobil_Privat = this Mobile private ...
            // (3) Privat = Mobile normal ...
            string mobil = row["MOBIL_FIRMA"].ToString().Trim().Replace(" ", "");
            string[] mobilSub = mobil.Split('/');

            string mobilPrivat = row["MOBIL_PRIVAT"].ToString().Trim().Replace(" ", "");
            string[] mobilPrivatSub = mobilPrivat.Split('/');

            // The third entry is the company mobile when MOBIL_FIRMA has text; otherwise the
            // private mobile takes this place.
            if (!string.IsNullOrEmpty(row["MOBIL_FIRMA"].ToString().Trim()))
            {
                if (mobilSub.Length > 1)
                {
                    // Mobile entries use the two-argument Add, unlike the landline entries.
                    ad.PhoneNumbers.Add(mobilSub[0], mobilSub[1]);
                }
                else
                {
                    ad.PhoneNumbers.Add("", row["MOBIL_FIRMA"].ToString().Trim());
                }
            }
            else
                if (mobilPrivatSub.Length > 1)
                {
                    // With no company mobile, the private mobile fills this entry and is added
                    // again below as its own entry.
                    ad.PhoneNumbers.Add(mobilPrivatSub[0], mobilPrivatSub[1]);
                }
                else
                {
                    ad.PhoneNumbers.Add("", row["MOBIL_PRIVAT"].ToString().Trim());
                }

            // Private landline, split on '/' in the same way as the company phone.
            string phone2 = row["TELEFON_PRIVAT"].ToString().Trim().Replace(" ", "");
            string[] phone2Sub = phone2.Split('/');
            if (phone2Sub.Length > 1)
            {
                ad.PhoneNumbers.Add(phone2Sub[0], phone2Sub[1], ""/*Person*/);
            }
            else
            {
                ad.PhoneNumbers.Add("", row["TELEFON_PRIVAT"].ToString().Trim(), ""/*Person*/);
            }


            // The private mobile is always added here, even when MOBIL_PRIVAT is empty.
            if (mobilPrivatSub.Length > 1)
            {
                ad.PhoneNumbers.Add(mobilPrivatSub[0], mobilPrivatSub[1]);
            }
            else
            {
                ad.PhoneNumbers.Add("", row["MOBIL_PRIVAT"].ToString().Trim());
            }

            // Only when both faxes are filled is the private fax added as an extra entry labelled
            // "Fax Privat".
            if (row["FAX_PRIVAT"].ToString().Trim() != string.Empty && row["FAX_FIRMA"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["FAX_FIRMA"].ToString().Trim();
                ad.PhoneNumbers.Add("", row["FAX_PRIVAT"].ToString().Trim(), "Fax Privat"/*Person*/);
            }

            // The assignments overwrite each other in order, so the company fax wins whenever it
            // is filled. For example, FAX_PRIVAT "111" and FAX_FIRMA "222" end with Telefax "222",
            // while an empty FAX_FIRMA leaves "111".
            if (row["FAX_PRIVAT"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["FAX_PRIVAT"].ToString().Trim();
            }

            if (row["FAX_FIRMA"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["FAX_FIRMA"].ToString().Trim();
            }
        }

        /// <summary>
        /// Anreden
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ad"></param>
        private static void SetNameWithSalutations(DataRow row, Address ad)
        {
            // All inputs are trimmed once here, and every test below uses these values. Rules are
            // tried top to bottom, and the first match sets the fields and returns.
            string titel = row["Titel"].ToString().Trim();
            string anrede = row["ANREDE1"].ToString().Trim();

            string vorname = row["NAME1_VORNAME"].ToString().Trim();
            string nachname = row["NAME1_NACHNAME"].ToString().Trim();
            string vorname2 = row["NAME2_VORNAME"].ToString().Trim();
            string nachname2 = row["NAME2_NACHNAME"].ToString().Trim();

            // This block only applies when the second name pair is empty. If none of its rules
            // match, execution falls through to the rules for two names below.
            if (vorname2 == string.Empty && nachname2 == string.Empty)
            {
                // Wenn es Person 2 nicht gibt und Anrede FIRMA ==> damit NUR Firmenname
                if (((anrede.ToUpper().StartsWith("FIRMA")) && (vorname2 == string.Empty && nachname2 == string.Empty)))
                {
                    // An ANREDE1 starting with FIRMA makes both name parts the company name; no
                    // personal Name is set.
                    ad.Company = (vorname + " " + nachname).Trim();
                    ad.CompanySearchname = (vorname + " " + nachname).Trim();

                    // LetterSalutation
                    ad.LetterSalutation = "Sehr geehrte Damen und Herren,";
                    return;
                }

                // Normale Herr-Zeichen
                if
                (
                    ((titel.ToUpper().StartsWith("HERR")) && (anrede.ToUpper() == "SHR" || anrede.ToUpper() == "I          Sehr geehrter Herr".ToUpper())) ||
                    ((titel == string.Empty && (anrede.ToUpper() == "SHR" || anrede.ToUpper() == "I          Herrn".ToUpper()))) ||
                    ((titel.ToUpper() == "HERRN") && (anrede == string.Empty || anrede.ToUpper() == "SHR-2" || anrede.ToUpper().StartsWith("I          Sehr geehrter Herr".ToUpper()))) ||
                    ((titel.ToUpper() == "HERR" || titel.ToUpper() == "HERRN") && !anrede.ToUpper().Contains("DR") && !anrede.ToUpper().Contains("PRO"))
                )
                {
                    // Name joins first and last name and trims the result, so a missing first name
                    // leaves just the last name.
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    ad.ShortSalutation = "Herr";
                    ad.Salutation = "Herrn";
                    ad.LetterSalutation = "Sehr geehrter Herr " + ad.Lastname + ",";

                    return;
                }
                // Catches a Herr title with code SHRDR, which the rule above skips because the
                // code contains DR. For example, title Herrn with SHRDR ends here, since HERRN
                // starts with HERR.
                if (titel.ToUpper().StartsWith("HERR") && anrede.ToUpper() == "SHRDR") // Herr Dr.
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    ad.ShortSalutation = "Herr";
                    ad.Salutation = "Herrn";
                    ad.LetterSalutation = "Sehr geehrter Herr Dr. " + ad.Lastname + ",";

                    return;
                }

                // Normale Frau-Zeichen
                if
                (
                    ((titel.ToUpper().StartsWith("FRAU")) && (anrede.ToUpper() == "SFR" || anrede.ToUpper() == "I          Sehr geehrte Frau".ToUpper())) ||
                    ((titel == string.Empty && (anrede.ToUpper() == "SFR" || anrede.ToUpper() == "I          Frau".ToUpper()))) ||
                    ((titel.ToUpper() == "FRAU") && (anrede == string.Empty || anrede.ToUpper().StartsWith("I          Sehr geehrte Frau".ToUpper())))
                )
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    ad.ShortSalutation = "Frau";
                    ad.Salutation = "Frau";
                    ad.LetterSalutation = "Sehr geehrte Frau " + ad.Lastname + ",";

                    return;
                }
                // Frau title with code SFRDR gets the Dr. form in the letter salutation.
                if (titel.ToUpper().StartsWith("FRAU") && anrede.ToUpper() == "SFRDR") // Frau Dr.
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    ad.ShortSalutation = "Frau";
                    ad.Salutation = "Frau";
                    ad.LetterSalutation = "Sehr geehrte Frau Dr. " + ad.Lastname + ",";

                    return;
                }

                // Eheleute ...
                if (anrede.ToUpper() == "SEHEL." || (!anrede.ToUpper().StartsWith("I") && (titel.ToUpper() == "EHELEUTE" || titel.ToUpper() == "HERRN UND FRAU")))
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;

                    ad.ShortSalutation = "Eheleute";
                    ad.Salutation = "Frau und Herrn";
                    ad.LetterSalutation = "Sehr geehrte Frau " + ad.Lastname + ",\r\nsehr geehrter Herr " + ad.Lastname + ",";
                    return;
                }

                // Eheleute Variationen: individuelle Briefanrede aus der Anrede uebernehmen
                if (anrede.ToUpper().StartsWith("I"))
                {
                    if (titel.ToUpper() == "EHELEUTE" || titel.ToUpper() == "HERRN UND FRAU")
                    {
                        ad.Name = (vorname + " " + nachname).Trim();
                        ad.Lastname = nachname;

                        ad.ShortSalutation = "Eheleute";
                        ad.Salutation = "Frau und Herrn";
                        ad.LetterSalutation = anrede.Replace("I          ", "").Replace("»", "");
                        return;
                    }
                }

                // Persönliche Anrede eigentlich ohne Anrede
                if (titel == string.Empty && anrede == string.Empty && vorname != string.Empty)
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    return;
                }

                // Immer Firma  ... kann auch mit Firma (kommt einmalig vor)
                if (titel == string.Empty && anrede == string.Empty && vorname == string.Empty)
                {
                    ad.Company = (vorname + " " + nachname).Trim();
                    ad.CompanySearchname = nachname;
                    return;
                }

                // Any other I-code keeps the person name and takes the literal letter salutation,
                // leaving the other salutation fields as they were.
                if (anrede.ToUpper().StartsWith("I"))
                {
                    ad.Name = (vorname + " " + nachname).Trim();
                    ad.Lastname = nachname;
                    ad.LetterSalutation = anrede.Replace("I          ", "").Replace("»", "");
                    return;
                }
            } /*Ende Person 2 nicht vorhanden  */

            // Firma vorhanden
            // -------------- Personen vorhanden .... damit auch Firma verwenden

            // Firma mit Ansprechpartner (Herr)
            if
            (
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SHR-2") && ((vorname2 != string.Empty))) ||
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SHR-2") && ((nachname2 != string.Empty))) ||
                  ((anrede.ToUpper() == "SHR-2") && (nachname != string.Empty))
            )
            {
                // Reached for SHR-2 with a FIRMA title and a second name, or for SHR-2 with any
                // first-row last name. The first name pair becomes the company and the second pair
                // the contact.
                ad.Company = (vorname + " " + nachname).Trim();
                ad.CompanySearchname = ad.Company;
                // Name / Anrede: Zusätze entfernen
                ad.Name = (vorname2.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Herrn", "").Replace("Herr", "") + " " + nachname2).Trim();
                // Replacing Herrn before Herr avoids a stray n. For example "z. Hd. Herrn Max"
                // with last name "Beispiel" ends as "Max Beispiel" once the result is trimmed.
                ad.Lastname = nachname2;
                ad.ShortSalutation = "Herr";
                ad.Salutation = "Herrn";
                ad.LetterSalutation = "Sehr geehrter Herr " + nachname2 + ",";
                return;
            }

            // Firma mit Ansprechpartnerin (Frau)
            if
                (
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SFR-2") && ((vorname2 != string.Empty))) ||
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SFR-2") && ((nachname2 != string.Empty))) ||
                  ((anrede.ToUpper() == "SFR-2") && (nachname != string.Empty))
                )
            {
                // Same split for code SFR-2, with Frau removed from the second first name.
                ad.Company = (vorname + " " + nachname).Trim();
                ad.CompanySearchname = ad.Company;
                ad.Name = (vorname2.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Frau", "") + " " + nachname2).Trim();
                ad.Lastname = nachname2;
                ad.ShortSalutation = "Frau";
                ad.Salutation = "Frau";
                ad.LetterSalutation = "Sehr geehrter Frau " + nachname2 + ",";
                return;
            }
            // Selbes mit Dr. (Herr)
            if
                (
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SHRDR-2") && ((vorname2 != string.Empty))) ||
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SHRDR-2") && ((nachname2 != string.Empty)))
                )
            {
                // SHRDR-2 only matches with a FIRMA title, unlike the SHR-2 rule, which also
                // accepts a bare last name.
                ad.Company = (vorname + " " + nachname).Trim();
                ad.CompanySearchname = ad.Company;
                ad.Name = (vorname2.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Herrn", "").Replace("Herr", "") + " " + nachname2).Trim();
                ad.Lastname = nachname2;
                ad.ShortSalutation = "Herr";
                ad.Salutation = "Herrn";
                ad.LetterSalutation = "Sehr geehrter Herr Dr. " + nachname2 + ",";
                return;
            }
            // Selbes mit Dr. (Frau)
            if
            (
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SFRDR-2") && ((vorname2 != string.Empty))) ||
                  ((titel.ToUpper().StartsWith("FIRMA")) && (anrede.ToUpper() == "SFRDR-2") && ((nachname2 != string.Empty)))
            )
            {
                // SFRDR-2 under a FIRMA title, built like the Frau rule above but with Dr. in the
                // letter salutation.
                ad.Company = (vorname + " " + nachname).Trim();
                ad.CompanySearchname = ad.Company;
                ad.Name = (vorname2.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Frau", "") + " " + nachname2).Trim();
                ad.Lastname = nachname2;
                ad.ShortSalutation = "Frau";
                ad.Salutation = "Frau";
                ad.LetterSalutation = "Sehr geehrter Frau Dr. " + nachname2 + ",";
                return;
            }

            // Persönlich-Vermerk im zweiten Namen (Herr)
            if (anrede.ToUpper() == "SHR" && nachname2.ToUpper().Contains("PERSÖNLICH"))
            {
                // Code SHR with PERSÖNLICH in the second last name: the fixed text Persönlich
                // becomes the company and the first person is the addressee.
                ad.Company = "Persönlich";
                ad.CompanySearchname = ad.Company;

                ad.Name = (vorname + " " + nachname).Trim();
                ad.Lastname = nachname;
                ad.ShortSalutation = "Herr";
                ad.Salutation = "Herrn";
                ad.LetterSalutation = "Sehr geehrter Herr " + nachname + ",";
                return;
            }

            // Persönlich-Vermerk im zweiten Namen (Frau)
            if ((anrede.ToUpper() == "SFR" && nachname2.ToUpper().Contains("PERSÖNLICH")) || (nachname2.ToUpper().Contains("PERSÖNLICH") && titel.ToUpper() == "FRAU"))
            {
                // Matches code SFR or a Frau title when the second last name contains PERSÖNLICH.
                ad.Company = "Persönlich";
                ad.CompanySearchname = ad.Company;

                ad.Name = (vorname + " " + nachname).Trim();
                ad.Lastname = nachname;
                ad.ShortSalutation = "Frau";
                ad.Salutation = "Frau";
                ad.LetterSalutation = "Sehr geehrter Frau " + nachname + ",";
                return;
            }


            /* Dann richtige Eheleute, Herren Eheleute schreiben, kommt in ixbeno nicht vor */
            if (titel.ToUpper() == "HERRN UND FRAU" && nachname != string.Empty && nachname2 != string.Empty)
            {
                // Both persons appear in Name on two lines joined by CRLF, with Lastname and
                // Lastname2 set separately.
                ad.Name = (vorname + " " + nachname).Trim() + "\r\n" + (vorname2 + " " + nachname2).Trim();
                ad.Lastname = nachname;
                ad.Lastname2 = nachname2;

                ad.ShortSalutation = "Herr + Frau";
                ad.Salutation = "Herrn und Frau";
                ad.LetterSalutation = "Sehr geehrter Herr " + nachname + ",\r\nsehr geehrte Frau " + nachname2 + ",";
                return;
            }
            // Frau und Herr zweizeilig
            if (anrede.ToUpper() == "SFRHR 2-ZEI" && nachname != string.Empty && nachname2 != string.Empty)
            {
                // Code SFRHR 2-ZEI addresses the first person as Frau and the second as Herr.
                ad.Name = (vorname + " " + nachname).Trim() + "\r\n" + (vorname2 + " " + nachname2).Trim();
                ad.Lastname = nachname;
                ad.Lastname2 = nachname2;

                ad.ShortSalutation = "Frau + Herr";
                ad.Salutation = "Frau und Herrn";
                ad.LetterSalutation = "Sehr geehrte Frau " + nachname + ",\r\nsehr geehrter Herr " + nachname2 + ",";
                return;
            }

            // Person im ersten Namen, Firma im zweiten Namen
            if (titel.ToUpper() != "FRAU" && anrede.ToUpper() == "SHR" && vorname2 == string.Empty && nachname != string.Empty)
            {
                // Code SHR with an empty second first name: the second row's last name becomes the
                // company and the first person the contact. For example, "Max Beispiel" over
                // "Beispiel GmbH" gives Company "Beispiel GmbH" and Name "Max Beispiel".
                ad.Company = (vorname2 + " " + nachname2).Trim();
                ad.CompanySearchname = ad.Company;

                ad.Name = (vorname.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Herrn", "").Replace("Herr", "") + " " + nachname).Trim();
                ad.Lastname = nachname;
                ad.ShortSalutation = "Herr";
                ad.Salutation = "Herrn";
                ad.LetterSalutation = "Sehr geehrter Herr " + nachname + ",";
                return;
            }

            // Fehler in Ixbeno so gemacht (Hebel betätigen oder nicht)
            if (titel.ToUpper() == "FRAU" && anrede.ToUpper() == "SHR" && vorname2 == string.Empty && nachname != string.Empty
                || (anrede.ToUpper() == "SFR" && vorname2 == string.Empty && nachname != string.Empty)
                )
            {
                // Same split for a Frau title combined with SHR, or for SFR, with the Frau
                // salutation.
                ad.Company = (vorname2 + " " + nachname2).Trim();
                ad.CompanySearchname = ad.Company;
                ad.Name = (vorname.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Frau", "") + " " + nachname).Trim();
                ad.Lastname = nachname;
                ad.ShortSalutation = "Frau";
                ad.Salutation = "Frau";
                ad.LetterSalutation = "Sehr geehrte Frau " + nachname + ",";
                return;
            }

            // Damen und Herren
            if (anrede.ToUpper() == "SDAHE")
            {
                // Anzeigeformat
                ad.Company = (vorname2 + " " + nachname2).Trim();
                // Code SDAHE: second pair as company, first pair as name, and the general letter
                // salutation.
                ad.CompanySearchname = ad.Company;

                ad.Name = (vorname.Replace("z. Hd.", "").Replace("z.Hd.", "").Replace("Herrn", "").Replace("Herr", "") + " " + nachname).Trim();
                ad.Lastname = nachname;

                ad.LetterSalutation = "Sehr geehrte Damen und Herren,";
                return;
            }


            //-----------------------
            // Nicht vorher rausgenommen: Selbes wie letztes alles anlegen
            if (titel != string.Empty)
            {
                // Fallback for every combination not matched above. Salutation starts as the title
                // and is then adjusted from prefixes in the first names.
                ad.Salutation = titel;
            }
            else
            {
                ad.Salutation = string.Empty;
            }

            // Namen aufteilen ...
            if (vorname.Contains("Herr ") || vorname.Contains("Herrn "))
            {
                // A Herr or Herrn prefix in the first name sets the Herrn salutation and is
                // removed from the first name, replacing Herrn before Herr.
                ad.Salutation = "Herrn";
                ad.ShortSalutation = "Herr";

                vorname = vorname.Replace("Herrn ", "");
                vorname = vorname.Replace("Herr ", "");
            }
            else if (vorname.Contains("Frau "))
            {
                // A Frau prefix sets the Frau salutation and is removed the same way.
                ad.Salutation = "Frau";
                ad.ShortSalutation = "Frau";

                vorname = vorname.Replace("Frau ", "");
            }

            // Zur zweiten Person
            if (vorname2.ToLower().Contains("herr ") || vorname2.Contains("herrn "))
            {
                // The salutation so far is compared in lower case to exactly herr or frau. Any
                // other value, such as Herrn set just above, is left unchanged here.
                if (ad.Salutation.Trim().ToLower() == "herr")
                {
                    ad.Salutation = "Herrn und Herrn";
                    ad.ShortSalutation = "Herr + Herr";
                }
                else if (ad.Salutation.Trim().ToLower() == "frau")
                {
                    ad.Salutation = "Frau und Herrn";
                    ad.ShortSalutation = "Frau + Herr";
                }

                // The prefix is removed from the second first name whether or not the salutation
                // changed.
                vorname2 = vorname2.Replace("Herrn ", "");
                vorname2 = vorname2.Replace("Herr ", "");
            }
            else if (vorname2.ToLower().Contains("frau "))
            {
                // A Frau prefix in the second first name turns a frau or herr salutation into the
                // matching two-person form.
                if (ad.Salutation.Trim().ToLower() == "frau")
                {
                    ad.Salutation = "Frau und Frau";
                    ad.ShortSalutation = "Frau + Frau";
                }
                else if (ad.Salutation.Trim().ToLower() == "herr")
                {
                    ad.Salutation = "Herrn und Frau";
                    ad.ShortSalutation = "Herr + Frau";
                }

                vorname2 = vorname2.Replace("Frau ", "");
                vorname2 = vorname2.Replace("Frau ", "");
            }

            if (nachname != string.Empty || vorname != string.Empty)
            {
                // Name is rebuilt from scratch. Prof. and Dr. are added when the title contains
                // those letters anywhere, so a title "Prof. Dr." with "Anna Beispiel" gives "Prof.
                // Dr. Anna Beispiel".
                ad.Name = string.Empty;

                if (titel.ToUpper().Contains("PROF")) ad.Name += "Prof. ";
                if (titel.ToUpper().Contains("DR")) ad.Name += "Dr. ";

                ad.Name += vorname.Trim() + " " + nachname.Trim();
                ad.Lastname = nachname.Trim();
            }

            if (nachname2 != string.Empty || vorname2 != string.Empty)
            {
                // The second person goes on a new line with Lastname2. If the first pair produced
                // no name, the second person becomes the only name and fills Lastname instead.
                if (!string.IsNullOrEmpty(ad.Name))
                {
                    ad.Name += "\r\n" + vorname2.Trim() + " " + nachname2.Trim();
                    ad.Lastname2 = nachname2.Trim();
                }
                else
                {
                    ad.Name += vorname2.Trim() + " " + nachname2.Trim();
                    ad.Lastname = nachname2.Trim();
                }
            }

            // 2ter Teil
            switch (ad.Salutation)
            {
                // Maps the salutation reached so far to the final three fields. A value without a
                // case keeps its current fields. For example, a title of Dr. alone matches no case
                // and then gets the general letter salutation below.
                case "Eheleute":
                    ad.LetterSalutation = "Sehr geehrte Frau " + nachname.Trim() + ",\r\nsehr geehrter Herr " + nachname2.Trim() + ",";
                    ad.Salutation = "Frau und Herrn";
                    ad.ShortSalutation = "Eheleute";
                    break;

                case "Herrn":
                    // Herrn and Herr both end as Salutation Herrn and ShortSalutation Herr.
                    ad.LetterSalutation = "Sehr geehrter Herr " + nachname.Trim() + ",";
                    ad.Salutation = "Herrn";
                    ad.ShortSalutation = "Herr";
                    break;

                case "Herr":
                    ad.LetterSalutation = "Sehr geehrter Herr " + nachname.Trim() + ",";
                    ad.Salutation = "Herrn";
                    ad.ShortSalutation = "Herr";
                    break;

                case "Frau":
                    ad.LetterSalutation = "Sehr geehrte Frau " + nachname.Trim() + ",";
                    ad.Salutation = "Frau";
                    ad.ShortSalutation = "Frau";
                    break;

                case "Herr + Frau":
                    // Two-person cases take the first last name for the first line and the second
                    // last name for the second.
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrter Herr " + nachname.Trim() + ",\r\nsehr geehrte Frau " + nachname2.Trim() + ",";
                    ad.Salutation = "Herrn und Frau";
                    ad.ShortSalutation = "Herr + Frau";
                    break;

                case "Herr + Herr":
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrter Herr " + nachname.Trim() + ",\r\nsehr geehrter Herr " + nachname2.Trim() + ",";
                    ad.Salutation = "Herrn und Herrn";
                    ad.ShortSalutation = "Herr + Herr";
                    break;

                case "Frau + Herr":
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrte Frau " + nachname.Trim() + ",\r\nsehr geehrter Herr " + nachname2.Trim() + ",";
                    ad.Salutation = "Frau und Herrn";
                    ad.ShortSalutation = "Frau + Herr";
                    break;

                case "Frau + Frau":
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrte Frau " + nachname.Trim() + ",\r\nsehr geehrte Frau " + nachname2.Trim() + ",";
                    ad.Salutation = "Frau und Frau";
                    ad.ShortSalutation = "Frau + Frau";
                    break;

                case "Frau und Herr":
                    // The spelled-out form Frau und Herr is normalised to the same fields as Frau
                    // + Herr.
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrte Frau " + nachname.Trim() + ",\r\nsehr geehrter Herr " + nachname2.Trim() + ",";
                    ad.Salutation = "Frau und Herrn";
                    ad.ShortSalutation = "Frau + Herr";
                    break;

                case "Herr und Frau":
                    ad.LetterSalutation = ad.LetterSalutation = "Sehr geehrter Herr " + nachname.Trim() + ",\r\nsehr geehrte Frau " + nachname2.Trim() + ",";
                    ad.Salutation = "Herrn und Frau";
                    ad.ShortSalutation = "Herr + Frau";
                    break;
            }

            // Nichts davon wo vorhanden ... was ist wenn wirklich nichts ("") ...
            if (String.IsNullOrEmpty(ad.LetterSalutation))
            {
                // Only applied when no earlier step set a letter salutation.
                ad.LetterSalutation = "Sehr geehrte Damen und Herren,";
            }
        }

        /// <summary>
        /// Telefonnummer von Ansprechpartner importieren
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ad"></param>
        private static void SetPhoneASP(DataRow row, Address ad)
        {
            // Mirrors SetPhone using the contact's F_ (company) and P_ (private) columns, and adds
            // its entries in the same fixed order.
            string phone1 = row["F_TELEFON"].ToString().Trim().Replace(" ", "");
            string[] phone1Sub = phone1.Split('/');

            // Person wird einfach leer gelassen ...
            if (phone1Sub.Length > 1)
            {
                ad.PhoneNumbers.Add(phone1Sub[0], phone1Sub[1], ""/*Person*/);
            }
            else
            {
                ad.PhoneNumbers.Add("", row["F_TELEFON"].ToString().Trim(), ""/*Person*/);
            }
            // Empty second entry, matching the layout built by SetPhone.
            ad.PhoneNumbers.Add("", "", ""/*Person*/);

            // (1) Firma_Mobil
            // (2) Firma_Mobil_Privat = this Mobile private ...
            // (3) Privat = Mobile normal ...
            string mobil = row["F_MOBIL"].ToString().Trim().Replace(" ", "");
            string[] mobilSub = mobil.Split('/');

            string mobilPrivat = row["P_MOBIL"].ToString().Trim().Replace(" ", "");
            string[] mobilPrivatSub = mobilPrivat.Split('/');

            // Company mobile first; with F_MOBIL empty the private mobile takes this entry and is
            // added again below.
            if (!string.IsNullOrEmpty(row["F_MOBIL"].ToString().Trim()))
            {
                if (mobilSub.Length > 1)
                {
                    ad.PhoneNumbers.Add(mobilSub[0], mobilSub[1]);
                }
                else
                {
                    ad.PhoneNumbers.Add("", row["F_MOBIL"].ToString().Trim());
                }
            }
            else
                if (mobilPrivatSub.Length > 1)
                {
                    ad.PhoneNumbers.Add(mobilPrivatSub[0], mobilPrivatSub[1]);
                }
                else
                {
                    ad.PhoneNumbers.Add("", row["P_MOBIL"].ToString().Trim());
                }

            // Private landline, split on '/' into two arguments when a slash is present.
            string phone2 = row["P_TELEFON"].ToString().Trim().Replace(" ", "");
            string[] phone2Sub = phone2.Split('/');
            if (phone2Sub.Length > 1)
            {
                ad.PhoneNumbers.Add(phone2Sub[0], phone2Sub[1], ""/*Person*/);
            }
            else
            {
                ad.PhoneNumbers.Add("", row["P_TELEFON"].ToString().Trim(), ""/*Person*/);
            }


            // The private mobile entry is always added, even when P_MOBIL is empty.
            if (mobilPrivatSub.Length > 1)
            {
                ad.PhoneNumbers.Add(mobilPrivatSub[0], mobilPrivatSub[1]);
            }
            else
            {
                ad.PhoneNumbers.Add("", row["P_MOBIL"].ToString().Trim());
            }

            // With both faxes filled, the private fax is added as an extra "Fax Privat" entry.
            if (row["P_TELEFAX"].ToString().Trim() != string.Empty && row["F_TELEFAX"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["P_TELEFAX"].ToString().Trim();
                ad.PhoneNumbers.Add("", row["P_TELEFAX"].ToString().Trim(), "Fax Privat"/*Person*/);
            }

            // The later assignments overwrite each other, so F_TELEFAX wins whenever it is filled
            // and P_TELEFAX is used only when F_TELEFAX is empty.
            if (row["P_TELEFAX"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["P_TELEFAX"].ToString().Trim();
            }

            if (row["F_TELEFAX"].ToString().Trim() != string.Empty)
            {
                ad.PhoneNumbers.Telefax = row["F_TELEFAX"].ToString().Trim();
            }
        }

        /// <summary>
        /// Stichworte
        /// </summary>
        /// <param name="group"></param>
        /// <param name="adr_nr"></param>
        /// <param name="adr_lfdnr"></param>
        /// <returns></returns>
        private string GetIntKeyword(string group, string adr_nr, string adr_lfdnr)
        {
            // Returns Stichwort1 of the first STA_INT_STD row linked to the address keys, or an
            // empty string when no row matches. group is placed as a bare literal.
            DataTable dt = new DataTable();
            string sql = "SELECT Stichwort1 FROM STA_INT_STD WHERE ID_NR_ADR = '" + EscapeSql(adr_nr) + "' AND LFDNR_ADR = '" + EscapeSql(adr_lfdnr) + "' AND GRUPPE_ADR = " + group + "";
            dt = Connection.GetDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is used when several STA_INT_STD rows match.
                return dt.Rows[0][0].ToString();
            }

            return "";
        }

        /// <summary>
        /// Gibt Interessenteninfos weiter
        /// -> Auch als Merkmal ... ist auch in STA_INT_STD ?!
        /// </summary>
        /// <param name="fieldName">Aktuelles, status, BKZ, Bemerkung</param>
        /// <param name="group"></param>
        /// <param name="adr_nr"></param>
        /// <param name="adr_lfdnr"></param>
        /// <returns></returns>
        private string GetIntNotices(string fieldName, string group, string adr_nr, string adr_lfdnr)
        {
            // Builds a text block from six numbered columns of the first linked STA_INT_STD row.
            // The fieldName is inserted into the column list as given, so "Aktuelles" selects
            // Aktuelles_1 to Aktuelles_6.
            string notes = string.Empty;
            DataTable dt = new DataTable();
            string sql = "SELECT " +
                fieldName + "_1," + fieldName + "_2," + fieldName +
                "_3," + fieldName + "_4," + fieldName + "_5," + fieldName + "_6 FROM STA_INT_STD" +
                " WHERE ID_NR_ADR = '" + EscapeSql(adr_nr) + "' AND LFDNR_ADR = '" + EscapeSql(adr_lfdnr) + "' AND GRUPPE_ADR = " + group + "";

            dt = Connection.GetDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                // Non-empty trimmed values are collected with a leading "|" each. Empty or
                // whitespace-only columns are skipped.
                for (int i = 0; i < 6; i++)
                {
                    if (!string.IsNullOrEmpty(dt.Rows[0][i].ToString().Trim()))
                    {
                        notes += "|" + dt.Rows[0][i].ToString().Trim();
                    }
                }

                if (!string.IsNullOrEmpty(notes))
                {
                    // Drops the first "|" and turns the remaining separators into line breaks. For
                    // example values "A", "" and "B" give "|A|B", then "A\r\nB", then
                    // "\r\n\r\nAktuelles:\r\n\r\nA\r\nB". A "|" inside a value also becomes a line
                    // break.
                    notes = notes.Substring(1);
                    notes = notes.Replace("|", "\r\n");
                    notes = "\r\n\r\n" + fieldName + ":\r\n\r\n" + notes;
                }
            }

            // Empty string when no row matches or all six columns are blank, so the caller's
            // notice stays unchanged.
            return notes;
        }

        /// <summary>
        /// Gibt das Land weiter
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        private string GetCountry(string countryCode)
        {
            DataTable dt = new DataTable();
            // Looks up the country name for the code within the rows where CODE is '10'. The code
            // is quoted and escaped.
            string sql = "SELECT BEZEICHNUNG FROM STR_LAENDER WHERE CODE = '10' AND LAENDER_SL = '" + EscapeSql(countryCode) + "'";
            dt = Connection.GetDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                // Trimmed name from the first matching row; an unknown or empty code gives an
                // empty string.
                return dt.Rows[0][0].ToString().Trim();
            }

            return "";
        }

        #endregion
    }
}
