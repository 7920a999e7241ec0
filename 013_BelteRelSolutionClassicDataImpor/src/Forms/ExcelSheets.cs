/*
 * Dialog that lists the given sheet names in a combo box with the first one preselected; OK stores
 * the shown name in Config.ExcelCols.excelTable and closes, while Cancel clears that value.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using BelteRel.Solution.Classic.DataImport.Config;

namespace BelteRel.Solution.Classic.DataImport.Forms
{
    public partial class ExcelSheets : Form
    {
        public ExcelSheets(String[] excelSheets)
        {
            InitializeComponent();
            // Binding the array makes its order the list order, so index 0 is the first sheet
            // passed in.
            this.sheets.DataSource = excelSheets;
            this.sheets.SelectedIndex = 0;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Config.ExcelCols.excelTable = this.sheets.Text;
            Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            Config.ExcelCols.excelTable = String.Empty;
        }
    }
}
