using System.Windows.Forms;

namespace MLSDoppelnachweis
{
    /// <summary>
    /// Forms für die Statusinformationen.
    /// </summary>
    public partial class StatusForm : Form
    {
       /// <summary>
       /// Constructor
       /// </summary>
        public StatusForm()
        {
            // Creates the progress bar that the controller updates.
            InitializeComponent();
        }
    }
}
