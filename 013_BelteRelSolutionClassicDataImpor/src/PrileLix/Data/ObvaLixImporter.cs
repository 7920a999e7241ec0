/*
 * Imports addresses, estates, enquiries, activities, projects and contracts from an FFImport model
 * into the Ad, Obj, Anf, Akt, Projekte and Verträge tables through the ObvaLix helper. Each record
 * is matched by a configurable id column and then inserted or updated. Init must run before any
 * Import method: it captures the run timestamp, resets the caches, fills default id prefixes and
 * opens the optional picture zip, which Done closes. Each per-record method finds or creates the
 * main row, removes bookkeeping values from the record's details, writes links, timestamps and
 * notes, and maps the remaining details onto columns by name. It then saves the row and writes
 * leftover details as Det rows through MakeDet and characteristics as MKM rows. A per-run DSN
 * cache flags ids repeated in the import and stops repeated link lookups that already failed,
 * while unresolved names are collected in _notFoundCollection.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.Solution.Classic.DataImport.PrileLix.ModelData.Import;
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Data
{
    /// <summary>
    /// Holds per-run state shared by every import method: the caches, the run timestamp, the open
    /// zip and the not-found list. One instance should run Init, then any of the Import methods,
    /// then Done.
    /// </summary>
    public class ObvaLixImporter : cImpExpBase
    {
        /// <summary>
        /// Resolves names to DSNs for input aids (EMSK), characteristics (MKM), field kinds
        /// (FldArt), their options and formats, and activity types. It is re-initialised on each
        /// Init call.
        /// </summary>
        ResourceCache _resourceCache = new ResourceCache();
        /// <summary>
        /// Keyed by a table tag and an external id. The import methods store the DSN of each record
        /// they import here, and SetLink stores "???" for ids it could not resolve. Both duplicate
        /// detection and link resolution read from it, and Init resets it.
        /// </summary>
        DsnCache _dsnCache = new DsnCache();

        public ObvaLixImporter()
        {
        }

        /// <summary>
        /// Markers that delimit the block of a note that SetNotiz may replace when a row already
        /// has a different note.
        /// </summary>
        static string IMPORTINFO_BEGIN = "[IMPORTINFO]";
        static string IMPORTINFO_END = "[IMPORTINFOEND]";

        /// <summary>
        /// Set once in Init, so every Angelegt, Touch, new Details row and Blob file date written
        /// in one run carries the same timestamp.
        /// </summary>
        private DateTime now;

        private bool m_bDoEvents;
        /// <summary>
        /// When true, most Import loops call Application.DoEvents after each record. This pumps the
        /// Windows Forms message queue during long imports.
        /// </summary>
        public bool DoEvents { get => m_bDoEvents; set => m_bDoEvents = value; }


        // Members -----------------------------------------------------------------------------------

        FFImport _ffImport;
        /// <summary>
        /// Filled by AddNotFound with keys of the form "type|name|" and null values. Because it is
        /// a SortedList, reading the keys gives a sorted, de-duplicated report of unresolved names.
        /// It is null until Init runs.
        /// </summary>
        public SortedList<string, string> _notFoundCollection;

        /// <summary>
        /// Stays null unless Init was given an existing picture file. Every picture and attachment
        /// block checks for null first and is skipped when no archive is open.
        /// </summary>
        ZipFile _zipFile = null;


        /// <summary>
        /// Releases the zip archive opened by Init. It is safe to call when no archive was opened.
        /// </summary>
        public void Done()
        {
            if (_zipFile != null)
                _zipFile.Close();
        }

        /// <summary>
        /// Must run before any Import method. It stores the model whose collections the loops
        /// iterate, creates the not-found list that AddNotFound writes to and would otherwise throw
        /// on, resets both caches, and fixes the timestamp for the run.
        /// </summary>
        public void Init(FFImport ffImport, string estatePictureFile)
        {
            _ffImport = ffImport;
            now = DateTime.Now;
            _resourceCache.Init();
            _notFoundCollection = new SortedList<string, string>();

            _dsnCache.Reset();

            // Each prefix is passed by reference, so the helper can update the options object in
            // place with a standard value from ObvaLix.GetStd. SeekNextKennung later falls back to
            // these prefixes when a record brings no prefix of its own.
            FFUtil.SetStringIfEmpty(ref _ffImport.ImportOptions.Activity.IdPrefix, ObvaLix.GetStd("Kennung_Akt"));
            FFUtil.SetStringIfEmpty(ref _ffImport.ImportOptions.Address.IdPrefix, ObvaLix.GetStd("Kennung_Ad"));
            FFUtil.SetStringIfEmpty(ref _ffImport.ImportOptions.Enquiry.IdPrefix, ObvaLix.GetStd("Kennung_Anf"));
            FFUtil.SetStringIfEmpty(ref _ffImport.ImportOptions.Estate.IdPrefix, ObvaLix.GetStd("Kennung_Obj"));
            FFUtil.SetStringIfEmpty(ref _ffImport.ImportOptions.Project.IdPrefix, ObvaLix.GetStd("Kennung_Projekte"));

            // The zip is opened only when the path is non-empty and the file exists; otherwise
            // _zipFile stays null.
            if (!string.IsNullOrEmpty(estatePictureFile)
                && System.IO.File.Exists(estatePictureFile))
            {
                _zipFile = new ZipFile(estatePictureFile);
            }
        }

        /// <summary>
        /// Records a name that could not be resolved, grouped by a category string such as "Field",
        /// "EMSK" or "Characteristic". A name added twice is stored once.
        /// </summary>
        public void AddNotFound(string type, string name)
        {
            // Names starting with "##" are skipped. The estate import uses "##Price" for a value
            // it consumes itself.
            if (!string.IsNullOrEmpty(name) && name.StartsWith("##"))
                return;

            // For example, type "Field" and name "Balcony" give the key "Field|Balcony|". A null
            // name gives "Field||".
            string key = type + "|" + name + "|";
            if (!this._notFoundCollection.Keys.Contains(key))
                this._notFoundCollection.Add(key, null);
        }


        /// <summary>
        /// Stops with a logged error when no address id column is configured, because every lookup
        /// in ImportAdrdess filters on that column.
        /// </summary>
        public void ImportAdrdesses(ImportOptions importOptions, string FFPath)
        {
            if (string.IsNullOrEmpty(importOptions.Address.IdField))
            {
                DoLog(new Exception("No Address-IdName found"));
                return;
            }

            // Each address gets its own try block. A failing record is logged with its id and the
            // cause, and the loop moves on to the next one.
            foreach (Model.Address a in _ffImport.Addresses)
            {
                try
                {
                    ImportAdrdess(a, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Addresse '"
                        + a.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }
        }

        /// <summary>
        /// Upserts one address into table Ad, matching on the configured id column. It then writes
        /// typed details, characteristics and an optional picture linked to the row's DSN.
        /// </summary>
        void ImportAdrdess(Model.Address address, ImportOptions importOptions, string FFPath)
        {
            string IdName = importOptions.Address.IdField;
            // The details wrapper is built from the address's detail list and then given the
            // address and its Id. GetValue and RemoveValue below read from this combined set.
            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(address.Details);
            obvaLixDetails.SetObject(address);
            obvaLixDetails.SetObject(address.Id);

            // Builds a one-line log entry from the id, name, company and city. Replacing CRLF with
            // "/" keeps multi-line values on a single log line.
            string s = address.Id.Extern;
            s += " | " + obvaLixDetails.GetValue("Name");
            s += ", " + obvaLixDetails.GetValue("Firma");
            s += ", " + obvaLixDetails.GetValue("Ort");
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            // A record without an external id cannot be matched. The exception is caught and
            // logged by ImportAdrdesses.
            string IdValue = address.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Address found");

            // Ordering by Angelegt and then dsn makes Rows[0] the earliest-created match when
            // several rows share the id. SqlValue doubles any quotes in the id value.
            string strSql = "SELECT * FROM Ad WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                // A new row is added to the table at once, so the UpdateRow call at the end sees
                // it as an insert.
                row = dt.NewRow();
                dt.Rows.Add(row);

                // The DSN comes from the record's Id.Dsn, or else from a "DSN" detail. Either
                // value is passed to ObvaLix.NewGuid, and its result becomes the row's key.
                if (string.IsNullOrEmpty(address.Id.Dsn))
                    address.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(address.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                // When the id column is Kennung, the external id is the Kennung itself. Otherwise
                // the external id goes into its own column, except for DSN, which already holds
                // the key. The Kennung is then generated from the record's prefix, or from the
                // configured address prefix when the record has none.
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, address.Id.Extern, 50);

                    string prefix = address.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Address.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung("AD", prefix);
                }

                // SetString limits Kennung to 10 characters. A longer id such as "ABCDEFGHIJKL" is
                // cut to "ABCDEFGHIJ" and a warning is logged.
                SetString(row, "Kennung", kennung, 10);

                // Creation user and date are set only for new rows, so re-importing never changes
                // them on existing records.
                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Address: " + kennung);
            }
            else
            {
                // Several matches are logged as an error, but the import still updates the first
                // row only.
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                {
                    this.DoLog(new Exception(dt.Rows.Count.ToString() + " Addresses found for Id: '" + IdName + " = '" + IdValue + "'"));
                }
            }

            // The DSN is read back from the row, so it is the same for new and existing records.
            // It is the key every child record below links to.
            string adDsn = FFUtil.k(row["DSN"]);


            // Doppelabfrage
            string strSql1 = _dsnCache.Get("AD", IdValue);
            // A cached value for this id means the same address already appeared earlier in this
            // run. That only causes a warning, and the row is updated again. Caching the DSN
            // afterwards lets later links to this id resolve without a query.
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Adresse mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("AD", IdValue, adDsn);


            // These values are consumed and dropped here. Otherwise the column-mapping loop below
            // would overwrite the key, Kennung, ACL or id column with data from the import.
            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            obvaLixDetails.RemoveValue(IdName);

            string ADDsn = obvaLixDetails.RemoveValue("AD_DSN");
            // The parent-address link is resolved against Ad using the same id column as this
            // import.
            SetLink("AD", row, "AD_DSN", IdName, ADDsn);

            // The change user and Touch time are written for every imported row, new or existing.
            SetTouch(row, obvaLixDetails);
            SetString(row, "EMAIL", address.GetFirstEmail(), 254);
            SetString(row, "WEITEMAIL", address.GetWeitEmail(), -1);
            // The current Telefon value is passed to PhoneNumbers.ToString, so the existing column
            // content can take part in building the new value. Fax is limited to 40 characters.
            SetString(row, "Telefon", address.PhoneNumbers.ToString(FFUtil.k(row["Telefon"])), -1);
            SetString(row, "Fax", address.PhoneNumbers.Telefax, 40);

            // IDX_Firma is filled from Firma only when the import did not supply it, so an
            // explicit value always wins.
            string name = obvaLixDetails.GetDetails().Find("IDX_Firma");
            if (string.IsNullOrEmpty(name))
            {
                string value = obvaLixDetails.GetDetails().Find("Firma");
                obvaLixDetails.GetDetails().Set(null, "IDX_Firma", value, 254);
            }

            // IDX_Name is derived from the Name value before the "#" characters are stripped. The
            // cleaned Name, at most 100 characters, then replaces the original detail.
            string key = obvaLixDetails.GetDetails().Find("Name");
            if (!string.IsNullOrEmpty(key))
            {
                name = obvaLixDetails.GetDetails().Find("IDX_Name");
                if (string.IsNullOrEmpty(name))
                {
                    obvaLixDetails.GetDetails().Set(null, "IDX_Name", Model.Address.GetLastname(key), 254);
                }
                key = key.Replace("#", "");
                obvaLixDetails.GetDetails().Set(null, "Name", key, 100);
            }

            // The note is merged with any existing note instead of simply overwriting it.
            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));


            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            // Each remaining detail name goes through FFMapping.MapField. A mapped name of the
            // form "Type|Name", such as "Contact|Birthday", gives a typed detail that is kept for
            // the Details tables. An untyped name is written to the Ad column of the same name, or
            // recorded as "Address-Field" when no such column exists. A detail whose mapped name
            // is empty is dropped.
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                if (!string.IsNullOrEmpty(detail.Name))
                {
                    // Only a split into exactly two parts sets the type. A name with more than one
                    // "|" keeps its full mapped text and its previous Type.
                    string[] strms = detail.Name.Split('|');
                    if (strms.Length == 2)
                    {
                        detail.Type = strms[0];
                        detail.Name = strms[1];
                    }

                    if (string.IsNullOrEmpty(detail.Type))
                    {
                        if (!string.IsNullOrEmpty(detail.Name))
                        {
                            int index = dt.Columns.IndexOf(detail.Name);
                            if (index < 0)
                                this.AddNotFound("Address-Field", detail.Name);
                            else
                            {
                                DataColumn col = dt.Columns[index];
                                SetColumn("AD", row, col, detail);
                            }
                        }
                    }
                    else
                    {
                        detailList.Add(detail);
                    }
                }
            }

            // The picture is taken from the zip only when an archive is open and the address names
            // a picture path.
            if (_zipFile != null)
            {
                if (!string.IsNullOrEmpty(address.PicturePath))
                {
                    // falls dieser Pfad in der Zip-Datei noch den Ordner "_AddressAttachments" hat, diesen entfernen
                    int zipindex = _zipFile.FindEntry("_AddressAttachments\\" + address.PicturePath, true);
                    if (zipindex < 0)
                        zipindex = _zipFile.FindEntry(address.PicturePath, true);

                    if (zipindex >= 0)
                    {
                        ZipEntry entry = _zipFile[zipindex];
                        if (entry.IsFile)
                        {
                            Stream stream = _zipFile.GetInputStream(entry);
                            try
                            {
                                // The buffer is sized from the entry's uncompressed size and
                                // filled with a single Read call.
                                byte[] bytes = new byte[entry.Size];
                                stream.Read(bytes, 0, (int)entry.Size);

                                // Daten einlesen
                                string strSql2 = "SELECT * FROM Blob WHERE "
                                    + "uidLink_Dsn='" + adDsn + "' "
                                    + "AND "
                                    + "strLinkTable='AD' "
                                    + "ORDER BY Dsn";
                                DataTable dt2 = ObvaLix.FillDataTable(strSql2);
                                if (dt2.Rows.Count == 0)
                                {
                                    DataRow row2 = dt2.NewRow();
                                    dt2.Rows.Add(row2);

                                    // The new Blob row links back to the address through
                                    // strLinkTable "AD" and uidLink_Dsn. It is stamped with the
                                    // run time and stores the raw bytes with their size.
                                    row2["DSN"] = ObvaLix.NewGuid(null);
                                    row2["strLinkTable"] = "AD";
                                    row2["uidLink_Dsn"] = adDsn;
                                    row2["strSourceFilename"] = null;
                                    row2["strFulltext"] = null;
                                    row2["dtmFileDate"] = now;
                                    row2["lngTyp"] = 8;
                                    row2["lngSize"] = entry.Size;
                                    row2["Blob"] = bytes;

                                    ObvaLix.ChangeNullForInt(row2, dt2.Columns);
                                    ObvaLix.UpdateRow(row2, "BLOB");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A picture failure is logged and does not stop the address itself
                                // from being saved. The finally block closes the zip stream in
                                // every case.
                                this.DoLog(new Exception("Adressbild konnte nicht eingelesen werden.", ex));
                            }
                            finally
                            {
                                stream.Close();
                            }
                        }
                    }
                }
            }

            // ChangeNullForInt runs on the row and its columns before every UpdateRow in this
            // class, including the address row saved here.
            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, "AD");

            // Typed details are written only after the address row is saved, so the Details rows
            // reference a stored DSN. The detail's Type is mapped to an input-aid name. If no EMSK
            // DSN exists for that name, it is recorded as not found and the detail is skipped.
            foreach (Detail detail in detailList)
            {
                string emskName = FFMapping.MapInputAids(detail.Type);
                string emskDsn = _resourceCache.FindEmskDsnByName(emskName);

                if (string.IsNullOrEmpty(emskDsn))
                {
                    this.AddNotFound("EMSK", emskName);
                }
                else
                {
                    MakeDetailDet(adDsn, emskDsn, detail);
                }
            }

            // A characteristic is linked only when its name maps to a non-empty MKM name that the
            // resource cache knows. An unknown name is recorded under "Characteristic" using the
            // original, unmapped name.
            foreach (Characteristic characteristic in address.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic("Ad", adDsn, mkmDsn);
                        }
                    }
                }
            }
        }


        // Set-----------------------------------------------------------------------------

        static string SqlValue(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal: O'Brien
            // becomes O''Brien. Null returns null, which concatenates as empty text.
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Writes into fieldName the DSN of the record in tableName whose idName column equals
        /// idValue. Failures are logged or silently skipped and never thrown.
        /// </summary>
        public void SetLink(string tableName, DataRow row, string fieldName, string idName, string idValue)
        {
            // If the value, the id column or the table is missing, the field is left untouched.
            if (string.IsNullOrEmpty(idValue))
                return;

            if (string.IsNullOrEmpty(idName))
                return;

            if (string.IsNullOrEmpty(tableName))
                return;

            // When links are keyed by DSN, the value is already the target key and is written
            // directly.
            if (idName.ToUpper() == "DSN")
            {
                SetGuid(row, fieldName, idValue);
                return;
            }

            // find area
            string value = _dsnCache.Get(tableName, idValue);
            // A cached DSN from a record imported earlier in this run is used directly when the
            // table tag matches. The marker "???" means an earlier lookup for this id failed, so
            // the field is skipped without another query or another warning.
            if (!string.IsNullOrEmpty(value))
            {
                if (value == "???")
                    return;

                SetGuid(row, fieldName, value);
                return;
            }

            // Braces are removed so that a value like "{…}" is recognised as a GUID by
            // ObvaLix.IsGuid and written directly. From here on the cache key is the stripped
            // value.
            if (!string.IsNullOrEmpty(idValue))
            {
                idValue = idValue.Replace("{", "");
                idValue = idValue.Replace("}", "");
            }

            if (ObvaLix.IsGuid(idValue))
            {
                SetGuid(row, fieldName, idValue);
                return;
            }

            try
            {
                // The first DSN by order is used when several rows match. Only misses are written
                // to the cache.
                string strSql = "SELECT DSN FROM " + tableName + " WHERE " + idName + " = '" + SqlValue(idValue) + "' ORDER BY dsn";
                value = ObvaLix.FillDataRow1(strSql);
                if (string.IsNullOrEmpty(value))
                {
                    // Caching "???" means the missing link is warned about once per id and table
                    // tag, not once for every record that references it.
                    this._dsnCache.Set(tableName, idValue, "???");
                    this.DoLog(FFImport.WARNING + ": Verknüfung nicht gefunden in Tabelle '" + tableName + "' mit Id='" + idValue + "' Field='" + fieldName + "'");
                }
                else
                {
                    SetGuid(row, fieldName, value);
                }
            }
            catch (Exception E)
            {
                // Query errors are logged, and the caller continues with the field unset.
                this.DoLog(E);
            }

        }

        public void ImportEstates(ImportOptions importOptions, string FFPath)
        {
            // Estates need a configured id column because ImportEstate matches rows on it.
            if (string.IsNullOrEmpty(importOptions.Estate.IdField))
            {
                DoLog(new Exception("No Estate-IdName found"));
                return;
            }

            // Each estate is imported in its own try block, so one failing record is logged with
            // its id and does not stop the rest.
            foreach (Estate estate in _ffImport.Estates)
            {
                try
                {
                    ImportEstate(estate, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Objekt '" + estate.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }
        }

        public void ImportActivities(ImportOptions importOptions, string FFPath)
        {
            // Activities need a configured id column because ImportActivity matches rows on it.
            if (string.IsNullOrEmpty(importOptions.Activity.IdField))
            {
                DoLog(new Exception("No Activity-IdName found"));
                return;
            }

            // Each activity is imported in its own try block. Failures are logged with the
            // activity id and the loop continues.
            foreach (Activity activity in _ffImport.Activities)
            {
                try
                {
                    ImportActivity(activity, importOptions, FFPath);
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Aktivität '" + activity.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }
        }

        public void ImportEnquiries(ImportOptions importOptions, string FFPath)
        {
            // Enquiries need a configured id column because ImportEnquiry matches rows on it.
            if (string.IsNullOrEmpty(importOptions.Enquiry.IdField))
            {
                DoLog(new Exception("No Enquiry-IdName found"));
                return;
            }

            // Each enquiry is imported in its own try block, so one failure does not stop the
            // rest.
            foreach (Enquiry enquiry in _ffImport.Enquiries)
            {
                try
                {
                    ImportEnquiry(enquiry, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Anfrage '" + enquiry.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }
        }

        public void ImportProjects(ImportOptions importOptions, string FFPath)
        {
            // Projects need a configured id column because ImportProject matches rows on it.
            if (string.IsNullOrEmpty(importOptions.Project.IdField))
            {
                DoLog(new Exception("No Project-IdName found"));
                return;
            }

            // Each project is imported in its own try block, so one failure does not stop the
            // rest.
            foreach (Project project in _ffImport.Projects)
            {
                try
                {
                    ImportProject(project, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Projekt '" + project.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }
        }

        public void ImportFiles(ImportOptions importOptions, string FFPath)
        {
            // The file loop requires a configured id column before it runs.
            if (string.IsNullOrEmpty(importOptions.File.IdField))
            {
                DoLog(new Exception("No File-IdName found"));
                return;
            }

            // Each file record is handed to ImportFile inside its own try block, so failures are
            // logged per record.
            foreach (Model.File file in _ffImport.Files)
            {
                try
                {
                    ImportFile(file, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("File '" + file.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }

        }

        public void ImportContracts(ImportOptions importOptions, string FFPath)
        {
            // Contracts need a configured id column because ImportContract matches rows on it.
            if (string.IsNullOrEmpty(importOptions.Contract.IdField))
            {
                DoLog(new Exception("No Contract-IdName found"));
                return;
            }

            // Each contract is imported in its own try block, so one failure does not stop the
            // rest.
            foreach (Contract contract in _ffImport.Contracts)
            {
                try
                {
                    ImportContract(contract, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Contract '" + contract.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }
            }

        }

        public void ImportArchives(ImportOptions importOptions, string FFPath)
        {
            // The archive loop requires a configured id column before it runs.
            if (string.IsNullOrEmpty(importOptions.Archive.IdField))
            {
                DoLog(new Exception("No Archive-IdName found"));
                return;
            }

            // Each archive record is handed to ImportArchive inside its own try block, so failures
            // are logged per record.
            foreach (Archive archive in _ffImport.Archives)
            {
                try
                {
                    ImportArchive(archive, importOptions, FFPath);

                    if (DoEvents)
                        Application.DoEvents();
                }
                catch (Exception ex)
                {
                    this.DoLog(new Exception("Archive '" + archive.Id.GetFFWithOutBlank() + "' wurde nicht eingelesen. Error: '" + ex.Message + "'", ex));
                }

            }
        }

        /// <summary>
        /// Writes a string column. Null leaves the column unchanged. A limit of zero or less, such
        /// as the -1 used for WEITEMAIL and Telefon, means no truncation.
        /// </summary>
        public void SetString(DataRow row, string fieldName, string value, int valueLen)
        {
            if (value == null)
                return;

            // prüft auf maximale Länge
            if (valueLen > 0 && valueLen < value.Length)
            {
                // Over-long values are cut rather than rejected. With valueLen 40 and a
                // 45-character value, the first 40 characters are stored and a warning names the
                // field.
                this.DoLog(FFImport.WARNING + ": SetString '" + fieldName + "' = '" + value.ToString() + "' MaxLength=" + valueLen + " wurde überschritten. Daher wird der Eintrag gekürzt.");
                value = value.Substring(0, valueLen);
            }

            try
            {
                // Assignment errors, such as an unknown column name, are logged and not thrown, so
                // one bad field does not abort the record.
                row[fieldName] = value;
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetString '" + fieldName + "' = '" + value.ToString() + "'" + "   Error: " + e.Message));
            }
        }

        /// <summary>
        /// Parses the text as a Guid before assigning it. A malformed value is logged and the
        /// column keeps its previous content. Null is ignored.
        /// </summary>
        public void SetGuid(DataRow row, string fieldName, string value)
        {
            if (value == null)
                return;

            try
            {
                Guid guid = new Guid(value);
                row[fieldName] = guid;
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetGuid '" + fieldName + "=" + value + "'" + "   Error: " + e.Message));
            }
        }

        /// <summary>
        /// Stores booleans as the integers 1 or 0. "TRUE" in any letter case and "1" give 1;
        /// anything else, such as "yes" or "false", gives 0. A null value only fills defValue into
        /// a column that is still DBNull, so existing data is kept.
        /// </summary>
        public void SetBool(DataRow row, string fieldName, string value, int defValue)
        {
            if (value == null)
            {
                if (row[fieldName] == DBNull.Value)
                    row[fieldName] = defValue;
                return;
            }

            int trans;
            if (value.ToUpper() == "TRUE" || value == "1")
                trans = 1;
            else
                trans = 0;

            try
            {
                row[fieldName] = trans;
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetBool '" + fieldName + "=" + value.ToString() + "'" + "   Error: " + e.Message));
            }
        }

        public void SetDateTime(DataRow row, string fieldName, DateTime value)
        {
            try
            {
                // Writes an already-typed date. Errors are logged rather than thrown.
                row[fieldName] = value;
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetDateTime '" + fieldName + "=" + value.ToString() + "'" + "   error: " + e.Message));
            }
        }

        public void SetDateTime(DataRow row, string fieldName, string value)
        {
            // DateTime.Parse uses the current culture, so the expected date format depends on the
            // machine. Unparseable text is logged and leaves the column unchanged, and null is
            // ignored.
            if (value == null)
                return;

            try
            {
                row[fieldName] = DateTime.Parse(value);
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetDateTime '" + fieldName + "=" + value + "'" + "   Error: " + e.Message));
            }
        }

        /// <summary>
        /// Merges an imported note into the row. An empty import note changes nothing, an empty
        /// existing note is simply replaced, and identical text is left as is.
        /// </summary>
        public void SetNotiz(DataRow row, string fieldName, string value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            string s1 = FFUtil.k(row[fieldName]);
            if (String.IsNullOrEmpty(s1))
            {
                row[fieldName] = value;
                return;
            }

            if (value == s1)
                return;

            // Only the part of the imported note between [IMPORTINFO] and [IMPORTINFOEND] is used
            // when the row already has a different note. Without that part, the existing note
            // stays unchanged.
            string innerText = FFUtil.GetInnerText(value, IMPORTINFO_BEGIN, IMPORTINFO_END);
            if (innerText == null)
                return;


            // The extracted section is handed to FFUtil.ReplaceInnerText together with the
            // existing note and both markers, and its result becomes the new note.
            string s2 = FFUtil.ReplaceInnerText(s1, innerText, IMPORTINFO_BEGIN, IMPORTINFO_END);
            row[fieldName] = s2;
        }

        public void SetInt(DataRow row, string fieldName, string value)
        {
            // Null fills 0 only into a DBNull column, so an existing number survives a missing
            // import value.
            if (value == null)
            {
                if (row[fieldName] == DBNull.Value)
                    row[fieldName] = 0;
                return;
            }

            // The text is filtered through FFUtil.NurZahlen, and an empty result counts as 0. A
            // value too large for int fails in int.Parse and is logged.
            value = FFUtil.NurZahlen(value);
            if (string.IsNullOrEmpty(value))
                value = "0";

            try
            {
                row[fieldName] = int.Parse(value);
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetInt '" + fieldName + "=" + value + "'" + "   Error: " + e.Message));
            }
        }

        public void SetDouble(DataRow row, string fieldName, string value)
        {
            // Null fills 0.0 only into a DBNull column. An empty string is stored as 0.
            if (value == null)
            {
                if (row[fieldName] == DBNull.Value)
                    row[fieldName] = 0.0;
                return;
            }

            if (value == string.Empty)
                value = "0";

            try
            {
                // double.Parse uses the current culture's decimal separator. Unparseable text is
                // logged and leaves the column unchanged.
                row[fieldName] = double.Parse(value);
            }
            catch (Exception e)
            {
                this.DoLog(new Exception("SetDouble '" + fieldName + "=" + value + "'" + "   Error: " + e.Message));
            }
        }

        // Make----------------------------------------------------------------------------

        void MakeDetailDet(string adDsn, string emskDsn, Detail detail)
        {
            // Finds or creates the Details row that groups one address's values for one input aid
            // (EMSK), then stores the detail's value under it through MakeDet. The field kind is
            // checked first, so an unknown field name creates no empty Details row.
            if (string.IsNullOrEmpty(detail.Name))
            {
                DoLog(FFImport.WARNING + ": Feldname in Deatilsangabe fehlt.");
                return;
            }

            string fldArtDsn = _resourceCache.FindFldArtDsnByName(detail.Name);
            if (string.IsNullOrEmpty(fldArtDsn))
            {
                AddNotFound("Field", detail.Name);
                return;
            }

            // Details rows are keyed by the pair of address DSN and EMSK DSN. The first row by DSN
            // is used when several exist.
            string strSql1 = "SELECT Details.* FROM Details Where Ad_Dsn = '" + adDsn + "' AND Emsk_Dsn = '" + emskDsn +"' ORDER BY Dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql1);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                try
                {
                    row = dt.NewRow();
                    dt.Rows.Add(row);

                    // A new Details row gets the current user as both creator and changer, the run
                    // timestamp, a fixed note, and the detail's Type (at most 50 characters) as
                    // Oberbegriff.
                    row["DSN"] = ObvaLix.NewGuid();
                    row["Ad_DSN"] = adDsn;
                    row["EMSK_DSN"] = emskDsn;
                    row["ÄN_BEN_DSN"] = ObvaLix.GetBenDsn();
                    row["NEU_BEN_DSN"] = ObvaLix.GetBenDsn();
                    row["Angelegt"] = now;
                    row["Touch"] = now;
                    row["FArchiv"] = 0;
                    row["Notiz"] = "Wurde automatisch von FFImport angelegt.";
                    row["Oberbegriff"] = FFUtil.CutToLength(detail.Type, 50);

                    ObvaLix.ChangeNullForInt(row, dt.Columns);
                    ObvaLix.UpdateRow(row, "Details");
                }
                catch (Exception e)
                {
                    // If the Details row cannot be created, the value is not written at all,
                    // because there would be no parent DSN to attach it to.
                    DoLog(new Exception("Datensatz in der Tabelle Details konnte nicht angelegt werden. Error: " + e.Message, e));
                    return;
                }
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                    DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Details found for Type '" + detail.Type + "'");
            }

            // MakeDet is called with table name "Details", so the value goes to DetailsDet, keyed
            // by this row's DSN.
            string detDsn = FFUtil.k(row["Dsn"]);
            MakeDet("Details", detDsn, detail, emskDsn);
        }

        /// <summary>
        /// Writes one typed value into the "&lt;tableName&gt;Det" table for the parent row
        /// tableDsn. The columns filled depend on the field kind's type code from the resource
        /// cache. All errors are logged and not thrown.
        /// </summary>
        void MakeDet(string tableName, string tableDsn, Detail detail, string emskDsn)
        {
            try
            {
                if (string.IsNullOrEmpty(detail.Name))
                {
                    DoLog(FFImport.WARNING + ": Feldname in Deatilsangabe fehlt.");
                    return;
                }

                string fldArtDsn = _resourceCache.FindFldArtDsnByName(detail.Name);
                if (string.IsNullOrEmpty(fldArtDsn))
                {
                    AddNotFound("Field", detail.Name);
                    return;
                }

                // A null value means "not supplied" and changes nothing. An empty but non-null
                // value deletes every existing entry of this field kind for the parent row.
                if (string.IsNullOrEmpty(detail.Value))
                {
                    if (detail.Value != null)
                    {
                        string strSql = "DELETE " + tableName + "Det Where " + tableName + "_Dsn = '" + tableDsn + "' AND fldart_Dsn = '" + fldArtDsn + "' ";
                        DoLog("DELETE Detail: Type='" + detail.Type + "'   Name='" + detail.Name + "'");
                        ObvaLix.ExecuteNonQuery(strSql);
                    }
                    return;
                }

                string strSql1 = "SELECT * FROM " + tableName + "Det Where " + tableName + "_Dsn = '" + tableDsn + "' AND fldart_Dsn = '" + fldArtDsn + "' ORDER BY Dsn";
                DataTable dt = ObvaLix.FillDataTable(strSql1);

                DataRow row;

                // A new entry is created when none exists or when the detail does not ask to
                // overwrite. With Overwrite false, re-importing therefore adds another entry
                // instead of replacing the first.
                if (dt.Rows.Count == 0 || !detail.Overwrite)
                {
                    row = dt.NewRow();
                    dt.Rows.Add(row);

                    row["DSN"] = ObvaLix.NewGuid();
                    row[tableName + "_DSN"] = tableDsn;
                    row["FldArt_DSN"] = fldArtDsn;
                }
                else
                {
                    row = dt.Rows[0];
                    if (dt.Rows.Count > 1)
                        DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Details found for Name '" + detail.Name + "'");
                }

                // All value columns are cleared first, so a reused row keeps nothing from its
                // previous value kind before the type-specific branch fills it.
                row["FldArtOp_DSN"] = DBNull.Value;
                row["LINK_DSN"] = DBNull.Value;
                row["Eingabe"] = DBNull.Value;
                row["von_str"] = DBNull.Value;
                row["bis_str"] = DBNull.Value;
                row["von_num"] = 0;
                row["bis_num"] = 0;

                // Only estate (Obj) and enquiry (Anf) entries carry Muß and Gewichtung. Gewichtung
                // defaults to 5 when no quantifier is given, and Muß becomes 1 only when Must
                // reads as true.
                bool bakt = (tableName.ToUpper() == "OBJ" || tableName.ToUpper() == "ANF");
                if (bakt)
                {
                    row["Muß"] = 0;
                    if (string.IsNullOrEmpty(detail.Quantifier))
                        row["Gewichtung"] = 5;
                    else
                        row["Gewichtung"] = FFUtil.StringToInt(detail.Quantifier);

                    if (FFUtil.StringToBool(detail.Must))
                        row["Muß"] = 1;
                }

                // Localised inputs are written only when supplied, so existing translations on a
                // reused row are otherwise kept.
                if (detail.Value_LCID1033 != null)
                    row["EINGABE_LCID1033"] = detail.Value_LCID1033;
                if (detail.Value_LCID1034 != null)
                    row["EINGABE_LCID1034"] = detail.Value_LCID1034;

                // The type code decides which columns hold the value. Every branch fills Eingabe,
                // von_str and bis_str, with the text columns cut to 254 and 50 characters and the
                // range strings upper-cased.
                string fldType = _resourceCache.FindFldArtTypeByName(fldArtDsn);
                switch (fldType)
                {
                    // Option
                    case "0":
                        // An option value must match a known option of this field kind. If it does
                        // not, it is recorded as not found and the method returns without saving
                        // the entry.
                        string fldArtOpDsn = _resourceCache.FindFldArtOpDsnByName(fldArtDsn, detail.Value);
                        if (string.IsNullOrEmpty(fldArtOpDsn))
                        {
                            AddNotFound("OPTION", detail.Name + "." + detail.Value);
                            return;
                        }
                        row["FldArtOp_DSN"] = fldArtOpDsn;
                        row["Eingabe"] = detail.Value;
                        row["von_str"] = detail.Value;
                        row["bis_str"] = detail.Value;
                        break;

                    // Preis
                    case "1":
                        // The price range defaults to the parsed value. A non-zero Von_Num or
                        // Bis_Num from the detail replaces the respective bound, so "250000" with
                        // Bis_Num 300000 stores the range 250000 to 300000.
                        double d1 = FFUtil.StringToPrice(detail.Value);
                        if (detail.Von_Num != 0)
                            row["von_Num"] = detail.Von_Num;
                        else
                            row["von_Num"] = d1;

                        if (detail.Bis_Num != 0)
                            row["bis_Num"] = detail.Bis_Num;
                        else
                            row["bis_Num"] = d1;

                        // The display text is formatted with the field kind's format string and
                        // gets a "€ " prefix unless the value already names CHF or ÖS. With format
                        // "#,##0" under a German culture, "250000" becomes "€ 250.000".
                        if (detail.Value.Contains("CHF") || detail.Value.Contains("ÖS"))
                            row["Eingabe"] = FFUtil.CutToLength(FormatNumericValueWithFFDefault(detail.Value, this._resourceCache.FindFldArtFormatierungByDsn(fldArtDsn)), 254);
                        else
                            row["Eingabe"] = FFUtil.CutToLength("€ " + FormatNumericValueWithFFDefault(detail.Value, this._resourceCache.FindFldArtFormatierungByDsn(fldArtDsn)), 254);

                        // Explicit Von_Str and Bis_Str values win over the raw value. Either way
                        // they are upper-cased and cut to 50 characters.
                        if (detail.Von_Str != null)
                            row["von_str"] = FFUtil.CutToLength(detail.Von_Str.ToUpper(), 50);
                        else
                            row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);

                        if (detail.Bis_Str != null)
                            row["bis_str"] = FFUtil.CutToLength(detail.Bis_Str.ToUpper(), 50);
                        else
                            row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    // Numerisch
                    case "2":
                        // Numeric fields follow the same range rules as prices, but store the raw
                        // text as Eingabe without formatting or a currency prefix.
                        double d2 = FFUtil.StringToNum(detail.Value);
                        if (detail.Von_Num != 0)
                            row["von_Num"] = detail.Von_Num;
                        else
                            row["von_Num"] = d2;

                        if (detail.Bis_Num != 0)
                            row["bis_Num"] = detail.Bis_Num;
                        else
                            row["bis_Num"] = d2;

                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);

                        if (detail.Von_Str != null)
                            row["von_str"] = FFUtil.CutToLength(detail.Von_Str.ToUpper(), 50);
                        else
                            row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);

                        if (detail.Bis_Str != null)
                            row["bis_str"] = FFUtil.CutToLength(detail.Bis_Str.ToUpper(), 50);
                        else
                            row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    case "4":
                        // Bool
                        bool b = FFUtil.StringToBool(detail.Value);
                        // Booleans are stored as a range of 1 to 1 for true, or 0 to 0 for false,
                        // next to the original text.
                        double d4 = 0;
                        if (b)
                            d4 = 1;

                        row["von_Num"] = d4;
                        row["bis_Num"] = d4;
                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);
                        row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    case "5":
                        // Date
                        double d5 = FFUtil.StringToDoubleDate(detail.Value);
                        // The date is stored as a number in both bounds, so range queries can
                        // compare it numerically, and the original text is kept as well.
                        row["von_Num"] = d5;
                        row["bis_Num"] = d5;
                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);
                        row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    // An address-link value resolves detail.LinkId against Ad using the configured
                    // address id column and stores the result in Link_Dsn. The displayed text is
                    // the detail's value.
                    case "7":
                        // Adresse
                        SetLink("Ad", row, "Link_Dsn", _ffImport.ImportOptions.Address.IdField, detail.LinkId);
                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);
                        row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    // A project-link value resolves detail.LinkId against Projekte using the
                    // configured project id column and stores the result in Link_Dsn.
                    case "10":
                        // Projekt
                        SetLink("Projekte", row, "Link_Dsn", _ffImport.ImportOptions.Project.IdField, detail.LinkId);
                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);
                        row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;

                    // Any other type code stores only the text forms of the value.
                    default:
                        row["Eingabe"] = FFUtil.CutToLength(detail.Value, 254);
                        row["von_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        row["bis_str"] = FFUtil.CutToLength(detail.Value.ToUpper(), 50);
                        break;
                }

                // When an input aid is given, the entry takes the default ACL configured for this
                // field kind on that input aid, if one exists. An empty-string emskDsn skips the
                // lookup.
                if (emskDsn != "")
                {
                    string sqlStr = "Select default_acl"
                        + " from emskdet"
                        + " where emsk_dsn = '" + emskDsn + "'"
                        + " and fldart_dsn = '" + row["Fldart_Dsn"].ToString() + "'";

                    DataTable daDetailacl = ObvaLix.FillDataTable(sqlStr);
                    if (daDetailacl.Rows.Count > 0) row["ACL"] = daDetailacl.Rows[0]["Default_ACL"];
                }

                ObvaLix.ChangeNullForInt(row, dt.Columns);
                // Saved to "<tableName>Det", for example ObjDet for estates or DetailsDet for
                // addresses.
                ObvaLix.UpdateRow(row, tableName + "Det");
            }
            catch (Exception ex)
            {
                // Any failure while building or saving the entry is logged with the field name and
                // value, and the caller continues with the next detail.
                this.DoLog(new Exception("Der Detailwert '" + detail.Name + "=" + detail.Value.ToString()
                    + "' konnte nicht gespeichert werden. Error: " + ex.Message, ex));
            }
        }

        /// <summary>
        /// Checks whether path resolves to a location below folder after both are made absolute.
        /// The trailing separator stops "pic.obj2" from counting as inside "pic.obj". For example,
        /// folder C:\FF\pic.obj and path C:\FF\pic.obj\..\x.jpg resolve to C:\FF\x.jpg, which gives
        /// false. The comparison ignores letter case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        private string FormatNumericValueWithFFDefault(string value, string format)
        {            
            string formattedValue = value;
            if (format != string.Empty && value != string.Empty)
            {
                try
                {
                    formattedValue = string.Format("{0:" + format + "}", Convert.ToDouble(value));
                }
                catch { }
            }
            return formattedValue;
        }
        

        /// <summary>
        /// Ensures one "&lt;tableName&gt;MKM" row links the parent DSN to the characteristic. An
        /// existing link is saved again without changes, so importing the same characteristic twice
        /// never creates a second row. Empty DSNs are ignored.
        /// </summary>
        void MakeCharacteristic(string tableName, string tableDsn, string mkmDsn)
        {
            if (String.IsNullOrEmpty(tableDsn) || string.IsNullOrEmpty(mkmDsn))
                return;

            // The lookup table is tableName plus "MKM" and the save target is tableName plus
            // "Mkm", for example AdMKM and AdMkm for addresses.
            string strSql1 = "SELECT * FROM " + tableName + "MKM Where Link_Dsn = '" + tableDsn + "' AND mkm_Dsn = '" + mkmDsn + "' ORDER BY Dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql1);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                row["DSN"] = ObvaLix.NewGuid();
                row["Link_DSN"] = tableDsn;
                row["Mkm_DSN"] = mkmDsn;
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                    DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Characteristic found for MkmDsn '" + mkmDsn + "'");
            }

            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, tableName + "Mkm");
        }

        /// <summary>
        /// Chooses the typed setter from the column's CLR type, so text from the import is
        /// converted to what the column holds. Byte columns are treated as booleans with default 0,
        /// and byte-array columns are never set from details. Any other type is recorded as not
        /// found under a name that includes the table.
        /// </summary>
        public void SetColumn(string table, DataRow row, DataColumn col, Detail detail)
        {
            switch (col.DataType.ToString())
            {
                case "System.String":
                    this.SetString(row, detail.Name, detail.Value, detail.MaxLength);
                    break;
                case "System.Int32":
                    this.SetInt(row, detail.Name, detail.Value);
                    break;
                case "System.Byte":
                    this.SetBool(row, detail.Name, detail.Value, 0);
                    break;
                case "System.Double":
                    this.SetDouble(row, detail.Name, detail.Value);
                    break;
                case "System.Guid":
                    this.SetGuid(row, detail.Name, detail.Value);
                    break;
                case "System.DateTime":
                    this.SetDateTime(row, detail.Name, detail.Value);
                    break;
                case "System.Byte[]":
                    break;
                default:
                    this.AddNotFound("Unkown Type of " + table + "-Field", col.DataType.ToString());
                    break;
            }
        }

        /// <summary>
        /// Consumes the Touch and ÄN_BEN_DSN values. The imported change time is kept only when the
        /// imported user DSN is known, meaning GetBenName returns a name. Otherwise the current
        /// user from GetBenDsn and the run time are written, and any imported Touch value is
        /// discarded.
        /// </summary>
        void SetTouch(DataRow row, ObvaLixDetails obvaLixDetails)
        {
            string strTouch = obvaLixDetails.RemoveValue("Touch");
            string userDsn = obvaLixDetails.RemoveValue("ÄN_BEN_DSN");

            if (!string.IsNullOrEmpty(userDsn) && !string.IsNullOrEmpty(ObvaLix.GetBenName(userDsn)))
            {
                this.SetGuid(row, "ÄN_BEN_DSN", userDsn);
                if (!string.IsNullOrEmpty(strTouch))
                    this.SetDateTime(row, "Touch", strTouch);
                else
                    this.SetDateTime(row, "Touch", now);
            }
            else
            {
                this.SetGuid(row, "ÄN_BEN_DSN", ObvaLix.GetBenDsn());
                this.SetDateTime(row, "Touch", now);
            }
        }

        /// <summary>
        /// Consumes the Angelegt and NEU_BEN_DSN values under the same rule as SetTouch. The import
        /// methods call this only for newly created rows.
        /// </summary>
        void SetAngelegt(DataRow row, ObvaLixDetails obvaLixDetails)
        {
            string strAngelegt = obvaLixDetails.RemoveValue("Angelegt");
            string userDsn = obvaLixDetails.RemoveValue("NEU_BEN_DSN");

            if (!string.IsNullOrEmpty(userDsn) && !string.IsNullOrEmpty(ObvaLix.GetBenName(userDsn)))
            {
                this.SetGuid(row, "NEU_BEN_DSN", userDsn);
                if (!string.IsNullOrEmpty(strAngelegt))
                    this.SetDateTime(row, "Angelegt", strAngelegt);
                else
                    this.SetDateTime(row, "Angelegt", now);
            }
            else
            {
                this.SetGuid(row, "NEU_BEN_DSN", ObvaLix.GetBenDsn());
                this.SetDateTime(row, "Angelegt", now);
            }
        }

        /// <summary>
        /// Upserts one estate into Obj, following the same steps as the address import. On top of
        /// that, it sets the picture folder for new rows, converts the offer type and price into
        /// details, falls back to a default input aid, and copies attachment files from the zip
        /// into the picture folder.
        /// </summary>
        void ImportEstate(Estate estate, ImportOptions importOptions, string FFPath)
        {
            string item = "Obj";
            string IdName = importOptions.Estate.IdField;

            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(estate.Details);
            obvaLixDetails.SetObject(estate);
            obvaLixDetails.SetObject(estate.Id);
            // Description and commission data are added to the details wrapper, so their values
            // can also reach Obj columns or ObjDet entries.
            obvaLixDetails.SetObject(estate.Description);
            obvaLixDetails.SetObject(estate.Comission);

            string s = estate.Id.Extern;
            s += " | " + obvaLixDetails.GetValue("Intern");
            // The log line is limited to 40 characters before line breaks are replaced.
            s = FFUtil.CutToLength(s, 40);
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            string IdValue = estate.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Estate found");

            // The earliest-created row wins when several rows share the id.
            string strSql = "SELECT * FROM Obj WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                if (string.IsNullOrEmpty(estate.Id.Dsn))
                    estate.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(estate.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, estate.Id.Extern, 50);

                    string prefix = estate.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Estate.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung(item, prefix);
                }

                SetString(row, "Kennung", kennung, 10);

                // The Datei folder is derived from the Kennung through FFUtil.KillBlanks, with
                // "Nothing" used when there is no Kennung. It is set only on new rows, so existing
                // estates keep their folder.
                string directoryName = kennung;
                if (string.IsNullOrEmpty(directoryName))
                    directoryName = "Nothing";
                else
                    directoryName = FFUtil.KillBlanks(directoryName);

                // With FolderPrefix "Kennung", a derived folder d becomes "d\d". With any other
                // non-empty prefix p it becomes "p\d", and with none it stays d.
                if (!string.IsNullOrEmpty(importOptions.Estate.FolderPrefix))
                {
                    if (importOptions.Estate.FolderPrefix == "Kennung")
                        directoryName = directoryName + "\\" + directoryName;
                    else
                        directoryName = importOptions.Estate.FolderPrefix + "\\" + directoryName;
                }
                SetString(row, "Datei", directoryName, 254);

                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Estate: " + kennung);
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                {
                    this.DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Estates found for Id: '" + IdName + " = '" + IdValue + "'");
                }
            }

            string objDsn = FFUtil.k(row["DSN"]);
            // Same duplicate check as for addresses, but cached under the tag "OBJ".
            string strSql1 = _dsnCache.Get("OBJ", IdValue);
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Objekt mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("OBJ", IdValue, objDsn);

            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            // Stamp is removed as well, so the imported value never reaches the Stamp column.
            obvaLixDetails.RemoveValue("Stamp");
            obvaLixDetails.RemoveValue(IdName);

            SetTouch(row, obvaLixDetails);

            // EART
            int typ = FFUtil.StringToEart(obvaLixDetails.RemoveValue("EART"));
            // The EART text is normalised to a number by FFUtil.StringToEart and put back as a
            // detail. The column-mapping loop then writes the numeric value.
            obvaLixDetails.GetDetails().Add("EART", typ.ToString());

            // Preis
            string sPrice = obvaLixDetails.RemoveValue("##Price");
            // The price comes from the "##Price" value. Text that does not parse leaves dPrice at
            // 0, while the raw text is still stored.
            double dPrice = 0;
            Double.TryParse(sPrice, out dPrice);

            // EART 1 stores the price under the field mapped from "Miete", and every other type
            // under the field mapped from "Kaufpreis". The text and numeric bounds come from the
            // same price.
            if (typ == 1)
            {
                obvaLixDetails.GetDetails().Set(null, FFMapping.MapField("Miete"), sPrice, dPrice, dPrice, sPrice, sPrice);
            }
            else
            {
                obvaLixDetails.GetDetails().Set(null, FFMapping.MapField("Kaufpreis"), sPrice, dPrice, dPrice, sPrice, sPrice);
            }

            // EMSK
            string EmskDsn = obvaLixDetails.RemoveValue("EstateCategory"); //EINGABEHILFE
            // The category name is mapped and resolved to an input aid. An unknown, non-empty name
            // is recorded as not found, and one of two fixed DSNs is chosen depending on EART 1 or
            // not.
            EmskDsn = FFMapping.MapInputAids(EmskDsn);
            string emskDsn = _resourceCache.FindEmskDsnByName(EmskDsn);
            if (string.IsNullOrEmpty(emskDsn))
            {
                if (!string.IsNullOrEmpty(EmskDsn))
                    AddNotFound("InputAids", EmskDsn);
                if (typ == 1)
                    emskDsn = "7889567F-16D1-4299-ADCE-05237BDDAE64";
                else
                    emskDsn = "DA42D4E4-D160-44A1-A69E-246A39095EFE";
            }

            // The input aid is set only while the column is empty, so an existing estate keeps its
            // input aid even if the import names another.
            if (row["EMSK_DSN"] == DBNull.Value)
                SetGuid(row, "EMSK_DSN", emskDsn);

            // OBJ_DSN
            string OBJ_DSN = obvaLixDetails.RemoveValue("OBJ_DSN");
            // The parent-estate link resolves against Obj using this import's own id column.
            SetLink(item, row, "OBJ_DSN", IdName, OBJ_DSN);

            // AD_Kollege_DSN
            string linkId = obvaLixDetails.RemoveValue("AD_Kollege_DSN");
            // Colleague and provider links resolve against Ad using the configured address id
            // column.
            SetLink("AD", row, "AD_Kollege_DSN", importOptions.Address.IdField, linkId);

            // AD_Anbieter_DSN
            linkId = obvaLixDetails.RemoveValue("AD_Anbieter_DSN");
            SetLink("AD", row, "AD_Anbieter_DSN", importOptions.Address.IdField, linkId);

            // Notiz
            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));

            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                // Only untyped details are handled here; a detail that already has a Type is
                // skipped. A name matching an Obj column is written to that column, and any other
                // name becomes an ObjDet entry.
                if (!string.IsNullOrEmpty(detail.Name) && string.IsNullOrEmpty(detail.Type))
                {
                    if (!string.IsNullOrEmpty(detail.Name))
                    {
                        int index = dt.Columns.IndexOf(detail.Name);
                        if (index < 0)
                            detailList.Add(detail);
                        else
                        {
                            DataColumn col = dt.Columns[index];
                            SetColumn(item, row, col, detail);
                        }
                    }
                }
            }

            // Objektbilder
            if (_zipFile != null)
            {
                // Each attachment path is looked up with and without the "_EstateAttachments\"
                // prefix. Only file entries are copied.
                foreach (Attachment attachment in estate.Attachments)
                {
                    if (!string.IsNullOrEmpty(attachment.Path))
                    {
                        // falls dieser Pfad in der Zip-Datei noch den Ordner "_EstateAttachments" hat, diesen entfernen
                        int zipindex = _zipFile.FindEntry("_EstateAttachments\\" + attachment.Path, true);
                        if (zipindex < 0)
                            zipindex = _zipFile.FindEntry(attachment.Path, true);

                        if (zipindex >= 0)
                        {
                            ZipEntry entry = _zipFile[zipindex];
                            if (entry.IsFile)
                            {
                                // The target folder is the Datei column, then the Kennung, and
                                // "Nothing" if both are empty. The value passes through
                                // FFUtil.KillBlanks.
                                string targetPath = FFUtil.k(row["Datei"]);
                                if (string.IsNullOrEmpty(targetPath))
                                    targetPath = FFUtil.k(row["Kennung"]);
                                if (string.IsNullOrEmpty(targetPath))
                                    targetPath = "Nothing";
                                else
                                    targetPath = FFUtil.KillBlanks(targetPath);

                                // Placeholders (SHORT) and (LONG) in the attachment type are
                                // replaced with the standard short and long file tags from
                                // ObvaLix, and a "-" is put in front.
                                string type = attachment.Type;
                                if (!string.IsNullOrEmpty(type))
                                {
                                    type = type.Replace("(SHORT)", ObvaLix.StdMMDateiKurz);
                                    type = type.Replace("(LONG)", ObvaLix.StdMMDateiLang);
                                    type = "-" + type;
                                }

                                // The file name is built from the type, then "#" and the title
                                // when present, then the original extension. Type "Photo", title
                                // "Front" and path "img/a.jpg" give "-Photo#Front.jpg".
                                string filename = type;
                                if (!string.IsNullOrEmpty(attachment.Title))
                                    filename += "#" + attachment.Title;
                                filename += Path.GetExtension(attachment.Path);

                                string picFolder = FFPath + "\\pic.obj";
                                // The folder value and the file name are joined without a
                                // separator. Datei "Sale\O1001" therefore yields
                                // FFPath\pic.obj\Sale\O1001-Photo#Front.jpg.
                                string xssfilename = picFolder + "\\" + targetPath + filename;

                                // A composed path that resolves outside FFPath\pic.obj is logged
                                // and that attachment is skipped. The next attachment is still
                                // processed.
                                if (!IsInsideFolder(xssfilename, picFolder))
                                {
                                    this.DoLog(new Exception("Objektbild '" + targetPath + filename + "' liegt außerhalb des Bildordners und wurde nicht eingelesen."));
                                    continue;
                                }

                                // The parent directory is created when missing, because FileStream
                                // does not create folders.
                                string directory = System.IO.Path.GetDirectoryName(xssfilename);
                                if (!System.IO.Directory.Exists(directory))
                                {
                                    System.IO.Directory.CreateDirectory(directory);
                                }

                                Stream reader = _zipFile.GetInputStream(entry);
                                // FileMode.Create overwrites an existing file of the same name, so
                                // re-importing replaces earlier copies.
                                FileStream writer = new FileStream(xssfilename, FileMode.Create);

                                byte[] data = new byte[entry.Size];
                                reader.Read(data, 0, (int)entry.Size);
                                writer.Write(data, 0, (int)entry.Size);

                                writer.Close();
                                reader.Close();
                            }
                        }
                    }
                }
            }

            // The estate row is saved before its ObjDet entries and characteristics are written,
            // so they reference a stored DSN.
            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, item);

            foreach (Detail detail in detailList)
            {
                // Each leftover detail becomes an ObjDet entry. The resolved or fallback input aid
                // is passed along for the default ACL lookup.
                MakeDet(item, objDsn, detail, emskDsn);
            }

            // Characteristics are linked through ObjMKM, using the same name-mapping rules as for
            // addresses.
            foreach (Characteristic characteristic in estate.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic(item, objDsn, mkmDsn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upserts one enquiry into Anf, following the same steps as the estate import but without
        /// price handling or attachments. It links the enquiring address and writes leftover
        /// details to AnfDet.
        /// </summary>
        void ImportEnquiry(Enquiry enquiry, ImportOptions importOptions, string FFPath)
        {
            string item = "Anf";
            string IdName = importOptions.Enquiry.IdField;

            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(enquiry.Details);
            obvaLixDetails.SetObject(enquiry);
            obvaLixDetails.SetObject(enquiry.Id);

            string s = enquiry.Id.Extern;
            // The log line combines the external id with the Manuell value and is cut to 40
            // characters.
            s = s + " | " + obvaLixDetails.GetValue("Manuell");
            s = FFUtil.CutToLength(s, 40);
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            string IdValue = enquiry.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Enquiry found");

            string strSql = "SELECT * FROM Anf WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                if (string.IsNullOrEmpty(enquiry.Id.Dsn))
                    enquiry.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(enquiry.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, enquiry.Id.Extern, 50);

                    string prefix = enquiry.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Enquiry.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung(item, prefix);
                }

                SetString(row, "Kennung", kennung, 10);

                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Enquiry: " + kennung);
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                {
                    this.DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Enquiries found for Id: '" + IdName + " = '" + IdValue + "'");
                }
            }

            string anfDsn = FFUtil.k(row["DSN"]);

            // Doppelabfrage
            string strSql1 = _dsnCache.Get("ANF", IdValue);
            // Repeated ids within one run are flagged using the cache tag "ANF".
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Anfrage mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("ANF", IdValue, anfDsn);

            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            obvaLixDetails.RemoveValue("Stamp");
            obvaLixDetails.RemoveValue(IdName);

            SetTouch(row, obvaLixDetails);

            // EART
            int typ = FFUtil.StringToEart(obvaLixDetails.RemoveValue("EART"));
            // EART is normalised as for estates and put back as a detail, so the column loop
            // writes it.
            obvaLixDetails.GetDetails().Add("EART", typ.ToString());

            // EMSK
            string EmskDsn = obvaLixDetails.RemoveValue("EnquiryCategory"); //EINGABEHILFE
            // Unknown input-aid names fall back to the same two fixed DSNs as estates, chosen by
            // EART. The column is written only while it is empty.
            EmskDsn = FFMapping.MapInputAids(EmskDsn);
            string emskDsn = _resourceCache.FindEmskDsnByName(EmskDsn);
            if (string.IsNullOrEmpty(emskDsn))
            {
                if (!string.IsNullOrEmpty(EmskDsn))
                    AddNotFound("InputAids", EmskDsn);
                if (typ == 1)
                    emskDsn = "7889567F-16D1-4299-ADCE-05237BDDAE64";
                else
                    emskDsn = "DA42D4E4-D160-44A1-A69E-246A39095EFE";
            }

            if (row["EMSK_DSN"] == DBNull.Value)
                SetGuid(row, "EMSK_DSN", emskDsn);

            // AD_DSN
            string ADDsn = obvaLixDetails.RemoveValue("AD_DSN");
            // The enquiring address is resolved against Ad using the configured address id column.
            SetLink("AD", row, "AD_DSN", importOptions.Address.IdField, ADDsn);

            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));

            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                // Untyped details go to matching Anf columns or become AnfDet entries; typed
                // details are ignored.
                if (!string.IsNullOrEmpty(detail.Name) && string.IsNullOrEmpty(detail.Type))
                {
                    if (!string.IsNullOrEmpty(detail.Name))
                    {
                        int index = dt.Columns.IndexOf(detail.Name);
                        if (index < 0)
                            detailList.Add(detail);
                        else
                        {
                            DataColumn col = dt.Columns[index];
                            SetColumn(item, row, col, detail);
                        }
                    }
                }
            }

            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, item);

            foreach (Detail detail in detailList)
            {
                MakeDet(item, anfDsn, detail, emskDsn);
            }

            foreach (Characteristic characteristic in enquiry.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic(item, anfDsn, mkmDsn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upserts one activity into Akt. It resolves the activity type, links up to five related
        /// records, and stores zip attachments as Blob rows linked to the activity.
        /// </summary>
        void ImportActivity(Activity activity, ImportOptions importOptions, string FFPath)
        {
            string item = "Akt";
            string IdName = importOptions.Activity.IdField;

            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(activity.Details);
            obvaLixDetails.SetObject(activity);
            obvaLixDetails.SetObject(activity.Id);

            string s = activity.Id.Extern;
            s += " | " + obvaLixDetails.GetValue("Subject");
            s = FFUtil.CutToLength(s, 40);
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            string IdValue = activity.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Activity found");

            string strSql = "SELECT * FROM Akt WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                if (string.IsNullOrEmpty(activity.Id.Dsn))
                    activity.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(activity.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, activity.Id.Extern, 50);

                    string prefix = activity.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Activity.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung(item, prefix);
                }

                SetString(row, "Kennung", kennung, 10);

                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Activity: " + kennung);
            }
            else
            {
                row = dt.Rows[0];

                if (dt.Rows.Count > 1)
                {
                    this.DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Aktivities found for Id: '" + IdName + " = '" + IdValue + "'");
                }
            }

            string aktDsn = FFUtil.k(row["DSN"]);
            // Doppelabfrage
            string strSql1 = _dsnCache.Get("AKT", IdValue);
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Aktivität mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("AKT", IdValue, aktDsn);

            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            obvaLixDetails.RemoveValue("Stamp");
            obvaLixDetails.RemoveValue(IdName);

            SetTouch(row, obvaLixDetails);

            // Art
            string artDsn = obvaLixDetails.RemoveValue("Art_DSN");
            string ActivityType = obvaLixDetails.RemoveValue("ActivityType");
            // An Art_DSN that the resource cache knows is kept as is. Otherwise the ActivityType
            // name is mapped and looked up, and a fixed default DSN is used when that also fails.
            // ART_DSN is written only while the column is empty.
            if (!this._resourceCache.ExistAktartDsn(artDsn))
            {
                ActivityType = FFMapping.MapActivityType(ActivityType);
                artDsn = _resourceCache.FindAktartDsnByName(ActivityType);
                if (string.IsNullOrEmpty(artDsn))
                {
                    AddNotFound("ActivityType", ActivityType);
                    artDsn = "1697FB63-9041-4DF4-BF6D-6A9BA31214EA";
                }
            }

            if (row["ART_DSN"] == DBNull.Value)
                SetGuid(row, "ART_DSN", artDsn);

            // EMSK
            string ActivityCategory = obvaLixDetails.RemoveValue("ActivityCategory"); //EINGABEHILFE
            string EmskDsn = string.Empty;
            // Unlike estates, activities have no default input aid. EMSK_DSN is set only when a
            // non-empty category resolves and the column is still empty.
            if (!string.IsNullOrEmpty(ActivityCategory))
            {
                ActivityCategory = FFMapping.MapInputAids(ActivityCategory);
                EmskDsn = _resourceCache.FindEmskDsnByName(ActivityCategory);
                if (string.IsNullOrEmpty(EmskDsn) && !string.IsNullOrEmpty(ActivityCategory))
                    AddNotFound("InputAids", ActivityCategory);
            }

            if (row["EMSK_DSN"] == DBNull.Value && !string.IsNullOrEmpty(EmskDsn))
                SetGuid(row, "EMSK_DSN", EmskDsn);

            // AKT_DSN
            string ak1Dsn = obvaLixDetails.RemoveValue("AKT_DSN");
            // The parent-activity link uses this import's id column. Address, second address,
            // estate and project links use the id columns configured for those imports.
            SetLink(item, row, "AKT_DSN", IdName, ak1Dsn);

            // AD_DSN
            string ADDsn = obvaLixDetails.RemoveValue("AD_DSN");
            SetLink("AD", row, "AD_DSN", importOptions.Address.IdField, ADDsn);

            // AD_B_DSN
            string AD_BDsn = obvaLixDetails.RemoveValue("AD_B_DSN");
            SetLink("AD", row, "AD_B_DSN", importOptions.Address.IdField, AD_BDsn);

            // OBJ
            string ObjDsn = obvaLixDetails.RemoveValue("OBJ_DSN");
            SetLink("OBJ", row, "OBJ_DSN", importOptions.Estate.IdField, ObjDsn);

            // Projekt
            string ProjektDsn = obvaLixDetails.RemoveValue("Projekte_DSN");
            SetLink("Projekte", row, "Projekte_DSN", importOptions.Project.IdField, ProjektDsn);

            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));

            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                // Untyped details go to matching Akt columns or become AktDet entries; typed
                // details are ignored.
                if (!string.IsNullOrEmpty(detail.Name) && string.IsNullOrEmpty(detail.Type))
                {
                    if (!string.IsNullOrEmpty(detail.Name))
                    {
                        int index = dt.Columns.IndexOf(detail.Name);
                        if (index < 0)
                            detailList.Add(detail);
                        else
                        {
                            DataColumn col = dt.Columns[index];
                            SetColumn(item, row, col, detail);
                        }
                    }
                }
            }

            if (_zipFile != null)
            {
                foreach (Attachment attachment in activity.Attachments)
                {
                    if (!string.IsNullOrEmpty(attachment.Path))
                    {
                        // falls dieser Pfad in der Zip-Datei noch den Ordner "_ActivityAttachments" hat, diesen entfernen
                        int zipindex = _zipFile.FindEntry("_ActivityAttachments\\" + attachment.Path, true);
                        if (zipindex < 0)
                            zipindex = _zipFile.FindEntry(attachment.Path, true);

                        if (zipindex >= 0)
                        {
                            ZipEntry entry = _zipFile[zipindex];
                            if (entry.IsFile)
                            {
                                string js;
                                string strTurdBlobInsert;
                                // If the attachment's file name, without its extension, parses as
                                // a GUID, it becomes the Blob DSN and the existing-row check
                                // matches on that DSN. Otherwise a fresh DSN is generated and the
                                // check matches on the attachment title as source file name.
                                string nodeValueAttLinkIDx = Path.GetFileNameWithoutExtension(attachment.Path);
                                if (ObvaLix.IsGuid(nodeValueAttLinkIDx))
                                {
                                    js = "SELECT * FROM Blob WHERE Dsn='" + nodeValueAttLinkIDx + "' ";
                                }
                                else
                                {
                                    nodeValueAttLinkIDx = ObvaLix.NewGuid();
                                    js = "SELECT * FROM Blob WHERE strSourceFilename='" + SqlValue(attachment.Title) + "' ";
                                }

                                // The check is limited to Blob rows already linked to this
                                // activity. The same file linked to another activity still gets
                                // its own copy.
                                strTurdBlobInsert = js + " AND uidLINK_DSN='" + aktDsn + "'";
                                strTurdBlobInsert = strTurdBlobInsert + " ORDER BY dtmFileDate, dsn";

                                var strTurdBlob = strTurdBlobInsert;
                                DataTable daBlob = ObvaLix.FillDataTable(strTurdBlob);

                                // An attachment already present is logged as SKIP and left
                                // untouched. A new one is logged as NEW and inserted.
                                if (daBlob.Rows.Count > 0)
                                {
                                    DoLog("ActivityAttachment|SKIP|" + attachment.Title + "|" + attachment.Path);
                                }
                                else
                                {
                                    DoLog("ActivityAttachment|NEW|" + attachment.Title + "|" + attachment.Path);
                                    try
                                    {
                                        DataRow blobRow = daBlob.NewRow();
                                        daBlob.Rows.Add(blobRow);

                                        blobRow["Dsn"] = nodeValueAttLinkIDx;
                                        blobRow["strSourceFilename"] = attachment.Title;
                                        // The file date comes from the attachment's Date text,
                                        // with the run time as fallback.
                                        blobRow["dtmFileDate"] = FFUtil.StringToDateTime(attachment.Date, now);
                                        blobRow["blnFullTextIsUptoDate"] = 0;

                                        // mail_attachment is 1 only when Marked is non-empty and
                                        // reads as true.
                                        if (!string.IsNullOrEmpty(attachment.Marked) && FFUtil.StringToBool(attachment.Marked))
                                            blobRow["mail_attachment"] = 1;
                                        else
                                            blobRow["mail_attachment"] = 0;

                                        blobRow["lngTyp"] = 6;
                                        blobRow["strLinkTable"] = "AKT";
                                        blobRow["uidLINK_DSN"] = aktDsn;

                                        // The attachment bytes and size come from the zip entry.
                                        // The stream is closed even when reading fails, and any
                                        // error is logged without stopping the activity import.
                                        Stream stream = _zipFile.GetInputStream(entry);
                                        try
                                        {
                                            byte[] bytes = new byte[entry.Size];
                                            stream.Read(bytes, 0, (int)entry.Size);
                                            blobRow["Blob"] = bytes;
                                            blobRow["lngSize"] = (int)entry.Size;
                                        }
                                        finally
                                        {
                                            stream.Close();
                                        }

                                        ObvaLix.ChangeNullForInt(blobRow, daBlob.Columns);
                                        ObvaLix.UpdateRow(blobRow, "BLOB");
                                    }
                                    catch (Exception ex)
                                    {
                                        this.DoLog(new Exception("ActivityAttachment konnte nicht eingelesen werden.", ex));
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Blob rows are inserted before the activity row is saved. For a new activity, they
            // are written while its DSN is not yet stored in Akt.
            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, item);

            foreach (Detail detail in detailList)
            {
                // EmskDsn is the empty string when no category resolved, so MakeDet skips the
                // default-ACL lookup for these entries.
                MakeDet(item, aktDsn, detail, EmskDsn);
            }

            foreach (Characteristic characteristic in activity.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic(item, aktDsn, mkmDsn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upserts one project into Projekte, following the same steps as the enquiry import. The
        /// input aid has no fallback, and the only link is to a parent project.
        /// </summary>
        void ImportProject(Project project, ImportOptions importOptions, string FFPath)
        {
            string item = "Projekte";
            string IdName = importOptions.Project.IdField;

            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(project.Details);
            obvaLixDetails.SetObject(project);
            obvaLixDetails.SetObject(project.Id);

            string s = project.Id.Extern;
            s = s + " | " + obvaLixDetails.GetValue("Subject");
            s = FFUtil.CutToLength(s, 40);
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            string IdValue = project.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Project found");

            string strSql = "SELECT * FROM Projekte WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                if (string.IsNullOrEmpty(project.Id.Dsn))
                    project.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(project.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, project.Id.Extern, 50);

                    string prefix = project.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Project.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung(item, prefix);
                }

                SetString(row, "Kennung", kennung, 10);

                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Project: " + kennung);
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                {
                    this.DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Projects found for Id: '" + IdName + " = '" + IdValue + "'");
                }
            }

            string projDsn = FFUtil.k(row["DSN"]);
            // Doppelabfrage
            string strSql1 = _dsnCache.Get("PROJEKTE", IdValue);
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Projekt mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("PROJEKTE", IdValue, projDsn);

            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            obvaLixDetails.RemoveValue("Stamp");
            obvaLixDetails.RemoveValue(IdName);

            SetTouch(row, obvaLixDetails);

            // EMSK
            string EmskDsn = obvaLixDetails.RemoveValue("ProjectCategory");
            EmskDsn = FFMapping.MapInputAids(EmskDsn);
            string emskDsn = _resourceCache.FindEmskDsnByName(EmskDsn);
            // An unknown category is recorded as not found, but no fallback input aid is chosen.
            // SetGuid then receives whatever the lookup returned.
            if (string.IsNullOrEmpty(emskDsn) && !string.IsNullOrEmpty(EmskDsn))
            {
                AddNotFound("InputAids", EmskDsn);
            }

            if (row["EMSK_DSN"] == DBNull.Value)
                SetGuid(row, "EMSK_DSN", emskDsn);

            // Projekte_DSN
            string OBJ_DSN = obvaLixDetails.RemoveValue("Projekte_DSN");
            // The parent project resolves against Projekte using this import's own id column.
            SetLink(item, row, "Projekte_DSN", IdName, OBJ_DSN);

            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));

            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                // Untyped details go to matching Projekte columns or become ProjekteDet entries;
                // typed details are ignored.
                if (!string.IsNullOrEmpty(detail.Name) && string.IsNullOrEmpty(detail.Type))
                {
                    if (!string.IsNullOrEmpty(detail.Name))
                    {
                        int index = dt.Columns.IndexOf(detail.Name);
                        if (index < 0)
                            detailList.Add(detail);
                        else
                        {
                            DataColumn col = dt.Columns[index];
                            SetColumn(item, row, col, detail);
                        }
                    }
                }
            }

            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, item);

            foreach (Detail detail in detailList)
            {
                MakeDet(item, projDsn, detail, emskDsn);
            }

            foreach (Characteristic characteristic in project.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic(item, projDsn, mkmDsn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upserts one contract into Verträge, following the same steps as the project import but
        /// without any link fields. Leftover details go to VerträgeDet and characteristics to
        /// VerträgeMKM.
        /// </summary>
        void ImportContract(Contract contract, ImportOptions importOptions, string FFPath)
        {
            string item = "Verträge";
            string IdName = importOptions.Contract.IdField;

            var obvaLixDetails = new ObvaLixDetails();
            obvaLixDetails.Init(contract.Details);
            obvaLixDetails.SetObject(contract);
            obvaLixDetails.SetObject(contract.Id);

            string s = contract.Id.Extern;
            s = s + " | " + obvaLixDetails.GetValue("Intern");
            s = FFUtil.CutToLength(s, 40);
            s = s.Replace("\r\n", "/");
            this.DoLog("    " + s);

            string IdValue = contract.Id.Extern;
            if (string.IsNullOrEmpty(IdValue))
                throw new Exception("No ID in Contract found");

            string strSql = "SELECT * FROM Verträge WHERE " + IdName + "= '" + SqlValue(IdValue) + "' ORDER BY Angelegt, dsn";
            DataTable dt = ObvaLix.FillDataTable(strSql);

            DataRow row;

            if (dt.Rows.Count == 0)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                if (string.IsNullOrEmpty(contract.Id.Dsn))
                    contract.Id.Dsn = obvaLixDetails.RemoveValue("DSN");

                string dsn = ObvaLix.NewGuid(contract.Id.Dsn);
                SetGuid(row, "DSN", dsn);

                string kennung;
                if (IdName.ToUpper() == "KENNUNG")
                {
                    kennung = IdValue;
                }
                else
                {
                    if (IdName.ToUpper() != "DSN")
                        SetString(row, IdName, contract.Id.Extern, 50);

                    string prefix = contract.Id.Prefix;
                    if (string.IsNullOrEmpty(prefix))
                        prefix = importOptions.Contract.IdPrefix;

                    kennung = ObvaLix.SeekNextKennung(item, prefix);
                }

                SetString(row, "Kennung", kennung, 10);

                SetAngelegt(row, obvaLixDetails);

                this.DoLog("    ~~~New Contract: " + kennung);
            }
            else
            {
                row = dt.Rows[0];
                if (dt.Rows.Count > 1)
                {
                    this.DoLog(FFImport.WARNING + ": " + dt.Rows.Count + " Contracts found for Id: '" + IdName + " = '" + IdValue + "'");
                }
            }

            string contDsn = FFUtil.k(row["DSN"]);
            // Doppelabfrage
            string strSql1 = _dsnCache.Get("Vertraege", IdValue);
            // The duplicate check uses the cache tag "Vertraege", which differs from the table
            // name used in queries.
            if (!String.IsNullOrEmpty(strSql1))
                this.DoLog(FFImport.WARNING + ": Contract mit Id: " + IdName + " = '" + IdValue + "' ist mehrfach in der Importdatei vorhanden.");
            _dsnCache.Set("Vertraege", IdValue, contDsn);

            obvaLixDetails.RemoveValue("DSN");
            obvaLixDetails.RemoveValue("Kennung");
            obvaLixDetails.RemoveValue("ACL");
            obvaLixDetails.RemoveValue("Stamp");
            obvaLixDetails.RemoveValue(IdName);

            SetTouch(row, obvaLixDetails);

            // EMSK
            string EmskDsn = obvaLixDetails.RemoveValue("ContractCategory"); //EINGABEHILFE
            EmskDsn = FFMapping.MapInputAids(EmskDsn);
            string emskDsn = _resourceCache.FindEmskDsnByName(EmskDsn);
            // An unknown category is recorded as not found with no fallback input aid. The column
            // is written only while it is empty.
            if (string.IsNullOrEmpty(emskDsn) && !string.IsNullOrEmpty(EmskDsn))
            {
                AddNotFound("InputAids", EmskDsn);
            }

            if (row["EMSK_DSN"] == DBNull.Value)
                SetGuid(row, "EMSK_DSN", emskDsn);

            SetNotiz(row, "Notiz", obvaLixDetails.RemoveValue("Notiz"));

            // get other unmapped detail fields
            var detailList = new List<Model.Detail>();
            foreach (Detail detail in obvaLixDetails.GetDetails())
            {
                detail.Name = FFMapping.MapField(detail.Name);
                // Untyped details go to matching Verträge columns or become VerträgeDet entries;
                // typed details are ignored.
                if (!string.IsNullOrEmpty(detail.Name) && string.IsNullOrEmpty(detail.Type))
                {
                    if (!string.IsNullOrEmpty(detail.Name))
                    {
                        int index = dt.Columns.IndexOf(detail.Name);
                        if (index < 0)
                            detailList.Add(detail);
                        else
                        {
                            DataColumn col = dt.Columns[index];
                            SetColumn(item, row, col, detail);
                        }
                    }
                }
            }

            ObvaLix.ChangeNullForInt(row, dt.Columns);
            ObvaLix.UpdateRow(row, item);

            foreach (Detail detail in detailList)
            {
                MakeDet(item, contDsn, detail, emskDsn);
            }

            foreach (Characteristic characteristic in contract.Characteristics)
            {
                if (!string.IsNullOrEmpty(characteristic.Name))
                {
                    string mkmName = FFMapping.MapCharacteristic(characteristic.Name);
                    if (!string.IsNullOrEmpty(mkmName))
                    {
                        string mkmDsn = _resourceCache.FindMkmDsnByName(mkmName);

                        if (string.IsNullOrEmpty(mkmDsn))
                        {
                            this.AddNotFound("Characteristic", characteristic.Name);
                        }
                        else
                        {
                            MakeCharacteristic(item, contDsn, mkmDsn);
                        }
                    }
                }
            }
        }

        void ImportFile(Model.File file, ImportOptions importOptions, string FFPath)
        {
        }

        void ImportArchive(Archive archive, ImportOptions importOptions, string FFPath)
        {
        }
    }
}
