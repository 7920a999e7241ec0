/*
 * The constructor turns each row of the searcher's DataTable into one line of a checked list and
 * keeps that row's DSN in _dsns at the same index. GetRecords shows the dialog modally and maps
 * the ticked indices back through that parallel list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BelteRel.ISR.MainModule.ManualSelection;

namespace BelteRel.ISR.MainModule.Forms
{
    /// <summary>
    /// Lists the records a manual-selection search found and returns the DSNs of the ticked ones;
    /// Cancel returns null.
    /// </summary>
    internal class ISRManualSelectionChooseRecordForm : XtraForm
    {
        /// <summary>
        /// Columns of the estate (OBJ) and contact (AD) searches shown in each entry, where present.
        /// </summary>
        private static readonly string[] _shownColumns = { "Kennung", "Intern", "Firma", "Name", "Straße", "LAND_PLZ", "Ort", "Land_Plz_Ort", "Vermarktungsart" };

        /// <summary>
        /// Entry i holds the DSN of list line i, so this list and clbRecords.Items must be filled
        /// together and kept in the same order.
        /// </summary>
        private readonly List<Guid> _dsns = new List<Guid>();

        internal static List<Guid> GetRecords(IWin32Window parent, ISRRootNode rootNode, ManualSelectionRecordSearcher searcher)
        {
            using (ISRManualSelectionChooseRecordForm frm = new ISRManualSelectionChooseRecordForm(rootNode, searcher.DataRecords))
            {
                if ((parent != null ? frm.ShowDialog(parent) : frm.ShowDialog()) != DialogResult.OK)
                    return null;

                // Only ticked lines count, not highlighted ones. With OK and nothing ticked the
                // result is an empty list rather than null.
                return frm.clbRecords.CheckedIndices.Cast<int>().Select(i => frm._dsns[i]).ToList();
            }
        }

        internal ISRManualSelectionChooseRecordForm(ISRRootNode rootNode, DataTable records)
        {
            InitializeComponent();

            foreach (DataRow row in records.Rows)
            {
                // The DSN column is read as text and parsed into a Guid.
                _dsns.Add(new Guid(row["DSN"].ToString()));
                // Columns the table lacks and blank values are skipped, and each value is trimmed.
                // Example: Kennung "A12", an empty Intern and Ort " Köln " give "A12, Köln".
                clbRecords.Items.Add(string.Join(", ", _shownColumns
                    .Where(c => records.Columns.Contains(c) && !string.IsNullOrWhiteSpace(row[c].ToString()))
                    .Select(c => row[c].ToString().Trim())));
            }

            rootNode.FFApplication.LanguagePack.TranslateControls(this);
        }

        #region Designer

        private LabelControl lblText;
        private CheckedListBox clbRecords;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        private void InitializeComponent()
        {
            this.lblText = new LabelControl();
            this.clbRecords = new CheckedListBox();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(12, 12);
            this.lblText.Name = "lblText";
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Bitte wählen Sie die Datensätze aus, die in die Selektion übernommen werden sollen.";
            // 
            // clbRecords
            // 
            this.clbRecords.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.clbRecords.CheckOnClick = true;
            this.clbRecords.IntegralHeight = false;
            this.clbRecords.Location = new System.Drawing.Point(12, 34);
            this.clbRecords.Name = "clbRecords";
            this.clbRecords.Size = new System.Drawing.Size(506, 250);
            this.clbRecords.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(366, 294);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(73, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(445, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // ISRManualSelectionChooseRecordForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(530, 328);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.clbRecords);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "ISRManualSelectionChooseRecordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manuelle Selektion";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
