/*
 * Named characteristic serialized as a Name attribute; the parameterless constructor, needed by
 * XmlSerializer, starts with an empty name.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Characteristic
    {
        [XmlAttribute("Name")]
        public string Name;

        public Characteristic() { Name = ""; }
 
        public Characteristic(string name)
        {
            Name = name; 
        }
    }
}
