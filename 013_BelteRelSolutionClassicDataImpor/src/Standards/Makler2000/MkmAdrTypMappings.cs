using System;
using System.Collections.Generic;
using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Address type mappings. The first entry is the default for lookups that find no match.
    /// </summary>
    public class MkmAdrTypMappings : List<MkmAdrTypMapping>
    {
        /// <summary>
        /// Gibt ein Element der Liste MkmAdrTypMappings anhand der Makler2000 ID zurück.
        /// </summary>
        /// <param name="id">Makler2000 ID des gewünschten Merkmals.</param>
        /// <returns>Ein Objekt des Typs MkmAdrTypMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmAdrTypMapping GetMkmByMakler2000Id(string id)
        {

            // Null, empty or whitespace IDs return a blank mapping rather than the default entry.
            if (string.IsNullOrEmpty(id))
                return new MkmAdrTypMapping();

            if (id.Trim() == string.Empty)
                return new MkmAdrTypMapping();

            // An empty list throws only when a real ID is looked up.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            // Exact string match; with duplicate IDs the first one wins.
            foreach (MkmAdrTypMapping m in this)
                if (m.Makler2000FieldID == id)
                    return m;

            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

        }

        /// <summary>
        /// Gibt ein Element der Liste MkmAdrTypMappings anhand der BelteRel Name zurück. Dieser entspricht dem Merkmalsnamen.
        /// </summary>
        /// <param name="Name">MkmName</param>
        /// <returns>Ein Objekt des Typs MkmAdrTypMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmAdrTypMapping GetMkmByBelteRelName(string Name)
        {

            // No blank-input shortcut: an unmatched or null name returns the first entry.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            foreach (MkmAdrTypMapping m in this)
                if (m.BelteRelMkmName == Name)
                    return m;

            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];


        }
    }
}
