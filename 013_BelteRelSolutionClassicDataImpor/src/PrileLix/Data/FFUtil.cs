/*
 * Static helpers that turn raw field text into typed values and back, tidy strings, read and write
 * settings in the registry, and load characteristic names for a record. Most conversion methods
 * follow one pattern: null or empty input gives a fixed fallback (null, 0, false, DBNull or a
 * caller's default), and any parse exception is swallowed so that the fallback is returned
 * instead. StringToPrice filters its text through NurZahlen3 before parsing. ReadCharacteristics
 * combines a query through ObvaLix.FillDataTable with k and FFMapping.MapCharacteristic. The only
 * shared state is the registry key path used by GetRegValue and SetRegValue.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ADODB;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using Microsoft.Win32;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Data
{
    public static class FFUtil
    {
        #region -- private fields --
        /// <summary>
        /// Registry path in the current user's hive, shared by GetRegValue and SetRegValue; the
        /// Registry.GetValue and SetValue calls take the full path including the hive name.
        /// </summary>
        private static string _regKey = @"HKEY_CURRENT_USER\SOFTWARE\BelteRel\FFImport"; 
        #endregion

        #region -- public methods --
        /// <summary>
        /// Wert eines Database Feldes als String
        /// </summary>
        /// <param name="obj">Objekt (Wert eines Databases Feld)</param>
        public static string k(object obj)
        {
            if (obj == null) return null;
            // DBNull.Value.ToString() yields an empty string, so a database null comes back as ""
            // and only a null reference gives null.
            return obj.ToString();
        }

        /// <summary>
        /// Assigns newValue through the ref parameter only when the current value is null or empty,
        /// so a value that is already set is never overwritten.
        /// </summary>
        public static void SetStringIfEmpty(ref string value, string newValue)
        {
            if (string.IsNullOrEmpty(value))
                value = newValue;
        }
        /// <summary>
        /// BOOL AS STRING -> INTERNAL BOOL AS STRING
        /// </summary>
        /// <param name="txt">Quell-Boolscher String</param>
        /// <returns>System-Boolsche Zeichenkette</returns>
        public static string BoolToString(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Only the exact text "0" maps to "false"; any other non-empty text, such as "1",
                // "-1" or "N", maps to "true". Null or empty input gives null.
                if (txt != "0") return "true";
                else return "false";
            }
            else return null;
        }

        /// <summary>
        /// INTERNAL BOOL AS STRING -> BOOL AS STRING
        /// </summary>
        /// <param name="txt">Quell-Boolscher String</param>
        /// <returns>Echt Boolsche Zeichenkette</returns>
        public static bool StringToBool(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Upper-cases only the first character and checks whether it is one of T, J, Q, Y,
                // S or 1: "yes" gives true via 'Y', while "0" or "no" gives false. Null or empty
                // input also gives false.
                if ("TJQYS1".IndexOf(txt.ToUpper()[0]) >= 0) return true;
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// STRING -> FLOAT
        /// </summary>
        /// <param name="txt">Zu wandelnder String</param>
        /// <returns>Gewandelter Wert</returns>
        public static double StringToNum(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    // double.Parse uses the current culture, so the decimal separator depends on
                    // the machine settings. A format or overflow exception falls through to 0.0,
                    // which cannot be told apart from a real zero.
                    double dbl = double.Parse(txt);
                    return dbl;
                }
                catch
                {
                }
            }
            return 0.0;
        }
        public static int StringToInt(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    // Any failure, including text with a decimal point or a value beyond the Int32
                    // range, ends in the catch and returns 0.
                    int iValue = int.Parse(txt);
                    return iValue;
                }
                catch
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// STRING -> DOUBLE
        /// </summary>
        /// <param name="txt">Zu wandelnder Preisstring</param>
        /// <returns>Gewandelter Preiswert</returns>
        public static double StringToPrice(string txt)
        {
            // Strips everything except digits, signs, dots and commas first, so "EUR 12,50"
            // becomes "12,50" before parsing. Text with none of these characters becomes null and
            // returns 0.0.
            txt = NurZahlen3(txt);
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    double dbl = double.Parse(txt);
                    return dbl;
                }
                catch
                {
                }
            }
            return 0.0;
        }

        /// <summary>
        /// STRING -> DOUBLEDATE
        /// </summary>
        /// <param name="txt">Zu wandelnden Datumsstring</param>
        /// <returns>Gewandelter Datumswert</returns>
        public static double StringToDoubleDate(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    // ToOADate gives an OLE Automation date: the whole part counts days and the
                    // fraction is the time of day, so a time of 12:00 adds 0.5. Empty or
                    // unparsable text returns 0.0.
                    DateTime dt = DateTime.Parse(txt);
                    double tmp = dt.ToOADate();
                    return tmp;
                }
                catch
                {
                }
            }
            return 0.0;
        }
        /// <summary>
        /// STRING -> DATETIME
        /// </summary>
        /// <param name="txt">Zu wandelnden Datumsstring</param>
        /// <returns>Gewandelter Datumswert</returns>
        public static DateTime StringToDateTime(string txt, DateTime defaultValue)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    // Parses with the current culture; on empty input or any parse failure, the
                    // caller's defaultValue is returned unchanged.
                    DateTime dt = DateTime.Parse(txt);
                    return dt;
                }
                catch
                {
                }
            }
            return defaultValue;
        }
        /// <summary>
        /// STRING -> DB_NULL oder GUID
        /// </summary>
        /// <param name="txt">Dsn bzw. NULL als Zeichenkette</param>
        /// <returns>DB_NULL oder Guid</returns>
        public static object StringToGuid(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                try
                {
                    // Returns a boxed Guid on success and DBNull.Value, not null, for empty or
                    // malformed text, so the result is never a null reference.
                    Guid dsn = new Guid(txt);
                    return dsn;
                }
                catch
                {
                }

            }
            return DBNull.Value;
        }

        /// <summary>
        /// EART -> STRING
        /// </summary>
        /// <param name="txt">Ea/Mi-Kennzeichen als Zahl</param>
        /// <returns>Ea/Mi-Kennzeichen als Buchstabe</returns>
        public static string EartToString(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Maps the codes "0", "1" and "2" to words; any other non-empty text is passed
                // through unchanged, and null or empty gives null.
                switch (txt)
                {
                    case "0": return "BUY";
                    case "1": return "RENT";
                    case "2": return "BUY/RENT";
                }
                return (txt);
            }
            else return null;

        }

        /// <summary>
        /// STRING -> INT
        /// </summary>
        /// <param name="txt">Ea/Mi-Kennzeichen als Buchstabe</param>
        /// <returns>Ea/Mi-Kennzeichen als Zahl</returns>
        public static int StringToEart(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Case-insensitive reverse of EartToString: accepts both the digit and the word
                // form, and also "RENT/BUY" for 2. Unknown, null or empty input returns 0, the
                // same as "BUY".
                switch (txt.ToUpper())
                {
                    case "0":
                    case "BUY": return 0;
                    case "1":
                    case "RENT": return 1;
                    case "2":
                    case "BUY/RENT":
                    case "RENT/BUY": return 2;

                }
            }
            return 0;
        }

        /// <summary>
        /// Löscht Leerzeichen aus der Zeichenkette
        /// </summary>
        /// <param name="txt">Zu bearbeitende Zeichenkette</param>
        /// <returns>Zeichenkette ohne Leerzeichen</returns>
        public static string KillBlanks(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Removes only the ordinary space character; tabs and other whitespace stay.
                return (txt.Replace(" ", ""));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Kürzt die Zeichenkette auf Länge len
        /// </summary>
        /// <param name="txt">Zu kürzende Zeichenkette</param>
        /// <param name="len">Gewünschte Länge</param>
        /// <returns>Gekürzte bzw. komplette Zeichenkette</returns>
        public static string CutToLength(string txt, int len)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                // Keeps the first len characters, so "Hamburg" with 3 gives "Ham". Shorter text is
                // returned as is, and null or empty gives null.
                if (txt.Length > len) return txt.Substring(0, len);
                else return txt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Liest den Application-Path aus der Registry aus
        /// </summary>
        /// <returns>Programmpfad</returns>
        public static string GetRegistyPath()
        {
            // Reads the value "Path" from a fixed key in the local-machine hive. Registry.GetValue
            // returns null when the key or value is missing, and that null is passed back to the
            // caller.
            string valueName = @"HKEY_LOCAL_MACHINE\SOFTWARE\BelteRel";
            string resultValue = (string)Registry.GetValue(valueName, "Path", null);

            return resultValue;
        }

        /// <summary>
        /// Liest einen Wert der FFImport-Registry aus
        /// </summary>
        /// <param name="valueName">Wertname</param>
        /// <param name="defaultValue">Defaultwert</param>
        /// <returns>Ausgelesener Registry-Wert</returns>
        public static string GetRegValue(string valueName, string defaultValue)
        {
            // A missing key or value yields null, which is then replaced by defaultValue.
            string resultValue = (string)Registry.GetValue(_regKey, valueName, null);
            if (resultValue == null)
                resultValue = defaultValue;
            return resultValue;
        }

        /// <summary>
        /// Schreibt einen Wert in die FFImport-Registry
        /// </summary>
        /// <param name="valueName">Valuename</param>
        /// <param name="value">Value</param>
        public static void SetRegValue(string valueName, string value)
        {
            // Registry.SetValue creates the key if it does not exist yet and stores the text as a
            // string value.
            Registry.SetValue(_regKey, valueName, value);
        }

        /// <summary>
        /// String -> XY
        /// </summary>
        /// <param name="nr">String mit Buchstaben und Zahlen</param>
        /// <returns>String ohne Buchstaben</returns>
        public static string NurZahlen(string nr)
        {
            if (string.IsNullOrEmpty(nr))
            {
                return null;
            }
            string nr_only = null;
            for (int i = 0; i < nr.Length; i++)
            {
                if (char.IsNumber(nr[i]))
                {
                    // Builds the result by concatenation starting from null, so "12a3" gives
                    // "123", while text with no digits, such as "abc", gives null rather than an
                    // empty string. char.IsNumber also accepts non-ASCII numeric characters.
                    nr_only += nr[i];
                }
            }

            return nr_only;
        }

        /// <summary>
        /// Macht ein valides Dateinamenformat aus dem übergebenen String
        /// </summary>
        /// <param name="txt">String</param>
        /// <returns>Dateinamenkonformer String</returns>
        public static string MakeFilename(string txt)
        {
            if (string.IsNullOrEmpty(txt))
            {
                // Null or empty input gets the fixed name "NONAME".
                return "NONAME";
            }
            string res = txt;
            // Each character that Windows forbids in file names, plus the dot, becomes an
            // underscore, so "a.b:c" turns into "a_b_c". The result therefore carries no
            // extension.
            res = res.Replace(':', '_');
            res = res.Replace('>', '_');
            res = res.Replace ('<', '_');
            res = res.Replace ('\\', '_');
            res = res.Replace('.', '_');
            res = res.Replace('|', '_');
            res = res.Replace('?', '_');
            res = res.Replace('/', '_');
            res = res.Replace('*', '_');
            res = res.Replace('"', '_');
            return res;
        }

        /// <summary>
        /// Keeps each digit and replaces every other character with repChar, so "A1-2" with "_"
        /// gives "_1_2". With a one-character repChar, the output is as long as the input. Null or
        /// empty input gives null.
        /// </summary>
        public static string NurZahlen2(string nr, string repChar)
        {
            if (string.IsNullOrEmpty(nr))
            {
                return null;
            }
            string value = null;
            for (int i = 0; i < nr.Length; i++)
            {
                if (char.IsNumber(nr[i]))
                {
                    value += nr[i];
                }
                else
                {
                    value += repChar;
                }
            }
            return value;
        }

        /// <summary>
        /// Holt die Zahlen und benötigte Steuerzeichen aus einem String
        /// </summary>
        public static string NurZahlen3(string nr)
        {
            if (string.IsNullOrEmpty(nr))
            {
                return null;
            }
            string value = null;
            for (int i = 0; i < nr.Length; i++)
            {
                // Keeps digits, '+', '-', '.' and ',' so that signs and both kinds of decimal
                // separator survive; "ab-1.5" gives "-1.5", and input with none of these
                // characters gives null.
                if (char.IsNumber(nr[i]) || nr[i] == '+' || nr[i] == '-' || nr[i] == '.' || nr[i] == ',')
                {
                    value += nr[i];
                }
            }
            return value;
        }

        /// <summary>
        /// LIESt DIE MERKMALE AUS UND GIBT INSTANZ ZURÜCK -----------------------------------------------------
        /// </summary>
        /// <param name="tableName">Möglichen: Adr, Obj oder Anf</param>
        /// <param name="dsn">Dsn des Datensatzes</param>
        public static BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristics ReadCharacteristics(string tableName, string dsn)
        {
            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristics set = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristics();
            // Doubles each single quote so that the DSN stays inside the quoted SQL literal.
            string safeDsn = dsn == null ? null : dsn.Replace("'", "''");
            string sSQL = "SELECT Merkmal FROM XXXMkm INNER JOIN Mkm ON XXXMkm.Mkm_Dsn = Mkm.Dsn WHERE Link_Dsn='" + safeDsn + "' ORDER BY Merkmal";
            // The placeholder XXX is replaced by tableName, so "Adr" queries the table AdrMkm
            // joined with Mkm. tableName is inserted exactly as given.
            sSQL = sSQL.Replace("XXX", tableName);
            // The rows of the returned table are read below by the column name Merkmal, in the
            // query's Merkmal order.
            DataTable tbl = ObvaLix.FillDataTable(sSQL);
            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristic item;
            foreach (DataRow row in tbl.Rows)
            {
                item = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristic();
                item.Name = k(row["Merkmal"]);
                // Each name is passed through FFMapping.MapCharacteristic, and a null or empty
                // result drops that entry, so the set can hold fewer items than the query
                // returned.
                item.Name = BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFMapping.MapCharacteristic(item.Name);
                if (!string.IsNullOrEmpty(item.Name))
                    set.Add(item);
            }
            return set;
        }

        public static string GetInnerText(string text, string beginTag, string endTag)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            // Uses the first occurrence of each tag. For "<a>x</a>" with "<a>" and "</a>", posFrom
            // is 0 and posTo is 4; after skipping the begin tag, posFrom is 3 and the result is
            // "x".
            int posFrom = text.IndexOf(beginTag);
            int posTo = text.IndexOf(endTag);
            // A missing tag, or an end tag found before the begin tag, returns null.
            if (posFrom < 0 || posTo < 0)
                return null;
            if (posFrom > posTo)
                return null;

            posFrom += beginTag.Length;
            string result = text.Substring(posFrom, posTo - posFrom);
            return result;
        }

        public static string ReplaceInnerText(string text, string newInnerText, string beginTag, string endTag)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            int posFrom = text.IndexOf(beginTag);
            int posTo = text.IndexOf(endTag);
            if (posFrom < 0 || posTo < 0)
                return text;
            if (posFrom > posTo)
                return text;
            // Keeps everything up to and including the begin tag and everything from the end tag
            // on, so "<a>x</a>" with "yz" becomes "<a>yz</a>". Only the first pair is replaced,
            // and missing or misordered tags return the input unchanged.
            string prefix = text.Substring(0, posFrom + beginTag.Length);
            string postfix = text.Substring(posTo, text.Length - posTo);
            text = prefix + newInnerText + postfix;
            return text;
        }
        #endregion
    }
}
