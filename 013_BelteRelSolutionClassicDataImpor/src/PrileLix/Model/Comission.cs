using System.Xml;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// Plain data holder for commission values; every member is a public string field tagged with
    /// an ObvaLix column name and type.
    /// </summary>
    public class Comission
    {
        /// <summary>
        /// The only member with an explicit XML attribute name; the others serialize under their
        /// member names.
        /// </summary>
        [ObvaLixAttribute("Provision inkl. MWST", "string")]
        [XmlAttribute("InclVAT")]
        public string InclVAT;

        [ObvaLixAttribute("PROV_ANB", "string", 20)]
        public string Prospect;

        [ObvaLixAttribute("PROV_Int", "string", 20)]
        public string Supplier;

        [ObvaLixAttribute("PROV_Quelle", "string", 20)]
        public string Source;

        [ObvaLixAttribute("PROV_Eigene", "string", 20)]
        public string Own;

        [ObvaLixAttribute("PROV_Partner", "string", 20)]
        public string Partner;

        [ObvaLixAttribute("PROV_MITARBEITER", "string", 20)]
        public string Employee;

    }
}
