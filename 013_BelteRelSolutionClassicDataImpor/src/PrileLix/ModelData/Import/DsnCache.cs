/*
 * Caches DSN values in memory per table and source id, keyed as TABLE.ID. Reset empties the cache.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.ModelData.Import
{
    using System.Collections.Specialized;

    public class DsnCache
    {
        #region Fields

        private readonly StringDictionary _dsnDict = new StringDictionary();

        #endregion

        #region Public Methods and Operators

        public void Reset()
        {
            this._dsnDict.Clear();
        }

        public void Set(string tableName, string id, string dsn)
        {
            // For example, table "Adressen" with id "a7" becomes the key "ADRESSEN.A7". Setting
            // the same key again overwrites the stored DSN.
            var key = tableName + "." + id;
            this._dsnDict[key.ToUpper()] = dsn;
        }

        public string Get(string tableName, string id)
        {
            var key = tableName + "." + id;
            // StringDictionary returns null when no entry exists for the key.
            return this._dsnDict[key.ToUpper()];
        }

        #endregion
    }
}
