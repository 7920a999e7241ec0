using System.Windows.Forms;

namespace AdresslinkFieldTransformer.UI
{
    /// <summary>
    /// Progress of the conversion: the users found, the progress bar and the entries that failed.
    /// </summary>
    public partial class transformationUI : Form
    {
        public transformationUI()
        {
            InitializeComponent();
        }
    }
}
