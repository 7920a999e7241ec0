/*
 * Shows one position as a grey bar holding a weighting drop-down button, a caption label, a remove
 * panel and an edit panel on the right. Init takes the inquiry dataset and menu manager, builds
 * the popup with a WeightingControl and then calls the OnInitialized hook. At runtime the Load
 * handler builds the popup again from the dataset held at that point, and the control's
 * PropertyChanged events keep the button image current. Subclasses supply the caption and tooltip
 * through the virtual getters, which UpdateControl writes into the label. Remove clicks are raised
 * as RemovedClicked, and edit clicks as EditClicked only while EditEnabled is true.
 */
namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
    using BelteRel.ISR.MainModule.DataSet.Inquiries;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars;
    using BelteRel.Common.Nodes;

    #endregion

    /// <summary>
    /// Entspricht einem PositionTab der jeweiligen RFFC und ist auf Journal und Section verfügbar.
    /// </summary>
    public partial class PositionBaseControl : XtraUserControl, IPositionControl
    {
        #region Fields

        /// <summary>
        /// Dataset passed to each new WeightingControl; it is set by Init or by the InquiryDet
        /// setter, and Load reads it, so one of them has to run before the control loads.
        /// </summary>
        private DSInquiryDet _inquiryDet;
        /// <summary>
        /// The weighting control now in the popup; Init and Load each replace it with a new
        /// instance.
        /// </summary>
        private WeightingControl _dropDownControl;
        private PopupControlContainer _dropDownContainer;
        /// <summary>
        /// Starts false, so until EditEnabled is set true the edit panel shows no image and ignores
        /// clicks.
        /// </summary>
        private bool _editControlEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der <see cref="PositionBaseControl"/>-Klasse.
        /// </summary>
        public PositionBaseControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the root.
        /// </summary>
        /// <value>The root.</value>
        protected ISRRootNode Root
        {
            get { return this._root; }
        }
        /// <summary>
        /// Looked up once when the instance is created, through FFNode.GetNode with the root node
        /// id, and kept out of serialization.
        /// </summary>
        [NonSerialized]
        private ISRRootNode _root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId); 

        /// <summary>
        /// Gets or sets the DataSet.
        /// </summary>
        protected internal DSInquiryDet InquiryDet
        {
            get
            {
                return this._inquiryDet;
            }
            set
            {
                this._inquiryDet = value;
            }
        }

        #endregion

        #region Methods

        #region Events

        private void positionBaseControl_Load(object sender, EventArgs e)
        {
            // Skipped in the designer so the popup and the dataset-bound weighting control are
            // only built at runtime.
            if (!this.DesignMode)
            {
                this._dropDownContainer = new PopupControlContainer();
                this._dropDownContainer.Size = WeightingControl.PopupContainerSize;
                this._dropDownControl = new WeightingControl(this._inquiryDet);
                this._dropDownContainer.Controls.Add(this._dropDownControl);
                // Only this instance is subscribed, so image updates follow the control created on
                // Load and not the one created by Init.
                this._dropDownControl.PropertyChanged += this._qswControl_PropertyChanged;
                this._dropDownControl.Dock = DockStyle.Fill;
                this.ddbWeightingControl.DropDownControl = this._dropDownContainer;

                // PropertyChanged reports only later changes, so the starting image is set here
                // from the state at load time.
                if (this._dropDownControl.WeightingChanged)
                {
                    this.ddbWeightingControl.Image = Properties.Resources.gewichtung_eingestellt;
                }
                else
                {
                    this.ddbWeightingControl.Image = Properties.Resources.zahnrad_weiss;
                }

                // Binding keeps the button's ToolTip equal to the weighting control's ToolTipText
                // as it changes.
                this.ddbWeightingControl.DataBindings.Add("ToolTip", this._dropDownControl, "ToolTipText");
            }
        }

        private void _qswControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored; only a change of WeightingChanged swaps the image.
            if (e.PropertyName == "WeightingChanged")
            {
                if (this._dropDownControl.WeightingChanged)
                {
                    this.ddbWeightingControl.Image = Properties.Resources.gewichtung_eingestellt;
                }
                else
                {
                    this.ddbWeightingControl.Image = Properties.Resources.zahnrad_weiss;
                }
            }
        }

        private void notifyControlRemovedClicked()
        {
            // With no subscribers the click does nothing.
            if (this.RemovedClicked != null)
            {
                this.RemovedClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The label is not refreshed by itself; subclasses call this after their data changes so
        /// the overridden caption and tooltip are shown.
        /// </summary>
        protected void UpdateControl()
        {
            this.lbCaption.Text = this.GetControlCaption();
            this.lbCaption.ToolTip = this.GetControlToolTipCaption();
        }

        private void pncRemove_Click(object sender, EventArgs e)
        {
            this.notifyControlRemovedClicked();
        }

        private void pncEdit_Click(object sender, EventArgs e)
        {
            // A click on a disabled edit panel is dropped without raising EditClicked.
            if (this._editControlEnabled)
            {
                if (this.EditClicked != null)
                {
                    this.EditClicked(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region IPositionControl Members

        /// <summary>
        /// The base returns an empty string, so the label stays blank unless a subclass overrides
        /// this.
        /// </summary>
        protected internal virtual string GetControlCaption()
        {
            return string.Empty;
        }

        protected internal virtual string GetControlToolTipCaption()
        {
            return string.Empty;
        }

        /// <summary>
        /// Called when [initialized].
        /// </summary>
        protected internal virtual void OnInitialized()
        {
            // Hier wird nichts gemacht.
        }  

        /// <summary>
        /// Replaces the menu manager that Init set on the drop-down button.
        /// </summary>
        public void SetWeightingDropDownButtonMenuManager(IDXMenuManager menuManager)
        {
            this.ddbWeightingControl.MenuManager = menuManager;
        }

        public bool EditEnabled
        {
            get
            {
                return this._editControlEnabled;
            }
            set
            {
                // Setting the same value again does nothing, so the image is only reassigned on a
                // real change.
                if (this._editControlEnabled != value)
                {
                    this._editControlEnabled = value;

                    if (!this._editControlEnabled)
                    {
                        this.pncEdit.ContentImage = null;
                    }
                    else
                    {
                        this.pncEdit.ContentImage = Properties.Resources.stift;
                    }
                }
            }
        }

        /// <summary>
        /// Tritt auf, wenn der Button zum Entfernen gedrückt wird.
        /// </summary>
        public event EventHandler<EventArgs> RemovedClicked;

        /// <summary>
        /// Tritt auf, wenn der Button zum Öffnen des Erfassungsformulars gedrückt wird.
        /// </summary>
        public event EventHandler<EventArgs> EditClicked;

        #endregion

        #region IPositionControl Members

        public void Init(DSInquiryDet inquiryDet, IDXMenuManager menuManager)
        {
            if (inquiryDet == null)
                throw new ArgumentNullException("inquiryDet");

            if (menuManager == null)
                throw new ArgumentNullException("menuManager");

            this._inquiryDet = inquiryDet;
            this.ddbWeightingControl.MenuManager = menuManager;
            this._dropDownContainer = new PopupControlContainer();
            // Fixed at 200 by 100 here, while Load sizes its popup from
            // WeightingControl.PopupContainerSize.
            this._dropDownContainer.Size = new Size(200, 100);
            this._dropDownControl = new WeightingControl(this._inquiryDet);
            this._dropDownContainer.Controls.Add(this._dropDownControl);
            this._dropDownControl.Dock = DockStyle.Fill;
            this.ddbWeightingControl.DropDownControl = this._dropDownContainer;
            // Called last, so overrides find the dataset and the popup already set.
            this.OnInitialized();
        }

        #endregion

        #endregion
    }
}
