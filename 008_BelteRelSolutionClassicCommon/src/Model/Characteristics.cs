/*
 * List of characteristics with name-based helpers that ignore empty names and compare names
 * case-insensitively.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Characteristics : List<Characteristic>
    {
        public void Add(string name)
        {
            // Null or empty names are silently ignored.
            if (!string.IsNullOrEmpty(name))
            {
                Add(new Characteristic(name));
            }
        }

        public Characteristic Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            foreach (Characteristic item in this)
            {
                // Comparison uses ToUpper, so Red and RED match; the first match is returned.
                if (item.Name.ToUpper() == name.ToUpper())
                {
                    return item;
                }
            }
            return null;
        }

        public void Add(Characteristics characteristics)
        {
            foreach (Characteristic item in characteristics)
            {
                // Merges in new copies of names not yet present; with Red present, RED is skipped.
                if (!string.IsNullOrEmpty(item.Name) && Find(item.Name) == null)
                {
                    Add(item.Name);
                }
            }
        }
    }
}
