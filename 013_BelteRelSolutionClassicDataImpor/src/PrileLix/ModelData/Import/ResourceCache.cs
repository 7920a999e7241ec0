/*
 * Loads lookup tables into StringDictionary maps, whose keys are case-insensitive, and answers
 * name and Dsn queries from memory. Init fills every map through MakeStringDictionary or
 * MakeOptionStringDictionary. Both run a SELECT through ObvaLix.FillDataTable and key each row by
 * upper-cased text. Init must run before any Find or Exist call, because the fields stay null
 * until then.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.ModelData.Import
{
	public class ResourceCache
	{                
        private StringDictionary _aktartDsnDict;
        private StringDictionary _emskDsnDict;
        private StringDictionary _mkmDsnDict;
        /// <summary>
        /// Maps a FldArt Kürzel to its Dsn, while the type and format maps below use the FldArt Dsn
        /// as their key.
        /// </summary>
        private StringDictionary _fldartDsnDict;
        private StringDictionary _fldartTypeDict;
        private StringDictionary _fldartFormatDict;        
        /// <summary>
        /// Keys are fldart_Dsn and Bezeichnung, upper-cased and joined with a pipe.
        /// </summary>
        private StringDictionary _fldartOpDsnDict;
        

        public void Init() {
            _aktartDsnDict = MakeStringDictionary("Aktivitätenarten", "Name", "Dsn", "1=1");
            _emskDsnDict = MakeStringDictionary("Emsk", "Name", "Dsn", "1=1");
            _mkmDsnDict = MakeStringDictionary("Mkm", "Merkmal", "Dsn", "1=1");
            _fldartDsnDict = MakeStringDictionary("FldArt", "Kürzel", "Dsn", "1=1");
            _fldartFormatDict = MakeStringDictionary("FldArt", "Dsn", "Formatierung", "1=1");
            _fldartTypeDict = MakeStringDictionary("FldArt", "Dsn", "Typ", "1=1");
            _fldartOpDsnDict = MakeOptionStringDictionary("1=1");
        }

        private static StringDictionary MakeOptionStringDictionary(string whereString) {
            StringDictionary result = new StringDictionary();

            String sqlCmd = "SELECT fldart_Dsn, Bezeichnung, Dsn FROM fldartOp WHERE 1=1 ORDER BY fldart_Dsn, Bezeichnung, DSN";

            if (!string.IsNullOrEmpty(whereString)) {

                // The whereString replaces the only 1=1 in the query, so passing 1=1 leaves the
                // query unchanged.
                sqlCmd = sqlCmd.Replace("1=1", whereString);
            }
            DataTable table = ObvaLix.FillDataTable(sqlCmd);
            foreach (DataRow row in table.Rows) {

                string fldArtDsn = FFUtil.k(row["fldart_dsn"]);
                string bezeichnung = FFUtil.k(row["Bezeichnung"]);
                string dsn = FFUtil.k(row["Dsn"]);
                // Rows missing either key part are skipped. For fldart_Dsn 12 and Bezeichnung Ja
                // the key is 12|JA, and a later row with the same key overwrites the earlier one.
                if (!string.IsNullOrEmpty(fldArtDsn) && !string.IsNullOrEmpty(bezeichnung)) {
                    result[fldArtDsn.ToUpper() + "|" + bezeichnung.ToUpper()] = dsn;
                }
            }

            return result;
        }


        public static StringDictionary MakeStringDictionary(string tablename, string nameField, string valueField, string whereString) {
            StringDictionary result = new StringDictionary();

            // Rows come sorted by name and then DSN, and later rows overwrite earlier ones. Among
            // duplicate names, the row that sorts last by DSN therefore wins. When the name field
            // is DSN, it is not listed twice.
            string orderByFields = "DSN";
            if (nameField.ToUpper() != "DSN") {
                orderByFields = nameField + ", DSN";
            }           

            String sqlCmd = "SELECT " + nameField + ", " + valueField + " FROM " + tablename + " WHERE 1=1 ORDER BY " + orderByFields;

            if (!string.IsNullOrEmpty(whereString)) {

                sqlCmd = sqlCmd.Replace("1=1", whereString);
            }
            DataTable table = ObvaLix.FillDataTable(sqlCmd);
            foreach (DataRow row in table.Rows) {

                string name = FFUtil.k(row[nameField]);
                string val = FFUtil.k(row[valueField]);
                // Rows with an empty name are skipped, but an empty value is still stored.
                if (!string.IsNullOrEmpty(name)) {
                    result[name.ToUpper()] = val;
                }
            }

            return result;

        }

        #region aktart functions

        /// <summary>
        /// Returns null for a null or empty name and for an unknown name.
        /// </summary>
        public string FindAktartDsnByName(string name) {
            string result = null;
            if (!string.IsNullOrEmpty(name)) {
                result = _aktartDsnDict[name.ToUpper()];
            }

            return result;
        }

        public string FindAktartNameByDsn(string dsn) {
            if (string.IsNullOrEmpty(dsn)) {
                return null;
            }
            // Stored values are not upper-cased, so both sides are upper-cased for the comparison.
            string upDsn = dsn.ToUpper();
            // Scans every entry and compares values case-insensitively. The name returned is the
            // stored key, which StringDictionary keeps in lower case. If several names share a
            // Dsn, key enumeration order decides which one is returned.
            foreach (String name in _aktartDsnDict.Keys) {
                String aktDsn = _aktartDsnDict[name];
                if (aktDsn != null && upDsn == aktDsn.ToUpper()) {
                    return name;
                }
            }

            return null;
        }


        /// <summary>
        /// True only when some activity type has this Dsn; a null or empty Dsn gives false.
        /// </summary>
        public bool ExistAktartDsn(string dsn) {
            string name = FindAktartNameByDsn(dsn);

            return name != null;
        }
        #endregion

        /// <summary>
        /// This and the later Find methods do not check for null, so a null argument throws; an
        /// unknown key returns null.
        /// </summary>
        public string FindEmskDsnByName(string name) {
            return _emskDsnDict[name.ToUpper()];
        }

        public string FindMkmDsnByName(string name) {
            return _mkmDsnDict[name.ToUpper()];
        }

        public string FindFldArtDsnByName(string name) {
            return _fldartDsnDict[name.ToUpper()];
        }

        public string FindFldArtFormatierungByDsn(string dsn) {
            return _fldartFormatDict[dsn.ToUpper()];
        }


        /// <summary>
        /// Despite the parameter name, the keys of _fldartTypeDict are FldArt Dsn values.
        /// </summary>
        public string FindFldArtTypeByName(string name) {
            return _fldartTypeDict[name.ToUpper()];
        }

        public string FindFldArtOpDsnByName(string fldArtDsn, string bezeichnung) {
            return _fldartOpDsnDict[fldArtDsn.ToUpper() + "|" + bezeichnung.ToUpper()];
        }
    }
}
