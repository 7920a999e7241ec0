/*
 * A wait animation is docked left beside a label. The constructor translates the label text
 * through the ISR root node when one is registered.
 */
using System.Drawing;
using System.Windows.Forms;
using BelteRel.Common.Nodes;
using DevExpress.XtraEditors;

namespace BelteRel.ISR.MainModule.Forms
{
    /// <summary>
    /// Small borderless "please wait" window; ISRProgressInfoManager shows and hides it on its own
    /// UI thread.
    /// </summary>
    internal class ISRProgressForm : XtraForm
    {
        private PictureBox picWait;
        private LabelControl lbWait;

        public ISRProgressForm()
        {
            InitializeComponent();

            // The root is looked up by its fixed id, so the form needs no arguments. Without a
            // root the German default text stays.
            ISRRootNode root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
            if (root != null)
                lbWait.Text = root.TranslateString(lbWait.Text);
        }

        private void InitializeComponent()
        {
            this.picWait = new PictureBox();
            this.lbWait = new LabelControl();
            this.SuspendLayout();
            // 
            // picWait
            // 
            this.picWait.Dock = DockStyle.Left;
            this.picWait.Image = global::BelteRel.ISR.MainModule.Properties.Resources.loading_indicator;
            this.picWait.Name = "picWait";
            this.picWait.Size = new Size(40, 50);
            this.picWait.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // lbWait
            // 
            this.lbWait.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbWait.AutoSizeMode = LabelAutoSizeMode.None;
            this.lbWait.Dock = DockStyle.Fill;
            this.lbWait.Name = "lbWait";
            this.lbWait.Text = "Bitte warten ...";
            // 
            // ISRProgressForm
            // 
            this.ClientSize = new Size(180, 50);
            this.Controls.Add(this.lbWait);
            this.Controls.Add(this.picWait);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ISRProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
