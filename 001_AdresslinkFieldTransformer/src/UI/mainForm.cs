using System.Windows.Forms;

namespace AdresslinkFieldTransformer.UI
{
    /// <summary>
    /// Shows the result of each check of the contact field (text and check/error image) and the hint.
    /// </summary>
    public partial class mainForm : Form
    {
        public mainForm()
        {
            InitializeComponent();
        }
    }
}
