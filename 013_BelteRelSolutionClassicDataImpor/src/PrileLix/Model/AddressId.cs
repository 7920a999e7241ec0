/*
 * Extends Id with one dsn-tagged string field, Parent.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class AddressId : Id
    {
        [ObvaLixAttribute("AD_DSN", "dsn")]
        public string Parent;
    }
}
