/*
 * Extends Id with one dsn-tagged string field, Activity.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class ArchiveId : Id
    {
        [ObvaLixAttribute("AKT_DSN", "dsn")]
        public string Activity;
    }
}
