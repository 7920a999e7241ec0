/*
 * Declares EstateImporter, a BaseImporter subtype with a public, parameterless Import method.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.ModelData
{
    public class EstateImporter : BaseImporter
    {

        public void Import()
        {
        }

    }

}
