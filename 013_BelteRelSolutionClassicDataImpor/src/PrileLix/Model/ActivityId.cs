/*
 * Extends Id with dsn-tagged string fields named Parent, Address, AddressSecond, Estate, Project,
 * ActivityTypeId and ActivityCategoryId.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class ActivityId : Id
    {
        [ObvaLixAttribute("Akt_DSN", "dsn")]
        public string Parent;
        [ObvaLixAttribute("AD_DSN", "dsn")]
        public string Address;
        [ObvaLixAttribute("AD_B_DSN", "dsn")]
        public string AddressSecond;
        [ObvaLixAttribute("OBJ_DSN", "dsn")]
        public string Estate;
        [ObvaLixAttribute("Projekte_DSN", "dsn")]
        public string Project;
        [ObvaLixAttribute("Art_DSN", "dsn")]
        public string ActivityTypeId;
        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string ActivityCategoryId;
    }
}
