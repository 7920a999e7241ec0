/*
 * Lays out the characteristics dialog in code. A tree fills the left column across both rows, the
 * list sits top right, and below it a panel holds the access grid with the checkbox above it. The
 * tree and the list share one image list of four drawn squares. The form attaches no handlers, so
 * contents and click behaviour come in through its public fields.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Dialog of Merkmale: the characteristics tree by group (a click selects or deselects), the
    /// list of the selected ones, and the access rights grid with "all users".
    /// </summary>
    public class MerkmaleForm : Form
    {
        public TreeView tvMKM;
        public ListView listMKM;
        public CheckBox chkAll;
        public UltraGrid ugSecurity;

        public MerkmaleForm()
        {
            // Images 0 folder open, 1 folder closed, 2 selected, 3 not selected (drawn placeholders).
            ImageList images = new ImageList();
            // The order of the colours fixes image indexes 0 to 3 as named in the comment above,
            // so reordering them swaps which picture the tree and the list show.
            foreach (Color color in new[] { Color.Gold, Color.DarkGoldenrod, Color.Green, Color.White })
            {
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    // Each square is 12 by 12 pixels, inset by 2 pixels inside the 16-pixel image.
                    g.FillRectangle(new SolidBrush(color), 2, 2, 12, 12);
                    g.DrawRectangle(Pens.Gray, 2, 2, 12, 12);
                }
                images.Images.Add(image);
            }
            tvMKM = new TreeView { Dock = DockStyle.Fill, ImageList = images, Name = "tvMKM" };
            listMKM = new ListView { Dock = DockStyle.Fill, View = View.List, SmallImageList = images, Name = "listMKM" };
            chkAll = new CheckBox { Dock = DockStyle.Top, Text = "Alle Benutzer anzeigen", Name = "chkAll" };
            ugSecurity = new UltraGrid { Dock = DockStyle.Fill, Name = "ugSecurity" };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            Panel security = new Panel { Dock = DockStyle.Fill };
            // Docking runs from the last control in the collection to the first, so chkAll, added
            // last, takes the top edge and the grid fills the rest below it.
            security.Controls.AddRange(new Control[] { ugSecurity, chkAll });
            table.Controls.Add(tvMKM, 0, 0);
            // Spanning both rows gives the tree the whole left column, while the right column
            // splits 60 to 40 between the list and the security panel.
            table.SetRowSpan(tvMKM, 2);
            table.Controls.Add(listMKM, 1, 0);
            table.Controls.Add(security, 1, 1);
            Controls.AddRange(new Control[] { table, ok });
            AcceptButton = ok;
            Text = "Merkmale";
            ClientSize = new Size(700, 500);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
