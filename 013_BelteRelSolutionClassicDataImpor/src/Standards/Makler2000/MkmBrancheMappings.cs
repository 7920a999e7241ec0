using System;
using System.Collections.Generic;
using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Industry mappings. The first entry is the default for lookups that find no match.
    /// </summary>
    public class MkmBrancheMappings : List<MkmBrancheMapping>
    {
        /// <summary>
        /// Gibt ein Element der Liste MkmBrancheMappings anhand der Makler2000 ID zurück.
        /// </summary>
        /// <param name="id">Makler2000 ID des gewünschten Merkmals.</param>
        /// <returns>Ein Objekt des Typs MkmBrancheMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmBrancheMapping GetMkmByMakler2000Id(string id)
        {

            // Null, empty or whitespace IDs return a blank mapping, not the default entry.
            if (string.IsNullOrEmpty(id))
                return new MkmBrancheMapping();

            if (id.Trim() == string.Empty)
                return new MkmBrancheMapping();

            // An empty list throws only when a real ID is looked up.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            foreach (MkmBrancheMapping m in this)
            {
                // Exact string match; with duplicate IDs the first one wins.
                if (m.Makler2000FieldID == id)
                    return m;
              
            }
            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

        }
        /// <summary>
        /// Gibt ein Element der Liste MkmBrancheMappings anhand der BelteRel Name zurück. Dieses entspricht dem Merkmalsnamen.
        /// </summary>
        /// <param name="Name">MkmName</param>
        /// <returns>Ein Objekt des Typs MkmBrancheMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmBrancheMapping GetMkmByBelteRelName(string Name)
        {
      
            // No blank-input shortcut: an unmatched or null name returns the first entry.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            foreach(MkmBrancheMapping m in this)
                if (m.BelteRelMkmName == Name)
                    return m;
           
            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

          
        }
    }
}
