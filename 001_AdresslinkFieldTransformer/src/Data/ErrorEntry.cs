/*
 * One row of the error grid, which doConvert fills for each deleted entry. It takes the object's
 * Kennung, Intern, Aktiv and FARCHIV columns, with Aktiv and Archiv parsed to integers.
 * AlterBetreuer holds the entry's former text.
 */
namespace AdresslinkFieldTransformer.Data
{
    public class ErrorEntry
    {
        private string _objKennung = string.Empty;
        private string _objIntern = string.Empty;
        private string _alterBetreuer = string.Empty;
        private int _aktiv;
        private int _archiv;

        public string ObjKennung
        {
            get { return _objKennung; }
            set { _objKennung = value; }
        }
        public string ObjIntern
        {
            get { return _objIntern; }
            set { _objIntern = value; }
        }
        public int Aktiv
        {
            get { return _aktiv; }
            set { _aktiv = value; }
        }
        public int Archiv
        {
            get { return _archiv; }
            set { _archiv = value; }
        }
        public string AlterBetreuer
        {
            get { return _alterBetreuer; }
            set { _alterBetreuer = value; }
        }
    }
}
