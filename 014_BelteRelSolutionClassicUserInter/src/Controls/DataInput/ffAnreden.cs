/*
 * Defines FFAnrede, an entry of three strings, and FFAnreden, a list of such entries with no
 * behaviour beyond List<FFAnrede>.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.UserInterface.Controls.DataInput
{
    /// <summary>
    /// The empty constructor makes a new instance start as an empty list.
    /// </summary>
    public class FFAnreden : List<FFAnrede>
    {
        public FFAnreden()
        {

        }
    }
    public class FFAnrede
    {
        public FFAnrede(string kurz, string anrede, string briefanrede)
        {
            _anredeKurz = kurz;
            _anrede = anrede;
            _briefAnrede = briefanrede;
        }

        /// <summary>
        /// The only constructor assigns all three fields, so these string.Empty initializers are
        /// always replaced by its arguments, including null.
        /// </summary>
        private string _anredeKurz = string.Empty;
        public string AnredeKurz
        {
            get { return _anredeKurz; }
            set { _anredeKurz = value; }
        }

        private string _anrede = string.Empty;
        public string Anrede
        {
            get { return _anrede; }
            set { _anrede = value; }
        }

        private string _briefAnrede = string.Empty;
        public string BriefAnrede
        {
            get { return _briefAnrede; }
            set { _briefAnrede = value; }
        }
    }
}
