/*
 * Keeps the list of GeolageFieldTypeMapping entries and finds one by source ID, target field name
 * or target option name, with a side table from source ID to option name. Once past their guards,
 * the lookups return the first match in list order. If nothing matches, they fall back to the
 * first entry, this[0]. The hash path needs AddItemToHashTable to fill the table first: it turns
 * an ID into an option name and passes that to GetFieldTypeByBelteRelOptionName.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    // Klasse GeolageFieldTypeMappings enthält die Aufstellung der Feldartenmappings
    public class GeolageFieldTypeMappings : List<GeolageFieldTypeMapping>
    {
        /// <summary>
        /// Maps a source ID to a target option name and is used by GetFieldTypeByIxbenoIdByHash.
        /// </summary>
        private Hashtable _IdNameHash = null;
        
        public GeolageFieldTypeMappings()
        {
            _IdNameHash = new Hashtable();
        }

        public void AddItemToHashTable(string key, string value)
        {
            // A key already present keeps its first value, so later calls with the same key change
            // nothing.
            if (_IdNameHash.ContainsKey(key) == false)
                _IdNameHash.Add(key, value);
        }

        public GeolageFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new GeolageFieldTypeMapping();

            // Catches IDs made only of whitespace, which IsNullOrEmpty lets through.
            if (id.Trim() == string.Empty)
                return new GeolageFieldTypeMapping();

            // Hashtable gives null for a missing key, so an unknown ID goes to the fallback below
            // instead of throwing.
            object entry = _IdNameHash[id];
            string value = entry == null ? null : entry.ToString();

            // No Count check guards this path, so on an empty list this[0] throws
            // ArgumentOutOfRangeException.
            if (string.IsNullOrEmpty(value))
                return this[0];

            // Example: after AddItemToHashTable("7", "X"), id "7" returns the first mapping whose
            // BelteRelFieldOptionName is "X", or this[0] if none has it.
            return GetFieldTypeByBelteRelOptionName(value);
        }

        /// <summary>
        /// Exact string match on IxbenoFieldID. A blank ID is answered before the Count check.
        /// </summary>
        public GeolageFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new GeolageFieldTypeMapping();

            if (id.Trim() == string.Empty)
                return new GeolageFieldTypeMapping();

            if (Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            foreach (GeolageFieldTypeMapping mapping in this)
            {
                if (mapping.IxbenoFieldID == id)
                    return mapping;
            }

            return this[0];
        }

        public GeolageFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (GeolageFieldTypeMapping mapping in this)
            {
                if (mapping.BelteRelFieldName == Name)
                    return mapping;
            }

            return this[0];
        }

        public GeolageFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (GeolageFieldTypeMapping mapping in this)
            {
                if (mapping.BelteRelFieldOptionName == Name)
                    return mapping;
            }

            return this[0];
        }
    }
}
