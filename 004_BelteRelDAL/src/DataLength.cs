namespace BelteRel.DAL
{
    /// <summary>
    /// Column widths that text values are cut to before they are written.
    /// </summary>
    internal static class DataLength
    {
        public const int _254 = 254;
    }
}
