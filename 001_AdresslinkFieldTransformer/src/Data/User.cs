/*
 * One row of the user grid, filled from the grouped query: OldEntry is the entry text, NewEntry
 * the composed address text, and AdDsn is empty when no address matched.
 */
namespace AdresslinkFieldTransformer.Data
{
    public class user
    {
        private string _oldEntry = string.Empty;
        private string _userName = string.Empty;
        private string _adDsn = string.Empty;
        private string _newEntry = string.Empty;
        public string OldEntry
        {
            get { return _oldEntry; }
            set { _oldEntry = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string AdDsn
        {
            get { return _adDsn; }
            set { _adDsn = value; }
        }
        public string NewEntry
        {
            get { return _newEntry; }
            set { _newEntry = value; }
        }
    }
}
