using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Selection;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public class MosaicViewItemControl : XtraUserControl, IToolTipControlClient
    {
        private ToolTipUserControl _pTooltipControl;
        private ISRRootNode _root;
        private ISRSelectionNode _dataSource;

        #region Designer-generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Alle verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MosaicViewItemControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblProspect = new DevExpress.XtraEditors.LabelControl();
            this.ceDoOffer = new DevExpress.XtraEditors.CheckEdit();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.pncEstateImage = new DevExpress.XtraEditors.PanelControl();
            this.pncAbilityImage = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceDoOffer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEstateImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncAbilityImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.panelControl1.Controls.Add(this.ceDoOffer);
            this.panelControl1.Controls.Add(this.pncEstateImage);
            this.panelControl1.Controls.Add(this.pncAbilityImage);
            this.panelControl1.Controls.Add(this.lblProspect);
            this.panelControl1.Location = new System.Drawing.Point(-1, -1);
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(145, 145);
            this.panelControl1.TabIndex = 0;
            // 
            // lblProspect
            // 
            this.lblProspect.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.lblProspect.AutoEllipsis = true;
            this.lblProspect.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProspect.Location = new System.Drawing.Point(5, 106);
            this.lblProspect.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblProspect.Name = "lblProspect";
            this.lblProspect.Size = new System.Drawing.Size(134, 14);
            this.lblProspect.TabIndex = 9;
            // 
            // ceDoOffer
            // 
            this.ceDoOffer.Anchor = AnchorStyles.None;
            this.ceDoOffer.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.ceDoOffer.Location = new System.Drawing.Point(123, 123);
            this.ceDoOffer.Name = "ceDoOffer";
            this.ceDoOffer.Properties.AutoWidth = true;
            this.ceDoOffer.Properties.Caption = "";
            this.ceDoOffer.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.ceDoOffer.Properties.HtmlImages = this.imageCollection1;
            this.ceDoOffer.Properties.ImageIndexChecked = 0;
            this.ceDoOffer.Properties.ImageIndexUnchecked = 1;
            this.ceDoOffer.Properties.Images = this.imageCollection1;
            this.ceDoOffer.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ceDoOffer.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ceDoOffer.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.ceDoOffer.Size = new System.Drawing.Size(17, 17);
            this.ceDoOffer.TabIndex = 8;
            this.ceDoOffer.CheckedChanged += new System.EventHandler(this.ceDoOffer_CheckedChanged);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageSize = new System.Drawing.Size(13, 13);
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_checked, "checkbox_checked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 0);
            this.imageCollection1.Images.SetKeyName(0, "checkbox_checked");
            this.imageCollection1.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_unchecked, "checkbox_unchecked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 1);
            this.imageCollection1.Images.SetKeyName(1, "checkbox_unchecked");
            // 
            // pncEstateImage
            // 
            this.pncEstateImage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncEstateImage.Location = new System.Drawing.Point(5, 5);
            this.pncEstateImage.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncEstateImage.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncEstateImage.Name = "pncEstateImage";
            this.pncEstateImage.Size = new System.Drawing.Size(135, 95);
            this.pncEstateImage.TabIndex = 6;
            this.pncEstateImage.DoubleClick += new System.EventHandler(this.pncEstateImage_DoubleClick);
            // 
            // pncAbilityImage
            // 
            this.pncAbilityImage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncAbilityImage.ContentImage = global::BelteRel.ISR.MainModule.Properties.Resources._1_Sterne_61x13px;
            this.pncAbilityImage.ContentImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.pncAbilityImage.Location = new System.Drawing.Point(6, 122);
            this.pncAbilityImage.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncAbilityImage.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncAbilityImage.Name = "pncAbilityImage";
            this.pncAbilityImage.Size = new System.Drawing.Size(84, 21);
            this.pncAbilityImage.TabIndex = 7;
            // 
            // MosaicViewItemControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new Padding(15, 15, 15, 15);
            this.Name = "MosaicViewItemControl";
            this.Size = new System.Drawing.Size(145, 145);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceDoOffer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEstateImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncAbilityImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        public MosaicViewItemControl(ToolTipUserControl pTooltipControl, ISRRootNode pRoot)
        {
            this.InitializeComponent();
            _root = pRoot;
            this._pTooltipControl = pTooltipControl;
            _pTooltipControl.AddClientControl(this.pncAbilityImage, this);
        }

        public void OwnDispose()
        {
            _dataSource.PropertyChanged -= new PropertyChangedEventHandler(_dataSource_PropertyChanged);
            _pTooltipControl.RemoveClientControl(pncAbilityImage);
            panelControl1.Controls.Clear();
            panelControl1 = null;
            this.Dispose(); 
        }

        #region Properties
        public ISRSelectionNode DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    if (_dataSource != null)
                    {
                        _dataSource.PropertyChanged -= new PropertyChangedEventHandler(_dataSource_PropertyChanged);
                        pncAbilityImage.DataBindings.Clear();
                        ceDoOffer.DataBindings.Clear();
                        lblProspect.DataBindings.Clear();
                    }
                    _dataSource = value;
                    if (_dataSource != null)
                    {
                        _dataSource.PropertyChanged += new PropertyChangedEventHandler(_dataSource_PropertyChanged);
                        pncAbilityImage.DataBindings.Add("ContentImage", _dataSource, "AbilityImage");
                        ceDoOffer.DataBindings.Add("EditValue", _dataSource, "DoOffer");

                        if (_root.SelectionKind == BelteRel.ISR.Common.Enums.ISRSelectionKind.SearchClient)
                        {
                            this.lblProspect.Visible = true;
                            lblProspect.DataBindings.Add("Text", _dataSource.AddressNode, "NameCompanyCaption");
                            pncEstateImage.Size = new System.Drawing.Size(pncEstateImage.Size.Width, 95);
                        }
                        else
                        {
                            this.lblProspect.Visible = false;
                            pncEstateImage.Size = new System.Drawing.Size(pncEstateImage.Size.Width, 111);
                        }
                    }
                }
            }
        }

        public Size EstateImageSize
        {
            get { return pncEstateImage.Size; }
        }
        #endregion

        #region Methods
        public void SetEstateImage(Image contentImage)
        {
            pncEstateImage.ContentImage = contentImage;
        }
        #endregion

        #region Events

        private void _dataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AbilityImage" && pncAbilityImage.ContentImage != _dataSource.AbilityImage)
            {
                pncAbilityImage.ContentImage = _dataSource.AbilityImage;
            }

            if (e.PropertyName == "DoOffer")
            {
                ceDoOffer.CheckedChanged -= new System.EventHandler(this.ceDoOffer_CheckedChanged);
                ceDoOffer.Checked = _dataSource != null ? _dataSource.DoOffer : false;
                ceDoOffer.CheckedChanged += new System.EventHandler(this.ceDoOffer_CheckedChanged);
            }
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private PanelControl pncEstateImage;
        private PanelControl pncAbilityImage;
        private CheckEdit ceDoOffer;
        private ImageCollection imageCollection1;
        private DevExpress.XtraEditors.LabelControl lblProspect;

        private void ceDoOffer_CheckedChanged(object sender, System.EventArgs e)
        {
            _dataSource.DoOffer = ceDoOffer.Checked;
        }

        #region IToolTipControlClient Members
        public ToolTipControlInfo GetObjectInfo(Point point)
        {
            var result = new ToolTipControlInfo("", "");
            return result;
        }

        public bool ShowToolTips
        {
            get
            {
                return true;
            }
        }
        #endregion

        private void pncEstateImage_DoubleClick(object sender, System.EventArgs e)
        {
            switch (_root.SelectionKind)
            {
                case BelteRel.ISR.Common.Enums.ISRSelectionKind.Property:
                    _root.FFApplication.ObjShowDSN(_dataSource.EstateDSN);
                    break;
                case BelteRel.ISR.Common.Enums.ISRSelectionKind.SearchClient:
                    _root.FFApplication.ADShowDSN(_dataSource.AddressDSN);
                    break;
            }
        }
    }
}
