/*
 * Extends Id with seven string fields. Six are tagged dsn: Parent, EstateCategoryId,
 * AddressProspect, AddressSource, Enquiry and Project. Partner is tagged string with length 150.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class EstateId : Id
    {
        [ObvaLixAttribute("OBJ_DSN", "dsn")]
        public string Parent;
        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string EstateCategoryId;
        [ObvaLixAttribute("Kollege_Kennung", "string", 150)]
        public string Partner;
        [ObvaLixAttribute("AD_Anbieter_DSN", "dsn")]
        public string AddressProspect;
        [ObvaLixAttribute("AD_Kollege_DSN", "dsn")]
        public string AddressSource;
        [ObvaLixAttribute("ANF_DSN", "dsn")]
        public string Enquiry;
        [ObvaLixAttribute("Projekte_DSN", "dsn")]
        public string Project;
    }
}
