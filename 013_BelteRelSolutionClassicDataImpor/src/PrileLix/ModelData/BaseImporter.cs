/*
 * Declares BaseImporter, an empty base type with only a parameterless constructor; EstateImporter
 * derives from it.
 */
using Infragistics.Win.UltraWinEditors;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;

using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.ModelData
{
    public class BaseImporter
    {

        public BaseImporter()
        {
        }
        
    }

}
