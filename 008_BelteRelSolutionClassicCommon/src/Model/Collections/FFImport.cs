/*
 * Launches an external import of an XML file and carries the phone number grid for the import
 * model. Each StartImport overload builds the path of ApplicationStarter.exe and a quoted argument
 * line holding the XML path, a base path, a login and a password run through chiffre. It then
 * starts that process and blocks until it exits. The overloads differ only in where login,
 * password and base path come from: the current user's recordset, explicit arguments, or an
 * explicit base path.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using BelteRel.Solution.Classic.Common.Model;
using ADODB;

namespace BelteRel.Solution.Classic.Common.Model.Collections
{
    #region Class FFImport

    /// <summary>
    /// The import file (the data import's model, whose lists start empty) with the phone number
    /// grid and the start of the host's import. Its own XML type name keeps it apart from the model's
    /// for the serializer; the file's root stays FFImport.
    /// </summary>
    [XmlRoot("FFImport"), XmlType("FFImportStarter")]
    public class FFImport : BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport
    {
        #region Constructors

        /// <summary>
        /// Standard-Konstruktor
        /// </summary>
        public FFImport()
        {
            // Only this constructor creates the grid, whose own constructor queries the database;
            // the bool overload leaves PhoneNumberGrid null. The property has no setter, so
            // XmlSerializer does not write the grid to the file.
            _phoneNumberGrid = new FFPhoneNumberGrid();
        }

        /// <summary>
        /// Konstruktor mit einstellbarem DefaultInit
        /// </summary>
        /// <param name="defaultInit">Standardinitialisierung (true/false)</param>
        public FFImport(bool defaultInit)
        {
        }

        #endregion

        #region PhoneNumberGrid
        private FFPhoneNumberGrid _phoneNumberGrid;
        public FFPhoneNumberGrid PhoneNumberGrid
        {
            get { return _phoneNumberGrid; }
        }

        #endregion

        #region Methods
        public void StartImport(string xmlFilePath)
        {
            string FFPath = string.Empty;
            FFPath = Core.GetPath(@"\System") + @"\ApplicationStarter.exe";
            string Param_3 = string.Empty;
            // Arguments: a leading FFImport token, then quoted IMPORT, XML path, base path, login
            // name and the chiffre result of the user's password field. The current-user recordset
            // is fetched once for each field.
            Param_3 = "FFImport,\"IMPORT\" \"" + xmlFilePath + "\" \"" + Core.GetPath("") + "\" \"" + ((ADODB.Recordset)(Core.oFF.CurrentUserRS())).Fields["login_name"].Value + "\" \"" + chiffre(((ADODB.Recordset)(Core.oFF.CurrentUserRS())).Fields["PAßWORT"].Value.ToString(), 123456) + "\"";
            Process FFImportJob = Process.Start(FFPath, Param_3);
            // Blocks the caller until the started process ends.
            FFImportJob.WaitForExit();
        }

        public void StartImport(string xmlFilePath, string ben, string pass)
        {
            string FFPath = string.Empty;
            FFPath = Core.GetPath(@"\System") + @"\ApplicationStarter.exe";
            string Param_3 = string.Empty;
            Param_3 = "FFImport,\"IMPORT\" \"" + xmlFilePath + "\" \"" + Core.GetPath("") + "\" \"" + ben + "\" \"" + chiffre(pass, 123456) + "\"";
            Process FFImportJob = Process.Start(FFPath, Param_3);
            FFImportJob.WaitForExit();
        }

        public void StartImport(string xmlFilePath, string ffPath, string ben, string pass)
        {
            string FFPath = string.Empty;
            // ffPath is both the root of the executable and the base path argument.
            FFPath = ffPath + @"\System\ApplicationStarter.exe";
            string Param_3 = string.Empty;
            Param_3 = "FFImport,\"IMPORT\" \"" + xmlFilePath + "\" \"" + ffPath + "\" \"" + ben + "\" \"" + chiffre(pass, 123456) + "\"";
            Process FFImportJob = Process.Start(FFPath, Param_3);
            FFImportJob.WaitForExit();
        }

        /// <summary>
        /// Maps every character except the last through two fixed tables, shifted by position and
        /// by a key taken from maschnr. It checks the last character against a sum over the others.
        /// It returns empty for input shorter than two characters or a failed check, and the
        /// callers pass that on as an empty argument.
        /// </summary>
        private string chiffre(string a, int maschnr)
        {
            string chiffre1;
            int ben, schl, zz, Ct;
            string ch = "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG";// Zeichensatz für codierte Zeichen
            string ch1 = "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!";
            schl = Math.Abs(maschnr % ch1.Length);
            chiffre1 = "";
            zz = 0;
            if (a.Length < 2)
            {
                return "";// keine Prüfsumme
            }
            for (Ct = 1; Ct < a.Length; Ct++)
            {
                // A character above code 255 makes Convert.ToByte throw.
                zz = zz + Convert.ToByte(a[Ct - 1]) + 3 * Ct;
                ben = ch1.IndexOf(a[Ct - 1]) - Ct - schl;
                // IndexOf gives -1 for a character not in ch1; adding the table length until
                // positive keeps ben at least 1, so ch[ben - 1] stays in range.
                while (ben <= 0)
                {
                    ben += ch1.Length;
                }
                chiffre1 += ch[ben - 1];
            }
            // Folds the sum into 1..table length to pick the expected check character from ch.
            zz = zz % ch1.Length + 1;
            if (a[a.Length - 1] != ch[zz - 1])
            {
                return "";
            }
            return chiffre1;
        }


        #endregion
    }
    #endregion
}
