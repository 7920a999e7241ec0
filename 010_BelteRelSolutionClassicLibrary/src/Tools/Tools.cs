using System;
using ADODB;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.Library.Tools
{
    /// <summary>
    /// Oeffentliche Funktionen
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// gets the resulting value of a AD field e.g. IDX_NAME which is containing name, and IDX_firma, with trins
        /// </summary>
        /// <param name="adDsn"></param>
        /// <returns>resulting value of a AD field</returns>
        public string GetAddressDetailFieldValue(string adDsn)
        {
            string tmpClientName = string.Empty;
            // An empty DSN returns "" without touching the database. A null DSN does not take this
            // path.
            if (adDsn == string.Empty) return tmpClientName;

            // daten holen
            Recordset rstAd = BelteRel.Solution.Classic.Common.Core.oDev.AD_FindByDSN(adDsn);
            if (rstAd.EOF) return tmpClientName;
            // maintains all the names seperated by the now string
            tmpClientName = rstAd.Fields["IDX_Name"].Value.ToString() +" "+
                rstAd.Fields["IDX_Firma"].Value.ToString() + 
                " " + rstAd.Fields["Ort"].Value.ToString();
            // Joins name, company and town with spaces. Trim and a single replace of double spaces
            // tidy empty parts. For example, name "Meier", empty company and town "Bonn" give
            // "Meier Bonn". Three or more spaces in a row are reduced only partly.
            tmpClientName = tmpClientName.Trim();
            tmpClientName = tmpClientName.Replace("  ", " ");
            
            return tmpClientName;
        }


        /// <summary>
        /// Changes the kennung on a new object
        /// </summary>
        public void ChangeKennungInEstateWithDatei(ref Recordset rsObj, string newKennung)
        {
            // Die Kennung/Estatecode kann nicht geändert weden in Belterel
            // wird bei neuem Webdatensatz benötigt.
            // leere Kennungen müssen auf 10 stellen auffüllt werden.
            string strKennung = "          " + newKennung;
            // Left-pads to the last 10 characters. For example, "A12" becomes "       A12". Longer
            // codes lose their leading characters.
            strKennung = strKennung.Substring(strKennung.Length-10);
            rsObj.Fields["KENNUNG"].Value = strKennung;
            // DATEI becomes code\code, matching the folder\prefix split used for picture paths.
            // For example, "A12\A12".
            rsObj.Fields["DATEI"].Value = strKennung.Trim() + @"\" + strKennung.Trim();
            
            // Creates the picture and expose folders for the code so later imports have a target
            // directory.
            if (!System.IO.Directory.Exists(Core.GetPath(@"\pic.obj\") + strKennung.Trim()))
                System.IO.Directory.CreateDirectory(Core.GetPath(@"\pic.obj\" + strKennung.Trim()));

            if (!System.IO.Directory.Exists(Core.GetPath(@"\exposes\") + strKennung.Trim()))
                System.IO.Directory.CreateDirectory(Core.GetPath(@"\exposes\" + strKennung.Trim()));
        }

        /// <summary>
        /// Prüft ob der Wert numerisch ist
        /// </summary>
        /// <param name="Expression">Wert der geprüft wird as Object</param>
        /// <returns>wahr wenn nmerisch</returns>
        public bool IsNumeric(object Expression)
        {
            bool functionReturnValue = false;
            double dblOut;
            // NumberStyles.Any with invariant culture accepts thousands separators, currency
            // symbols and exponents. A null argument converts to "" and returns false.
            functionReturnValue = double.TryParse(System.Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out dblOut);

            //' returns boolean
            return functionReturnValue;
        }

        /// <summary>
        /// Prüft ob der Wert ein Datum ist
        /// </summary>
        /// <param name="Expression">Wert der geprüft wird as Object</param>
        public bool IsDate(object Expression)
        {
            bool functionReturnValue = false;
            DateTime dtmOut;
            // Uses the current culture, so the same text can be a date on one machine and not on
            // another.
            functionReturnValue = DateTime.TryParse(System.Convert.ToString(Expression), out dtmOut);
            
            //' returns boolean
            return functionReturnValue;
        }


    }
}
