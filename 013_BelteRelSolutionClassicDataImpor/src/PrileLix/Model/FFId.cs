/*
 * Holds the identifier strings of an imported record, each field tagged with an ObvaLixAttribute
 * that carries a label, a type name and, on some fields, a number. ProjectId adds two more
 * dsn-typed fields.
 */
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Id
    {
        [ObvaLixAttribute("Kennung", "string", 10)]
        public string FF;

        [ObvaLixAttribute("##Extren", "string", -1)]
        public string Extern;

        [ObvaLixAttribute("DSN", "dsn")]
        public string Dsn;

        [ObvaLixAttribute("##Prefix", "string", -1)]
        public string Prefix;


        /// <summary>
        /// Returns FF after passing it through FFUtil.KillBlanks.
        /// </summary>
        public string GetFFWithOutBlank()
        {
            return FFUtil.KillBlanks(FF);
        }


    }

    public class ProjectId : Id
    {
        [ObvaLixAttribute("Projekte_DSN", "dsn")]
        public string Parent;

        [ObvaLixAttribute("EMSK_DSN", "dsn")]
        public string ProjectCategoryId;

    }
}
