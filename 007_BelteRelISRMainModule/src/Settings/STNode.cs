namespace BelteRel.ISR.MainModule.Settings
{
    /// <summary>
    /// Base of the nodes under ISRSettings.
    /// </summary>
    public abstract class STNode : ISRBaseNode
    {
        public ISRSettings Settings
        {
            get { return Root().Settings; }
        }
    }
}
