/*
 * Holds one mutable row with an index, a DSN string, a group-or-user type, icon fields, a name and
 * two boolean flags. No member validates or links the fields, so setting one never changes
 * another.
 */
namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    public class SicherheitDataItem
    {
        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        private string _dsn;
        public string DSN
        {
            get { return _dsn; }
            set { _dsn = value; }
        }

        /// <summary>
        /// Starts as user, although the enum's zero value is group, so a new item counts as user
        /// until Typ is set.
        /// </summary>
        private SecurityTyp _typ = SecurityTyp.user;
        public SecurityTyp Typ
        {
            get { return _typ; }
            set { _typ = value; }
        }
        public enum SecurityTyp
        {
            group,
            user
        }

        /// <summary>
        /// Kept as a string with default "5", while Icon and Name default to empty strings.
        /// </summary>
        private string _iconIndex = "5";
        public string IconIndex
        {
            get { return _iconIndex; }
            set { _iconIndex = value; }
        }
        private string _icon = string.Empty;
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Lesen and Voll both start as false.
        /// </summary>
        private bool _lesen;
        public bool Lesen
        {
            get { return _lesen; }
            set { _lesen = value; }
        }

        private bool _voll;
        public bool Voll
        {
            get { return _voll; }
            set { _voll = value; }
        }
    }
}
