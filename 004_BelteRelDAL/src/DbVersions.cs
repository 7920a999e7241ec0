/*
 * Holds numbered database version constants; currently only V301, whose value is 301.
 */
namespace BelteRel.DAL
{
    public static class DbVersions
    {
        #region Db Versions

        public const int V301 = 301;

        #endregion
    }
}
