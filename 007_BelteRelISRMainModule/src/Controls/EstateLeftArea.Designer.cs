namespace BelteRel.ISR.MainModule.Controls
{
    partial class EstateLeftArea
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnSave = new System.Windows.Forms.Button();
            this.btExec = new DevExpress.XtraEditors.SimpleButton();
            this.btOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btSimulateFFActivateEvent = new System.Windows.Forms.Button();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.pceMainImage = new DevExpress.XtraEditors.PictureEdit();
            this.pncEstate = new DevExpress.XtraEditors.PanelControl();
            this.lbEstateCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.pncProvider = new DevExpress.XtraEditors.PanelControl();
            this.lbProviderCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.pncAddress = new DevExpress.XtraEditors.PanelControl();
            this.lbAdressCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.pncPrice = new DevExpress.XtraEditors.PanelControl();
            this.lbPriceCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pceMainImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEstate)).BeginInit();
            this.pncEstate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncProvider)).BeginInit();
            this.pncProvider.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncAddress)).BeginInit();
            this.pncAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncPrice)).BeginInit();
            this.pncPrice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl3
            // 
            this.panelControl3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.btnSave);
            this.panelControl3.Controls.Add(this.btExec);
            this.panelControl3.Controls.Add(this.btOptions);
            this.panelControl3.Controls.Add(this.btSimulateFFActivateEvent);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl3.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(214, 49);
            this.panelControl3.TabIndex = 17;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(3, 23);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 20);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "S1";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btExec
            // 
            this.btExec.Location = new System.Drawing.Point(154, 3);
            this.btExec.Name = "btExec";
            this.btExec.Size = new System.Drawing.Size(52, 20);
            this.btExec.TabIndex = 25;
            this.btExec.Text = "Exec";
            this.btExec.Click += new System.EventHandler(this.btExec_Click);
            // 
            // btOptions
            // 
            this.btOptions.Location = new System.Drawing.Point(72, 3);
            this.btOptions.Name = "btOptions";
            this.btOptions.Size = new System.Drawing.Size(76, 20);
            this.btOptions.TabIndex = 24;
            this.btOptions.Text = "Options";
            this.btOptions.Click += new System.EventHandler(this.btOptions_Click);
            // 
            // btSimulateFFActivateEvent
            // 
            this.btSimulateFFActivateEvent.Location = new System.Drawing.Point(3, 3);
            this.btSimulateFFActivateEvent.Name = "btSimulateFFActivateEvent";
            this.btSimulateFFActivateEvent.Size = new System.Drawing.Size(63, 20);
            this.btSimulateFFActivateEvent.TabIndex = 23;
            this.btSimulateFFActivateEvent.Text = "sim FFActivate";
            this.btSimulateFFActivateEvent.UseVisualStyleBackColor = true;
            this.btSimulateFFActivateEvent.Click += new System.EventHandler(this.btSimulateFFActivateEvent_Click);
            // 
            // panelControl4
            // 
            this.panelControl4.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl4.Appearance.Options.UseBackColor = true;
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.pceMainImage);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 49);
            this.panelControl4.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl4.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(214, 170);
            this.panelControl4.TabIndex = 18;
            // 
            // pceMainImage
            // 
            this.pceMainImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pceMainImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pceMainImage.Location = new System.Drawing.Point(32, 34);
            this.pceMainImage.Name = "pceMainImage";
            this.pceMainImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.pceMainImage.Properties.NullText = "Kein Bild vorhanden";
            this.pceMainImage.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            this.pceMainImage.Properties.ShowMenu = false;
            this.pceMainImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pceMainImage.Size = new System.Drawing.Size(150, 100);
            this.pceMainImage.TabIndex = 2;
            this.pceMainImage.Click += new System.EventHandler(this.eventClick_JumpToObject);
            // 
            // pncEstate
            // 
            this.pncEstate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncEstate.Appearance.Options.UseBackColor = true;
            this.pncEstate.AutoSize = true;
            this.pncEstate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncEstate.Controls.Add(this.lbEstateCaption);
            this.pncEstate.Controls.Add(this.panelControl2);
            this.pncEstate.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncEstate.Location = new System.Drawing.Point(0, 219);
            this.pncEstate.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncEstate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncEstate.MinimumSize = new System.Drawing.Size(214, 25);
            this.pncEstate.Name = "pncEstate";
            this.pncEstate.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.pncEstate.Size = new System.Drawing.Size(214, 45);
            this.pncEstate.TabIndex = 19;
            this.pncEstate.Click += new System.EventHandler(this.eventClick_JumpToObject);
            // 
            // lbEstateCaption
            // 
            this.lbEstateCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEstateCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbEstateCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbEstateCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbEstateCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbEstateCaption.Location = new System.Drawing.Point(33, 5);
            this.lbEstateCaption.MaximumSize = new System.Drawing.Size(150, 200);
            this.lbEstateCaption.MinimumSize = new System.Drawing.Size(150, 15);
            this.lbEstateCaption.Name = "lbEstateCaption";
            this.lbEstateCaption.Size = new System.Drawing.Size(150, 30);
            this.lbEstateCaption.TabIndex = 15;
            this.lbEstateCaption.Text = "5001 - EFH, Marienburg, Köln, Kauf";
            this.lbEstateCaption.Click += new System.EventHandler(this.eventClick_JumpToObject);
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl2.Location = new System.Drawing.Point(0, 5);
            this.panelControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(33, 30);
            this.panelControl2.TabIndex = 0;
            // 
            // pncProvider
            // 
            this.pncProvider.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncProvider.Appearance.Options.UseBackColor = true;
            this.pncProvider.AutoSize = true;
            this.pncProvider.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncProvider.Controls.Add(this.lbProviderCaption);
            this.pncProvider.Controls.Add(this.panelControl6);
            this.pncProvider.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncProvider.Location = new System.Drawing.Point(0, 264);
            this.pncProvider.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncProvider.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncProvider.MinimumSize = new System.Drawing.Size(214, 25);
            this.pncProvider.Name = "pncProvider";
            this.pncProvider.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.pncProvider.Size = new System.Drawing.Size(214, 30);
            this.pncProvider.TabIndex = 20;
            this.pncProvider.Click += new System.EventHandler(this.eventClick_JumpToAdress1);
            // 
            // lbProviderCaption
            // 
            this.lbProviderCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbProviderCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbProviderCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbProviderCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbProviderCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbProviderCaption.Location = new System.Drawing.Point(33, 5);
            this.lbProviderCaption.MaximumSize = new System.Drawing.Size(150, 200);
            this.lbProviderCaption.MinimumSize = new System.Drawing.Size(150, 15);
            this.lbProviderCaption.Name = "lbProviderCaption";
            this.lbProviderCaption.Size = new System.Drawing.Size(150, 15);
            this.lbProviderCaption.TabIndex = 15;
            this.lbProviderCaption.Text = "Erika Beispiel";
            this.lbProviderCaption.Click += new System.EventHandler(this.eventClick_JumpToAdress1);
            // 
            // panelControl6
            // 
            this.panelControl6.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl6.Appearance.Options.UseBackColor = true;
            this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl6.Location = new System.Drawing.Point(0, 5);
            this.panelControl6.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(33, 15);
            this.panelControl6.TabIndex = 0;
            // 
            // pncAddress
            // 
            this.pncAddress.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncAddress.Appearance.Options.UseBackColor = true;
            this.pncAddress.AutoSize = true;
            this.pncAddress.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncAddress.Controls.Add(this.lbAdressCaption);
            this.pncAddress.Controls.Add(this.panelControl8);
            this.pncAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncAddress.Location = new System.Drawing.Point(0, 294);
            this.pncAddress.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncAddress.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncAddress.MinimumSize = new System.Drawing.Size(214, 25);
            this.pncAddress.Name = "pncAddress";
            this.pncAddress.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.pncAddress.Size = new System.Drawing.Size(214, 45);
            this.pncAddress.TabIndex = 21;
            // 
            // lbAdressCaption
            // 
            this.lbAdressCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAdressCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbAdressCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbAdressCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbAdressCaption.Location = new System.Drawing.Point(33, 5);
            this.lbAdressCaption.MaximumSize = new System.Drawing.Size(150, 200);
            this.lbAdressCaption.MinimumSize = new System.Drawing.Size(150, 15);
            this.lbAdressCaption.Name = "lbAdressCaption";
            this.lbAdressCaption.Size = new System.Drawing.Size(150, 30);
            this.lbAdressCaption.TabIndex = 15;
            this.lbAdressCaption.Text = "Beispielweg 1, 12345 Musterstadt";
            // 
            // panelControl8
            // 
            this.panelControl8.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl8.Appearance.Options.UseBackColor = true;
            this.panelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl8.Location = new System.Drawing.Point(0, 5);
            this.panelControl8.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(33, 30);
            this.panelControl8.TabIndex = 0;
            // 
            // pncPrice
            // 
            this.pncPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncPrice.Appearance.Options.UseBackColor = true;
            this.pncPrice.AutoSize = true;
            this.pncPrice.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncPrice.Controls.Add(this.lbPriceCaption);
            this.pncPrice.Controls.Add(this.panelControl10);
            this.pncPrice.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncPrice.Location = new System.Drawing.Point(0, 339);
            this.pncPrice.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncPrice.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncPrice.MinimumSize = new System.Drawing.Size(200, 25);
            this.pncPrice.Name = "pncPrice";
            this.pncPrice.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.pncPrice.Size = new System.Drawing.Size(214, 30);
            this.pncPrice.TabIndex = 22;
            // 
            // lbPriceCaption
            // 
            this.lbPriceCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPriceCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbPriceCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbPriceCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbPriceCaption.Location = new System.Drawing.Point(33, 5);
            this.lbPriceCaption.MaximumSize = new System.Drawing.Size(150, 200);
            this.lbPriceCaption.MinimumSize = new System.Drawing.Size(150, 15);
            this.lbPriceCaption.Name = "lbPriceCaption";
            this.lbPriceCaption.Size = new System.Drawing.Size(150, 15);
            this.lbPriceCaption.TabIndex = 15;
            this.lbPriceCaption.Text = "€ 450.000";
            // 
            // panelControl10
            // 
            this.panelControl10.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl10.Appearance.Options.UseBackColor = true;
            this.panelControl10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl10.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl10.Location = new System.Drawing.Point(0, 5);
            this.panelControl10.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl10.Name = "panelControl10";
            this.panelControl10.Size = new System.Drawing.Size(33, 15);
            this.panelControl10.TabIndex = 0;
            // 
            // EstateLeftArea
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pncPrice);
            this.Controls.Add(this.pncAddress);
            this.Controls.Add(this.pncProvider);
            this.Controls.Add(this.pncEstate);
            this.Controls.Add(this.panelControl4);
            this.Controls.Add(this.panelControl3);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EstateLeftArea";
            this.Size = new System.Drawing.Size(214, 563);
            this.Load += new System.EventHandler(this.EstateLeftControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pceMainImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEstate)).EndInit();
            this.pncEstate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncProvider)).EndInit();
            this.pncProvider.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncAddress)).EndInit();
            this.pncAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncPrice)).EndInit();
            this.pncPrice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PictureEdit pceMainImage;
        private DevExpress.XtraEditors.PanelControl pncEstate;
        private DevExpress.XtraEditors.LabelControl lbEstateCaption;
        private DevExpress.XtraEditors.PanelControl pncProvider;
        private DevExpress.XtraEditors.LabelControl lbProviderCaption;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.PanelControl pncAddress;
        private DevExpress.XtraEditors.LabelControl lbAdressCaption;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private DevExpress.XtraEditors.PanelControl pncPrice;
        private DevExpress.XtraEditors.LabelControl lbPriceCaption;
        private DevExpress.XtraEditors.PanelControl panelControl10;
        private System.Windows.Forms.Button btSimulateFFActivateEvent;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton btOptions;
        private DevExpress.XtraEditors.SimpleButton btExec;
        private System.Windows.Forms.Button btnSave;
    }
}
