namespace BelteRel.ISR.MainModule.Controls
{
    partial class EstateClientArea
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EstateClientArea));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.headerInfoDoOffer = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.headerInfoCount = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.imc17_17 = new DevExpress.Utils.ImageCollection(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcMain = new DevExpress.XtraGrid.GridControl();
            this.gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAnbieten = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpsDoOffer = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colEignung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repImgAbility = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colInteressent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOffertenArt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpsLueOfferType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colAngeboten = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKontaktart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvisibleTotalRating = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipControl = new BelteRel.ISR.MainModule.Controls.Base.ToolTipUserControl();
            this.meDebugLog = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imc17_17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpsDoOffer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repImgAbility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpsLueOfferType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meDebugLog.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.headerInfoDoOffer);
            this.panelControl1.Controls.Add(this.headerInfoCount);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(781, 43);
            this.panelControl1.TabIndex = 0;
            // 
            // headerInfoDoOffer
            // 
            this.headerInfoDoOffer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.headerInfoDoOffer.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.headerInfoDoOffer.Appearance.Options.UseBackColor = true;
            this.headerInfoDoOffer.Location = new System.Drawing.Point(404, 0);
            this.headerInfoDoOffer.Name = "headerInfoDoOffer";
            this.headerInfoDoOffer.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.headerInfoDoOffer.Size = new System.Drawing.Size(213, 43);
            this.headerInfoDoOffer.TabIndex = 1;
            this.headerInfoDoOffer.TitleMultiple = "ausgewählt";
            this.headerInfoDoOffer.TitleSingle = "ausgewählt";
            this.headerInfoDoOffer.Value = "7";
            this.headerInfoDoOffer.Load += new System.EventHandler(this.headerInfoDoOffer_Load);
            // 
            // headerInfoCount
            // 
            this.headerInfoCount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.headerInfoCount.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.headerInfoCount.Appearance.Options.UseBackColor = true;
            this.headerInfoCount.Location = new System.Drawing.Point(147, 0);
            this.headerInfoCount.Name = "headerInfoCount";
            this.headerInfoCount.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.headerInfoCount.Size = new System.Drawing.Size(251, 43);
            this.headerInfoCount.TabIndex = 0;
            this.headerInfoCount.TitleMultiple = "Interessenten gefunden";
            this.headerInfoCount.TitleSingle = "Interessent gefunden";
            this.headerInfoCount.Value = "13";
            // 
            // imc17_17
            // 
            this.imc17_17.ImageSize = new System.Drawing.Size(13, 13);
            this.imc17_17.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imc17_17.ImageStream")));
            this.imc17_17.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_unchecked, "checkbox_unchecked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 0);
            this.imc17_17.Images.SetKeyName(0, "checkbox_unchecked");
            this.imc17_17.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_checked, "checkbox_checked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 1);
            this.imc17_17.Images.SetKeyName(1, "checkbox_checked");
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 43);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gcMain);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.meDebugLog);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(781, 421);
            this.splitContainerControl1.SplitterPosition = 700;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // gcMain
            // 
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMain.Location = new System.Drawing.Point(0, 0);
            this.gcMain.MainView = this.gvMain;
            this.gcMain.Name = "gcMain";
            this.gcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpsDoOffer,
            this.repImgAbility,
            this.rpsLueOfferType});
            this.gcMain.Size = new System.Drawing.Size(700, 421);
            this.gcMain.TabIndex = 2;
            this.gcMain.ToolTipController = this.toolTipControl;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMain});
            this.gcMain.Click += new System.EventHandler(this.gcMain_Click);
            // 
            // gvMain
            // 
            this.gvMain.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.gvMain.Appearance.Empty.Options.UseBackColor = true;
            this.gvMain.Appearance.FixedLine.BackColor = System.Drawing.Color.SeaShell;
            this.gvMain.Appearance.FixedLine.Options.UseBackColor = true;
            this.gvMain.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gvMain.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvMain.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.gvMain.Appearance.Row.Options.UseBackColor = true;
            this.gvMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvMain.ColumnPanelRowHeight = 40;
            this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAnbieten,
            this.colEignung,
            this.colInteressent,
            this.colOffertenArt,
            this.colAngeboten,
            this.colKontaktart,
            this.colOrt,
            this.colInvisibleTotalRating});
            this.gvMain.FixedLineWidth = 12;
            this.gvMain.GridControl = this.gcMain;
            this.gvMain.Images = this.imc17_17;
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gvMain.OptionsCustomization.AllowFilter = false;
            this.gvMain.OptionsCustomization.AllowGroup = false;
            this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvMain.OptionsDetail.AllowZoomDetail = false;
            this.gvMain.OptionsDetail.EnableMasterViewMode = false;
            this.gvMain.OptionsDetail.ShowDetailTabs = false;
            this.gvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.OptionsView.ShowIndicator = false;
            this.gvMain.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMain.RowHeight = 40;
            this.gvMain.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colInvisibleTotalRating, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvMain.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gv_Hover_RowCellStyle);
            this.gvMain.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvMain_PopupMenuShowing);
            this.gvMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gv_Hover_MouseMove);
            this.gvMain.DoubleClick += new System.EventHandler(this.gvMain_DoubleClick);
            // 
            // colAnbieten
            // 
            this.colAnbieten.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colAnbieten.AppearanceCell.Options.UseFont = true;
            this.colAnbieten.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colAnbieten.AppearanceHeader.Options.UseFont = true;
            this.colAnbieten.Caption = "Anbieten";
            this.colAnbieten.ColumnEdit = this.rpsDoOffer;
            this.colAnbieten.FieldName = "DoOffer";
            this.colAnbieten.ImageIndex = 0;
            this.colAnbieten.Name = "colAnbieten";
            this.colAnbieten.OptionsColumn.AllowSize = false;
            this.colAnbieten.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colAnbieten.OptionsColumn.FixedWidth = true;
            this.colAnbieten.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colAnbieten.ShowUnboundExpressionMenu = true;
            this.colAnbieten.Visible = true;
            this.colAnbieten.VisibleIndex = 0;
            this.colAnbieten.Width = 80;
            // 
            // rpsDoOffer
            // 
            this.rpsDoOffer.AutoHeight = false;
            this.rpsDoOffer.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.rpsDoOffer.ImageIndexChecked = 1;
            this.rpsDoOffer.ImageIndexUnchecked = 0;
            this.rpsDoOffer.Images = this.imc17_17;
            this.rpsDoOffer.Name = "rpsDoOffer";
            this.rpsDoOffer.EditValueChanged += new System.EventHandler(this.rpsLueOfferTypeAndrpsDoOffer_EditValueChanged);
            // 
            // colEignung
            // 
            this.colEignung.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colEignung.AppearanceCell.Options.UseFont = true;
            this.colEignung.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colEignung.AppearanceHeader.Options.UseFont = true;
            this.colEignung.Caption = "Eignung";
            this.colEignung.ColumnEdit = this.repImgAbility;
            this.colEignung.FieldName = "AbilityImage";
            this.colEignung.FieldNameSortGroup = "TotalRating";
            this.colEignung.Name = "colEignung";
            this.colEignung.OptionsColumn.AllowSize = false;
            this.colEignung.OptionsColumn.FixedWidth = true;
            this.colEignung.Visible = true;
            this.colEignung.VisibleIndex = 1;
            this.colEignung.Width = 80;
            // 
            // repImgAbility
            // 
            this.repImgAbility.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.repImgAbility.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repImgAbility.Appearance.Image")));
            this.repImgAbility.Appearance.Options.UseImage = true;
            this.repImgAbility.InitialImage = ((System.Drawing.Image)(resources.GetObject("repImgAbility.InitialImage")));
            this.repImgAbility.Name = "repImgAbility";
            this.repImgAbility.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.repImgAbility.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
            this.repImgAbility.ReadOnly = true;
            // 
            // colInteressent
            // 
            this.colInteressent.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colInteressent.AppearanceCell.Options.UseFont = true;
            this.colInteressent.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colInteressent.AppearanceHeader.Options.UseFont = true;
            this.colInteressent.Caption = "Interessent";
            this.colInteressent.FieldName = "AddressNode.NameCompanyCaption";
            this.colInteressent.Name = "colInteressent";
            this.colInteressent.OptionsColumn.AllowEdit = false;
            this.colInteressent.OptionsFilter.AllowFilter = false;
            this.colInteressent.Visible = true;
            this.colInteressent.VisibleIndex = 2;
            this.colInteressent.Width = 119;
            // 
            // colOffertenArt
            // 
            this.colOffertenArt.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colOffertenArt.AppearanceCell.Options.UseFont = true;
            this.colOffertenArt.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colOffertenArt.AppearanceHeader.Options.UseFont = true;
            this.colOffertenArt.Caption = "Exposétyp";
            this.colOffertenArt.ColumnEdit = this.rpsLueOfferType;
            this.colOffertenArt.FieldName = "Document";
            this.colOffertenArt.MaxWidth = 120;
            this.colOffertenArt.MinWidth = 100;
            this.colOffertenArt.Name = "colOffertenArt";
            this.colOffertenArt.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colOffertenArt.Visible = true;
            this.colOffertenArt.VisibleIndex = 3;
            this.colOffertenArt.Width = 100;
            // 
            // rpsLueOfferType
            // 
            this.rpsLueOfferType.AutoHeight = false;
            serializableAppearanceObject9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            serializableAppearanceObject9.Options.UseBackColor = true;
            this.rpsLueOfferType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", 10, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, "", null, null, true)});
            this.rpsLueOfferType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", "Bezeichnung")});
            this.rpsLueOfferType.DisplayMember = "Caption";
            this.rpsLueOfferType.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.rpsLueOfferType.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rpsLueOfferType.Name = "rpsLueOfferType";
            this.rpsLueOfferType.NullText = "-";
            this.rpsLueOfferType.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Simple;
            this.rpsLueOfferType.PopupFormMinSize = new System.Drawing.Size(50, 10);
            this.rpsLueOfferType.PopupSizeable = false;
            this.rpsLueOfferType.ShowFooter = false;
            this.rpsLueOfferType.ShowHeader = false;
            this.rpsLueOfferType.EditValueChanged += new System.EventHandler(this.rpsLueOfferTypeAndrpsDoOffer_EditValueChanged);
            // 
            // colAngeboten
            // 
            this.colAngeboten.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colAngeboten.AppearanceCell.Options.UseFont = true;
            this.colAngeboten.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colAngeboten.AppearanceHeader.Options.UseFont = true;
            this.colAngeboten.Caption = "Bereits angeboten?";
            this.colAngeboten.FieldName = "AheadOffered";
            this.colAngeboten.Name = "colAngeboten";
            this.colAngeboten.OptionsColumn.AllowEdit = false;
            this.colAngeboten.OptionsColumn.FixedWidth = true;
            this.colAngeboten.Visible = true;
            this.colAngeboten.VisibleIndex = 4;
            this.colAngeboten.Width = 145;
            // 
            // colKontaktart
            // 
            this.colKontaktart.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colKontaktart.AppearanceCell.Options.UseFont = true;
            this.colKontaktart.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colKontaktart.AppearanceHeader.Options.UseFont = true;
            this.colKontaktart.Caption = "Bevorzugte Kontaktart";
            this.colKontaktart.FieldName = "AddressNode.PreferredContactTypeCaption";
            this.colKontaktart.Name = "colKontaktart";
            this.colKontaktart.OptionsColumn.AllowEdit = false;
            this.colKontaktart.Visible = true;
            this.colKontaktart.VisibleIndex = 5;
            this.colKontaktart.Width = 106;
            // 
            // colOrt
            // 
            this.colOrt.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colOrt.AppearanceCell.Options.UseFont = true;
            this.colOrt.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colOrt.AppearanceHeader.Options.UseFont = true;
            this.colOrt.Caption = "Ort";
            this.colOrt.FieldName = "AddressNode.PostalCodeCityCaption";
            this.colOrt.Name = "colOrt";
            this.colOrt.OptionsColumn.AllowEdit = false;
            this.colOrt.Visible = true;
            this.colOrt.VisibleIndex = 6;
            this.colOrt.Width = 85;
            // 
            // colInvisibleTotalRating
            // 
            this.colInvisibleTotalRating.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colInvisibleTotalRating.AppearanceCell.Options.UseFont = true;
            this.colInvisibleTotalRating.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.colInvisibleTotalRating.AppearanceHeader.Options.UseFont = true;
            this.colInvisibleTotalRating.Caption = "colInvisibleTotalRating";
            this.colInvisibleTotalRating.FieldName = "TotalRating";
            this.colInvisibleTotalRating.Name = "colInvisibleTotalRating";
            this.colInvisibleTotalRating.OptionsColumn.AllowEdit = false;
            // 
            // toolTipControl
            // 
            this.toolTipControl.ToolTipControlParent = null;
            this.toolTipControl.ToolTipType = null;
            this.toolTipControl.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControl_GetActiveObjectInfo);
            // 
            // meDebugLog
            // 
            this.meDebugLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.meDebugLog.Location = new System.Drawing.Point(0, 0);
            this.meDebugLog.Name = "meDebugLog";
            this.meDebugLog.Size = new System.Drawing.Size(76, 421);
            this.meDebugLog.TabIndex = 0;
            // 
            // EstateClientArea
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(211)))), ((int)(((byte)(214)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "EstateClientArea";
            this.Size = new System.Drawing.Size(781, 464);
            this.Load += new System.EventHandler(this.EstateClientArea_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imc17_17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpsDoOffer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repImgAbility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpsLueOfferType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meDebugLog.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private ComponentModel.Controls.HeaderInfoTextControl headerInfoDoOffer;
        private ComponentModel.Controls.HeaderInfoTextControl headerInfoCount;
        private DevExpress.Utils.ImageCollection imc17_17;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl gcMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        private DevExpress.XtraGrid.Columns.GridColumn colAnbieten;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpsDoOffer;
        private DevExpress.XtraGrid.Columns.GridColumn colEignung;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repImgAbility;
        private DevExpress.XtraGrid.Columns.GridColumn colInteressent;
        private DevExpress.XtraGrid.Columns.GridColumn colOffertenArt;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rpsLueOfferType;
        private DevExpress.XtraGrid.Columns.GridColumn colAngeboten;
        private DevExpress.XtraGrid.Columns.GridColumn colKontaktart;
        private DevExpress.XtraGrid.Columns.GridColumn colOrt;
        private DevExpress.XtraEditors.MemoEdit meDebugLog;
        private DevExpress.XtraGrid.Columns.GridColumn colInvisibleTotalRating;
        private Base.ToolTipUserControl toolTipControl;
    }
}
