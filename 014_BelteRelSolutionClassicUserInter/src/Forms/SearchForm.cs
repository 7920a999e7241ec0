/*
 * Shows a DataTable of search hits in a read-only grid that selects whole rows. OnLoad binds dT
 * and puts the pane into the title, so both fields have to be set before the form is shown. Take
 * builds ResultDSN from the DSN column of the selected rows and closes the form with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// List of the hits of Search: a double click or OK takes the selected rows' DSNs (several
    /// joined by '|') into ResultDSN; Abbrechen leaves it "".
    /// </summary>
    public class SearchForm : Form
    {
        public DataGridView dataGridView;
        public DataTable dT;
        public Typs.Pane Pane;
        public string ResultDSN = "";

        public SearchForm()
        {
            dataGridView = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells, Name = "dataGridView" };
            // The header row has index -1, so a double click on a column header takes no result.
            dataGridView.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Take(); };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Right };
            ok.Click += (s, e) => Take();
            Button cancel = new Button { Text = "Abbrechen", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(3) };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.AddRange(new Control[] { dataGridView, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(600, 360);
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "Suchergebnis " + Pane;
            dataGridView.DataSource = dT;
            base.OnLoad(e);
        }

        private void Take()
        {
            // With MultiSelect off, at most one row is selected, so the result is a single DSN, or
            // "" when nothing is selected. Each DSN is read through the row's bound DataRowView,
            // so dT needs a DSN column.
            ResultDSN = string.Join("|", dataGridView.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => ((DataRowView)r.DataBoundItem)["DSN"].ToString()));
            DialogResult = DialogResult.OK;
        }
    }
}
