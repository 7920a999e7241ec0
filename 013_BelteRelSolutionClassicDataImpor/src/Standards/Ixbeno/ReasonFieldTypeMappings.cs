/*
 * Collects the ReasonFieldTypeMapping entries and resolves a source ID, target field name or
 * target option name to one of them. Lookups scan the list in order with case-sensitive equality
 * and fall back to this[0] when no entry matches. They throw when the list is empty, except that a
 * blank ID returns a fresh mapping first. GetFieldTypeByIxbenoIdByHash instead reads a
 * source-ID-to-option-name table kept by AddItemToHashTable and then searches by option name.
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
    // Klasse ReasonFieldTypeMappings enthält die Aufstellung der Feldartenmappings
    public class ReasonFieldTypeMappings : List<ReasonFieldTypeMapping>
    {
        /// <summary>
        /// Maps a source ID to a target option name for GetFieldTypeByIxbenoIdByHash.
        /// </summary>
        private Hashtable _IdNameHash = null;
        
        public ReasonFieldTypeMappings()
        {
            // Created here so AddItemToHashTable and the hash lookup can run on a new list without
            // a null check.
            _IdNameHash = new Hashtable();
        }

        public void AddItemToHashTable(string key, string value)
        {
            // Duplicate keys keep the first value added.
            if (_IdNameHash.ContainsKey(key) == false)
                _IdNameHash.Add(key, value);
        }

        public ReasonFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new ReasonFieldTypeMapping();

            if (id.Trim() == string.Empty)
                return new ReasonFieldTypeMapping();

            // Indexing a Hashtable with an unknown key yields null instead of throwing.
            object entry = _IdNameHash[id];
            string value = entry == null ? null : entry.ToString();

            if (string.IsNullOrEmpty(value))
                return this[0];

            return GetFieldTypeByBelteRelOptionName(value);
        }

        /// <summary>
        /// Case-sensitive match on IxbenoFieldID. A blank ID returns before the Count check.
        /// </summary>
        public ReasonFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new ReasonFieldTypeMapping();

            if (id.Trim() == string.Empty)
                return new ReasonFieldTypeMapping();

            // Example: with no entries, "3" throws here, while "" or "  " already returned an
            // empty mapping above.
            if (Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            foreach (ReasonFieldTypeMapping mapping in this)
            {
                if (mapping.IxbenoFieldID == id)
                    return mapping;
            }

            return this[0];
        }

        public ReasonFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ReasonFieldTypeMapping mapping in this)
            {
                if (mapping.BelteRelFieldName == Name)
                    return mapping;
            }

            return this[0];
        }

        public ReasonFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ReasonFieldTypeMapping mapping in this)
            {
                // Option names are compared exactly, so "x" does not match "X".
                if (mapping.BelteRelFieldOptionName == Name)
                    return mapping;
            }

            return this[0];
        }
    }
}
