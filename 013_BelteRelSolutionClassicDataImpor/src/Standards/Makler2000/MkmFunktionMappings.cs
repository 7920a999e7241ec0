using System;
using System.Collections.Generic;
using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Function mappings. The first entry is the default for lookups that find no match.
    /// </summary>
    public class MkmFunktionMappings : List<MkmFunktionMapping>
    {
        /// <summary>
        /// Gibt ein Element der Liste MkmFunktionMappings anhand der Makler2000 ID zurück.
        /// </summary>
        /// <param name="id">Makler2000 ID des gewünschten Merkmals.</param>
        /// <returns>Ein Objekt des Typs MkmFunktionMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmFunktionMapping GetMkmByMakler2000Id(string id)
        {

            // Null, empty or whitespace IDs return a blank mapping, not the default entry.
            if (string.IsNullOrEmpty(id))
                return new MkmFunktionMapping();

            if (id.Trim() == string.Empty)
                return new MkmFunktionMapping();

            // An empty list throws only when a real ID is looked up.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            foreach (MkmFunktionMapping m in this)
            {
                // Exact string match; with duplicate IDs the first one wins.
                if (m.Makler2000FieldID == id)
                    return m;
              
            }
            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

        }
        /// <summary>
        /// Gibt ein Element der Liste MkmFunktionMappings anhand der BelteRel Name zurück. Dieses entspricht dem Merkmalsnamen.
        /// </summary>
        /// <param name="Name">MkmName</param>
        /// <returns>Ein Objekt des Typs MkmFunktionMapping, welches die Daten zum gefundenen Status enthält.</returns>
        public MkmFunktionMapping GetMkmByBelteRelName(string Name)
        {
      
            // No blank-input shortcut: an unmatched or null name returns the first entry.
            if (this.Count == 0)
                throw new Exception("Kein Merkmalsmapping vorhanden.");

            foreach(MkmFunktionMapping m in this)
                if (m.BelteRelMkmName == Name)
                    return m;
           
            // Da dies die Defaultmappingtabelle ist, dies zurückgeben
            return this[0];

          
        }
    }
}
