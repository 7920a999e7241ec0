/*
 * Attaches files from the Ixbeno file store to activities that have already been imported.
 * LoadImportData reads the document-related columns of every contact. ImportData builds, for each
 * row, a PDF path and a .doc path from the contact ids, plus a list of attachment paths from the
 * DOKUMENTE column. Each file that exists is stored as a blob of the activity whose DSN
 * CurrentActivities returns for that contact. A file is skipped when the activity already has a
 * blob with the same source file name, compared case-insensitively, so repeated runs do not add
 * duplicates.
 */
using System;
using System.Linq;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using System.Data;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win.UltraWinEditors;
using ADODB;


namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    public class ImportDocuments : ImportClass
    {
        #region "Constructors"
        public ImportDocuments(Controller controller, Config cfg, BaseConnection connection)
            : base(controller, cfg, connection)
        {
        }
        #endregion
        #region "Properties"


        /// <summary>
        /// Contact rows with PDF_Dateiname, KONTAKT_ID_NR, KONTAKT_LFDNR and Dokumente, filled by
        /// LoadImportData.
        /// </summary>
        private DataTable _docs;

        /// <summary>
        /// Gets/Sets the Docs.
        /// </summary>
        public DataTable Docs
        {
            get { return _docs; }
            set { _docs = value; }
        }
        #endregion

        #region "Methods-Private"
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        internal override void LoadImportData()
        {
            string Sql = string.Empty;



            Sql = "Select PDF_Dateiname, KONTAKT_ID_NR, KONTAKT_LFDNR, Dokumente ";
            Sql += "from [KON_KONTAKTE] ";
            Sql += "ORDER BY KONTAKT_LFDNR";

            Console.WriteLine(Sql);
            Docs = Connection.GetDataTable(Sql);
        }

        internal override void ImportData()
        {
            string Pfad = string.Empty;
            string PfadDoc = string.Empty;
            string imported_dsn = string.Empty;
            // Eleven zeros, the width to which KONTAKT_LFDNR is left-padded for the PDF file name.
            string Standard = "00000000000";

            string ddd = string.Empty;
            string yyy = string.Empty;
            string xx = string.Empty;
            string PDF = string.Empty;
            string doc = string.Empty;

            // Only drives the progress bar; blobs are saved directly, so no batch flush happens
            // here.
            int intDbCounter = 1;

            Event_ProgressBarInit(Docs.Rows.Count, ImpConfig.ImportItemCount);
            //Importdaten nach BelteRel
            foreach (DataRow oRow in Docs.Rows)
            {
                Application.DoEvents();

                if (intDbCounter % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }


                // Any failure in a row, including a malformed id, is reported as a message and the
                // loop moves on to the next row.
                try
                {
                    Pfad = string.Empty;
                    PfadDoc = string.Empty;


                    ddd = string.Empty;
                    yyy = string.Empty;
                    xx = string.Empty;
                    PDF = string.Empty;
                    doc = string.Empty;
                    // Splits KONTAKT_ID_NR into folder names: e.g. 12345678 gives ddd 123 and xx
                    // 456.78 (the middle part, a dot, then the last two digits); ids shorter than
                    // five characters make Substring throw.
                    yyy = oRow["KONTAKT_ID_NR"].ToString();
                    ddd = Strings.Left(yyy, 3);
                    xx = yyy.Substring(3);
                    xx = xx.Substring(0, xx.Length - 2);
                    xx = xx + "." + Strings.Right(yyy, 2);
                    // Pads with zeros and keeps the rightmost eleven characters, e.g. LFDNR 42
                    // gives 00000000042.PDF.
                    PDF = Standard + oRow["KONTAKT_LFDNR"].ToString();
                    PDF = Strings.Right(PDF, Standard.Length) + ".PDF";

                    // For the example above the path is
                    // IxbenoDocumtenFolder\123\456.78\00000000042.PDF.
                    Pfad = Pfad + ImpConfig.IxbenoDocumtenFolder + "\\";
                    Pfad = Pfad + ddd + "\\";
                    Pfad = Pfad + xx + "\\";
                    Pfad = Pfad + PDF;

                    // The .doc file uses the unpadded LFDNR, e.g. 42.doc, under
                    // IxbenoDocumtenFolderDoc with the same subfolders.
                    doc = oRow["KONTAKT_LFDNR"].ToString() + ".doc";

                    PfadDoc = PfadDoc + ImpConfig.IxbenoDocumtenFolderDoc + "\\";
                    PfadDoc = PfadDoc + ddd + "\\";
                    PfadDoc = PfadDoc + xx + "\\";
                    PfadDoc = PfadDoc + doc;

                    if (System.IO.File.Exists(Pfad))
                    {
                        bool foundFile = false;

                        // The activity DSN is looked up with an empty group, the same key
                        // ImportActivities uses for contact activities.
                        imported_dsn = ImpConfig.CurrentActivities.GetItemDSNByIds(
                        oRow["KONTAKT_ID_NR"].ToString(),
                        oRow["KONTAKT_LFDNR"].ToString(),
                        "");


                        Recordset oRSt = Core.oFFBlob.GetBlobInfos(imported_dsn);

                        // Walks all blob records of the activity; any whose strSourceFilename
                        // equals the PDF name, ignoring case, marks the file as present.
                        for (int ii = 0; ii < oRSt.RecordCount; ii++)
                        {
                            if (oRSt.Fields["strSourceFilename"].Value.ToString().ToUpper() == PDF.ToUpper())
                            {
                                foundFile = true;
                                
                            }
                            oRSt.MoveNext();
                        }


                        if (!foundFile)
                        {
                            // The DSN is passed wrapped in braces.
                            Core.oFFBlob.SaveBlobFile(Pfad, "{" + imported_dsn + "}", 6, "", false);

                        }
                    }

                    if (System.IO.File.Exists(PfadDoc))
                    {
                        bool foundFile = false;

                        imported_dsn = ImpConfig.CurrentActivities.GetItemDSNByIds(
                        oRow["KONTAKT_ID_NR"].ToString(),
                        oRow["KONTAKT_LFDNR"].ToString(),
                        "");


                        Recordset oRSt = Core.oFFBlob.GetBlobInfos(imported_dsn);

                        for (int ii = 0; ii < oRSt.RecordCount; ii++)
                        {
                            if (oRSt.Fields["strSourceFilename"].Value.ToString().ToUpper() == doc.ToUpper())
                            {
                                foundFile = true;

                            }
                            oRSt.MoveNext();
                        }


                        if (!foundFile)
                        {
                            Core.oFFBlob.SaveBlobFile(PfadDoc, "{" + imported_dsn + "}", 6, "", false);

                        }

                    }

                    //Dokumentenanhänge
                    string files = oRow["DOKUMENTE"].ToString().Trim();
                    if (!String.IsNullOrEmpty(files))
                    {
                        // Entries are separated by CR or CRLF: CR becomes a pipe and LF is
                        // dropped, so a bare LF does not separate entries.
                        files = files.Replace("\r", "|").Replace("\n", "");
                        string[] attachments = files.Split('|');
                        foreach (string attachment in attachments)
                        {
                            string currentFile = attachment.Trim();
                            // Entries that do not exist as files, including empty ones, are
                            // ignored.
                            if (System.IO.File.Exists(currentFile))
                            {
                                // Keeps only the part after the last backslash as the name
                                // compared against existing blobs, while the full path is what
                                // gets saved.
                                string newFilename = currentFile.Substring(currentFile.LastIndexOf('\\')).Replace("\\", "").Trim();

                                bool foundFile = false;

                                imported_dsn = ImpConfig.CurrentActivities.GetItemDSNByIds(
                                oRow["KONTAKT_ID_NR"].ToString(),
                                oRow["KONTAKT_LFDNR"].ToString(),
                                "");


                                Recordset oRSt = Core.oFFBlob.GetBlobInfos(imported_dsn);

                                for (int ii = 0; ii < oRSt.RecordCount; ii++)
                                {
                                    if (oRSt.Fields["strSourceFilename"].Value.ToString().ToUpper() == newFilename.ToUpper())
                                    {
                                        foundFile = true;

                                    }
                                    oRSt.MoveNext();
                                }


                                if (!foundFile)
                                {
                                    Core.oFFBlob.SaveBlobFile(currentFile, "{" + imported_dsn + "}", 6, "", false);

                                }
                            }
                        }
                    }



                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                intDbCounter++;
            }

            Event_ProgressBarDispose();
        }
        #endregion
    }

}
