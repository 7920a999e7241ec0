/*
 * Copies estate pictures from the folder in ImpConfig.IxbenoPictureFolder into each estate's
 * picture folder, following the rows of STA_BILDZUORDNUNG. A picture is copied only when its
 * source file exists, its estate has a DSN in CurrentEstates, and exactly one estate record
 * matches that DSN. Import must load Pic before ImportData reads it.
 */
using System;
using System.Linq;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Common;
using System.Windows.Forms;
using System.Data;
using BelteRel.Solution.Classic.DataImport.Engine;
using ADODB;
using System.IO;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    public class ImportPictures : ImportClass
    {
        private DataTable _pic;

        public ImportPictures(Engine.Controller controller, Config cfg, BaseConnection connection) :
            base(controller, cfg, connection)
        {
        }

        public DataTable Pic
        {
            get { return _pic; }
            set { _pic = value; }
        }

        public override void Import()
        {
            LoadImportData();
            ImportData();
        }


        internal override void LoadImportData()
        {
            string priSQL = string.Empty;
            // Keeps only picture names that contain a dot, which the extension lookup below needs
            // for IndexOf to find one.
            priSQL = "Select * from STA_BILDZUORDNUNG where bildname like '%.%'";
            Pic = Connection.GetDataTable(priSQL);
        }

        internal override void ImportData()
        {
            string picPath = string.Empty;
            int i = 1;

            Event_ProgressBarInit(Pic.Rows.Count,ImpConfig.ImportItemCount);

            foreach (DataRow row in Pic.Rows)
            {
                Application.DoEvents();

                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                    // Besides stepping the bar, the form is refreshed every ImportItemCount rows.
                    Event_RefreshForm();
                }
              

                picPath = ImpConfig.IxbenoPictureFolder + @"\" + row["Bildname"].ToString();

                if (File.Exists(picPath))
                {
                    string objDSN = ImpConfig.CurrentEstates.GetItemDSNByIds(row["ID_NR"].ToString(), row["LFDNR"].ToString(),
                        row["Gruppe"].ToString());

                    if (objDSN != string.Empty)
                    {
                        Recordset rs_Obj = Core.oDev.OBJ_FindByDSN(objDSN);
                        // Zero or several matching records cause the picture to be skipped.
                        if (rs_Obj.RecordCount == 1)
                        {
                            string objKennung = rs_Obj.Fields["Kennung"].Value.ToString().Trim();
                            string objPath = Core.GetPath(@"\Pic.OBJ\" + objKennung);

                            // Creates the estate's folder on first use.
                            if (!Directory.Exists(objPath))
                            {
                                Directory.CreateDirectory(objPath);
                            }

                            string picName = string.Empty;

                            // The target name is Kennung, "-Lang", the sequence number, "#" and
                            // the cleaned name. Kennung "W-0123", Reihenfolge "2", Bezeichnung
                            // "Garten" and Bildname "a.jpg" give "W-0123-Lang2#Garten.jpg".
                            string picTarget = objPath + @"\" + objKennung + "-Lang" + row["Reihenfolge"].ToString();

                            if (row["Bezeichnung"].ToString() == string.Empty)
                            {
                                picName = row["Bildname"].ToString();
                            }
                            else
                            {
                                // The extension starts at the first dot, so "foto.neu.jpg" keeps
                                // ".neu.jpg".
                                picName = row["Bezeichnung"].ToString() +
                                          row["Bildname"].ToString().Substring(row["Bildname"].ToString().IndexOf("."));
                            }

                            picName = picName.Replace("\"", "").Replace("/", "_").Replace("´", "")
                                .Replace("(", "_").Replace(")", "_").Replace(",", "_").Replace("m²", "qm").Replace("€","EUR");

                            // Replaces the characters Windows forbids in file names with
                            // underscores.
                            picName = picName.Replace(@"\", "_").Replace("*", "_").Replace(":", "_").Replace("?", "_")
                                .Replace("<", "_").Replace(">", "_").Replace("|", "_");


                            picTarget = picTarget + "#" + picName;

                            // An existing target is never overwritten, so running the import again
                            // skips pictures already copied.
                            if (!File.Exists(picTarget))
                            {
                                File.Copy(picPath, picTarget);
                            }
                        }
                    }
                }
                i++;
            }
            Event_ProgressBarDispose();
        }
    }
}
