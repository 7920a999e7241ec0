namespace BelteRel.ISR.MainModule.DataSet
{
    /// <summary>
    /// Base of the data set's list nodes; ISRDataSet.Refresh calls RefreshData on each of them.
    /// </summary>
    public abstract class DSBaseNode : ISRBaseNode
    {
        protected internal virtual void RefreshData()
        {
        }

        public ISRDataSet DataSet
        {
            get { return Root().DataSet; }
        }
    }
}
