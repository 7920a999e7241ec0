/*
 * Empty settings class; every member it has comes from the Settings base.
 */
using BelteRel.Solution.Classic.Library;

namespace AdresslinkFieldTransformer.Configuration
{
    public class MainConfig : Settings
    {
        #region Constructors

        #endregion
    }
}
