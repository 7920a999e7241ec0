namespace BelteRel.ISR.MainModule.Tests.Forms {
    partial class ISRRangesTestForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.backstageViewControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewControl();
            this.backstageViewClientControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.gcOverviewRanges = new DevExpress.XtraGrid.GridControl();
            this.gvOverviewRanges = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStepSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSteps = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lueSettings = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.backstageViewClientControl2 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.bvtRangeOverview = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.bvtRangesTests = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.txtValue = new DevExpress.XtraEditors.TextEdit();
            this.btCheckValue = new DevExpress.XtraEditors.SimpleButton();
            this.backstageViewControl1.SuspendLayout();
            this.backstageViewClientControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverviewRanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOverviewRanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueSettings.Properties)).BeginInit();
            this.backstageViewClientControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // backstageViewControl1
            // 
            this.backstageViewControl1.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Default;
            this.backstageViewControl1.Controls.Add(this.backstageViewClientControl1);
            this.backstageViewControl1.Controls.Add(this.backstageViewClientControl2);
            this.backstageViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backstageViewControl1.Items.Add(this.bvtRangeOverview);
            this.backstageViewControl1.Items.Add(this.bvtRangesTests);
            this.backstageViewControl1.Location = new System.Drawing.Point(0, 0);
            this.backstageViewControl1.Name = "backstageViewControl1";
            this.backstageViewControl1.SelectedTab = this.bvtRangesTests;
            this.backstageViewControl1.SelectedTabIndex = 1;
            this.backstageViewControl1.Size = new System.Drawing.Size(772, 358);
            this.backstageViewControl1.TabIndex = 0;
            this.backstageViewControl1.Text = "backstageViewControl1";
            // 
            // backstageViewClientControl1
            // 
            this.backstageViewClientControl1.Controls.Add(this.gcOverviewRanges);
            this.backstageViewClientControl1.Controls.Add(this.panelControl1);
            this.backstageViewClientControl1.Location = new System.Drawing.Point(187, 0);
            this.backstageViewClientControl1.Name = "backstageViewClientControl1";
            this.backstageViewClientControl1.Size = new System.Drawing.Size(585, 358);
            this.backstageViewClientControl1.TabIndex = 0;
            // 
            // gcOverviewRanges
            // 
            this.gcOverviewRanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcOverviewRanges.Location = new System.Drawing.Point(0, 40);
            this.gcOverviewRanges.MainView = this.gvOverviewRanges;
            this.gcOverviewRanges.Name = "gcOverviewRanges";
            this.gcOverviewRanges.Size = new System.Drawing.Size(585, 318);
            this.gcOverviewRanges.TabIndex = 2;
            this.gcOverviewRanges.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOverviewRanges});
            // 
            // gvOverviewRanges
            // 
            this.gvOverviewRanges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMin,
            this.colMax,
            this.colStepSize,
            this.colSteps});
            this.gvOverviewRanges.GridControl = this.gcOverviewRanges;
            this.gvOverviewRanges.Name = "gvOverviewRanges";
            this.gvOverviewRanges.OptionsBehavior.Editable = false;
            // 
            // colMin
            // 
            this.colMin.Caption = "Von";
            this.colMin.FieldName = "Range.Minimum";
            this.colMin.Name = "colMin";
            this.colMin.Visible = true;
            this.colMin.VisibleIndex = 0;
            // 
            // colMax
            // 
            this.colMax.Caption = "Bis";
            this.colMax.FieldName = "Range.Maximum";
            this.colMax.Name = "colMax";
            this.colMax.Visible = true;
            this.colMax.VisibleIndex = 1;
            // 
            // colStepSize
            // 
            this.colStepSize.Caption = "StepSize";
            this.colStepSize.FieldName = "StepSize";
            this.colStepSize.Name = "colStepSize";
            this.colStepSize.Visible = true;
            this.colStepSize.VisibleIndex = 2;
            // 
            // colSteps
            // 
            this.colSteps.Caption = "Steps";
            this.colSteps.Name = "colSteps";
            this.colSteps.Visible = true;
            this.colSteps.VisibleIndex = 3;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lueSettings);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(585, 40);
            this.panelControl1.TabIndex = 1;
            // 
            // lueSettings
            // 
            this.lueSettings.Location = new System.Drawing.Point(85, 9);
            this.lueSettings.Name = "lueSettings";
            this.lueSettings.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueSettings.Size = new System.Drawing.Size(238, 20);
            this.lueSettings.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(65, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Wertebereich";
            // 
            // backstageViewClientControl2
            // 
            this.backstageViewClientControl2.Controls.Add(this.btCheckValue);
            this.backstageViewClientControl2.Controls.Add(this.txtValue);
            this.backstageViewClientControl2.Location = new System.Drawing.Point(187, 0);
            this.backstageViewClientControl2.Name = "backstageViewClientControl2";
            this.backstageViewClientControl2.Size = new System.Drawing.Size(585, 358);
            this.backstageViewClientControl2.TabIndex = 1;
            // 
            // bvtRangeOverview
            // 
            this.bvtRangeOverview.Caption = "Wertebereiche Übersicht ";
            this.bvtRangeOverview.ContentControl = this.backstageViewClientControl1;
            this.bvtRangeOverview.Name = "bvtRangeOverview";
            this.bvtRangeOverview.Selected = false;
            // 
            // bvtRangesTests
            // 
            this.bvtRangesTests.Caption = "Wertebereiche Test";
            this.bvtRangesTests.ContentControl = this.backstageViewClientControl2;
            this.bvtRangesTests.Name = "bvtRangesTests";
            this.bvtRangesTests.Selected = true;
            // 
            // txtValue
            // 
            this.txtValue.EditValue = "500";
            this.txtValue.Location = new System.Drawing.Point(39, 34);
            this.txtValue.Name = "txtValue";
            this.txtValue.Properties.Mask.EditMask = "d";
            this.txtValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtValue.Size = new System.Drawing.Size(100, 20);
            this.txtValue.TabIndex = 0;
            // 
            // btCheckValue
            // 
            this.btCheckValue.Location = new System.Drawing.Point(39, 60);
            this.btCheckValue.Name = "btCheckValue";
            this.btCheckValue.Size = new System.Drawing.Size(100, 23);
            this.btCheckValue.TabIndex = 1;
            this.btCheckValue.Text = "Wert überprüfen";
            this.btCheckValue.Click += new System.EventHandler(this.btCheckValue_Click);
            // 
            // ISRRangesTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 358);
            this.Controls.Add(this.backstageViewControl1);
            this.Name = "ISRRangesTestForm";
            this.Text = "ISRRangesTestForm";
            this.backstageViewControl1.ResumeLayout(false);
            this.backstageViewClientControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOverviewRanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOverviewRanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueSettings.Properties)).EndInit();
            this.backstageViewClientControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bvtRangeOverview;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bvtRangesTests;
        private DevExpress.XtraGrid.GridControl gcOverviewRanges;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOverviewRanges;
        private DevExpress.XtraGrid.Columns.GridColumn colMin;
        private DevExpress.XtraGrid.Columns.GridColumn colMax;
        private DevExpress.XtraGrid.Columns.GridColumn colStepSize;
        private DevExpress.XtraGrid.Columns.GridColumn colSteps;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LookUpEdit lueSettings;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btCheckValue;
        private DevExpress.XtraEditors.TextEdit txtValue;
    }
}
