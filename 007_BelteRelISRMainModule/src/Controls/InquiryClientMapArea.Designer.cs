namespace BelteRel.ISR.MainModule.Controls
{
    partial class InquiryClientMapArea
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InquiryClientMapArea));
            this.gMapControl = new GMap.NET.WindowsForms.GMapControl();
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.MapLegend = new DevExpress.XtraEditors.PanelControl();
            this.estateNotSelected = new DevExpress.XtraEditors.LabelControl();
            this.estateSelected = new DevExpress.XtraEditors.LabelControl();
            this.mapPickerSelected = new DevExpress.XtraEditors.PanelControl();
            this.mapPickerNotSelected = new DevExpress.XtraEditors.PanelControl();
            this.panelControlZoomer = new DevExpress.XtraEditors.PanelControl();
            this.zoomTrackBarControlZoomer = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.hfcOffer = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.hfcFind = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.timerTooltip = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MapLegend)).BeginInit();
            this.MapLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mapPickerSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapPickerNotSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlZoomer)).BeginInit();
            this.panelControlZoomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControlZoomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControlZoomer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gMapControl
            // 
            this.gMapControl.Bearing = 0F;
            this.gMapControl.CanDragMap = true;
            this.gMapControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gMapControl.EmptyTileColor = System.Drawing.Color.Navy;
            this.gMapControl.GrayScaleMode = false;
            this.gMapControl.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.gMapControl.LevelsKeepInMemmory = 5;
            this.gMapControl.Location = new System.Drawing.Point(0, 43);
            this.gMapControl.MarkersEnabled = true;
            this.gMapControl.MaxZoom = 18;
            this.gMapControl.MinZoom = 3;
            this.gMapControl.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionWithoutCenter;
            this.gMapControl.Name = "gMapControl";
            this.gMapControl.NegativeMode = false;
            this.gMapControl.PolygonsEnabled = true;
            this.gMapControl.RetryLoadTile = 0;
            this.gMapControl.RoutesEnabled = true;
            this.gMapControl.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.gMapControl.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.gMapControl.ShowTileGridLines = false;
            this.gMapControl.Size = new System.Drawing.Size(963, 464);
            this.gMapControl.TabIndex = 3;
            this.gMapControl.Zoom = 4D;
            this.gMapControl.OnMapZoomChanged += new GMap.NET.MapZoomChanged(this.gMapControl_OnMapZoomChanged);
            this.gMapControl.Load += new System.EventHandler(this.gMapControl_Load);
            this.gMapControl.DoubleClick += new System.EventHandler(this.gMapControl_DoubleClick);
            this.gMapControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gMapControl_MouseDown);
            this.gMapControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gMapControl_MouseMove);
            // 
            // pncTop
            // 
            this.pncTop.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pncTop.Appearance.Options.UseBackColor = true;
            this.pncTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.MapLegend);
            this.pncTop.Controls.Add(this.panelControlZoomer);
            this.pncTop.Controls.Add(this.hfcOffer);
            this.pncTop.Controls.Add(this.hfcFind);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(963, 43);
            this.pncTop.TabIndex = 2;
            // 
            // MapLegend
            // 
            this.MapLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MapLegend.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.MapLegend.Appearance.Options.UseBackColor = true;
            this.MapLegend.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.MapLegend.Controls.Add(this.estateNotSelected);
            this.MapLegend.Controls.Add(this.estateSelected);
            this.MapLegend.Controls.Add(this.mapPickerSelected);
            this.MapLegend.Controls.Add(this.mapPickerNotSelected);
            this.MapLegend.Location = new System.Drawing.Point(723, 0);
            this.MapLegend.Name = "MapLegend";
            this.MapLegend.Size = new System.Drawing.Size(240, 43);
            this.MapLegend.TabIndex = 4;
            // 
            // estateNotSelected
            // 
            this.estateNotSelected.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.estateNotSelected.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.estateNotSelected.Location = new System.Drawing.Point(151, 14);
            this.estateNotSelected.Name = "estateNotSelected";
            this.estateNotSelected.Size = new System.Drawing.Size(78, 15);
            this.estateNotSelected.TabIndex = 9;
            this.estateNotSelected.Text = "Nicht anbieten";
            // 
            // estateSelected
            // 
            this.estateSelected.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.estateSelected.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.estateSelected.Location = new System.Drawing.Point(37, 14);
            this.estateSelected.Name = "estateSelected";
            this.estateSelected.Size = new System.Drawing.Size(48, 15);
            this.estateSelected.TabIndex = 8;
            this.estateSelected.Text = "Anbieten";
            // 
            // mapPickerSelected
            // 
            this.mapPickerSelected.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mapPickerSelected.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.mapPickerSelected.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mapPickerSelected.Appearance.Options.UseBackColor = true;
            this.mapPickerSelected.Appearance.Options.UseFont = true;
            this.mapPickerSelected.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mapPickerSelected.ContentImage = ((System.Drawing.Image)(resources.GetObject("mapPickerSelected.ContentImage")));
            this.mapPickerSelected.Location = new System.Drawing.Point(1, 1);
            this.mapPickerSelected.Name = "mapPickerSelected";
            this.mapPickerSelected.Size = new System.Drawing.Size(26, 39);
            this.mapPickerSelected.TabIndex = 4;
            // 
            // mapPickerNotSelected
            // 
            this.mapPickerNotSelected.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mapPickerNotSelected.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.mapPickerNotSelected.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mapPickerNotSelected.Appearance.Options.UseBackColor = true;
            this.mapPickerNotSelected.Appearance.Options.UseFont = true;
            this.mapPickerNotSelected.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mapPickerNotSelected.ContentImage = ((System.Drawing.Image)(resources.GetObject("mapPickerNotSelected.ContentImage")));
            this.mapPickerNotSelected.Location = new System.Drawing.Point(115, 1);
            this.mapPickerNotSelected.Name = "mapPickerNotSelected";
            this.mapPickerNotSelected.Size = new System.Drawing.Size(26, 39);
            this.mapPickerNotSelected.TabIndex = 7;
            // 
            // panelControlZoomer
            // 
            this.panelControlZoomer.Controls.Add(this.zoomTrackBarControlZoomer);
            this.panelControlZoomer.Location = new System.Drawing.Point(12, 12);
            this.panelControlZoomer.Name = "panelControlZoomer";
            this.panelControlZoomer.Size = new System.Drawing.Size(27, 207);
            this.panelControlZoomer.TabIndex = 6;
            // 
            // zoomTrackBarControlZoomer
            // 
            this.zoomTrackBarControlZoomer.EditValue = 3;
            this.zoomTrackBarControlZoomer.Location = new System.Drawing.Point(2, 5);
            this.zoomTrackBarControlZoomer.Name = "zoomTrackBarControlZoomer";
            this.zoomTrackBarControlZoomer.Properties.AllowFocused = false;
            this.zoomTrackBarControlZoomer.Properties.AllowMouseWheel = false;
            this.zoomTrackBarControlZoomer.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.zoomTrackBarControlZoomer.Properties.Appearance.Options.UseBackColor = true;
            this.zoomTrackBarControlZoomer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.zoomTrackBarControlZoomer.Properties.HighlightSelectedRange = false;
            this.zoomTrackBarControlZoomer.Properties.LookAndFeel.SkinName = "iMaginary";
            this.zoomTrackBarControlZoomer.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.zoomTrackBarControlZoomer.Properties.Maximum = 18;
            this.zoomTrackBarControlZoomer.Properties.Middle = 5;
            this.zoomTrackBarControlZoomer.Properties.Minimum = 3;
            this.zoomTrackBarControlZoomer.Properties.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.zoomTrackBarControlZoomer.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.zoomTrackBarControlZoomer.Size = new System.Drawing.Size(23, 197);
            this.zoomTrackBarControlZoomer.TabIndex = 4;
            this.zoomTrackBarControlZoomer.TabStop = false;
            this.zoomTrackBarControlZoomer.Value = 3;
            this.zoomTrackBarControlZoomer.ValueChanged += new System.EventHandler(this.zoomTrackBarControlZoomer_ValueChanged);
            // 
            // hfcOffer
            // 
            this.hfcOffer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcOffer.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.hfcOffer.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.hfcOffer.Appearance.Options.UseBackColor = true;
            this.hfcOffer.Appearance.Options.UseFont = true;
            this.hfcOffer.Location = new System.Drawing.Point(413, 0);
            this.hfcOffer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.hfcOffer.Name = "hfcOffer";
            this.hfcOffer.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcOffer.Size = new System.Drawing.Size(250, 40);
            this.hfcOffer.TabIndex = 1;
            this.hfcOffer.TitleMultiple = "ausgewählt";
            this.hfcOffer.TitleSingle = "ausgewählt";
            this.hfcOffer.Value = "0";
            // 
            // hfcFind
            // 
            this.hfcFind.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcFind.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.hfcFind.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.hfcFind.Appearance.Options.UseBackColor = true;
            this.hfcFind.Appearance.Options.UseFont = true;
            this.hfcFind.Location = new System.Drawing.Point(161, 0);
            this.hfcFind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.hfcFind.Name = "hfcFind";
            this.hfcFind.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcFind.Size = new System.Drawing.Size(250, 40);
            this.hfcFind.TabIndex = 0;
            this.hfcFind.TitleMultiple = "Immobilien gefunden";
            this.hfcFind.TitleSingle = "Immobilie gefunden";
            this.hfcFind.Value = "0";
            // 
            // timerTooltip
            // 
            this.timerTooltip.Interval = 500;
            this.timerTooltip.Tick += new System.EventHandler(this.timerTooltip_Tick);
            // 
            // InquiryClientMapArea
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gMapControl);
            this.Controls.Add(this.pncTop);
            this.LookAndFeel.SkinName = "iMaginary";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.Name = "InquiryClientMapArea";
            this.Size = new System.Drawing.Size(963, 507);
            this.Load += new System.EventHandler(this.InquiryClientMapArea_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MapLegend)).EndInit();
            this.MapLegend.ResumeLayout(false);
            this.MapLegend.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mapPickerSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapPickerNotSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlZoomer)).EndInit();
            this.panelControlZoomer.ResumeLayout(false);
            this.panelControlZoomer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControlZoomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControlZoomer)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl pncTop;
        private BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl hfcOffer;
        private BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl hfcFind;
        private GMap.NET.WindowsForms.GMapControl gMapControl;
        private DevExpress.XtraEditors.PanelControl panelControlZoomer;
        private DevExpress.XtraEditors.ZoomTrackBarControl zoomTrackBarControlZoomer;
        private DevExpress.XtraEditors.PanelControl mapPickerSelected;
        private DevExpress.XtraEditors.PanelControl mapPickerNotSelected;
        private DevExpress.XtraEditors.PanelControl MapLegend;
        private DevExpress.XtraEditors.LabelControl estateSelected;
        private DevExpress.XtraEditors.LabelControl estateNotSelected;
        private System.Windows.Forms.Timer timerTooltip;
    }
}
