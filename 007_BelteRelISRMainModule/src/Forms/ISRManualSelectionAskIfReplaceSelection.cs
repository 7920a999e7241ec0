/*
 * The static helper builds the dialog, translates its controls through the root node's language
 * pack, shows it modally and maps the dialog result to a ManualSelectionAddType. Yes maps to Add
 * and No maps to Replace.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BelteRel.ISR.MainModule.Enums;

namespace BelteRel.ISR.MainModule.Forms
{
    /// <summary>
    /// Asks whether manually chosen records are added to the existing selection or replace it;
    /// closing the dialog any other way cancels.
    /// </summary>
    internal class ISRManualSelectionAskIfReplaceSelection : XtraForm
    {
        /// <summary>
        /// With a null parent the dialog is shown without an owner. Enter presses btnAdd, the
        /// AcceptButton, so it answers Add. Escape hits the CancelButton and ends in the default
        /// branch.
        /// </summary>
        internal static ManualSelectionAddType AskUserIfManualSelectionReplaceOrAdd(IWin32Window parent, ISRRootNode rootNode)
        {
            // The using block disposes the form after the result has been read.
            using (ISRManualSelectionAskIfReplaceSelection frm = new ISRManualSelectionAskIfReplaceSelection(rootNode))
            {
                switch (parent != null ? frm.ShowDialog(parent) : frm.ShowDialog())
                {
                    case DialogResult.Yes:
                        return ManualSelectionAddType.Add;
                    case DialogResult.No:
                        return ManualSelectionAddType.Replace;
                    default:
                        return ManualSelectionAddType.Cancel;
                }
            }
        }

        internal ISRManualSelectionAskIfReplaceSelection(ISRRootNode rootNode)
        {
            InitializeComponent();

            // This runs after InitializeComponent because the controls must exist before they are
            // translated.
            rootNode.FFApplication.LanguagePack.TranslateControls(this);
        }

        #region Designer

        private LabelControl lblText;
        private SimpleButton btnAdd;
        private SimpleButton btnReplace;
        private SimpleButton btnCancel;

        private void InitializeComponent()
        {
            this.lblText = new LabelControl();
            this.btnAdd = new SimpleButton();
            this.btnReplace = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblText.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblText.Location = new System.Drawing.Point(14, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(380, 40);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Die Selektion enthält bereits Datensätze. Sollen die gewählten Datensätze hinzugefügt werden oder die Selektion ersetzen?";
            // 
            // btnAdd
            // 
            this.btnAdd.DialogResult = DialogResult.Yes;
            this.btnAdd.Location = new System.Drawing.Point(142, 64);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Hinzufügen";
            // 
            // btnReplace
            // 
            this.btnReplace.DialogResult = DialogResult.No;
            this.btnReplace.Location = new System.Drawing.Point(228, 64);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(80, 23);
            this.btnReplace.TabIndex = 2;
            this.btnReplace.Text = "Ersetzen";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(314, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // ISRManualSelectionAskIfReplaceSelection
            // 
            this.AcceptButton = this.btnAdd;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(408, 98);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ISRManualSelectionAskIfReplaceSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manuelle Selektion";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
