/*
 * Holds the ObjektartFieldTypeMapping entries and looks one up by source ID, target field name or
 * target option name. The lookups compare only these fields, not the input-help names the entries
 * also carry. A Hashtable from source ID to option name, filled through AddItemToHashTable, lets
 * GetFieldTypeByIxbenoIdByHash reach a mapping in two steps. A blank ID gives a new empty mapping,
 * while a non-blank one that matches nothing gives the first list entry.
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
    // Klasse ObjektartFieldTypeMappings enthält die Aufstellung der Feldartenmappings
    public class ObjektartFieldTypeMappings : List<ObjektartFieldTypeMapping>
    {
        /// <summary>
        /// Maps a source ID to a target option name. It is filled through AddItemToHashTable and
        /// read by GetFieldTypeByIxbenoIdByHash.
        /// </summary>
        private Hashtable _IdNameHash = null;
        
        public ObjektartFieldTypeMappings()
        {
            _IdNameHash = new Hashtable();
        }

        public void AddItemToHashTable(string key, string value)
        {
            if (_IdNameHash.ContainsKey(key) == false)
                _IdNameHash.Add(key, value);
        }

        public ObjektartFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new ObjektartFieldTypeMapping();

            if (id.Trim() == string.Empty)
                return new ObjektartFieldTypeMapping();

            // A missing key reads as null from the Hashtable; both that and an empty stored value
            // take the this[0] fallback.
            object entry = _IdNameHash[id];
            string value = entry == null ? null : entry.ToString();

            // This path has no Count check, so an empty list makes this[0] throw
            // ArgumentOutOfRangeException.
            if (string.IsNullOrEmpty(value))
                return this[0];

            return GetFieldTypeByBelteRelOptionName(value);
        }

        /// <summary>
        /// Linear search on IxbenoFieldID using exact, case-sensitive comparison. A blank ID
        /// returns a new empty mapping before the Count check runs.
        /// </summary>
        public ObjektartFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new ObjektartFieldTypeMapping();

            if (id.Trim() == string.Empty)
                return new ObjektartFieldTypeMapping();

            // Only reached with a usable ID; an empty list throws here rather than returning the
            // fallback.
            if (Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            foreach (ObjektartFieldTypeMapping mapping in this)
            {
                if (mapping.IxbenoFieldID == id)
                    return mapping;
            }

            return this[0];
        }

        public ObjektartFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ObjektartFieldTypeMapping mapping in this)
            {
                // Several mappings may share one BelteRelFieldName with different options; the
                // first in list order is returned.
                if (mapping.BelteRelFieldName == Name)
                    return mapping;
            }

            return this[0];
        }

        public ObjektartFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ObjektartFieldTypeMapping mapping in this)
            {
                if (mapping.BelteRelFieldOptionName == Name)
                    return mapping;
            }

            // This is also the end of the hash path, so an ID whose stored option name is on no
            // mapping still ends at the first entry.
            return this[0];
        }
    }
}
