namespace BelteRel.ISR.MainModule.Settings.AdditionalColumns
{
    /// <summary>
    /// One extra result-list column of the INI entry ADDITIONAL_COLn: the record kind (InqEst),
    /// the target field and the column caption.
    /// </summary>
    public class STAdditionalColumn : STNode
    {
        public string InqEst
        {
            get { return GetValue(() => InqEst); }
            set { SetValue(() => InqEst, value); }
        }

        public string Target
        {
            get { return GetValue(() => Target); }
            set { SetValue(() => Target, value); }
        }

        public string Caption
        {
            get { return GetValue(() => Caption); }
            set { SetValue(() => Caption, value); }
        }
    }
}
