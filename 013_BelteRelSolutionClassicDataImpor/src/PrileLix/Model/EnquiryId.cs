/*
 * Extends Id with three dsn-tagged string fields: Address, Project and EnquiryCategoryId.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class EnquiryId : Id
    {
        [ObvaLixAttribute("AD_DSN", "dsn")]
        public string Address;
        [ObvaLixAttribute("Projekte_DSN", "dsn")]
        public string Project;
        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string EnquiryCategoryId;
    }
}
