namespace BelteRel.ISR.MainModule.Forms
{
  partial class ISROptionsForm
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

    #region Vom Windows Form-Designer generierter Code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ISROptionsForm));
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.btOk = new DevExpress.XtraEditors.SimpleButton();
      this.btCancel = new DevExpress.XtraEditors.SimpleButton();
      this.gcSpecificOptions = new DevExpress.XtraEditors.GroupControl();
      this.lcSelOptions = new DevExpress.XtraLayout.LayoutControl();
      this.lueDivision = new DevExpress.XtraEditors.LookUpEdit();
      this.chkOnly = new DevExpress.XtraEditors.CheckEdit();
      this.imageCollectionCheckStates = new DevExpress.Utils.ImageCollection(this.components);
      this.chkImZweifelDafuer = new DevExpress.XtraEditors.CheckEdit();
      this.cboPrioFrom = new DevExpress.XtraEditors.LookUpEdit();
      this.cboPrioTill = new DevExpress.XtraEditors.LookUpEdit();
      this.lcgSelOptions = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciPrioEstatesFrom = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciPrioEstatesTill = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciImZweifelDafuer = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciDivEstates = new DevExpress.XtraLayout.LayoutControlItem();
      this.gcGeneralOptions = new DevExpress.XtraEditors.GroupControl();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.chkShortExposeAccounting = new DevExpress.XtraEditors.CheckEdit();
      this.txtShortOfferFrom = new DevExpress.XtraEditors.TextEdit();
      this.txtLongOfferFrom = new DevExpress.XtraEditors.TextEdit();
      this.txtInListFrom = new DevExpress.XtraEditors.TextEdit();
      this.lcGeneralOptions = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gcSpecificOptions)).BeginInit();
      this.gcSpecificOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.lcSelOptions)).BeginInit();
      this.lcSelOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.lueDivision.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkOnly.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCheckStates)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkImZweifelDafuer.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboPrioFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboPrioTill.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgSelOptions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciPrioEstatesFrom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciPrioEstatesTill)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciImZweifelDafuer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDivEstates)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcGeneralOptions)).BeginInit();
      this.gcGeneralOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.chkShortExposeAccounting.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtShortOfferFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtLongOfferFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtInListFrom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcGeneralOptions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      this.SuspendLayout();
      // 
      // panelControl1
      // 
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Controls.Add(this.btOk);
      this.panelControl1.Controls.Add(this.btCancel);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelControl1.Location = new System.Drawing.Point(0, 319);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Padding = new System.Windows.Forms.Padding(5);
      this.panelControl1.Size = new System.Drawing.Size(444, 41);
      this.panelControl1.TabIndex = 2;
      // 
      // btOk
      // 
      this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btOk.Location = new System.Drawing.Point(190, 8);
      this.btOk.Name = "btOk";
      this.btOk.Padding = new System.Windows.Forms.Padding(5);
      this.btOk.Size = new System.Drawing.Size(120, 25);
      this.btOk.TabIndex = 0;
      this.btOk.Text = "Übernehmen";
      this.btOk.Click += new System.EventHandler(this.btOk_Click);
      // 
      // btCancel
      // 
      this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.Location = new System.Drawing.Point(316, 8);
      this.btCancel.Name = "btCancel";
      this.btCancel.Padding = new System.Windows.Forms.Padding(5);
      this.btCancel.Size = new System.Drawing.Size(120, 25);
      this.btCancel.TabIndex = 1;
      this.btCancel.Text = "Abbrechen";
      // 
      // gcSpecificOptions
      // 
      this.gcSpecificOptions.Controls.Add(this.lcSelOptions);
      this.gcSpecificOptions.Location = new System.Drawing.Point(12, 168);
      this.gcSpecificOptions.Name = "gcSpecificOptions";
      this.gcSpecificOptions.Padding = new System.Windows.Forms.Padding(5);
      this.gcSpecificOptions.Size = new System.Drawing.Size(420, 150);
      this.gcSpecificOptions.TabIndex = 1;
      this.gcSpecificOptions.Text = "Automatische Selektion - Objekte";
      // 
      // lcSelOptions
      // 
      this.lcSelOptions.Controls.Add(this.lueDivision);
      this.lcSelOptions.Controls.Add(this.chkOnly);
      this.lcSelOptions.Controls.Add(this.chkImZweifelDafuer);
      this.lcSelOptions.Controls.Add(this.cboPrioFrom);
      this.lcSelOptions.Controls.Add(this.cboPrioTill);
      this.lcSelOptions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lcSelOptions.Location = new System.Drawing.Point(7, 26);
      this.lcSelOptions.Name = "lcSelOptions";
      this.lcSelOptions.Root = this.lcgSelOptions;
      this.lcSelOptions.Size = new System.Drawing.Size(406, 117);
      this.lcSelOptions.TabIndex = 2;
      this.lcSelOptions.Text = "layoutControl1";
      // 
      // lueDivision
      // 
      this.lueDivision.Location = new System.Drawing.Point(75, 60);
      this.lueDivision.Name = "lueDivision";
      this.lueDivision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lueDivision.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Name", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionNo", "Nummer")});
      this.lueDivision.Properties.DisplayMember = "DivisionName";
      this.lueDivision.Properties.NullText = "[keine Auswahl]";
      this.lueDivision.Properties.ShowFooter = false;
      this.lueDivision.Size = new System.Drawing.Size(319, 20);
      this.lueDivision.StyleController = this.lcSelOptions;
      this.lueDivision.TabIndex = 2;
      // 
      // chkOnly
      // 
      this.chkOnly.Location = new System.Drawing.Point(12, 84);
      this.chkOnly.Name = "chkOnly";
      this.chkOnly.Properties.Caption = "nur aktive Objekte";
      this.chkOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
      this.chkOnly.Properties.ImageIndexChecked = 0;
      this.chkOnly.Properties.ImageIndexGrayed = 1;
      this.chkOnly.Properties.ImageIndexUnchecked = 2;
      this.chkOnly.Properties.Images = this.imageCollectionCheckStates;
      this.chkOnly.Size = new System.Drawing.Size(189, 18);
      this.chkOnly.StyleController = this.lcSelOptions;
      this.chkOnly.TabIndex = 3;
      // 
      // imageCollectionCheckStates
      // 
      this.imageCollectionCheckStates.ImageSize = new System.Drawing.Size(13, 13);
      this.imageCollectionCheckStates.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionCheckStates.ImageStream")));
      this.imageCollectionCheckStates.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_checked, "checkbox_checked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 0);
      this.imageCollectionCheckStates.Images.SetKeyName(0, "checkbox_checked");
      this.imageCollectionCheckStates.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_intermediate, "checkbox_intermediate", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 1);
      this.imageCollectionCheckStates.Images.SetKeyName(1, "checkbox_intermediate");
      this.imageCollectionCheckStates.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_unchecked, "checkbox_unchecked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 2);
      this.imageCollectionCheckStates.Images.SetKeyName(2, "checkbox_unchecked");
      // 
      // chkImZweifelDafuer
      // 
      this.chkImZweifelDafuer.Location = new System.Drawing.Point(205, 84);
      this.chkImZweifelDafuer.Name = "chkImZweifelDafuer";
      this.chkImZweifelDafuer.Properties.Caption = "Im Zweifel dafür";
      this.chkImZweifelDafuer.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
      this.chkImZweifelDafuer.Properties.ImageIndexChecked = 0;
      this.chkImZweifelDafuer.Properties.ImageIndexGrayed = 1;
      this.chkImZweifelDafuer.Properties.ImageIndexUnchecked = 2;
      this.chkImZweifelDafuer.Properties.Images = this.imageCollectionCheckStates;
      this.chkImZweifelDafuer.Size = new System.Drawing.Size(189, 18);
      this.chkImZweifelDafuer.StyleController = this.lcSelOptions;
      this.chkImZweifelDafuer.TabIndex = 4;
      // 
      // cboPrioFrom
      // 
      this.cboPrioFrom.Location = new System.Drawing.Point(75, 12);
      this.cboPrioFrom.Name = "cboPrioFrom";
      this.cboPrioFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboPrioFrom.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PriorityCaption", "Priorität")});
      this.cboPrioFrom.Properties.DisplayMember = "PriorityCaption";
      this.cboPrioFrom.Properties.NullText = "[keine Auswahl]";
      this.cboPrioFrom.Properties.PopupSizeable = false;
      this.cboPrioFrom.Properties.ShowFooter = false;
      this.cboPrioFrom.Properties.ShowHeader = false;
      this.cboPrioFrom.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this.cboPrioFrom.Size = new System.Drawing.Size(319, 20);
      this.cboPrioFrom.StyleController = this.lcSelOptions;
      this.cboPrioFrom.TabIndex = 0;
      // 
      // cboPrioTill
      // 
      this.cboPrioTill.Location = new System.Drawing.Point(75, 36);
      this.cboPrioTill.Name = "cboPrioTill";
      this.cboPrioTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboPrioTill.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PriorityCaption", "Priorität")});
      this.cboPrioTill.Properties.DisplayMember = "PriorityCaption";
      this.cboPrioTill.Properties.NullText = "[keine Auswahl]";
      this.cboPrioTill.Properties.PopupSizeable = false;
      this.cboPrioTill.Properties.ShowFooter = false;
      this.cboPrioTill.Properties.ShowHeader = false;
      this.cboPrioTill.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this.cboPrioTill.Size = new System.Drawing.Size(319, 20);
      this.cboPrioTill.StyleController = this.lcSelOptions;
      this.cboPrioTill.TabIndex = 1;
      // 
      // lcgSelOptions
      // 
      this.lcgSelOptions.CustomizationFormText = "lcgEstates";
      this.lcgSelOptions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.lcgSelOptions.GroupBordersVisible = false;
      this.lcgSelOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPrioEstatesFrom,
            this.lciPrioEstatesTill,
            this.layoutControlItem1,
            this.lciImZweifelDafuer,
            this.lciDivEstates});
      this.lcgSelOptions.Location = new System.Drawing.Point(0, 0);
      this.lcgSelOptions.Name = "lcgSelOptions";
      this.lcgSelOptions.Size = new System.Drawing.Size(406, 117);
      this.lcgSelOptions.Text = "lcgSelOptions";
      this.lcgSelOptions.TextVisible = false;
      // 
      // lciPrioEstatesFrom
      // 
      this.lciPrioEstatesFrom.Control = this.cboPrioFrom;
      this.lciPrioEstatesFrom.CustomizationFormText = "Priorität von";
      this.lciPrioEstatesFrom.Location = new System.Drawing.Point(0, 0);
      this.lciPrioEstatesFrom.Name = "lciPrioEstatesFrom";
      this.lciPrioEstatesFrom.Size = new System.Drawing.Size(386, 24);
      this.lciPrioEstatesFrom.Text = "Priorität von";
      this.lciPrioEstatesFrom.TextSize = new System.Drawing.Size(59, 13);
      // 
      // lciPrioEstatesTill
      // 
      this.lciPrioEstatesTill.Control = this.cboPrioTill;
      this.lciPrioEstatesTill.CustomizationFormText = "... bis";
      this.lciPrioEstatesTill.Location = new System.Drawing.Point(0, 24);
      this.lciPrioEstatesTill.Name = "lciPrioEstatesTill";
      this.lciPrioEstatesTill.Size = new System.Drawing.Size(386, 24);
      this.lciPrioEstatesTill.Text = "... bis";
      this.lciPrioEstatesTill.TextSize = new System.Drawing.Size(59, 13);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.chkOnly;
      this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 72);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(193, 25);
      this.layoutControlItem1.Text = "layoutControlItem1";
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextToControlDistance = 0;
      this.layoutControlItem1.TextVisible = false;
      // 
      // lciImZweifelDafuer
      // 
      this.lciImZweifelDafuer.Control = this.chkImZweifelDafuer;
      this.lciImZweifelDafuer.CustomizationFormText = "lciImZweifelDafuer";
      this.lciImZweifelDafuer.Location = new System.Drawing.Point(193, 72);
      this.lciImZweifelDafuer.Name = "lciImZweifelDafuer";
      this.lciImZweifelDafuer.Size = new System.Drawing.Size(193, 25);
      this.lciImZweifelDafuer.Text = "lciImZweifelDafuer";
      this.lciImZweifelDafuer.TextSize = new System.Drawing.Size(0, 0);
      this.lciImZweifelDafuer.TextToControlDistance = 0;
      this.lciImZweifelDafuer.TextVisible = false;
      // 
      // lciDivEstates
      // 
      this.lciDivEstates.Control = this.lueDivision;
      this.lciDivEstates.CustomizationFormText = "Abteilung";
      this.lciDivEstates.Location = new System.Drawing.Point(0, 48);
      this.lciDivEstates.Name = "lciDivEstates";
      this.lciDivEstates.Size = new System.Drawing.Size(386, 24);
      this.lciDivEstates.Text = "Abteilung";
      this.lciDivEstates.TextSize = new System.Drawing.Size(59, 13);
      // 
      // gcGeneralOptions
      // 
      this.gcGeneralOptions.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
      this.gcGeneralOptions.Appearance.Options.UseBackColor = true;
      this.gcGeneralOptions.Controls.Add(this.layoutControl1);
      this.gcGeneralOptions.Location = new System.Drawing.Point(12, 12);
      this.gcGeneralOptions.Name = "gcGeneralOptions";
      this.gcGeneralOptions.Size = new System.Drawing.Size(420, 150);
      this.gcGeneralOptions.TabIndex = 0;
      this.gcGeneralOptions.Text = "Optionen";
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this.chkShortExposeAccounting);
      this.layoutControl1.Controls.Add(this.txtShortOfferFrom);
      this.layoutControl1.Controls.Add(this.txtLongOfferFrom);
      this.layoutControl1.Controls.Add(this.txtInListFrom);
      this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl1.Location = new System.Drawing.Point(2, 21);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.Root = this.lcGeneralOptions;
      this.layoutControl1.Size = new System.Drawing.Size(416, 127);
      this.layoutControl1.TabIndex = 0;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // chkShortExposeAccounting
      // 
      this.chkShortExposeAccounting.Location = new System.Drawing.Point(12, 84);
      this.chkShortExposeAccounting.Name = "chkShortExposeAccounting";
      this.chkShortExposeAccounting.Properties.Caption = "Bei Kurzexposés Aktivität buchen";
      this.chkShortExposeAccounting.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
      this.chkShortExposeAccounting.Properties.ImageIndexChecked = 0;
      this.chkShortExposeAccounting.Properties.ImageIndexGrayed = 1;
      this.chkShortExposeAccounting.Properties.ImageIndexUnchecked = 2;
      this.chkShortExposeAccounting.Properties.Images = this.imageCollectionCheckStates;
      this.chkShortExposeAccounting.Size = new System.Drawing.Size(392, 18);
      this.chkShortExposeAccounting.StyleController = this.layoutControl1;
      this.chkShortExposeAccounting.TabIndex = 3;
      // 
      // txtShortOfferFrom
      // 
      this.txtShortOfferFrom.Location = new System.Drawing.Point(94, 12);
      this.txtShortOfferFrom.Name = "txtShortOfferFrom";
      this.txtShortOfferFrom.Properties.Mask.EditMask = "((100)|(\\d{0,2}))";
      this.txtShortOfferFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.txtShortOfferFrom.Properties.Mask.ShowPlaceHolders = false;
      this.txtShortOfferFrom.Size = new System.Drawing.Size(310, 20);
      this.txtShortOfferFrom.StyleController = this.layoutControl1;
      this.txtShortOfferFrom.TabIndex = 0;
      this.txtShortOfferFrom.EditValueChanged += new System.EventHandler(this.txtShortOfferFrom_EditValueChanged);
      // 
      // txtLongOfferFrom
      // 
      this.txtLongOfferFrom.Location = new System.Drawing.Point(94, 36);
      this.txtLongOfferFrom.Name = "txtLongOfferFrom";
      this.txtLongOfferFrom.Properties.Mask.EditMask = "((100)|(\\d{0,2}))";
      this.txtLongOfferFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.txtLongOfferFrom.Properties.Mask.ShowPlaceHolders = false;
      this.txtLongOfferFrom.Size = new System.Drawing.Size(310, 20);
      this.txtLongOfferFrom.StyleController = this.layoutControl1;
      this.txtLongOfferFrom.TabIndex = 1;
      // 
      // txtInListFrom
      // 
      this.txtInListFrom.Location = new System.Drawing.Point(94, 60);
      this.txtInListFrom.Name = "txtInListFrom";
      this.txtInListFrom.Properties.Mask.EditMask = "((100)|(\\d{0,2}))";
      this.txtInListFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.txtInListFrom.Properties.Mask.ShowPlaceHolders = false;
      this.txtInListFrom.Size = new System.Drawing.Size(310, 20);
      this.txtInListFrom.StyleController = this.layoutControl1;
      this.txtInListFrom.TabIndex = 2;
      // 
      // lcGeneralOptions
      // 
      this.lcGeneralOptions.CustomizationFormText = "lcGeneralOptions";
      this.lcGeneralOptions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.lcGeneralOptions.GroupBordersVisible = false;
      this.lcGeneralOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6});
      this.lcGeneralOptions.Location = new System.Drawing.Point(0, 0);
      this.lcGeneralOptions.Name = "lcGeneralOptions";
      this.lcGeneralOptions.Size = new System.Drawing.Size(416, 127);
      this.lcGeneralOptions.Text = "lcGeneralOptions";
      this.lcGeneralOptions.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.txtShortOfferFrom;
      this.layoutControlItem3.CustomizationFormText = "Kurzexposés ab";
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(396, 24);
      this.layoutControlItem3.Text = "Kurzexposés ab";
      this.layoutControlItem3.TextSize = new System.Drawing.Size(78, 13);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.txtLongOfferFrom;
      this.layoutControlItem4.CustomizationFormText = "Langexposés ab";
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 24);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(396, 24);
      this.layoutControlItem4.Text = "Langexposés ab";
      this.layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.txtInListFrom;
      this.layoutControlItem5.CustomizationFormText = "In Liste ab";
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 48);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Size = new System.Drawing.Size(396, 24);
      this.layoutControlItem5.Text = "In Liste ab";
      this.layoutControlItem5.TextSize = new System.Drawing.Size(78, 13);
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.chkShortExposeAccounting;
      this.layoutControlItem6.CustomizationFormText = "layoutControlItem6";
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 72);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.Size = new System.Drawing.Size(396, 35);
      this.layoutControlItem6.Text = "layoutControlItem6";
      this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem6.TextToControlDistance = 0;
      this.layoutControlItem6.TextVisible = false;
      // 
      // ISROptionsForm
      // 
      this.AcceptButton = this.btOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btCancel;
      this.ClientSize = new System.Drawing.Size(444, 360);
      this.Controls.Add(this.gcGeneralOptions);
      this.Controls.Add(this.gcSpecificOptions);
      this.Controls.Add(this.panelControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ISROptionsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Selektions Einstellungen";
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gcSpecificOptions)).EndInit();
      this.gcSpecificOptions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.lcSelOptions)).EndInit();
      this.lcSelOptions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.lueDivision.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkOnly.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCheckStates)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkImZweifelDafuer.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboPrioFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboPrioTill.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgSelOptions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciPrioEstatesFrom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciPrioEstatesTill)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciImZweifelDafuer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDivEstates)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcGeneralOptions)).EndInit();
      this.gcGeneralOptions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.chkShortExposeAccounting.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtShortOfferFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtLongOfferFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtInListFrom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcGeneralOptions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.SimpleButton btOk;
    private DevExpress.XtraEditors.SimpleButton btCancel;
    private DevExpress.XtraEditors.GroupControl gcSpecificOptions;
    private DevExpress.XtraLayout.LayoutControl lcSelOptions;
    private DevExpress.XtraEditors.LookUpEdit lueDivision;
    private DevExpress.XtraLayout.LayoutControlGroup lcgSelOptions;
    private DevExpress.XtraLayout.LayoutControlItem lciDivEstates;
    private DevExpress.XtraEditors.GroupControl gcGeneralOptions;
    private DevExpress.XtraEditors.TextEdit txtShortOfferFrom;
    private DevExpress.XtraEditors.CheckEdit chkShortExposeAccounting;
    private DevExpress.XtraEditors.TextEdit txtInListFrom;
    private DevExpress.XtraEditors.TextEdit txtLongOfferFrom;
    private DevExpress.XtraLayout.LayoutControlItem lciPrioEstatesFrom;
    private DevExpress.XtraLayout.LayoutControlItem lciPrioEstatesTill;
    private DevExpress.XtraEditors.CheckEdit chkOnly;
    private DevExpress.XtraEditors.CheckEdit chkImZweifelDafuer;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem lciImZweifelDafuer;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup lcGeneralOptions;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.Utils.ImageCollection imageCollectionCheckStates;
    private DevExpress.XtraEditors.LookUpEdit cboPrioFrom;
    private DevExpress.XtraEditors.LookUpEdit cboPrioTill;
  }
}
