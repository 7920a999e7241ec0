/*
 * Fills the control with one label, docked to fill it and centered both ways, which shows the
 * root's translation of the no-records message.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BelteRel.ISR.MainModule.Controls
{
    /// <summary>
    /// Shown by InquiryClientArea instead of the result grid while the selection has no records.
    /// </summary>
    public class InquiryClientEmptyDataControl : XtraUserControl
    {
        private LabelControl lbText;

        public InquiryClientEmptyDataControl(ISRRootNode root)
        {
            this.lbText = new LabelControl();
            this.lbText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lbText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // With auto size off, Dock Fill can stretch the label, so the text is centered within
            // the whole control.
            this.lbText.AutoSizeMode = LabelAutoSizeMode.None;
            this.lbText.Dock = DockStyle.Fill;
            this.lbText.Name = "lbText";
            this.lbText.Text = root.TranslateString("Es sind keine Datensätze vorhanden.");
            this.Controls.Add(this.lbText);
            this.Name = "InquiryClientEmptyDataControl";
        }
    }
}
