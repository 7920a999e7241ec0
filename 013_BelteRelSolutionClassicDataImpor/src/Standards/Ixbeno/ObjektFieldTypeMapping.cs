namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Zuordnung einer Objekt-Feldart aus Ixbeno zu einer Feldart in BelteRel
    /// </summary>
    public class ObjektFieldTypeMapping
    {
        private string _ixbenoFieldID = string.Empty;
        private string _belteRelFieldName = string.Empty;

        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set { _ixbenoFieldID = value; }
        }

        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set { _belteRelFieldName = value; }
        }
    }
}
