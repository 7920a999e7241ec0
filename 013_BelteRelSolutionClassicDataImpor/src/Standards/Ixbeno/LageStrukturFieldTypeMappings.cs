/*
 * Maps Ixbeno location-structure field ids to BelteRel field mappings. Each lookup scans the list
 * for the first entry that matches an id, a field name or an option name, and falls back to the
 * first entry when nothing matches. A separate hashtable, filled through AddItemToHashTable, links
 * Ixbeno ids to option names, so GetFieldTypeByIxbenoIdByHash resolves an id in two steps.
 */
namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Liste mit Zuordnungen
    /// </summary>
    public class LageStrukturFieldTypeMappings : List<LageStrukturFieldTypeMapping>
    {
        #region Fields

        /// <summary>
        /// Maps an Ixbeno id to a BelteRel option name. The constructor creates it empty.
        /// </summary>
        private Hashtable _IdNameHash;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Gültigkeit im Standard und Projektuebernahme
        /// </summary>
        public LageStrukturFieldTypeMappings()
        {
            this._IdNameHash = new Hashtable();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The first value stored for a key is kept, and later adds with the same key are ignored
        /// instead of throwing.
        /// </summary>
        public void AddItemToHashTable(string key, string value)
        {
            if (!this._IdNameHash.ContainsKey(key))
            {
                _IdNameHash.Add(key, value);
            }
        }

        public LageStrukturFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            // A null, empty or whitespace-only id yields a new, unfilled mapping rather than the
            // fallback entry.
            if (String.IsNullOrEmpty(id) == true) return new LageStrukturFieldTypeMapping();
            if (id.Trim() == string.Empty) return new LageStrukturFieldTypeMapping();

            // Convert.ToString turns the null returned for a missing key into an empty string,
            // which leads to the fallback.
            string itemFound = Convert.ToString(_IdNameHash[id]);
            if (String.IsNullOrEmpty(itemFound))
            {
                // The first list entry serves as the default mapping, so the list must hold at
                // least one entry at this point.
                return this[0];
            }

            // In the second step, the option name from the hash is matched against
            // BelteRelFieldOptionName, again falling back to entry 0.
            return this.GetFieldTypeByBelteRelOptionName(itemFound);
        }

        /// <summary>
        /// Ermittelt eine Feldzuordnung anhand der Ixbeno-ID
        /// </summary>
        /// <param name="id">
        /// Ixbeno-ID
        /// </param>
        /// <returns>
        /// Feldzuordnung
        /// </returns>
        public LageStrukturFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (String.IsNullOrEmpty(id) == true) return new LageStrukturFieldTypeMapping();
            if (id.Trim() == string.Empty) return new LageStrukturFieldTypeMapping();
            // An empty list throws before the scan, because there is no fallback entry to return.
            if (this.Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            // The scan is linear. With duplicate ids the earliest entry wins, and an unknown id
            // returns entry 0.
            foreach (var item in this)
            {
                if (item.IxbenoFieldID == id)
                {
                    return item;
                }
            }

            return this[0];
        }

        /// <summary>
        /// Ermittelt eine Feldzuordnung anhand des BelteRel-Feltypnamens
        /// </summary>
        /// <param name="Name">
        /// BelteRel-Feldname
        /// </param>
        /// <returns>
        /// Feldzuordnung
        /// </returns>
        public LageStrukturFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (var item in this)
            {
                // The BelteRel field name is compared exactly and case-sensitively; when nothing
                // matches, entry 0 is returned.
                if (item.BelteRelFieldName == Name)
                {
                    return item;
                }
            }

            return this[0];
        }

        /// <summary>
        /// Ermittelt eine Feldzuordnung anhand des BelteRel-Feltypnamens
        /// </summary>
        /// <param name="Name">
        /// BelteRel-Feldname
        /// </param>
        /// <returns>
        /// Feldzuordnung
        /// </returns>
        public LageStrukturFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (var item in this)
            {
                if (item.BelteRelFieldOptionName == Name)
                {
                    return item;
                }
            }

            return this[0];
        }

        #endregion
    }
}
