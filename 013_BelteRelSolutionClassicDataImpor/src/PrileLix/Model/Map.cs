namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// Diese Klasse dient zum mappen von Werten aus einem Sourcesystem auf Felder des BelteRels
    /// </summary>
    public class Map
    {
        /// <summary>
        /// Der Wert, welcher im FF gepflegt ist
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Intern")]
        public string Intern;

        /// <summary>
        /// Der Wert der Sourcedatenbank
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Extern")]
        public string Extern;

        public Map()
        {
        }

        /// <summary>
        /// The constructor takes extern first and then intern, the reverse of the field order.
        /// </summary>
        public Map(string _extern, string _intern)
        {
            this.Intern = _intern;
            this.Extern = _extern;
        }
    }
}
