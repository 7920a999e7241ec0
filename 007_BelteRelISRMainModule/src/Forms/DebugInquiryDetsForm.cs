/*
 * Shows a read-only grid bound to the inquiry's child nodes, with fixed columns for the field type
 * name, the inputs, the numeric range, the quantifier and the must-field flag.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.Forms
{
    /// <summary>
    /// Debug window listing the details of an inquiry as they stand in the data set.
    /// </summary>
    public class DebugInquiryDetsForm : XtraForm
    {
        public DebugInquiryDetsForm(DSInquiry inquiry)
        {
            InitializeComponent();

            // A null inquiry leaves the grid empty and the title unchanged.
            if (inquiry != null)
            {
                this.Text += " " + inquiry.Identifier;
                this.gcDets.DataSource = inquiry.Childs();
            }
        }

        #region Designer

        private GridControl gcDets;
        private GridView gvDets;

        private static GridColumn column(string fieldName, int visibleIndex)
        {
            // Dots are dropped only from the control name, so "FieldType.Name" gives
            // "colFieldTypeName" while the field name stays dotted.
            return new GridColumn { Caption = fieldName, FieldName = fieldName, Name = "col" + fieldName.Replace(".", ""), Visible = true, VisibleIndex = visibleIndex };
        }

        private void InitializeComponent()
        {
            this.gcDets = new GridControl();
            this.gvDets = new GridView();
            this.SuspendLayout();
            // 
            // gcDets
            // 
            this.gcDets.Dock = DockStyle.Fill;
            this.gcDets.MainView = this.gvDets;
            this.gcDets.Name = "gcDets";
            this.gcDets.TabIndex = 0;
            // 
            // gvDets
            // 
            this.gvDets.Columns.AddRange(new GridColumn[] {
                column("FieldType.Name", 0), column("Input", 1), column("FromInput", 2), column("ToInput", 3),
                column("FromNumber", 4), column("ToNumber", 5), column("Quantifier", 6), column("IsMustField", 7) });
            this.gvDets.GridControl = this.gcDets;
            this.gvDets.Name = "gvDets";
            this.gvDets.OptionsBehavior.Editable = false;
            // 
            // DebugInquiryDetsForm
            // 
            this.ClientSize = new System.Drawing.Size(800, 300);
            this.Controls.Add(this.gcDets);
            this.Name = "DebugInquiryDetsForm";
            this.Text = "Anfragedetails";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
