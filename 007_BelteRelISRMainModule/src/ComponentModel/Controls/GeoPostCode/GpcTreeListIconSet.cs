namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode
{
    /// <summary>
    /// Indexes into the state image list of the geo tree.
    /// </summary>
    internal enum GpcTreeListIconSet
    {
        Globe
    }
}
