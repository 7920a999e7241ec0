/*
 * Builds a modal dialog with one labelled text box for each address column. On OK it inserts a
 * single row into the pane's main table, with a fresh DSN and the typed texts. The Columns array
 * drives both the layout and the field names written, so each text box Name must match a column of
 * that table.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ADODB;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.UserInterface.Forms.DataInput
{
    /// <summary>
    /// Takes a new record of the pane's main table (an address: salutation, name, company, street,
    /// postal code, town) in a form and writes it on OK; NewDsn is its DSN, or "" on cancel.
    /// </summary>
    public class DataInputController
    {
        private static readonly string[] Columns = { "Anrede", "Name", "Firma", "Straße", "LAND_PLZ", "Ort" };
        private readonly Typs.Pane _pane;

        public DataInputController(Typs.Pane pane)
        {
            _pane = pane;
        }

        public string NewDsn { get; private set; } = string.Empty;

        public void ShowMainForm()
        {
            // The height grows by 26 pixels per column plus 40 for margin and button, so six
            // columns give 40 + 156 = 196.
            Form form = new Form { Text = "Neuer Datensatz", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(330, 40 + 26 * Columns.Length) };
            TextBox[] boxes = Columns.Select((column, i) => new TextBox { Name = column, Location = new Point(100, 10 + 26 * i), Width = 220 }).ToArray();
            for (int i = 0; i < Columns.Length; i++) form.Controls.Add(new Label { Text = Columns[i], Location = new Point(10, 13 + 26 * i), Width = 85 });
            form.Controls.AddRange(boxes);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(245, 10 + 26 * Columns.Length) };
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            if (form.ShowDialog() != DialogResult.OK) return;

            // The condition 1=2 matches no row, so the recordset is empty and only supplies the
            // table's columns for AddNew.
            Recordset rs = Core.oFF.GetRecordset("Select * from " + _pane.ToMainTable() + " where 1=2");
            string dsn = Core.oFFUtil.NewGUID();
            rs.AddNew("DSN", dsn);
            foreach (TextBox box in boxes) rs.Fields[box.Name].Value = box.Text;
            Core.oFF.UpdateRecordset(rs);
            NewDsn = dsn;
        }
    }
}
