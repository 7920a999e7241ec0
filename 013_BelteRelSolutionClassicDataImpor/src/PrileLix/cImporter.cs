/*
 * Loads an import document, either from a plain XML file or from the XML entry with the same base
 * name inside a zip, or takes one already built in memory. It then pushes the document through
 * ObvaLixImporter in a fixed order: addresses, projects, enquiries, estates, activities,
 * contracts, files, archives. DoInit must run first, because each run opens the database with the
 * stored FF path and credentials. cImporter and ObvaLixImporter each log to a file named after the
 * import file, and both logs are written in a finally block even when a section throws. Any
 * failure is logged and rethrown, wrapped in an "Import ... abgebrochen" message; progress lines
 * reach the text box only in interactive mode.
 */
using Infragistics.Win.UltraWinEditors;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using File = System.IO.File;
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix
{
    /// <summary>
    /// Drives one import run: loads an export (XML or zipped XML), then hands its contents to
    /// ObvaLixImporter section by section, logging each step and optionally echoing progress to a text
    /// box.
    /// </summary>
    public class cImporter : cImpExpBase
    {
        /// <summary>
        /// Created once in the constructor and reused across runs; each run calls Init on it before
        /// the sections and Done after them.
        /// </summary>
        private ObvaLixImporter _obvaLixImporter;
        /// <summary>
        /// Replaced on every run by the loaded or passed-in document, so it only reflects the most
        /// recent import.
        /// </summary>
        private FFImport _ffImport;
        /// <summary>
        /// Part of the file name before the first underscore; the file overload uses it to choose
        /// the import mapping.
        /// </summary>
        private string _importName;

        /// <summary>
        /// The text box and the interactive flag are read only by LogMessage.
        /// </summary>
        private UltraTextEditor _txtInfo;
        private bool _interactive;
        /// <summary>
        /// Folder scanned by the parameterless DoImport; it must be set before that call.
        /// </summary>
        public string ImportPath;   // öffentlich!

        public cImporter()
        {
            _ffImport = new FFImport();
            _obvaLixImporter = new ObvaLixImporter();
        }

        /// <summary>
        /// Stores the UI target and the FF path, user and password; every DoImport overload reads
        /// these, so this must run first. The ref text box is only read here.
        /// </summary>
        public void DoInit(string ffPath, string ffUser, string ffUserPass, bool interactive, ref UltraTextEditor txtInfo)
        {
            _interactive = interactive;
            _txtInfo = txtInfo;

            this.FFPath = ffPath;
            this.FFUser = ffUser;
            this.FFUserPass = ffUserPass;
        }

        /// <summary>
        /// Appends an end marker with the current time and writes the log.
        /// </summary>
        public void DoDone(bool showError)
        {
            DoLog("~~~ENDE~~~ " + DateTime.Now.ToString());

            DoWriteLog();
        }

        /// <summary>
        /// Returns silently if the file does not exist, so a missing file is neither logged nor
        /// reported.
        /// </summary>
        public void DoImport(string filename)
        {
            if (!File.Exists(filename)) { return; }
            try
            {
                string fn = Path.GetFileName(filename);

                // For "Kunde_export.zip" the import name becomes "Kunde". With no underscore, or
                // an underscore at index 0, the whole name including its extension is kept,
                // because i must be greater than 0.
                int i = fn.IndexOf('_');
                if (i > 0)
                    _importName = fn.Substring(0, i);
                else
                    _importName = fn;

                // The mapping comes from the "import" subfolder of the FF path and is loaded
                // before the database is opened.
                BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFMapping.LoadImportMapping(FFPath + "\\import", this._importName);

                // Both logs go next to the input file and are named after it without its
                // extension; for "C:\in\Kunde_a.zip" that is folder "C:\in" and name "Kunde_a".
                SetLogFile(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(fn));
                _obvaLixImporter.SetLogFile(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(fn));
                DoLog("~~~START~~~ " + DateTime.Now.ToString());
                DoLog("Db.Init");
                ObvaLix.Init(FFPath, FFUser, FFUserPass);

                // The comparison is exact and case-sensitive, so a file ending in ".ZIP" takes the
                // plain XML branch.
                if (Path.GetExtension(filename) == ".zip")
                {
                    DoLog("LoadZip: " + filename);
                    ZipFile zf = new ZipFile(filename);
                    try
                    {
                        // Looks for an entry with the zip's base name and an .xml extension, for
                        // example "Kunde_a.xml" inside "Kunde_a.zip". The true argument makes the
                        // name match ignore case.
                        string xmlFile = Path.ChangeExtension(filename, ".xml");

                        xmlFile = Path.GetFileName(xmlFile);
                        int idx = zf.FindEntry(xmlFile, true);
                        if (idx < 0)
                            throw new Exception("xml-Datei '" + xmlFile + "' nicht in zip-Datei '" + filename + "' gefunden.");

                        ZipEntry ze = zf[idx];
                        // An entry with that name that is not a file, such as a directory, raises
                        // an error instead of being read.
                        if (ze.IsFile)
                        {
                            DoLog("LoadZipEntry: " + xmlFile);
                            System.IO.Stream s = zf.GetInputStream(ze);
                            try
                            {
                                _ffImport = GenericXmlFile<FFImport>.LoadXml(s);
                            }
                            catch (Exception exp)
                            {
                                // Wraps parse errors so the message names both the XML entry and
                                // the zip that contains it.
                                throw new Exception("Fehler in xml-Datei '" + xmlFile + "' enthalten in zip-Datei '" + filename + "'", exp);
                            }
                            finally
                            {
                                // Closes the entry stream before the zip itself is closed in the
                                // outer finally.
                                s.Close();
                            }
                        }
                        else
                            throw new Exception("xml-Datei '" + xmlFile + "' konnte nicht in zip-Datei '" + filename + "' geöffnet werden.");
                    }
                    finally
                    {
                        // Releases the zip file even when finding or parsing the entry fails.
                        zf.Close();
                    }
                }
                else
                {
                    DoLog("LoadXml: " + filename);
                    _ffImport = GenericXmlFile<FFImport>.LoadXml(filename);
                }

                StringBuilder message = new StringBuilder();
                message.Append("    ");
                if (_ffImport.Addresses.Count > 0) { message.Append("    Adressen: " + _ffImport.Addresses.Count); }
                if (_ffImport.Estates.Count > 0) { message.Append("    Objekte: " + _ffImport.Estates.Count); }
                if (_ffImport.Activities.Count > 0) { message.Append("    Aktivitäten: " + _ffImport.Activities.Count); }
                if (_ffImport.Enquiries.Count > 0) { message.Append("    Anfragen: " + _ffImport.Enquiries.Count); }
                if (_ffImport.Projects.Count > 0) { message.Append("    Projekte: " + _ffImport.Projects.Count); }

                DoLog("Importer.Init");
                // The second argument replaces ".xml" with ".zip": "a.xml" becomes "a.zip", while
                // a zip path passes through unchanged.
                _obvaLixImporter.Init(_ffImport, filename.Replace(".xml", ".zip"));
                try
                {
                    DoLog("ImportAddresses " + _ffImport.Addresses.Count.ToString());
                    // Only the address and estate steps are echoed to the text box; the other
                    // steps go to the log only.
                    LogMessage("ImportAddresses " + _ffImport.Addresses.Count.ToString());
                    _obvaLixImporter.ImportAdrdesses(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportProjects " + _ffImport.Projects.Count.ToString());
                    _obvaLixImporter.ImportProjects(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportEnquiries " + _ffImport.Enquiries.Count.ToString());
                    _obvaLixImporter.ImportEnquiries(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportEstates " + _ffImport.Estates.Count.ToString());
                    LogMessage("ImportEstates " + _ffImport.Estates.Count.ToString());
                    _obvaLixImporter.ImportEstates(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportActivities " + _ffImport.Activities.Count.ToString());
                    _obvaLixImporter.ImportActivities(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportContracts " + _ffImport.Contracts.Count.ToString());
                    _obvaLixImporter.ImportContracts(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportFiles " + _ffImport.Files.Count.ToString());
                    _obvaLixImporter.ImportFiles(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportArchives " + _ffImport.Archives.Count.ToString());
                    _obvaLixImporter.ImportArchives(_ffImport.ImportOptions, this.FFPath);
                }
                finally
                {
                    // Runs whether or not a section threw: both logs are written, the not-found
                    // entries collected by ObvaLixImporter are logged, and Done is called. Any
                    // exception then reaches the outer catch.
                    DoWriteLog();
                    _obvaLixImporter.DoWriteLog();
                    DoLogNotFound(_obvaLixImporter._notFoundCollection);
                    _obvaLixImporter.Done();
                }
            }
            catch (Exception ex)
            {
                // Logs the wrapped exception before rethrowing the same message, so the log holds
                // the failure even if the caller swallows it.
                this.DoLog(new Exception("Import wurde mit der Meldung: \r\n'" + ex.Message + "'\r\n abgebrochen.", ex));
                throw new Exception("Import wurde mit der Meldung: \r\n'" + ex.Message + "'\r\n abgebrochen.", ex);
            }
        }

        /// <summary>
        /// Variant for a document already built in memory. It is first saved to fileName as XML; a
        /// failed save is only echoed to the text box, and the import continues. Unlike the file
        /// overload, it loads no import mapping and does not set the import name.
        /// </summary>
        public void DoImport(ref FFImport ffImport, string fileName)
        {
            string fn = Path.GetFileName(fileName);

            try
            {
                GenericXmlFile<FFImport>.SaveXml(ffImport, fileName);
            }
            catch (Exception) { LogMessage("Datei: " + fileName + " konnte nicht gespeichert werden."); }
            try
            {
                SetLogFile(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fn));
                _obvaLixImporter.SetLogFile(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fn));
                DoLog("~~~START~~~ " + DateTime.Now.ToString());
                DoLog("Db.Init");
                ObvaLix.Init(FFPath, FFUser, FFUserPass);

                // The ref parameter is only read; the importer keeps the same object the caller
                // passed in.
                _ffImport = ffImport;

                StringBuilder message = new StringBuilder();
                message.Append("    ");
                if (_ffImport.Addresses.Count > 0) { message.Append("    Adressen: " + _ffImport.Addresses.Count); }
                if (_ffImport.Estates.Count > 0) { message.Append("    Objekte: " + _ffImport.Estates.Count); }
                if (_ffImport.Activities.Count > 0) { message.Append("    Aktivitäten: " + _ffImport.Activities.Count); }
                if (_ffImport.Enquiries.Count > 0) { message.Append("    Anfragen: " + _ffImport.Enquiries.Count); }
                if (_ffImport.Projects.Count > 0) { message.Append("    Projekte: " + _ffImport.Projects.Count); }

                DoLog("Importer.Init");
                _obvaLixImporter.Init(_ffImport, fileName.Replace(".xml", ".zip"));
                try
                {
                    DoLog("ImportAddresses " + _ffImport.Addresses.Count.ToString());
                    LogMessage("ImportAddresses " + _ffImport.Addresses.Count.ToString());
                    _obvaLixImporter.ImportAdrdesses(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportProjects " + _ffImport.Projects.Count.ToString());
                    _obvaLixImporter.ImportProjects(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportEnquiries " + _ffImport.Enquiries.Count.ToString());
                    _obvaLixImporter.ImportEnquiries(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportEstates " + _ffImport.Estates.Count.ToString());
                    LogMessage("ImportEstates " + _ffImport.Estates.Count.ToString());
                    _obvaLixImporter.ImportEstates(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportActivities " + _ffImport.Activities.Count.ToString());
                    _obvaLixImporter.ImportActivities(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportContracts " + _ffImport.Contracts.Count.ToString());
                    _obvaLixImporter.ImportContracts(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportFiles " + _ffImport.Files.Count.ToString());
                    _obvaLixImporter.ImportFiles(_ffImport.ImportOptions, this.FFPath);

                    DoLog("ImportArchives " + _ffImport.Archives.Count.ToString());
                    _obvaLixImporter.ImportArchives(_ffImport.ImportOptions, this.FFPath);
                }
                finally
                {
                    DoWriteLog();
                    _obvaLixImporter.DoWriteLog();
                    DoLogNotFound(_obvaLixImporter._notFoundCollection);
                    _obvaLixImporter.Done();
                }
            }
            catch (Exception ex)
            {
                this.DoLog(new Exception("Import wurde mit der Meldung: \r\n'" + ex.Message + "'\r\n abgebrochen.", ex));
                throw new Exception("Import wurde mit der Meldung: \r\n'" + ex.Message + "'\r\n abgebrochen.", ex);
            }
        }

        public void DoImport()
        {
            // Only *.xml files are picked up, so zips in the folder are skipped. Each file goes
            // through the file overload, so a failing file throws and stops the remaining ones.
            string[] files = System.IO.Directory.GetFiles(this.ImportPath, "*.xml");
            for (int i = 1; i <= files.Length; i++)
            {
                string file = files[i - 1];
                DoImport(file);
            }
        }

        /// <summary>
        /// Prepends the message so the newest line is at the top. Refresh forces an immediate
        /// repaint while the import is still running. When not interactive, the message is dropped.
        /// </summary>
        private void LogMessage(string message)
        {
            if (_interactive)
            {
                _txtInfo.Text = message + "\r\n" + _txtInfo.Text;
                _txtInfo.Refresh();
            }
        }
    }
}
