/*
 * Extends Id with four dsn-tagged string fields: a category id and three address fields named
 * Contractor, Association and Broker.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class ContractId : Id
    {
        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string ContractCategoryId;
        [ObvaLixAttribute("AD_Nehmer_DSN", "dsn")]
        public string Contractor;
        [ObvaLixAttribute("AD_Gesellschaft_DSN", "dsn")]
        public string Association;
        [ObvaLixAttribute("AD_Vermittler_DSN", "dsn")]
        public string Broker;
    }
}
