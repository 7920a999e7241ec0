using System;
using System.IO;
using ADODB;
using BelteRel.Solution.Classic.Interop;

namespace BelteRel.Solution.Classic.Library.Tools
{
    /// <summary>
    /// Importphotofunktionen 
    /// </summary>
    /// <remarks>
    /// Kopieren von Bildateien
    /// Spezifach für Image, Plan1 bis 5  und Expose.doc
    /// </remarks>
    public static class ImageImport
    {
       

        /// <summary>
        /// Image Light importieren
        /// </summary>
        /// <param name="Path"> Bilddatei mit kompletten Pfad </param>
        /// <param name="Obj_DSN">Immobilien DSN</param>
        /// <param name="Type">Typ</param>
        public static bool DoImportImage(string Path, string Obj_DSN, Type Type)
        {
            // Position 0 means that, for the numbered types, the next free index is used.
            return DoImport(Path, Obj_DSN, Type, 0,false );
        }

        /// <summary>
        /// Image Light importieren
        /// </summary>
        /// <param name="Path"> Bilddatei mit kompletten Pfad</param>
        /// <param name="Obj_DSN"> Immobilien DSN</param>
        /// <param name="Type">Bildertype</param>
        /// <param name="DeleteBeforeInsert">löschen vor neu import</param>
        public static bool DoImportImage(string Path, string Obj_DSN, Type Type, bool deleteBeforeInsert)
        {
            return DoImport(Path, Obj_DSN, Type, 0, deleteBeforeInsert);
        }


        /// <summary>
        /// Bilddatei mit Position importieren
        /// </summary>
        /// <param name="Path">Bilddatei mit kompletetem Pfad</param>
        /// <param name="Obj_DSN">Immobilien DSN</param>
        /// <param name="Type">Typ</param>
        /// <param name="Position">Position</param>
        /// <param name="DeleteBeforeInsert">Löschen vor neu importieren</param>
        public static bool DoImportImage(string Path, string Obj_DSN, Type Type, int Position, bool deleteBeforeInsert)
        {
            return DoImport(Path, Obj_DSN, Type, Position, deleteBeforeInsert);
        }
        /// <summary>
        /// Der Bildertype, wird aus dem Dateinamen geparsed
        /// 
        /// Nummeriert mit bis zu 5 Bildern <BR></BR>
        /// Die CInt-Werte müssen mit den Konstanten der jeweiligen enumeration konform sein.<BR></BR>
        /// 1 - Short<BR></BR>
        /// 2 - Long<BR></BR>
        /// 3 - Internal<BR></BR>
        /// 4 - Document<BR></BR>
        /// 5 - Online
        /// 
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// These values must match the constants of the matching enumeration elsewhere, as
            /// noted in the summary above.
            /// </summary>
            Short = 1,
            Long = 2,
            Internal = 3,
            Document = 4,
            Online = 5,
        }        

        /// <summary>
        /// Kopierfunktion für das PIC-imitat
        /// </summary>
        private static bool DoImport(string Path, string Obj_DSN, Type Type, int Position, bool deleteBeforeInsert)
        {
            // The source is checked before the connection, so a missing file is reported even
            // without a connection.
            if (!File.Exists(Path))
            {
                throw new FileNotFoundException("Die Datei " + Path + " wurde nicht gefunden.");
            }

            string strDatei;
            string strObjFileNamePrefix = "";

            string filename;
            string PathTo;
            string strPicPath;
            string ExistingPath = "";

            if (BelteRel.Solution.Classic.Common.Core.oDev.BelteRel_InitType == DevApplication.enumInitType.INITTYPE_NONE)
            {
                throw new Exception("Es besteht keine Verbindung zu Belterel. Bitte Connector oder Application initilisieren.");
            }

            string strPic = "";

            // Parsen des PIC-Types und Vergabe des PIC-String
            switch (Type)
            {
                case Type.Short:
                    strPic = "kurz";
                    break;
                case Type.Long:
                    strPic = "Lang";
                    break;
                case Type.Internal:
                    strPic = "intern";
                    break;
                case Type.Document:
                    strPic = "doc";
                    break;
                case Type.Online:
                    strPic = "online";
                    break;
                // Values outside the enum fall back to the "Lang" naming.
                default:
                    strPic = "Lang";
                    break;
            }

            // "error" is a marker for "not found" or "lookup failed". It is not a real DATEI
            // value.
            strDatei = GetDatei(Obj_DSN);

            if (strDatei == "error")
            {
                throw new Exception("Objekt wurde in belterel nicht gefunden");
            }

            filename = getFileName(Path);
            // DATEI has the form folder\prefix. For example, "12345\12345" gives the subfolder
            // "12345" and the file prefix "12345".
            PathTo = GetPicOBJPath(strDatei, ref strObjFileNamePrefix);
            strPicPath = BelteRel.Solution.Classic.Common.Core.GetPath(@"\pic.obj\");       
            if (PathTo != "")
                strPicPath = strPicPath + PathTo + @"\";

            // Short and Document have a single file per object, so any existing file is looked up.
            // The numbered types are looked up only when an explicit position was given.
            if (Type == Type.Short || Type == Type.Document || Position > 0)
                ExistingPath = getExistingFileName(strPicPath, strObjFileNamePrefix, strPic, Position);


            // This must run after the lookup above. Otherwise an auto-assigned position would
            // trigger the conflict check.
            if (!(Type == Type.Short || Type == Type.Document))
                if (Position == 0)
                    Position = GetLastPicIndex(strPicPath, strObjFileNamePrefix, strPic);

            // Refuses to overwrite. The message shows the prefix that clashed, for example
            // "12345-Lang3#".
            if (ExistingPath != "" && !deleteBeforeInsert)
            {
                string strPrefix = strObjFileNamePrefix + "-" + strPic;

                if (Position > 0)
                    strPrefix += Position.ToString();

                           throw new Exception("Datei konnte nicht kopiert werden da bereits eine Datei mit dem Präfix '" + strPrefix + "#' existiert.");
            }

            strPicPath = strPicPath + strObjFileNamePrefix + "-";

            // Final name: prefix-type[position]#originalname. For example, "12345-Lang3#foto.jpg"
            // or "12345-kurz#foto.jpg".
            if ((Type == Type.Short || Type == Type.Document))
                strPicPath = strPicPath + strPic + "#" + filename;
            else
                strPicPath = strPicPath + strPic + Position.ToString() + "#" + filename;


            try
            {
                // The old file is deleted before the copy. If the copy then fails, the old file is
                // already gone.
                if (ExistingPath != "")
                    if (deleteBeforeInsert)
                        File.Delete(ExistingPath);

                // Kopieren
                File.Copy(Path, strPicPath);
                return true;
            }
            catch (Exception ex)
            {
                // "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }

        /// <summary>
        /// Takes the part after the last backslash. A path with no backslash is returned whole.
        /// </summary>
        private static string getFileName(string Path)
        {
            int PicFilePathLen;
            string PicFilePath = "";
            // Länge des Namens
            PicFilePathLen = (Path).LastIndexOf("\\");
            PicFilePath = (Path).Substring(PicFilePathLen + 1);

            return PicFilePath;
        }


        
        
        /// <summary>
        /// gets the existing path of a file
        /// </summary>
        private static string getExistingFileName(string Path, string picprefix, string strpictype, int Pos)
        {
            // A missing folder means nothing exists yet and there is no conflict.
            DirectoryInfo dirObjPath = new DirectoryInfo(Path);
            if (!dirObjPath.Exists)            
                return "";
            

            foreach (FileInfo fi in dirObjPath.GetFiles())
            {
                // This is a substring match. Position 1 also matches files with position 10
                // through 19. Position 0 (Short, Document) matches the type's one file.
                if (strpictype != "" && fi.Name.ToUpper().Contains(picprefix.ToUpper() + "-" + strpictype.ToUpper() + (Pos > 0 ? Pos.ToString() : "")))
                    return fi.FullName;
            }

            return "";
        }

        /// <summary>
        /// Gets the last Index for a Pic Type
        /// </summary>
        private static int GetLastPicIndex(string Path, string picprefix, string strpictype)
        {
            DirectoryInfo dirObjPath;
            int PicIndex = 0;

            // Creates the picture folder on first use so the later copy has a target.
            dirObjPath = new DirectoryInfo(Path);
            if (!dirObjPath.Exists)
            {
                dirObjPath.Create();
                return PicIndex + 1;
            }
            
            foreach (FileInfo fi in dirObjPath.GetFiles())
            {
                if (fi.Name.ToUpper().Contains(picprefix.ToUpper() + "-" + strpictype.ToUpper()) == true)
                {
                    int pos = fi.Name.IndexOf(@"#");
                    int CurPic;
              
                    // Index->PicNr mit statischem Part entfernen
                    try
                    {                     
                        // Strips the fixed prefix and reads the digits before "#". For example,
                        // "12345-LANG7#A.JPG" gives 7. When there is no "#", pos is -1, Substring
                        // throws, and the file is skipped. Names with no digits give 0.
                        int.TryParse(fi.Name.ToUpper().Substring(0, pos).Replace(picprefix.ToUpper() + "-" + strpictype.ToUpper(), ""), out CurPic);

                        if (CurPic > PicIndex)
                            PicIndex = CurPic;

                    }
                    catch { }
                }
            }

            // Returns the next free index, one above the highest found. An empty or new folder
            // gives 1.
            return PicIndex + 1;
        }

      

        /// <summary>
        /// Gets the Pic Obj Path
        /// </summary>
        private static string GetPicOBJPath(string Datei, ref string prefix)
        {
            // A DATEI with no backslash leaves the prefix unchanged, which is empty from the
            // caller, and uses no subfolder.
            int pos = Datei.LastIndexOf(@"\");

            //SET Prefix String, dabei den Ordner aus dem Pfad entfernen. wird fest angehängt.
            if (pos >= 0)
            {
                prefix = Datei.Substring(pos + 1);
                return Datei.Substring(0, pos);
            }
            else
                return "";
        }



        private static string GetDatei(string dsn)
        {
            try
            {
                // Single quotes are doubled so the DSN stays inside the SQL string literal.
                Recordset rst = BelteRel.Solution.Classic.Common.Core.oDevBase.FF_GetRecordset(@"Select DATEI from OBJ where DSN = '" + (dsn ?? "").Replace("'", "''") + @"'");

                // Anything other than exactly one row, and any database error, gives the "error"
                // marker.
                if (rst.RecordCount == 1)
                    return rst.Fields["Datei"].Value.ToString();
                else
                    return "error";
            }
            catch
            {
                return "error";
            }
            
        }
    }
}
