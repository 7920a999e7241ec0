using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms.Cockpit
{
    /// <summary>
    /// The cockpit window: the time of the last data load on top, the page shown below; the
    /// controller drives it through its timers and keys.
    /// </summary>
    public class CockpitMain : Form
    {
        public Timer dataLoadTimer;
        public Timer pageTimer;
        public TableLayoutPanel tableMain;
        public Label lLastUpdate;

        public CockpitMain()
        {
            dataLoadTimer = new Timer();
            pageTimer = new Timer();
            lLastUpdate = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleRight, Name = "lLastUpdate" };
            tableMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2, Name = "tableMain" };
            tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableMain.Controls.Add(lLastUpdate, 0, 0);
            Controls.Add(tableMain);
            KeyPreview = true;
            Text = "Cockpit";
            Size = new System.Drawing.Size(800, 600);
        }
    }
}
