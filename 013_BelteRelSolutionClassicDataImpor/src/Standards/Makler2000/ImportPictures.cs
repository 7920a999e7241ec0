/*
 * Copies Makler2000 property pictures into the BelteRel picture folders of the matching objects.
 * LoadImportData reads all OBILDER rows from the source connection, ordered by obadrnr and
 * kzansicht, along with Dsn, Kennung and Datei of the BelteRel objects. ImportData relies on both
 * tables, so Import calls LoadImportData first. For each picture row, ImportData checks the file
 * exists, finds the object DSN through the current estates, and builds the target folder and file
 * name from that object's Datei value.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Config;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000 
{ 
    public class ImportPictures : ImportClass
    {

        /// <summary>
        /// _dtObjPics holds the source picture rows. dtFFObj holds the BelteRel object rows used to
        /// look up each object's Datei path.
        /// </summary>
        private DataTable _dtObjPics;
        private DataTable dtFFObj;

        public ImportPictures(Controller controller, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.Config cfg, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.ConfigCurrentItems cfgCurrentItems, BaseConnection connection)
            : base(controller, cfg, cfgCurrentItems, connection)
        {
        }

        public DataTable DtObjPics
        {
            get { return _dtObjPics; }
            set { _dtObjPics = value; }
        }

        public DataTable DtFFObj
        {
            get { return dtFFObj; }
            set { dtFFObj = value; }
        }

        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        internal override void LoadImportData()
        {            
            string sSqlQuery = string.Empty;
            sSqlQuery = "Select * from OBILDER ";
            sSqlQuery += "order by obadrnr,kzansicht";
            // Picture rows come from the Makler2000 connection. Object rows come from the BelteRel
            // database through Common.Database.Connectivity.
            DtObjPics = Connection.GetDataTable(sSqlQuery);

            sSqlQuery = "Select Dsn,Kennung,Datei from obj";
            dtFFObj = Common.Database.Connectivity.GetDataTable(sSqlQuery);
        }

        internal override void ImportData()
        {
            string sFileName = string.Empty;
            string sFotoBeschreibung = string.Empty;
            string sFotoName = string.Empty;
            string sObjFolderName = string.Empty;
            string sFFImportFolder = string.Empty;
            int iCount = 1;

            // The maximum is the row count and the step is ImportItemCount, which matches the
            // ValueAdd calls below.
            this.Event_ProgressBarInit(DtObjPics.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow dr in DtObjPics.Rows)
            {
                Application.DoEvents();
                // iCount starts at 1 and goes up on every path through the loop, so progress moves
                // once per ImportItemCount rows.
                if (iCount % ImpConfig.ImportItemCount == 0)
                {
                    this.Event_ProgressBarValueAdd();
                    this.Event_RefreshForm();
                }

                sFotoName = dr["DateiName"].ToString();
                sFotoBeschreibung = dr["BildBeschreibung"].ToString();

                sFileName = ImpConfig.Makler2000PictureFolder + "\\" + sFotoName;

                if (System.IO.File.Exists(sFileName))
                {
                    string sFotoFF = string.Empty;

                    // The object DSN is looked up from ObAdrNr and ObFil through
                    // ConfCurrentItems.CurrentEstates. A null result becomes empty, and quotes are
                    // doubled for the DataTable.Select filter.
                    sFotoFF = ConfCurrentItems.CurrentEstates.GetItemObjDsnByObAdrNr(dr["ObAdrNr"].ToString(), dr["ObFil"].ToString());
                    sObjFolderName = string.Empty;
                    sFFImportFolder = string.Empty;
                    foreach (DataRow drFF in dtFFObj.Select("Dsn = '" + (sFotoFF ?? string.Empty).Replace("'", "''") + "'"))
                    {
                        sObjFolderName = drFF["Datei"].ToString();
                        sFFImportFolder = string.Empty;   //-Subfolder
                        // Datei is split at its last backslash: A\B\Obj1 gives the subfolder A\B
                        // and the name Obj1. Without a backslash the whole value is the name. If
                        // several rows match, the last one wins.
                        if (sObjFolderName.IndexOf("\\") >= 0)
                        {
                            sFFImportFolder = drFF["Datei"].ToString().Substring(0, sObjFolderName.LastIndexOf("\\"));
                            sObjFolderName = drFF["Datei"].ToString().Substring(sObjFolderName.LastIndexOf("\\") + 1);
                        }
                    }


                    // With no matching object or an empty Datei the picture is skipped. iCount
                    // still goes up so progress stays in step.
                    if (string.IsNullOrEmpty(sObjFolderName))
                    {
                        iCount++;
                        continue;
                    }

                    //Filecopy.Source --> Filecopy.Target
                    string sDestinationFolder = Core.GetPath("\\Pic.OBJ\\" + sFFImportFolder);
                    if (!Directory.Exists(sDestinationFolder))
                        Directory.CreateDirectory(sDestinationFolder);

                    // Example: Datei Obj1, KZAnsicht 2, file a.jpg and description Garten give
                    // Obj1-Lang2#Garten_a.jpg.
                    string sPicFileName = sDestinationFolder + "\\" + sObjFolderName + "-Lang" + dr["KZAnsicht"].ToString();

                    string sDescription = string.Empty;
                    // If the file name already contains the description, the file name alone is
                    // used. An empty description always matches, because IndexOf("") returns 0.
                    if (sFotoName.IndexOf(sFotoBeschreibung) > -1)
                    {
                        sDescription = sFotoName;
                    }
                    else
                    {
                        sDescription = sFotoBeschreibung + "_" + sFotoName;
                    }

                    // These replacements remove or replace characters that Windows file names
                    // can't hold, plus a few others, so the description can be used in the name.
                    sDescription = sDescription.Replace("\"", "");
                    sDescription = sDescription.Replace("/", "_");
                    sDescription = sDescription.Replace("´", "");
                    sDescription = sDescription.Replace("(", "_");
                    sDescription = sDescription.Replace(")", "_");
                    sDescription = sDescription.Replace(",", "_");
                    sDescription = sDescription.Replace("m²", "qm");
                    sDescription = sDescription.Replace("€", "EUR");
                    sDescription = sDescription.Replace("\\", "_");
                    sDescription = sDescription.Replace("*", "_");
                    sDescription = sDescription.Replace(":", "_");
                    sDescription = sDescription.Replace("?", "_");
                    sDescription = sDescription.Replace("<", "_");
                    sDescription = sDescription.Replace(">", "_");
                    sDescription = sDescription.Replace("|", "_");

                    sPicFileName = sPicFileName + "#" + sDescription;

                    // A target that already exists is left alone. Reruns skip it, and File.Copy,
                    // which doesn't overwrite here, is never called on an existing file.
                    if (!System.IO.File.Exists(sPicFileName))
                    {
                        System.IO.File.Copy(sFileName, sPicFileName);
                    }
                }
                else
                {
                    // A missing source file is only written to the console, and the row is
                    // skipped.
                    System.Console.WriteLine(dr["obadrnr"].ToString() + " not found!");
                }
                iCount++;
                // This second Application.DoEvents runs only when DoEvents is set. The one at the
                // start of the loop always runs.
                if (this.DoEvents)
                    Application.DoEvents();
            }
            this.Event_ProgressBarDispose();
        }

    }

}
