/*
 * Edits one inquiry detail through a single text box. OnInitialized hooks Enter and leaving the
 * box to commitValue. commitValue writes through the virtual SaveTo and then raises the change
 * notification, but only when the trimmed text differs from the stored Input. LoadFrom fills the
 * box from the detail. QuickSelDateControl reuses this flow and overrides only SaveTo.
 */
namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    using System;
    using System.Windows.Forms;
    using DataSet.Inquiries;

    /// <summary>
    /// Quick selection for a text field: the input is written to the inquiry detail when the user
    /// presses Enter or leaves the box, and only if it changed.
    /// </summary>
    public class QuickSelTextControl : QuickSelBaseControl
    {
        #region Ctor

        /// <summary>
        /// Builds the designer controls so txtValue exists before OnInitialized hooks its events.
        /// </summary>
        public QuickSelTextControl()
        {
            InitializeComponent();
        }

        #endregion

        #region OnInitialized

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Pressing Enter and then leaving both reach commitValue, yet the value is saved once.
            // After the first save Input equals the trimmed text, so the second call returns
            // early.
            txtValue.KeyDown += txtValue_KeyDown;
            txtValue.Leave += txtValue_Leave;
        }

        #endregion

        #region Events

        private void txtValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                commitValue();
        }

        private void txtValue_Leave(object sender, EventArgs e)
        {
            commitValue();
        }

        private void commitValue()
        {
            // The trimmed text is compared with the stored Input, with null counting as empty. For
            // example, "  Nord " against "Nord" is no change, so neither SaveTo nor the
            // notification runs.
            if (txtValue.Text.Trim() == (InquiryDet.Input ?? string.Empty))
                return;

            // SaveTo is virtual, so a subclass's version runs here; the notification comes only
            // after the detail is written.
            SaveTo(InquiryDet);
            NotifyQuickSelValueChanged();
        }

        #endregion

        #region LoadFrom / SaveTo

        /// <summary>
        /// The input as typed; the range columns hold it upper-cased, as the combo control stores
        /// its option.
        /// </summary>
        protected override void SaveTo(DSInquiryDet inquiryDet)
        {
            // base.SaveTo runs first, so the fields set below override anything it wrote.
            base.SaveTo(inquiryDet);

            string input = txtValue.Text.Trim();
            inquiryDet.Input = input;
            // For example, "Nord" gives Input "Nord" and FromInput and ToInput "NORD". Both
            // numbers are reset to 0, so no numeric range from an earlier value stays.
            inquiryDet.FromInput = input.ToUpper();
            inquiryDet.ToInput = input.ToUpper();
            inquiryDet.FromNumber = 0;
            inquiryDet.ToNumber = 0;
        }

        protected override void LoadFrom(DSInquiryDet inquiryDet)
        {
            base.LoadFrom(inquiryDet);

            // A null Input shows as an empty box. This matches commitValue's null-as-empty
            // comparison, so loading and then leaving saves nothing.
            txtValue.Text = inquiryDet.Input ?? string.Empty;
        }

        #endregion

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        protected internal DevExpress.XtraEditors.TextEdit txtValue;

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtValue = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // panelControl1
            //
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.txtValue);
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 22);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new Padding(0, 5, 5, 5);
            this.panelControl1.Size = new System.Drawing.Size(188, 80);
            this.panelControl1.TabIndex = 14;
            //
            // txtValue
            //
            this.txtValue.Dock = DockStyle.Top;
            this.txtValue.Location = new System.Drawing.Point(0, 5);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(183, 20);
            this.txtValue.TabIndex = 1;
            //
            // QuickSelTextControl
            //
            this.Controls.Add(this.panelControl1);
            this.Name = "QuickSelTextControl";
            this.Controls.SetChildIndex(this.panelControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
