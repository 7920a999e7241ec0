/*
 * Presents the link in an expandable Infragistics group box. The header acts as the clickable
 * caption, and a read-only multiline editor below it shows a longer caption of the linked record.
 * The constructor hands the group box to the base class as the caption control. The DSN override
 * adds the label prefix and the detail text after the base class has updated the header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public class SearchLinkControlExpandedGroupbox : SearchLinkControlBase
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
        internal Infragistics.Win.Misc.UltraExpandableGroupBox UltraExpandableGroupBox;
        internal Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor;

        /// <summary>
        /// InitializeComponent must run first, so the group box exists when it becomes the caption
        /// control and receives the context menu.
        /// </summary>
        public SearchLinkControlExpandedGroupbox()
        {
            InitializeComponent();
            this.CaptionControl = UltraExpandableGroupBox;
        }

        public override string DSN
        {
            get
            {
                return base.DSN;
            }
            // The base setter has just set the header to the plain caption, so prefixing here
            // turns Lable X and caption Y into X: Y. Repeated sets do not double the prefix. The
            // editor gets the detail caption, or is cleared when there is no link.
            set
            {
                base.DSN = value;
                this.UltraExpandableGroupBox.Text = this.Lable + ": " + this.UltraExpandableGroupBox.Text;
                if (value != null && value != "") {
                    this.ultraTextEditor.Text = BelteRel.Solution.Classic.Common.DatabaseTables.MainTable.GetLinkCaption(Pane.ToMainTable(), value, true);
                } else {
                    this.ultraTextEditor.Text = "";
                }
            }
        }

        /// <summary>
        /// Forwards a click on the group box to the base navigation handler.
        /// </summary>
        private void UltraExpandableGroupBox_Click(object sender, EventArgs e)
        {
            LinkNavigateTo_Click(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.UltraExpandableGroupBox = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.UltraExpandableGroupBox)).BeginInit();
            this.UltraExpandableGroupBox.SuspendLayout();
            this.ultraExpandableGroupBoxPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // UltraExpandableGroupBox
            // 
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.UltraExpandableGroupBox.Appearance = appearance1;
            appearance2.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.UltraExpandableGroupBox.ContentAreaAppearance = appearance2;
            this.UltraExpandableGroupBox.Controls.Add(this.ultraExpandableGroupBoxPanel2);
            this.UltraExpandableGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UltraExpandableGroupBox.ExpandedSize = new System.Drawing.Size(140, 129);
            this.UltraExpandableGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
            appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance3.ForeColor = System.Drawing.SystemColors.HotTrack;
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.UltraExpandableGroupBox.HeaderAppearance = appearance3;
            this.UltraExpandableGroupBox.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.None;
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.UltraExpandableGroupBox.HeaderCollapsedAppearance = appearance4;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.UltraExpandableGroupBox.HeaderExpandedAppearance = appearance5;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.UltraExpandableGroupBox.HeaderHotTrackingAppearance = appearance6;
            this.UltraExpandableGroupBox.Location = new System.Drawing.Point(0, 0);
            this.UltraExpandableGroupBox.Name = "UltraExpandableGroupBox";
            this.UltraExpandableGroupBox.ShowFocus = false;
            this.UltraExpandableGroupBox.Size = new System.Drawing.Size(165, 122);
            this.UltraExpandableGroupBox.TabIndex = 19;
            this.UltraExpandableGroupBox.Text = "Verknüpfen ...";
            this.UltraExpandableGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel2
            // 
            this.ultraExpandableGroupBoxPanel2.Controls.Add(this.ultraTextEditor);
            this.ultraExpandableGroupBoxPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(2, 18);
            this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
            this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(161, 102);
            this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
            // 
            // ultraTextEditor
            // 
            this.ultraTextEditor.AcceptsReturn = true;
            this.ultraTextEditor.AcceptsTab = true;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance7.FontData.UnderlineAsString = "False";
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            appearance7.ForeColorDisabled = System.Drawing.SystemColors.ControlText;
            this.ultraTextEditor.Appearance = appearance7;
            this.ultraTextEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ultraTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTextEditor.Enabled = false;
            this.ultraTextEditor.Location = new System.Drawing.Point(0, 0);
            this.ultraTextEditor.Multiline = true;
            this.ultraTextEditor.Name = "ultraTextEditor";
            this.ultraTextEditor.ReadOnly = true;
            this.ultraTextEditor.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.ultraTextEditor.Size = new System.Drawing.Size(161, 102);
            this.ultraTextEditor.TabIndex = 0;
            // 
            // SearchLinkControlExpandedGroupbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.UltraExpandableGroupBox);
            this.Name = "SearchLinkControlExpandedGroupbox";
            this.Size = new System.Drawing.Size(165, 122);
            ((System.ComponentModel.ISupportInitialize)(this.UltraExpandableGroupBox)).EndInit();
            this.UltraExpandableGroupBox.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
