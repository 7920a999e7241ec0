using System;
using System.Collections;
using System.Collections.Generic;
using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// List of activity type mappings. The first entry serves as the default whenever a lookup
    /// finds no match, so the order of entries matters.
    /// </summary>
    public class ActivityTypeMappings : List<ActivityTypeMapping>
    {

        // Variablen
        private Hashtable _IdNameHash;


        // Konstruktor
        public ActivityTypeMappings()
        {
            // Maps source IDs to target names for the hash-based lookup. Without
            // AddItemToHashTable calls, every hash lookup falls back to the first entry.
            this._IdNameHash = new Hashtable();
        }


        /// <summary>
        /// Fügt Eintrag zur Hashliste hinzu.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddItemToHashTable(string key, string value)
        {
            // The first value added for a key wins; later duplicates are ignored rather than
            // throwing.
            if (!this._IdNameHash.ContainsKey(key))
                this._IdNameHash.Add(key, value);
        }

        /// <summary>
        /// Looks up the target name by source ID and then resolves it by name. An empty, null or
        /// whitespace ID gives a new blank mapping, not the default.
        /// </summary>
        public ActivityTypeMapping GetActivityTypeByMakler2000IdByHash(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new ActivityTypeMapping();

            if (id.Trim() == string.Empty)
                return new ActivityTypeMapping();

            // Hashtable returns null for an unknown key, and Convert.ToString(null) gives an empty
            // string, which leads to the default below.
            string activityTypeName = Convert.ToString(this._IdNameHash[id]);

            // Unknown ID: this[0] throws ArgumentOutOfRangeException on an empty list, since there
            // is no Count check here.
            if (string.IsNullOrEmpty(activityTypeName))
                return this[0];

            return this.GetActivityTypeByBelteRelName(activityTypeName);
        }

      

        /// <summary>
        /// Gibt ein Element der Liste ActivityTypeMappings anhand der Makler2000 ID zurück.
        /// </summary>
        /// <param name="id">Makler2000 ID der gewünschten Aktivitätenart.</param>
        /// <returns>Ein Objekt des Typs ActivityTypeMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public ActivityTypeMapping GetActivityTypeByMakler2000Id(string id)
        {

            // Null, empty or whitespace IDs yield a blank mapping rather than the default entry.
            if (string.IsNullOrEmpty(id))
                return new ActivityTypeMapping();

            if (id.Trim() == string.Empty)
                return new ActivityTypeMapping();

            // An empty list is an error only once a real ID is given.
            if (this.Count == 0)
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");

            // Exact, case-sensitive comparison; the first match wins if IDs repeat.
            foreach (ActivityTypeMapping m in this)
                if (m.IxbenoFieldID == id)
                    return m;

            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

        }


        /// <summary>
        /// Gibt ein Element der Liste ActivityTypeMappings anhand des BelteRel Namens zurück.
        /// </summary>
        /// <param name="Name">Name der Aktivitätenart in BelteRel.</param>
        /// <returns>Ein Objekt des Typs ActivityTypeMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public ActivityTypeMapping GetActivityTypeByBelteRelName(string Name)
        {

            // No blank-input shortcut here: a null or empty name that matches no entry returns the
            // default entry.
            if (this.Count == 0)
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");

            foreach (ActivityTypeMapping m in this)
                if (m.BelteRelFieldName == Name)
                    return m;

            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];


        }

    }
}
