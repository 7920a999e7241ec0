/*
 * Declares an enumeration whose only member is DSN.
 */
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    public enum MappingResultType
    {
        DSN,
    }
}
