/*
 * A base control that edits one inquiry detail row through a title, a weighting drop-down button
 * and a remove button, with subclasses adding the value editors. Init must run before the control
 * is used: it stores the row, builds the weighting popup around a WeightingControl for that row,
 * sets the title and icon, then calls the OnInitialized and LoadFrom hooks in that order.
 * Subclasses report edits with NotifyQuickSelValueChanged. The remove button, visible only while
 * RemovableEnabled is true, detaches the control, deletes the row and raises RemoveClicked.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.DXErrorProvider.Customization;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Properties;
using DevExpress.XtraBars;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    public class QuickSelBaseControl : DevExpress.XtraEditors.XtraUserControl, BelteRel.ISR.MainModule.ComponentModel.Interfaces.IQuickSelControl, INotifyPropertyChanged
    {
        public QuickSelBaseControl()
        {
            InitializeComponent();
            // Docking to the top makes sibling controls docked the same way stack vertically in
            // the parent.
            Dock = System.Windows.Forms.DockStyle.Top;
        }

        private bool _removableEnabled;

        private DSInquiryDet _inquiryDet;
        private DSInquiryDet _backupInquiryDet;
        private PopupControlContainer _dropDownContainer;
        private WeightingControl _dropDownControl;
        /// <summary>
        /// Looked up once when the instance is created; SetTitle reads the currency setting from
        /// it.
        /// </summary>
        private ISRRootNode _root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
        /// <summary>
        /// Requires a parent and a prior Init call. The control leaves the parent only if it is
        /// still listed there, so a second click does not fail on removal. The row is marked for
        /// database deletion before Delete is called, and RemoveClicked is raised last, so handlers
        /// find the control detached and the row deleted.
        /// </summary>
        private void removeControl_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Control parent = Parent;
            if (parent == null)
                throw new InvalidOperationException("ddbRemoveControl_Click and Parent is null");

            if (parent.Controls.IndexOf(this) > -1)
            {
                parent.Controls.Remove(this);
            }

            _inquiryDet.MarkForDBDelete = true;
            _inquiryDet.Delete();

            notifyRemovedClicked();
        }

        private void dropDownControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Repeats the icon choice made in Init, so both places must stay in step when the
            // icons change.
            if (e.PropertyName == "WeightingChanged")
            {
                if (_dropDownControl.WeightingChanged)
                {
                    ddbWeighting.Image = Resources.gewichtung_eingestellt;
                }
                else
                {
                    ddbWeighting.Image = Resources.zahnrad_14x12px;
                }
            }
        }

        private void dropDownControl_CloseUp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copying the delegate to a local first means an unsubscribe between the null check and
        /// the call cannot leave a null handler to invoke.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected ISRRootNode Root
        {
            get { return _root; }
        }

        protected DSInquiryDet InquiryDet
        {
            get { return _inquiryDet; }
        }

        /// <summary>
        /// The first read creates a backup with GetBackup(true) and caches it. Later reads return
        /// that same snapshot, even if the row has changed since.
        /// </summary>
        protected DSInquiryDet InquiryDetBackup
        {
            get
            {
                if (_backupInquiryDet == null)
                {
                    _backupInquiryDet = _inquiryDet.GetBackup(true);
                }
                return _backupInquiryDet;
            }
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual string GetTitle()
        {
            return lbTitle.Text;
        }

        /// <summary>
        /// The text comes from InquiryDet.FieldType and Root.Settings, not from the argument, so
        /// InquiryDet must be set before this runs.
        /// </summary>
        protected virtual void SetTitle(string value)
        {
            // For a currency field named "Price" with currency "EUR" this gives "Price in EUR".
            if (InquiryDet.FieldType.Type == FieldTypeType.Currency)
            {
                lbTitle.Text = InquiryDet.FieldType.Name + " in " + Root.Settings.Currency;
            }
            else
            {
                lbTitle.Text = InquiryDet.FieldType.Name;
            }
        }

        protected virtual void OnRemovableEnabledChanged()
        {
            ddbRemoveControl.Visible = RemovableEnabled;
        }

        protected virtual void LoadFrom(DSInquiryDet inquiryDet)
        {
        }

        protected virtual void SaveTo(DSInquiryDet inquiryDet)
        {
        }

        /// <summary>
        /// OnRemovableEnabledChanged runs only when the value actually changes. The false default
        /// matches the remove button, which the designer code starts hidden.
        /// </summary>
        public bool RemovableEnabled
        {
            get { return _removableEnabled; }
            set
            {
                if (value != _removableEnabled)
                {
                    _removableEnabled = value;
                    OnRemovableEnabledChanged();
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        BelteRel.ISR.MainModule.DataSet.Inquiries.DSInquiryDet BelteRel.ISR.MainModule.ComponentModel.Interfaces.IQuickSelControl.InquiryDet
        {
            get { return _inquiryDet; }
        }

        /// <summary>
        /// Both arguments are checked before any state changes, so a failed call leaves the control
        /// untouched. _inquiryDet is set before the popup, title and LoadFrom use it. OnInitialized
        /// runs before LoadFrom, so whatever a subclass sets up there is ready when the values are
        /// loaded.
        /// </summary>
        void BelteRel.ISR.MainModule.ComponentModel.Interfaces.IQuickSelControl.Init(BelteRel.ISR.MainModule.DataSet.Inquiries.DSInquiryDet inquiryDet, DevExpress.Utils.Menu.IDXMenuManager menuManager)
        {
            if (inquiryDet == null)
                throw new ArgumentNullException("inquiryDet");
            if (menuManager == null)
                throw new ArgumentNullException("menuManager");

            _inquiryDet = inquiryDet;

            ddbWeighting.MenuManager = menuManager;

            _dropDownContainer = new PopupControlContainer();
            _dropDownContainer.Size = WeightingControl.PopupContainerSize;
            _dropDownControl = new WeightingControl(_inquiryDet);
            // Binds the button's tooltip to the weighting control's ToolTipText, so the tooltip
            // follows its changes.
            ddbWeighting.DataBindings.Add("ToolTip", _dropDownControl, "ToolTipText");
            _dropDownContainer.Controls.Add(_dropDownControl);
            _dropDownContainer.CloseUp += new EventHandler(dropDownControl_CloseUp);
            _dropDownControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _dropDownControl.PropertyChanged += new PropertyChangedEventHandler(dropDownControl_PropertyChanged);
            ddbWeighting.DropDownControl = _dropDownContainer;

            // Chooses the starting icon from the weighting state; after this,
            // dropDownControl_PropertyChanged keeps the icon current.
            if (_dropDownControl.WeightingChanged)
            {
                ddbWeighting.Image = Resources.gewichtung_eingestellt;
            }
            else
            {
                ddbWeighting.Image = Resources.zahnrad_14x12px;
            }

            SetTitle(inquiryDet.FieldType.Name);

            OnInitialized();

            LoadFrom(inquiryDet);
        }
        private void notifyRemovedClicked()
        {
            var handler = RemoveClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        public event EventHandler<EventArgs> RemoveClicked;

        /// <summary>
        /// Subclasses call this after the user changes a value. It uses the same local-copy pattern
        /// as NotifyPropertyChanged.
        /// </summary>
        protected void NotifyQuickSelValueChanged()
        {
            var handler = QuickSelValueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        public event EventHandler QuickSelValueChanged;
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
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.ddbRemoveControl = new DevExpress.XtraEditors.DropDownButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.ddbWeighting = new DevExpress.XtraEditors.DropDownButton();
            this.pncCaption = new DevExpress.XtraEditors.PanelControl();
            this.lbTitle = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).BeginInit();
            this.pncCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // pncTop
            // 
            this.pncTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncTop.Appearance.Options.UseBackColor = true;
            this.pncTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.ddbRemoveControl);
            this.pncTop.Controls.Add(this.panelControl2);
            this.pncTop.Controls.Add(this.pncCaption);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(188, 22);
            this.pncTop.TabIndex = 13;
            // 
            // ddbRemoveControl
            // 
            this.ddbRemoveControl.AllowFocus = false;
            this.ddbRemoveControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbRemoveControl.Appearance.Options.UseBackColor = true;
            this.ddbRemoveControl.Appearance.Options.UseBorderColor = true;
            this.ddbRemoveControl.Appearance.Options.UseForeColor = true;
            this.ddbRemoveControl.AutoWidthInLayoutControl = true;
            this.ddbRemoveControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ddbRemoveControl.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.ddbRemoveControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.ddbRemoveControl.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.ddbRemoveControl.Image = global::BelteRel.ISR.MainModule.Properties.Resources.entfernen_grau;
            this.ddbRemoveControl.ImageIndex = 0;
            this.ddbRemoveControl.Location = new System.Drawing.Point(49, 0);
            this.ddbRemoveControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbRemoveControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ddbRemoveControl.Margin = new System.Windows.Forms.Padding(5);
            this.ddbRemoveControl.Name = "ddbRemoveControl";
            this.ddbRemoveControl.Size = new System.Drawing.Size(22, 22);
            this.ddbRemoveControl.TabIndex = 16;
            this.ddbRemoveControl.Visible = false;
            this.ddbRemoveControl.Click += new System.EventHandler(this.removeControl_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.AutoSize = true;
            this.panelControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.ddbWeighting);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl2.Location = new System.Drawing.Point(27, 0);
            this.panelControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelControl2.Size = new System.Drawing.Size(22, 22);
            this.panelControl2.TabIndex = 14;
            // 
            // ddbWeighting
            // 
            this.ddbWeighting.AllowFocus = false;
            this.ddbWeighting.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbWeighting.Appearance.Options.UseBackColor = true;
            this.ddbWeighting.Appearance.Options.UseBorderColor = true;
            this.ddbWeighting.Appearance.Options.UseForeColor = true;
            this.ddbWeighting.AutoWidthInLayoutControl = true;
            this.ddbWeighting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ddbWeighting.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.ddbWeighting.Dock = System.Windows.Forms.DockStyle.Left;
            this.ddbWeighting.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.ddbWeighting.Image = global::BelteRel.ISR.MainModule.Properties.Resources.zahnrad_14x12px;
            this.ddbWeighting.ImageIndex = 0;
            this.ddbWeighting.Location = new System.Drawing.Point(0, 2);
            this.ddbWeighting.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbWeighting.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ddbWeighting.Margin = new System.Windows.Forms.Padding(5);
            this.ddbWeighting.Name = "ddbWeighting";
            this.ddbWeighting.Size = new System.Drawing.Size(22, 20);
            this.ddbWeighting.TabIndex = 14;
            // 
            // pncCaption
            // 
            this.pncCaption.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncCaption.Appearance.Options.UseBackColor = true;
            this.pncCaption.AutoSize = true;
            this.pncCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pncCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncCaption.Controls.Add(this.lbTitle);
            this.pncCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.pncCaption.Location = new System.Drawing.Point(0, 0);
            this.pncCaption.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncCaption.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncCaption.Name = "pncCaption";
            this.pncCaption.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pncCaption.Size = new System.Drawing.Size(27, 22);
            this.pncCaption.TabIndex = 12;
            // 
            // lbTitle
            // 
            this.lbTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbTitle.Location = new System.Drawing.Point(0, 2);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(27, 13);
            this.lbTitle.TabIndex = 1;
            this.lbTitle.Text = "[Title]";

            // 
            // QuickSelBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pncTop);
            this.Name = "QuickSelBaseControl";
            this.Size = new System.Drawing.Size(188, 102);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            this.pncTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).EndInit();
            this.pncCaption.ResumeLayout(false);
            this.pncCaption.PerformLayout();
            this.ResumeLayout(false);

        }

        private IContainer components;
        private PanelControl pncTop;
        /// <summary>
        /// Declared protected internal so subclasses and other code in the assembly can reach the
        /// two buttons directly.
        /// </summary>
        protected internal DevExpress.XtraEditors.DropDownButton ddbRemoveControl;
        private PanelControl panelControl2;
        protected internal DevExpress.XtraEditors.DropDownButton ddbWeighting;
        private PanelControl pncCaption;
        private LabelControl lbTitle;
    }
}
