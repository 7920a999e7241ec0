using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Forms
{
    /// <summary>
    /// Main window of the Excel import. The Controller fills it and handles its buttons: the state
    /// of the settings, the field and title mapping, the progress and the last message.
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }
    }
}
