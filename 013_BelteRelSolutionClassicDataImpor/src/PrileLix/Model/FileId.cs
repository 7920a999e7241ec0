/*
 * Extends Id with one dsn-tagged string field, FileCategoryId.
 */
using System.Xml.Serialization;


namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class FileId: Id
    {
        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string FileCategoryId;
    }
}
