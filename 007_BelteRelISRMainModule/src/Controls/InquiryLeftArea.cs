/*
 * Drives the left-hand filter panel of a property inquiry: users choose estate types from a popup
 * menu, enter a place or postcode range, adjust quick-selection controls and then run the
 * selection. On Load the control takes Root.SelectionInquiry, fills the estate-type menu and
 * subscribes to Root's SelectionChanged and PropertyChanged events. Each selection change or
 * activation runs ResetFilterControls, which removes the geo, postcode and quick-selection
 * controls and rebuilds them from the inquiry's detail rows. User edits write into the shared
 * _inquiry. doExecuteSelection asks MainControl to run the search, and UpdateSelectionOptions
 * copies settings and filled details into the options that search receives. _directExecuteLock
 * stops quick-selection value changes from starting a search until the first run or until the
 * inquiry is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.Interfaces;
using BelteRel.DataObjects;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using BelteRel.ISR.MainModule.ComponentModel.Event.Args;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using BelteRel.ISR.MainModule.Container;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Controls.Internal;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;
using BelteRel.ISR.MainModule.Event.Args;
using BelteRel.ISR.MainModule.Forms;
using BelteRel.ISR.MainModule.Interfaces;
using BelteRel.Common.Nodes.Interfaces;
using DevExpress.Utils.Menu;
  

namespace BelteRel.ISR.MainModule.Controls
{
	/// <summary>
	/// Root and MainControl are inherited and are first read in the Load handler, not the
	/// constructor, so set-up that needs them belongs in InquiryLeftArea_Load.
	/// </summary>
	public class InquiryLeftArea : LeftAreaBaseControl
	{
		#region Members

		/// <summary>
		/// The inquiry that every child control edits. It is null until Load, is replaced on each
		/// selection change, and is created fresh in root_SelectionChanged when the root has no
		/// selected inquiry.
		/// </summary>
		private DSInquiry _inquiry;
        /// <summary>
        /// Filter text returned by the geo dialog after its last OK. It is passed back in when a
        /// geo position's edit button reopens the dialog, so the user sees the earlier search
        /// again.
        /// </summary>
        private string _selectedGeoPositionsFilter = string.Empty;
        /// <summary>
        /// Start filter handed to the geo dialog when the small pncGeoForm panel beside the text
        /// box is clicked.
        /// </summary>
        private string _lastGeoNodesFilter = string.Empty;
        /// <summary>
        /// Built once by reinitAdtCriteriasControl and then reused. Init runs again on every reset,
        /// and the toggle button shows or hides it in the client area's bottom slot.
        /// </summary>
        private AdditionalQuickSelCriteriasControl _cntAdditionalCriterias;
        /// <summary>
        /// Set to true once a postcode range is loaded from the inquiry or entered by the user.
        /// While it is false, the text box tooltip stays empty.
        /// </summary>
        private bool _postCodeActive;
        /// <summary>
        /// The numeric ends of the postcode range. Comparing them in
        /// updateGeoPostCodeTextControlToolTip decides whether the tooltip shows a range or a
        /// single value.
        /// </summary>
        private double _postCodeFromNumber;
        private double _postCodeToNumber;
        /// <summary>
        /// Display captions for the two range ends, as returned by the parser or stored on the
        /// inquiry detail.
        /// </summary>
        private string _postCodeFromCaption = string.Empty;
        private string _postCodeToCaption = string.Empty;
        /// <summary>
        /// Translated placeholder text. It is written into txtGeoPostCode as real text in dark
        /// grey, so the Enter handler compares against it to tell the placeholder apart from user
        /// input.
        /// </summary>
        private string _txtGeoPostCodeInfoText;
        /// <summary>
        /// Starts true so that value changes made while a new inquiry is being set up do not start
        /// a search. doExecuteSelection and a stored inquiry clear it, and nothing in this class
        /// sets it back to true.
        /// </summary>
        private bool _directExecuteLock = true;

        /// <summary>
        /// Container for designer components such as the bar manager and popup menu. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pncTop;
        private DevExpress.XtraEditors.PanelControl pncBottom;
        private DevExpress.XtraEditors.PanelControl pnlQickSelComponents;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbgQuickSelControls;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer nbgcQuickSel;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.SimpleButton btExecute;
        private DevExpress.XtraEditors.PanelControl pncQuickSelControls;
        private DevExpress.XtraEditors.CheckButton chbToggleAdditionalFieldTypes;
        private PopupMenuDescendant pmenEstateTypes;
        private DevExpress.XtraEditors.PanelControl pncButtonsTop;
        private DevExpress.XtraEditors.PanelControl pncSelectedGeoBackground;
        private DevExpress.XtraEditors.DropDownButton ddcSelectEstateType;
        private DevExpress.XtraEditors.PanelControl pncSelectedGeoGF;
        private DevExpress.XtraEditors.XtraScrollableControl sccQuickSelControls;
        private DevExpress.XtraEditors.PanelControl pncGeoPostInput;
        private DevExpress.XtraEditors.PanelControl pncGeoPostCodeInput;
        private DevExpress.XtraEditors.TextEdit txtGeoPostCode;
        private DevExpress.XtraEditors.PanelControl pncGeoForm;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;

		#endregion

		#region Construction

		/// <summary>
		/// Links the popup menu to its drop-down button after InitializeComponent, because the
		/// designer sets pmenEstateTypes.DropDownButton to null. The Disposed hook removes the Root
		/// subscriptions again.
		/// </summary>
		public InquiryLeftArea()
		{
			InitializeComponent();
			this.pmenEstateTypes.DropDownButton = this.ddcSelectEstateType;
			this.Disposed += new EventHandler(inquiryLeftArea_Disposed);
		}

        
		#endregion

		#region Events



		#endregion

		#region Custom Events

		private void InquiryLeftArea_Load(object sender, EventArgs e)
        {
			// Root is first usable here, so the inquiry is read on Load. Bindings are built only
			// when an inquiry already exists, because renewDataBindings needs one to bind to.
			this._inquiry = this.Root.SelectionInquiry;

            if (this._inquiry != null)
            {
                this.renewDataBindings();
            }

            // Root outlives this control, so both subscriptions are removed in
            // inquiryLeftArea_Disposed. If they stayed, Root would keep calling into controls that
            // have been disposed.
            this.Root.PropertyChanged += new PropertyChangedEventHandler(root_PropertyChanged);
            this.Root.SelectionChanged += new EventHandler<ISRSelectionChangedEventArgs>(root_SelectionChanged);

            // The translated placeholder must be known before resetTxtGeoPostCodeField runs,
            // because that method writes it into the empty text box.
            _txtGeoPostCodeInfoText = this.Root.TranslateString("Ort oder PLZ-Bereich");
            resetTxtGeoPostCodeField();
            // add estate types to schnellsuche
			foreach (Guid guidPa in this.Root.Settings.MostWantedPropertyAssists)
			{
				// Each property assist listed in the settings becomes one or two entries in the
				// estate-type drop-down menu.
				DSPropertyAssist node = this.Root.DataSet.PropertyAssists.GetDataNode(guidPa);

                string strCaption = string.Empty;

                string strGuiInput = this.Root.FFApplication.LanguagePack.TranslateContent(BelteRel.Common.Enums.FFContentTableType.InquiryPropertyAssistDefaults, node.Name, BelteRel.Common.Enums.FFContentFieldNameType.GuiInput);
                string strValue = strGuiInput == string.Empty ? node.Name : strGuiInput;
                strValue = this.Root.FFApplication.LanguagePack.TranslateValue(BelteRel.Common.Enums.FFGUITableType.PropertyAssist, node.Name);
                // EART decides how many menu entries a node gets. For example, a node whose value
                // is X with EART PurchaseRent yields "X Kauf" carrying trade type Purchase and "X
                // Miete" carrying Rent. Purchase or Rent gives one entry with that trade type. Any
                // other value gives one entry with PurchaseRent.
                switch (node.EART)
                {
                    case DataObjects.Enum.TradeType.PurchaseRent:

                        strCaption = strValue + " " + this.Root.TranslateString("Kauf");
                        this.addBarControle(strCaption, node, DataObjects.Enum.TradeType.Purchase);

                        strCaption = strValue + " " + this.Root.TranslateString("Miete");
                        this.addBarControle(strCaption, node, DataObjects.Enum.TradeType.Rent);
                        break;

                    case DataObjects.Enum.TradeType.Purchase:

                        this.addBarControle(strValue, node, DataObjects.Enum.TradeType.Purchase);
                        break;

                    case DataObjects.Enum.TradeType.Rent:

                        this.addBarControle(strValue, node, DataObjects.Enum.TradeType.Rent);
                        break;

                    default:

                        this.addBarControle(strValue, node, DataObjects.Enum.TradeType.PurchaseRent);
                        break;
                }

            }
            // The entry that opens the full estate-type dialog is added after the loop, so it sits
            // at the bottom of the menu. Links[0] exists only after AddItem, and its BeginGroup
            // draws a separator above this entry.
            BarButtonItem barButtonItem = new BarButtonItem();
            barButtonItem.Manager = barManager;
            barButtonItem.Caption = this.Root.TranslateString("Erweiterte Ansicht");
            barButtonItem.ItemClick += new ItemClickEventHandler(ddcSelectEstateType_Click);
            this.pmenEstateTypes.AddItem(barButtonItem);
            barButtonItem.Links[0].BeginGroup = true;
        
			// The button texts are translated at runtime and replace the German defaults set in
			// InitializeComponent.
			this.btExecute.Text = this.Root.TranslateString("Immobilien finden");
			this.ddcSelectEstateType.Text = this.Root.TranslateString("Objektarten wählen");

            // Creates the additional-criteria control before any handler can read
            // _cntAdditionalCriterias. Later code calls RebuildSearchCriterias on it without a
            // null check.
            this.reinitAdtCriteriasControl();

        }

        void inquiryLeftArea_Disposed(object sender, EventArgs e)
        {
            // Removing handlers with new delegate instances works because .NET compares delegates
            // by target and method, not by instance.
            this.Root.SelectionChanged -= new EventHandler<ISRSelectionChangedEventArgs>(root_SelectionChanged);
            this.Root.PropertyChanged -= new PropertyChangedEventHandler(root_PropertyChanged);
            // Disposes the quick-selection controls that are still in the scroll container.
            this.resetQuickSelControls();
        }

        /// <summary>
        /// Stores the trade type and the property-assist id on the menu item.
        /// quickEMSKDropDown_ItemClick reads both back from e.Item, so every entry carries all the
        /// state its click needs.
        /// </summary>
        private void addBarControle(string strCaption, DSPropertyAssist node, DataObjects.Enum.TradeType tradeType)
        {
            CustomBarButtonItem buttonItem = new CustomBarButtonItem();
            buttonItem.Manager = barManager;
            buttonItem.Caption = strCaption;
            buttonItem.CustomTradeType = tradeType;
            buttonItem.CustomEmskDSN = node.NodeID;
            buttonItem.ItemClick += new ItemClickEventHandler(quickEMSKDropDown_ItemClick);
            this.pmenEstateTypes.AddItem(buttonItem);
        }
        /// <summary>
        /// Always takes index 0, because each RemoveAt shifts the remaining children forward. Every
        /// child is disposed, not just removed.
        /// </summary>
        private void resetQuickSelControls()
        {
            if (this.sccQuickSelControls.Controls.Count > 0)
            {
                Control control;
                while (this.sccQuickSelControls.Controls.Count > 0)
                {
                    control = this.sccQuickSelControls.Controls[0];
                    this.sccQuickSelControls.Controls.RemoveAt(0);
                    control.Dispose();
                    control = null;
                }
            }
        }

        /// <summary>
        /// The delegate and event are wired only on first creation, so repeated calls never add a
        /// second handler. Init runs on every call, which re-initialises the control with the
        /// current Root after each reset.
        /// </summary>
        private void reinitAdtCriteriasControl()
        {
            if (_cntAdditionalCriterias == null)
            {
                this._cntAdditionalCriterias = new AdditionalQuickSelCriteriasControl();
                this._cntAdditionalCriterias.GetQuickSelControlByInquiryDet = new Func<DSInquiryDet, IQuickSelControl>(this.getQuickSelControlByInquiryDet);
                this._cntAdditionalCriterias.QuickSelControlAdded += new EventHandler<QuickSelControlEventArgs>(this.cntAdditionalCriterias_QuickSelControlAdded);
            }

            this._cntAdditionalCriterias.Init(this.Root, this.barManager);
        }

        /// <summary>
        /// Initialisiert die Weighting der Quick-Sel-Slider
        /// </summary>
        private void cntAdditionalCriterias_QuickSelControlAdded(object sender, QuickSelControlEventArgs e)
        {
            PopupControlContainer container = new PopupControlContainer();
            WeightingControl control = new WeightingControl(e.QuickSelControl.InquiryDet);                // Quick-Sel
            container.Controls.Add(control);                                                              // Quick-Sel
            control.Dock = DockStyle.Fill;                                                                // Quick-Sel
            (e.QuickSelControl as UserControl).Dock = DockStyle.Bottom;

            // A control added from the additional-criteria panel joins the same value-changed path
            // as the factory-built ones, so it can also start a search once the lock is cleared.
            e.QuickSelControl.QuickSelValueChanged += new EventHandler(this.cntQS_QuickSelValueChanged);

            // With Dock Top, WinForms docks the control at index 0 last. Moving the new control to
            // index 0 therefore places it below the existing quick-selection controls.
            // ScrollControlIntoView then scrolls the list so it is visible.
            this.sccQuickSelControls.Controls.Add(e.QuickSelControl as UserControl);
            this.sccQuickSelControls.Controls.SetChildIndex((e.QuickSelControl as UserControl), 0);
            (e.QuickSelControl as UserControl).Dock = DockStyle.Top;
            this.sccQuickSelControls.Refresh();
            this.sccQuickSelControls.ScrollControlIntoView(e.QuickSelControl as UserControl);
        }
        private void QuickSelControl_QuickSelValueChanged(object sender, EventArgs e)
        {
        }
		/// <summary>
		/// Finds the quick-selection control for a detail by reference equality, scanning only the
		/// direct children of the scroll container. Returns null when no control shows that detail.
		/// The additional-criteria control calls it through the delegate set in
		/// reinitAdtCriteriasControl.
		/// </summary>
		private IQuickSelControl getQuickSelControlByInquiryDet(DSInquiryDet inquiryDet)
		{
			foreach (Control control in this.sccQuickSelControls.Controls)
			{
				if (typeof(IQuickSelControl).IsAssignableFrom(control.GetType()))
				{
					IQuickSelControl quickSelControl = (IQuickSelControl)control;
					if (quickSelControl.InquiryDet == inquiryDet)
					{
                        return quickSelControl as IQuickSelControl;
					}
				}
			}

			return null;
		}

		private void rebuildGeoControls()
        {
            ISRProgressInfoManager.StartProgress(this.MainControl);
            try
			{
			    // Selects the inquiry details whose field type is the configured geo field type.
			    // _inquiry must be set here, because its Childs() is read without a null check.
			    DSInquiryDet[] geoDets = _inquiry.Childs().Where(inqDet => inqDet.FieldTypeDSN == this.Root.Settings.GeoFieldTypeDSN).ToArray();
			    // Only the control for the last geo detail gets EditEnabled. For example, three
			    // geo details produce three controls, and only the third can reopen the geo
			    // dialog. removeInfoControl keeps this rule when a control is deleted.
			    foreach (DSInquiryDet inqDetGeoFieldtype in geoDets)
			    {
			        GeoPositionControl cntGeoZipInfo = new GeoPositionControl();
			        cntGeoZipInfo.InquiryDet = inqDetGeoFieldtype;
			        cntGeoZipInfo.Dock = DockStyle.Top;
			        cntGeoZipInfo.RemovedClicked += new EventHandler<EventArgs>(this.cntGeoZipInfo_RemovedClicked);            
			        cntGeoZipInfo.EditClicked += new EventHandler<EventArgs>(this.cntGeoInfo_EditClicked);
			        cntGeoZipInfo.SetWeightingDropDownButtonMenuManager(barManager);        // Quick-Sel
			        cntGeoZipInfo.EditValue = inqDetGeoFieldtype.FieldTypeOption;
			        if (inqDetGeoFieldtype == geoDets[geoDets.Length - 1])
			        {
			            cntGeoZipInfo.EditEnabled = true;
			        }

			        this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
			        this.pncSelectedGeoGF.Controls.Add(cntGeoZipInfo);
			    }
                
			}
			finally
			{
			    // The finally block stops the progress indicator even if building a control
			    // throws.
			    ISRProgressInfoManager.StopProgress();
			}
        }
        private void rebuildPostCodeControl()
        {
            DSFieldType fieldTypePostCode = this.Root.DataSet.FieldTypes.GetDataNode(this.Root.Settings.GeoFieldTypeDSN);
            DSInquiryDet[] GeoDets = FFRegistry.Get<IDSInquiryTools>().GetDets(_inquiry, fieldTypePostCode);
            // Geo positions and a postcode range are not shown together. When any geo detail
            // exists, the postcode control is skipped.
            if (GeoDets != null && GeoDets.Length > 0)
            {
                return;
            }


            DSFieldType fieldTypeCountryPlacePostCodeFieldType = this.Root.DataSet.FieldTypes.GetDataNode(this.Root.Settings.CountryPlacePostCodeDSN);
            DSInquiryDet inqDetCountryPlacePostCode = FFRegistry.Get<IDSInquiryTools>().GetDet(_inquiry, fieldTypeCountryPlacePostCodeFieldType, false);

            if (inqDetCountryPlacePostCode != null)
            {
                DSFieldType zipFieldType = this.Root.DataSet.FieldTypes.GetDataNode(this.Root.Settings.CountryPlacePostCodeDSN);
                DSInquiryDet inqDetPostCodeInput = FFRegistry.Get<IDSInquiryTools>().GetDet(_inquiry, zipFieldType, true);

                // Copies the stored range into the fields, so the text box tooltip matches the
                // restored range before the control is added.
                _postCodeFromCaption = inqDetCountryPlacePostCode.FromInput;
                _postCodeToCaption = inqDetCountryPlacePostCode.ToInput;
                _postCodeFromNumber = inqDetCountryPlacePostCode.FromNumber;
                _postCodeToNumber = inqDetCountryPlacePostCode.ToNumber;
                _postCodeActive = true;
                updateGeoPostCodeTextControlToolTip();

                ZipPositionControl cntZipInfo = new ZipPositionControl();
                cntZipInfo.Init(inqDetPostCodeInput, barManager);
                cntZipInfo.Dock = DockStyle.Top;
                cntZipInfo.EditEnabled = true;
                cntZipInfo.EditClicked += new EventHandler<EventArgs>(this.cntZipInfo_EditClicked);
                cntZipInfo.RemovedClicked += new EventHandler<EventArgs>(this.cntGeoZipInfo_RemovedClicked);
                cntZipInfo.SetWeightingDropDownButtonMenuManager(barManager);       // Quick-Sel
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
                this.pncSelectedGeoGF.Controls.Add(cntZipInfo);
            }
       
        }

        /// <summary>
        /// Exactly one of the two is visible. With at least one selected geo or postcode control
        /// the list is shown; with none, the text input is shown.
        /// </summary>
        private void rebuildPanels()
        {
            this.pncSelectedGeoGF.Visible = this.pncSelectedGeoGF.Controls.Count >= 1 ? true : false;
            this.pncGeoPostCodeInput.Visible = this.pncSelectedGeoGF.Controls.Count == 0 ? true : false;
        }

        private void resetPncGeoPostInputControls()
        {
            // Makes the input area visible again before its old contents are cleared, so an
            // inquiry without geo data starts with the text box showing.
            this.pncGeoPostInput.Visible = true;
            this.pncGeoPostCodeInput.Visible = true;
            this.txtGeoPostCode.Visible = true;

            // The index only advances when a child is kept, because RemoveAt shifts the next child
            // into the current slot. Only IPositionControl children are removed and disposed; any
            // other child stays.
            int i = 0;
            // remove geo-nodes from this.pncSelectedGeoGF
            while(i<this.pncSelectedGeoGF.Controls.Count)
            {   
                Control control = pncSelectedGeoGF.Controls[i];
                if (typeof(IPositionControl).IsAssignableFrom(control.GetType()))
                {
                    this.pncSelectedGeoGF.Controls.RemoveAt(i);
                    control.Dispose();
                }
                else
                {
                    i++;
                }
            }
            
            i = 0;
            // Same removal pattern for quick-selection controls. Children of other types stay in
            // the scroll container.
            while(i<this.sccQuickSelControls.Controls.Count)
            {
                Control control = sccQuickSelControls.Controls[i];
                if (typeof(IQuickSelControl).IsAssignableFrom(control.GetType()))
                {
                    this.sccQuickSelControls.Controls.RemoveAt(i);
                    control.Dispose();
                    control = null;
                }
                else
                {
                    i++;                    
                }

            }
        
            if (this.pncGeoPostInput.Parent == null)
            {
                this.pncQuickSelControls.Controls.Add(this.pncGeoPostCodeInput);
            }
            
        }

        private void root_SelectionChanged(object sender, ISRSelectionChangedEventArgs e)
        {
            // When the root has no selected inquiry, a new one is created for the current address,
            // added to the dataset and made current. The rebuild that follows therefore always has
            // an inquiry to work on.
            this._inquiry = this.Root.SelectionInquiry;
            if (this._inquiry == null)
            {
                this._inquiry = new DSInquiry();
                this._inquiry.AddressDSN = this.Root.CurrentAddressDsn;
                this.Root.DataSet.Inquiries.AddChild(this._inquiry);
                this.Root.CurrentInquiryDsn = this._inquiry.NodeID;
            }

            ResetFilterControls();     
        }

        /// <summary>
        /// Order matters. Bindings come first, old controls are removed before new ones are built,
        /// and rebuildPanels runs last because it reads the child counts the earlier steps produce.
        /// rebuildPostCodeControl checks the inquiry's geo details itself, so it does not depend on
        /// the geo controls built just before it.
        /// </summary>
        private void ResetFilterControls()
        {
            renewDataBindings();

            this.resetPncGeoPostInputControls();
            this.resetQuickSelControls();
            this.rebuildGeoControls();
            this.rebuildPostCodeControl();

            IQuickSelControl[] quickSelControls = FFRegistry.Get<IQuickSelFactory>().CreateQuickSelControls(this._inquiry, barManager);
            this.rebuildQuickSelControls(quickSelControls);

            this.reinitAdtCriteriasControl();
            // false is passed here, while the estate-type paths pass true.
            this._cntAdditionalCriterias.RebuildSearchCriterias(false);

            this.rebuildPanels();
        }

        private void root_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only keeps the reference in step. The controls are rebuilt in root_SelectionChanged,
            // not here.
            if (e.PropertyName == "SelectionInquiry")
            {
                if (this._inquiry != this.Root.SelectionInquiry)
                {
                    this._inquiry = this.Root.SelectionInquiry;
                }
            }
        }

        private void rebuildQuickSelControls(IQuickSelControl[] controls)
        {
            // A null array leaves the current controls in place. An empty array clears them.
            if (controls == null)
            {
                return;
            }

            this.resetQuickSelControls();
            
            // Adding in reverse gives the first array element the highest index. Top docking
            // places that element at the top, so screen order matches array order. For example,
            // [A, B, C] is added as C, B, A and appears as A, B, C from top to bottom.
            for(int i=controls.Length-1; i>=0; i--)
            {
                IQuickSelControl control = controls[i];     

                (control as UserControl).Dock = DockStyle.Top;

                // attach value changed method                        

                control.QuickSelValueChanged += new EventHandler(this.cntQS_QuickSelValueChanged);

                this.sccQuickSelControls.Controls.Add(control as UserControl);
            }
        }

		/// <summary>
		/// QS-Control-Valuechanged
		/// </summary>
		private void cntQS_QuickSelValueChanged(object sender, EventArgs e)
		{
			// A stored inquiry clears the lock permanently. An unsaved new inquiry searches on
			// value changes only after the user has run the selection once.
			IQuickSelControl control = (IQuickSelControl)sender;
			var isr = this._inquiry;
            if (isr.IsStored)
            {
                this._directExecuteLock = false;
            }
            if (!this._directExecuteLock)
			{
				this.doExecuteSelection();
			}
		}

		private void quickEMSKDropDown_ItemClick(object sender, ItemClickEventArgs e)
		{
            ISRProgressInfoManager.StartProgress(this.MainControl);
			try
			{
				CustomBarButtonItem barButtonItem = (CustomBarButtonItem)e.Item;

				// The trade type must be set before the estate types and quick-selection controls
				// are built, since both are derived from the inquiry.
				this._inquiry.TradeType = barButtonItem.CustomTradeType;
				this.processEstateTypeSelection(barButtonItem.CustomEmskDSN);

				IQuickSelControl[] quickSelControls = FFRegistry.Get<IQuickSelFactory>().CreateQuickSelControls(this._inquiry, barManager);
				this.rebuildQuickSelControls(quickSelControls);

				this._cntAdditionalCriterias.RebuildSearchCriterias(true);

				// This runs the search right away regardless of _directExecuteLock, and
				// doExecuteSelection also clears the lock.
				this.doExecuteSelection();
			}
			finally
			{
                ISRProgressInfoManager.StopProgress();
            }
        }

        private void ddcSelectEstateType_Click(object sender, System.EventArgs e)
        {
            this.showEstateTypesDialog();
        }

        void doExecuteSelection()
        {
            ISRProgressInfoManager.StartProgress(this.MainControl);
            try
			{
				
                // Clearing the lock here means every later quick-selection value change starts a
                // new search. The button caption changes to indicate a refresh.
                this._directExecuteLock = false;
				this.btExecute.Text = this.Root.TranslateString("Aktualisieren");

				this.MainControl.ExecuteSelection(true, false);

                IISRSubArea area = this.MainControl.GetArea(ISRAreaControlType.ClientArea);
                // The data grid is shown only when the client area is an InquiryClientArea or a
                // subclass of it. Other client areas are left as they are.
                if (typeof(InquiryClientArea).IsAssignableFrom(area.GetType()))
                {
                    (area as InquiryClientArea).ShowDataGrid();
                }
                
			}
			finally
			{
                ISRProgressInfoManager.StopProgress();
            }

            // Unchecking the toggle raises CheckedChanged, which hides the additional-criteria
            // panel after a search. Any exception while doing so is ignored, so the finished
            // search is not affected.
            try
            {
                if (chbToggleAdditionalFieldTypes.Checked)
				{
					chbToggleAdditionalFieldTypes.Checked = false;
				}
            }
            catch (Exception)
            {}
		}

        private void btExecuteSelection_Click(object sender, System.EventArgs e)
        {
            doExecuteSelection();
        }

		private void renewDataBindings()
        {
			// Clearing first is required because WinForms throws when two bindings target the same
			// property. This method runs on every reset.
			this.ddcSelectEstateType.DataBindings.Clear();

			if (this._inquiry != null)
			{
                // Refreshes the caption and tooltip properties on the inquiry before they are
                // bound, so the button shows current values.
                this._inquiry.updateEstateTypeInfos();

				// Text is bound only when a caption exists. Otherwise the button keeps its
				// translated default text.
				if (!string.IsNullOrEmpty(this._inquiry.EstateTypesInfoCaption))
				{
					this.ddcSelectEstateType.DataBindings.Add("Text", this._inquiry, "EstateTypesInfoCaption");
				}

                this.ddcSelectEstateType.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;

                this.ddcSelectEstateType.DataBindings.Add("ToolTip", _inquiry, "EstateTypesToolTip");
                this.ddcSelectEstateType.DataBindings.Add("ToolTipTitle", _inquiry, "EstateTypesToolTipHeader");
                
            }
        }

		private void processEstateTypeSelection(Guid propAssistDsn)
		{
			if (this._inquiry != null)
			{
				DSPropertyAssist propAssist = this.Root.DataSet.PropertyAssists.GetDataNode(propAssistDsn);
				DSFieldType eTypFieldType = this.Root.DataSet.FieldTypes.GetDataNode(this.Root.Settings.DefaultEstateTypeDSN);
				
				this._inquiry.PropertyAssistDSN = propAssist.NodeID;
			    
				// Options come back filtered for the chosen property assist. The loop below keeps
				// only top-level codes, judged by string prefix.
				DSFieldTypeOption[] estateTypes = this.Root.DataSet.GetFilteredFieldTypeOptions(eTypFieldType, propAssist);
                List<DSFieldTypeOption> estateTypesGrouped = new List<DSFieldTypeOption>();
				int i = 0;
                string previousValue = "";
				// The first option is always kept. After that, an option whose value starts with
				// the last kept value is dropped as a sub-type. A value of equal or greater length
				// that does not start with it is kept. A shorter value is kept only if it is a
				// prefix of the last kept value. For example, "01", "0101", "0102", "02" become
				// "01", "02". A null Value counts as empty.
				foreach (DSFieldTypeOption fto in estateTypes)
                {
                    string value = fto.Value != null ? fto.Value : string.Empty;
                    if (i == 0)
                    {
                        estateTypesGrouped.Add(fto);
                        previousValue = value;
                    }
                    else
                    {
                        if (value.Length < previousValue.Length)
                        {
                            if (previousValue.Substring(0, value.Length) == value)
                            {
                                estateTypesGrouped.Add(fto);
                                previousValue = value;
                            }
                        }
                        else if (value.Substring(0, previousValue.Length) != previousValue)
                        {
                            estateTypesGrouped.Add(fto);                        
                            previousValue = value;
                        }
                    }                  
                    i++;
                }

                this._inquiry.UpdateEstateTypes(estateTypesGrouped.ToArray());
            }
        }
		
		private void showEstateTypesDialog()
        {
			if (this._inquiry != null)
			{
				ISREstateTypeForm isrEstateTypeForm = new ISREstateTypeForm(this._inquiry);

				// The dialog edits _inquiry directly. On OK the quick-selection list and the
				// bindings are rebuilt from it, and on Cancel nothing changes here.
				if (isrEstateTypeForm.ShowDialog(this.MainControl) == DialogResult.OK)
                {
                    ISRProgressInfoManager.StartProgress(this.MainControl);
					try
					{
						this.resetQuickSelControls();

						List<IQuickSelControl> quickselControlsToShow = FFRegistry.Get<IQuickSelFactory>().
                            CreateQuickSelControls(this._inquiry, barManager).ToList();

						IQuickSelControl cnt;
						// i only advances when a control is kept. A control is removed when its
						// field type has no matching detail in the inquiry's property assist. If
						// the property assist is null, an InvalidOperationException is thrown.
						for (int i=0;i<quickselControlsToShow.Count;)
						{
							cnt = quickselControlsToShow[i];
							var inq_propAssist = cnt.InquiryDet.Parent().PropertyAssist;
							DSPropertyAssistDet fieldType;

							if (inq_propAssist != null)
							{
								DSPropertyAssistDet[] dets = inq_propAssist.Childs();
								fieldType = dets.FirstOrDefault(a => a.FieldTypeDSN == cnt.InquiryDet.FieldTypeDSN);
								if (fieldType == null) quickselControlsToShow.RemoveAt(i);
								else i++;
							}
							else
							{
								throw new InvalidOperationException("falsch hier -> Exception kann eigentlich gar nicht hier auftreten");
							}
						}

						this.renewDataBindings();
						this.rebuildQuickSelControls(quickselControlsToShow.ToArray());

						// true is passed here, matching the quick-menu path.
						this._cntAdditionalCriterias.RebuildSearchCriterias(true);

						this.doExecuteSelection();
					}
					finally
					{
                        ISRProgressInfoManager.StopProgress();
					}
				}
			}
		}
		#endregion

		private void showGeoDialog(string geoInput)
		{
		    if (this._inquiry != null)
		    {
		        // The dialog is modal and owned by MainControl. The checked options replace all
		        // selected geo controls, and rebuildPanels then hides the text input.
		        ISRGeoForm isrGeoForm = new ISRGeoForm(_inquiry, geoInput);
		        if (isrGeoForm.ShowDialog(this.MainControl) == DialogResult.OK)
		        {
		            ISRProgressInfoManager.StartProgress(this.MainControl);
			        try
			        {
				        this._selectedGeoPositionsFilter = isrGeoForm.GetFilter();
			            DSFieldTypeOption[] selectedGeoFieldTypeOptions = isrGeoForm.GetCheckedFieldTypeOptions();
			            this.setGeoGFControls(selectedGeoFieldTypeOptions);

			            this.rebuildPanels();
			        }
			        finally
			        {
                        ISRProgressInfoManager.StopProgress();
			        }
			        
		        }
		    }
		}


        private void txtGeoPostCode_EditValueChanged(object sender, EventArgs e)
        {            
            // Reacts only when the box holds exactly one character, so the multi-character
            // placeholder and longer input are ignored. A single digit is left for postcode typing
            // and is confirmed with Enter or Tab. Any other character fails int.Parse and opens
            // the geo dialog with that character as its start filter.
            if (this.txtGeoPostCode.Text.Length == 1)
            {
                bool isStr = false;
                string input = string.Empty;
                try
                {
                    int.Parse(this.txtGeoPostCode.Text);
                }
                catch 
                {
                    input = this.txtGeoPostCode.Text;
                    isStr = true;
                }

                if (isStr)
                {
                    this.showGeoDialog(input);

                    // BeginInvoke defers the clearing until the current edit event has finished.
                    // The handler is detached around the assignment so that clearing the box does
                    // not re-enter this method.
                    this.txtGeoPostCode.BeginInvoke(new MethodInvoker(() =>{
                        this.txtGeoPostCode.EditValueChanged -= txtGeoPostCode_EditValueChanged;
                        this.txtGeoPostCode.Text = "";
                        this.txtGeoPostCode.EditValueChanged += txtGeoPostCode_EditValueChanged;
                    }));
                }
            }

        }
        private void updateGeoPostCodeTextControlToolTip()
        {
            if (_postCodeActive)
            {
                // A proper range shows "from - to". Equal or reversed ends show only the To
                // caption. For example, numbers 10000 and 19999 give a range tooltip, while 80331
                // and 80331 give just the To caption.
                if (_postCodeFromNumber < _postCodeToNumber)
                {
                    this.txtGeoPostCode.ToolTip = _postCodeFromCaption + " - " + _postCodeToCaption;
                }
                else
                {
                    this.txtGeoPostCode.ToolTip = _postCodeToCaption;
                }
            }
            else
            {
                this.txtGeoPostCode.ToolTip = "";
            }
        }

        private void addZipControl(double vonNum, double bisNum, string vonStr, string bisStr, string input)
        {
            // Writes the parsed range into the postcode detail and into the tooltip fields, then
            // shows it as a ZipPositionControl. Callers run rebuildPanels afterwards to swap the
            // text input for the new control.
            DSFieldType fieldTypeZip = this.Root.DataSet.FieldTypes.GetDataNode(this.Root.Settings.CountryPlacePostCodeDSN);
			DSInquiryDet inqDetPostcode = FFRegistry.Get<IDSInquiryTools>().GetDet(_inquiry, fieldTypeZip, true);

            _postCodeFromCaption = vonStr;
            _postCodeToCaption = bisStr;
            _postCodeFromNumber = vonNum;
            _postCodeToNumber = bisNum;
            _postCodeActive = true;

			// Numbers, captions and the raw Input are all stored. UpdateSelectionOptions sends the
			// numbers and captions, and the edit handler puts Input back into the text box.
			inqDetPostcode.FromNumber = vonNum;
			inqDetPostcode.ToNumber = bisNum;
			inqDetPostcode.FromInput = vonStr;
			inqDetPostcode.ToInput = bisStr;
            inqDetPostcode.Input = input;
            updateGeoPostCodeTextControlToolTip();

			ZipPositionControl cntZipInfo = new ZipPositionControl();
            cntZipInfo.Init(inqDetPostcode, barManager);       // Quick-Sel
            cntZipInfo.Dock = DockStyle.Top;
            cntZipInfo.EditEnabled = true;
            cntZipInfo.EditClicked += new EventHandler<EventArgs>(this.cntZipInfo_EditClicked);
            cntZipInfo.RemovedClicked += new EventHandler<EventArgs>(this.cntGeoZipInfo_RemovedClicked);
            cntZipInfo.SetWeightingDropDownButtonMenuManager(barManager);           // Quick-Sel
            this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
            this.pncSelectedGeoGF.Controls.Add(cntZipInfo);
        }



		#region Geo ZipInfo
		/// <summary>
		/// EventHandler for cntZipInfo EditClicked (EventHandler)
		/// </summary>
		private void cntZipInfo_EditClicked(object sender, EventArgs e)
        {
            // Editing a postcode puts the control's original raw Input back into the text box so
            // the user can change it. The detail itself is not deleted here.
            PositionBaseControl cntPosToRemoveIn = (PositionBaseControl)sender;
            this.pncSelectedGeoGF.Controls.Remove(cntPosToRemoveIn);
            this.pncSelectedGeoGF.Visible = false;
            this.pncGeoPostInput.Visible = true;
            this.pncGeoPostCodeInput.Visible = true;
            this.txtGeoPostCode.Text = cntPosToRemoveIn.InquiryDet.Input;
            this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;

            rebuildPanels();
        }
		/// <summary>
		/// cntGeoZipInfo RemoveClicked (EventHandler)
		/// </summary>
		private void cntGeoZipInfo_RemovedClicked(object sender, EventArgs e)
        {
            // After removal the panels are switched back, and the placeholder returns if the text
            // box is empty.
            this.removeInfoControl(sender);
            this.rebuildPanels();

            resetTxtGeoPostCodeField();
        }

        /// <summary>
        /// Entfernt PositionControl aus pncSelectedGeoGF und Database
        /// </summary>
        /// <param name="sender"></param>
		private void removeInfoControl(object sender)
        {
            PositionBaseControl cnt;
            // The sender's type picks the branch: a GeoPositionControl or a subclass takes the geo
            // branch, and any other sender is handled as a ZipPositionControl. Using ?? "" means
            // GetType is never called on null.
            if (typeof(GeoPositionControl).IsAssignableFrom((sender ?? "").GetType()))
            {
                cnt = (PositionBaseControl)sender;
                this.pncSelectedGeoGF.Controls.Remove(cnt);

                if (cnt.InquiryDet != null)
                {
                    // The detail is flagged for database deletion and then deleted, so it no
                    // longer appears in the inquiry's details or in the search options.
                    cnt.InquiryDet.MarkForDBDelete = true;
                    cnt.InquiryDet.Delete();
                }

                // When the removed control was the editable one, the role passes to the new last
                // control. This keeps the rule that the last geo control is the editable one.
                if (cnt.EditEnabled && this.pncSelectedGeoGF.Controls.Count > 0)
                {
                    cnt = (PositionBaseControl)this.pncSelectedGeoGF.Controls[this.pncSelectedGeoGF.Controls.Count - 1];
                    cnt.EditEnabled = true;
                }

                this.pncGeoPostCodeInput.Visible = this.pncSelectedGeoGF.Controls.Count == 0 ? true : false;
                if (this.pncSelectedGeoGF.Controls.Count > 0)
                {
                    this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
                }
                else
                {
                    // With no positions left, AutoSize is switched off and on and the height is
                    // set to 0, so the panel shrinks back to its designer size of 192 by 0.
                    this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;
                    this.pncSelectedGeoGF.AutoSize = false;
                    this.pncSelectedGeoGF.AutoSize = true;
                    this.pncSelectedGeoGF.Size = new Size(192, 0);
                    // The handler is detached while clearing the box so the clearing cannot reach
                    // the geo dialog path.
                    this.txtGeoPostCode.EditValueChanged -= this.txtGeoPostCode_EditValueChanged;
                    this.txtGeoPostCode.Text = "";
                    this.txtGeoPostCode.EditValueChanged += this.txtGeoPostCode_EditValueChanged;
                    this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
                }
            }
            else
            {
                ZipPositionControl cntPos = (ZipPositionControl)sender;

                if (cntPos.InquiryDet != null)
                {
                    cntPos.InquiryDet.MarkForDBDelete = true;
                    cntPos.InquiryDet.Delete();
                }

                this.pncSelectedGeoGF.Controls.Remove(cntPos);                
                this.pncGeoPostInput.Visible = true;
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;

                // Same detach, clear and reattach pattern as the geo branch. Afterwards the
                // tooltip is refreshed from the fields.
                this.txtGeoPostCode.EditValueChanged -= this.txtGeoPostCode_EditValueChanged;
                this.txtGeoPostCode.Text = "";
                this.txtGeoPostCode.EditValueChanged += this.txtGeoPostCode_EditValueChanged;

                updateGeoPostCodeTextControlToolTip();
                
            }
        }
		#endregion

		#region Handle Geo Positions
		private void setGeoGFControls(DSInquiryDet[] inqDetsGeoPositions)
        {
            // clear all geo positions controls
            this.pncSelectedGeoGF.Controls.Clear();
            // Builds one control per existing detail. The comparison with the array's last element
            // is by reference, and it makes only the last control editable.
            for (int i = 0; i < inqDetsGeoPositions.Length; i++)
            {
                GeoPositionControl cntGeoZipInfo = new GeoPositionControl();
                cntGeoZipInfo.InquiryDet = inqDetsGeoPositions[i];
                cntGeoZipInfo.Dock = DockStyle.Top;
                cntGeoZipInfo.RemovedClicked += new EventHandler<EventArgs>(this.cntGeoZipInfo_RemovedClicked);
                cntGeoZipInfo.EditClicked += new EventHandler<EventArgs>(this.cntGeoInfo_EditClicked);
                cntGeoZipInfo.SetWeightingDropDownButtonMenuManager(barManager);        // Quick-Sel
                cntGeoZipInfo.EditValue = inqDetsGeoPositions[i].FieldTypeOption;

                if (inqDetsGeoPositions[i] == inqDetsGeoPositions[inqDetsGeoPositions.Length - 1])
                {
                    cntGeoZipInfo.EditEnabled = true;
                }

                this.pncSelectedGeoGF.BorderStyle = BorderStyles.UltraFlat;
                this.pncSelectedGeoGF.Controls.Add(cntGeoZipInfo);
            }

            // The text input is shown only when no position control remains. An empty panel is
            // collapsed to zero height.
            this.pncGeoPostCodeInput.Visible = this.pncSelectedGeoGF.Controls.Count == 0 ? true : false; 
            if (this.pncSelectedGeoGF.Controls.Count > 0)
            {
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.Simple;
            }
            else
            {
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;
                this.pncSelectedGeoGF.AutoSize = false;
                this.pncSelectedGeoGF.AutoSize = true;
                this.pncSelectedGeoGF.Size = new Size(192, 0);
            }
        }
        
        private void setGeoGFControls(DSFieldTypeOption[] selGeoPositions)
        {
            // clear all geo positions controls
      
            this.pncSelectedGeoGF.Controls.Clear();
            for (int i = 0; i < selGeoPositions.Length; i++)
            {
                GeoPositionControl cntGeoZipInfo = new GeoPositionControl();
                cntGeoZipInfo.Dock = DockStyle.Top;
                cntGeoZipInfo.RemovedClicked += new EventHandler<EventArgs>(this.cntGeoZipInfo_RemovedClicked);
                cntGeoZipInfo.EditClicked += new EventHandler<EventArgs>(this.cntGeoInfo_EditClicked);
                cntGeoZipInfo.SetWeightingDropDownButtonMenuManager(barManager);        // Quick-Sel
                // Each checked option is turned into an inquiry detail through IDSInquiryTools.
                // The trimmed description becomes the Input, and its upper-case form becomes both
                // range ends. For example, " Nord " gives Input "Nord" and From and To "NORD".
                // UpdateSelectionOptions then includes the detail because its From and To inputs
                // are filled.
                DSInquiryDet inquiryDet = FFRegistry.Get<IDSInquiryTools>().GetDet(_inquiry, selGeoPositions[i], true);
                inquiryDet.Input = selGeoPositions[i].Description.Trim();
                inquiryDet.FromInput = inquiryDet.ToInput = inquiryDet.Input.ToUpper();
                (cntGeoZipInfo as PositionBaseControl).Init(inquiryDet, barManager);     // Quick-Sel
                cntGeoZipInfo.EditValue = selGeoPositions[i];                                   

                if (selGeoPositions[i] == selGeoPositions[selGeoPositions.Length - 1])
                {
                    cntGeoZipInfo.EditEnabled = true;
                }

                this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
                this.pncSelectedGeoGF.Controls.Add(cntGeoZipInfo);
            }

            // Unlike the other overload, this one also sets the panel's Visible state, so a caller
            // does not need rebuildPanels to show it.
            this.pncSelectedGeoGF.Visible = this.pncSelectedGeoGF.Controls.Count >= 1 ? true : false;
            this.pncGeoPostCodeInput.Visible = this.pncSelectedGeoGF.Controls.Count == 0 ? true : false; 
            if (this.pncSelectedGeoGF.Controls.Count > 0)
            {
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.HotFlat;
            }
            else
            {
                this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;
                this.pncSelectedGeoGF.AutoSize = false;
                this.pncSelectedGeoGF.AutoSize = true;
                this.pncSelectedGeoGF.Size = new Size(192, 0);
            }
        }
        private void cntGeoInfo_EditClicked(object sender, EventArgs e)
        {
            // Reopens the geo dialog with the filter from its last OK. rebuildPanels then adjusts
            // visibility to the new controls.
            this.showSelectGeoPlacesDialog(this._selectedGeoPositionsFilter);
            this.rebuildPanels();
            
        }

        /// <summary>
        /// öffnet den ISRGeoForm-Dialog und setzt je nach Resultat Controls ins pncSelectedGeoGF
        /// (Orte und Reviere)
        /// </summary>
        private DialogResult showSelectGeoPlacesDialog(string startFilter)
        {
            // Unlike showGeoDialog, this passes no owner window and shows no progress indicator.
            // On OK it stores the filter and replaces the geo controls, and it returns the dialog
            // result to the caller.
            DialogResult result = DialogResult.None;
            ISRGeoForm isrGeoForm = new ISRGeoForm(_inquiry, startFilter);
            result = isrGeoForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                this._selectedGeoPositionsFilter = isrGeoForm.GetFilter();
                DSFieldTypeOption[] selectedGeoFieldTypeOptions = isrGeoForm.GetCheckedFieldTypeOptions();
                this.setGeoGFControls(selectedGeoFieldTypeOptions);
            }

            return result;
        }

        private DSFieldTypeOption[] getSelectedGeoPositions()
        {
            List<DSFieldTypeOption> result = new List<DSFieldTypeOption>();
            foreach (Control control in this.pncSelectedGeoGF.Controls)
            {
                // Uses an exact type match, so subclasses of GeoPositionControl are not collected.
                // Elsewhere IsAssignableFrom is used, which does include them.
                if (control.GetType() == typeof(GeoPositionControl))
                {
                    GeoPositionControl gpc = (GeoPositionControl)control;
                    result.Add(gpc.EditValue);
                }
            }

            return result.ToArray();
        }
        #endregion

        protected internal override void OnFFActivated()
        {
            // Every activation rebuilds the whole panel from the current _inquiry, which must
            // already be set, because rebuildGeoControls reads its details.
            ResetFilterControls();
        }

        private void chbToggleAdditionalFieldTypes_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the additional-criteria control in the client area's bottom slot and
            // sets the caption to "-". Unchecked hides it and sets the caption to "+".
            // doExecuteSelection unchecks the button after each search.
            if (this.chbToggleAdditionalFieldTypes.Checked)
            {
                if (this._cntAdditionalCriterias != null)
                {                
                    this.chbToggleAdditionalFieldTypes.Text = "-";
                    ClientAreaBaseControl ClientArea = (ClientAreaBaseControl)this.MainControl.GetArea(ISRAreaControlType.ClientArea);
                    
                    if (ClientArea != null)
                    {
                        ClientArea.ShowBottomControl(this._cntAdditionalCriterias);
                    }
                }
            }
            else
            {
                this.chbToggleAdditionalFieldTypes.Text = "+";
                ClientAreaBaseControl ClientArea = (ClientAreaBaseControl)this.MainControl.GetArea(ISRAreaControlType.ClientArea);
                
                if (ClientArea != null)
                {
                    ClientArea.HideBottomControl(this._cntAdditionalCriterias);
                }
            }
        }

        protected override void UpdateSelectionOptions(ISRSelektionOptions options)
        {
            // Without an inquiry, or with one whose Root() is null, the options are left
            // untouched, and the base class is not called either.
            if(this._inquiry == null || this._inquiry.Root() == null)
            {
                return;
            }

            base.UpdateSelectionOptions(options);

			// The selection and range settings are copied from Root and its settings on every
			// call, so changing a setting takes effect at the next search.
			options.FullRefresh = true;
			options.SelectionEstateDsn = this.Root.CurrentEstateDsn;
			options.SelectionInquiryDsn = this.Root.CurrentInquiryDsn;
            options.SelectionAddressDsn = this.Root.CurrentAddressDsn;
            options.PrioMin = this.Root.Settings.EstateMinPriority;
            options.PrioMax = this.Root.Settings.EstateMaxPriority;
            options.ListeAb = this.Root.Settings.InListFrom;
            options.KurzAb = this.Root.Settings.ShortOfferFrom;
            
            options.LangAb = this.Root.Settings.LongOfferFrom;
			
			options.AktiveAnfragen = this.Root.Settings.ActiveInquiries;
			options.AktiveObjekte = this.Root.Settings.ActiveEstates;
            options.AlgAnfragen = this.Root.Settings.Allgemein;
            options.Insertion = this.Root.Settings.Insertion;
			options.ZweifelObjekt = this.Root.Settings.Zweifel;
			options.EART = (int)this._inquiry.TradeType;

			// Division numbers are sent only when the settings contain a division, so the options'
			// previous values stay otherwise.
			if (this.Root.Settings.DivisionEstate != null)
			{
			    options.AbteilungsNrObjekte = this.Root.Settings.DivisionEstate.DivisionNo;
			}

			if (this.Root.Settings.DivisionInquiry != null)
			{
			    options.AbteilungsNrAnfragen = this.Root.Settings.DivisionInquiry.DivisionNo;
			}

			// Only details with a From or To input become option values. A detail that has just
			// Input, or nothing, is skipped. The detail's Quantifier is cast to the weight type,
			// and Optional is the inverse of IsMustField.
			foreach (DSInquiryDet inqDet in this._inquiry.Childs())
			{
				if (!string.IsNullOrEmpty(inqDet.FromInput) || !string.IsNullOrEmpty(inqDet.ToInput))
				{
					ISRInquiryDetOptionValue inqDetOptionValue = new ISRInquiryDetOptionValue();

					inqDetOptionValue.InquiryDetDSN = inqDet.NodeID;
					inqDetOptionValue.FieldTypeDSN = inqDet.FieldTypeDSN;
					inqDetOptionValue.FieldTypeOpDSN = inqDet.FieldTypeOptionDSN;
					inqDetOptionValue.FieldTypeType = inqDet.FieldType.Type;
					inqDetOptionValue.FromNo = inqDet.FromNumber;
					inqDetOptionValue.ToNo = inqDet.ToNumber;
					inqDetOptionValue.FromStr = inqDet.FromInput;
					inqDetOptionValue.ToStr = inqDet.ToInput;
					inqDetOptionValue.Value = inqDet.Input;
					inqDetOptionValue.Weigthing = (ISRWeightType)inqDet.Quantifier;
					inqDetOptionValue.Optional = !inqDet.IsMustField;

					options.InquiryDetOptions.Add(inqDetOptionValue);
				}
			}
		}

        private void pncGeoForm_Click(object sender, EventArgs e)
        {
            // Clicking the small panel next to the text box opens the geo dialog without a typed
            // start letter.
            this.showGeoDialog(this._lastGeoNodesFilter);
        }


        private void txtGeoPostCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\r')
            {
                // Enter parses the text only when it is non-empty and no geo or postcode control
                // is shown. This prevents a second range from being added next to an existing one.
                if (this.txtGeoPostCode.Text != string.Empty && this.pncSelectedGeoGF.Controls.Count == 0)
                {
                    double from = 0;
                    double to = 0;
                    string vonStr = string.Empty;
                    string bisStr = string.Empty;

                    // The zero and empty arguments are only starting values. The parsed range is
                    // read back from the parser's properties, and the normalised text returned by
                    // ParseAndFill replaces the input.
                    using (ParseEingabe parseEingabe = new ParseEingabe(this.Root, this.txtGeoPostCode.Text, ISRFeldartType.CountryPlacePostCode, from, to, vonStr, bisStr))
                    {
                        this.txtGeoPostCode.Text = parseEingabe.ParseAndFill();
                        this.addZipControl(parseEingabe.VonNum, parseEingabe.BisNum, parseEingabe.VonStr, parseEingabe.BisStr, this.txtGeoPostCode.Text);
                    }

                    this.rebuildPanels();

                }
            }
        }


        private void btExecute_MouseDown(object sender, MouseEventArgs e)
        {
            // Diagnostic display: only a right-click made while both Shift and Ctrl are held shows
            // it.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (!Control.ModifierKeys.HasFlag(Keys.Shift) || !Control.ModifierKeys.HasFlag(Keys.Control))
            {
                return;
            }

            var ass = System.Reflection.Assembly.GetExecutingAssembly();
            var fi = new System.IO.FileInfo(ass.Location);
            var dti = fi.LastWriteTime;
            var name = ass.GetName();
            var nodesCount = BelteRel.Common.Nodes.FFNode.NodesCount;
            // Shows the executing assembly's name, version, file write time and folder, together
            // with FFNode.NodesCount.
            System.Windows.Forms.MessageBox.Show(name.Name + "\r\nVersion " + name.Version + "\r\nvom " + dti.ToString("dd.MM.yyyy HH:mm") + "\r\n" + fi.DirectoryName + "\r\nKnoten im Speicher " + nodesCount.ToString(), Application.ProductName);
        }

        private void resetTxtGeoPostCodeField()
        {
            // Only an empty box gets the placeholder. Moving focus to the estate-type button keeps
            // the placeholder from being cleared again straight away by the Enter handler.
            if (string.IsNullOrEmpty(this.txtGeoPostCode.Text))
            {
                this.txtGeoPostCode.Text = this._txtGeoPostCodeInfoText;
                this.txtGeoPostCode.ForeColor = Color.DarkGray;
                this.ddcSelectEstateType.Focus();
            }  
        }

        private void txtGeoPostCode_Enter(object sender, System.EventArgs e)
        {
            // Only the exact placeholder text is cleared. Anything the user typed stays as it is.
            if (this.txtGeoPostCode.Text == this._txtGeoPostCodeInfoText)
            {
                this.txtGeoPostCode.Text = string.Empty;
                this.txtGeoPostCode.ForeColor = Color.Black;
            }

        }

        private void txtGeoPostCode_Leave(object sender, System.EventArgs e)
        {
            resetTxtGeoPostCodeField();
        }

        /// <summary>
        /// Follows ActiveControl down through nested ContainerControls to the innermost focused
        /// control. If the starting control is not a ContainerControl, it is returned as is.
        /// </summary>
        private Control FindFocusedControl(Control control)
        {
            var container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Control ctrl = FindFocusedControl(this);
            if ((keyData & Keys.KeyCode) == Keys.Tab)
            {
                // The focused control is the editor's inner text box, whose Parent is
                // txtGeoPostCode. Tab out of a non-empty box parses the text and adds a postcode
                // control, the same way Enter does.
                if (ctrl != null && ctrl.Parent == this.txtGeoPostCode)
                {
                    if (string.IsNullOrEmpty(this.txtGeoPostCode.Text))
                    {
                        this.resetTxtGeoPostCodeField();
                    }
                    else
                    {
                        double from = 0;
                        double to = 0;
                        string vonStr = string.Empty;
                        string bisStr = string.Empty;

                        using (ParseEingabe parseEingabe = new ParseEingabe(this.Root, this.txtGeoPostCode.Text, ISRFeldartType.CountryPlacePostCode, from, to, vonStr, bisStr))
                        {
                            this.txtGeoPostCode.Text = parseEingabe.ParseAndFill();
                            this.addZipControl(parseEingabe.VonNum, parseEingabe.BisNum, parseEingabe.VonStr, parseEingabe.BisStr, this.txtGeoPostCode.Text);
                        }

                        this.rebuildPanels();    
                    }
                }
                else
                {
                    // Tab from any other control restores the placeholder if the postcode box has
                    // been left empty.
                    this.resetTxtGeoPostCodeField();                
                }
            }

            // The base call always runs, so Tab still moves focus after the handling above.
            return base.ProcessDialogKey(keyData);
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Only components in the designer container are released here. Root subscriptions are
            // removed in the Disposed handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The top panel holds the estate-type drop-down and the selected-geo
        /// panel. The bottom panel holds the execute and toggle buttons. The fill panel holds the
        /// postcode input and the scrollable quick-selection list. Event handlers are also wired
        /// here, including Load, which does the runtime set-up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.pncSelectedGeoBackground = new DevExpress.XtraEditors.PanelControl();
            this.pncSelectedGeoGF = new DevExpress.XtraEditors.PanelControl();
            this.pncButtonsTop = new DevExpress.XtraEditors.PanelControl();
            this.ddcSelectEstateType = new DevExpress.XtraEditors.DropDownButton();
            this.pmenEstateTypes = new PopupMenuDescendant(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.pncBottom = new DevExpress.XtraEditors.PanelControl();
            this.chbToggleAdditionalFieldTypes = new DevExpress.XtraEditors.CheckButton();
            this.btExecute = new DevExpress.XtraEditors.SimpleButton();
            this.pnlQickSelComponents = new DevExpress.XtraEditors.PanelControl();
            this.pncQuickSelControls = new DevExpress.XtraEditors.PanelControl();
            this.sccQuickSelControls = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pncGeoPostInput = new DevExpress.XtraEditors.PanelControl();
            this.pncGeoPostCodeInput = new DevExpress.XtraEditors.PanelControl();
            this.txtGeoPostCode = new DevExpress.XtraEditors.TextEdit();
            this.pncGeoForm = new DevExpress.XtraEditors.PanelControl();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgQuickSelControls = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbgcQuickSel = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncSelectedGeoBackground)).BeginInit();
            this.pncSelectedGeoBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncSelectedGeoGF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncButtonsTop)).BeginInit();
            this.pncButtonsTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pmenEstateTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncBottom)).BeginInit();
            this.pncBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlQickSelComponents)).BeginInit();
            this.pnlQickSelComponents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncQuickSelControls)).BeginInit();
            this.pncQuickSelControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoPostInput)).BeginInit();
            this.pncGeoPostInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoPostCodeInput)).BeginInit();
            this.pncGeoPostCodeInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGeoPostCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pncTop
            // 
            this.pncTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncTop.Appearance.Options.UseBackColor = true;
            this.pncTop.AutoSize = true;
            this.pncTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pncTop.BorderStyle = BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.pncSelectedGeoBackground);
            this.pncTop.Controls.Add(this.pncButtonsTop);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 29);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(214, 38);
            this.pncTop.TabIndex = 0;
            // 
            // pncSelectedGeoBackground
            // 
            this.pncSelectedGeoBackground.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncSelectedGeoBackground.Appearance.Options.UseBackColor = true;
            this.pncSelectedGeoBackground.AutoSize = true;
            this.pncSelectedGeoBackground.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pncSelectedGeoBackground.BorderStyle = BorderStyles.NoBorder;
            this.pncSelectedGeoBackground.Controls.Add(this.pncSelectedGeoGF);
            this.pncSelectedGeoBackground.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncSelectedGeoBackground.Location = new System.Drawing.Point(0, 38);
            this.pncSelectedGeoBackground.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncSelectedGeoBackground.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncSelectedGeoBackground.Margin = new System.Windows.Forms.Padding(0);
            this.pncSelectedGeoBackground.Name = "pncSelectedGeoBackground";
            this.pncSelectedGeoBackground.Padding = new System.Windows.Forms.Padding(9, 0, 13, 0);
            this.pncSelectedGeoBackground.Size = new System.Drawing.Size(214, 0);
            this.pncSelectedGeoBackground.TabIndex = 7;
            // 
            // pncSelectedGeoGF
            // 
            this.pncSelectedGeoGF.Appearance.BackColor = System.Drawing.Color.White;
            this.pncSelectedGeoGF.Appearance.Options.UseBackColor = true;
            this.pncSelectedGeoGF.AutoSize = true;
            this.pncSelectedGeoGF.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pncSelectedGeoGF.BorderStyle = BorderStyles.NoBorder;
            this.pncSelectedGeoGF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pncSelectedGeoGF.Location = new System.Drawing.Point(9, 0);
            this.pncSelectedGeoGF.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncSelectedGeoGF.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncSelectedGeoGF.Margin = new System.Windows.Forms.Padding(0);
            this.pncSelectedGeoGF.Name = "pncSelectedGeoGF";
            this.pncSelectedGeoGF.Size = new System.Drawing.Size(192, 0);
            this.pncSelectedGeoGF.TabIndex = 0;
            // 
            // pncButtonsTop
            // 
            this.pncButtonsTop.BorderStyle = BorderStyles.NoBorder;
            this.pncButtonsTop.Controls.Add(this.ddcSelectEstateType);
            this.pncButtonsTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncButtonsTop.Location = new System.Drawing.Point(0, 0);
            this.pncButtonsTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncButtonsTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncButtonsTop.Margin = new System.Windows.Forms.Padding(0);
            this.pncButtonsTop.Name = "pncButtonsTop";
            this.pncButtonsTop.Padding = new System.Windows.Forms.Padding(9, 0, 13, 0);
            this.pncButtonsTop.Size = new System.Drawing.Size(214, 38);
            this.pncButtonsTop.TabIndex = 6;
            // 
            // ddcSelectEstateType
            // 
            this.ddcSelectEstateType.Appearance.BackColor = System.Drawing.Color.White;
            this.ddcSelectEstateType.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddcSelectEstateType.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddcSelectEstateType.Appearance.Options.UseBackColor = true;
            this.ddcSelectEstateType.Appearance.Options.UseFont = true;
            this.ddcSelectEstateType.Appearance.Options.UseForeColor = true;
            this.ddcSelectEstateType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ddcSelectEstateType.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.ddcSelectEstateType.DropDownControl = this.pmenEstateTypes;
            this.ddcSelectEstateType.Location = new System.Drawing.Point(9, 5);
            this.ddcSelectEstateType.LookAndFeel.SkinName = "Metropolis";
            this.ddcSelectEstateType.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ddcSelectEstateType.Margin = new System.Windows.Forms.Padding(0);
            this.ddcSelectEstateType.MenuManager = this.barManager;
            this.ddcSelectEstateType.Name = "ddcSelectEstateType";
            this.ddcSelectEstateType.Padding = new System.Windows.Forms.Padding(0, 0, 13, 0);
            this.ddcSelectEstateType.Size = new System.Drawing.Size(192, 33);
            this.ddcSelectEstateType.TabIndex = 0;
            this.ddcSelectEstateType.Text = "Objektarten wählen";
            // 
            // pmenEstateTypes
            // 
            this.pmenEstateTypes.DropDownButton = null;
            this.pmenEstateTypes.Manager = this.barManager;
            this.pmenEstateTypes.Name = "pmenEstateTypes";
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStaticItem1,
            this.barStaticItem2,
            this.barStaticItem3,
            this.barSubItem1,
            this.barButtonItem1});
            this.barManager.MaxItemId = 13;
            this.barManager.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Befehle";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.Text = "Befehle";
            this.bar1.Visible = false;
            // 
            // bar3
            // 
            this.bar3.BarName = "Statusleiste";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Statusleiste";
            this.bar3.Visible = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(214, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 477);
            this.barDockControlBottom.Size = new System.Drawing.Size(214, 23);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 448);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(214, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 448);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "__________________________";
            this.barStaticItem1.Id = 8;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "barStaticItem2";
            this.barStaticItem2.Id = 9;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = "______________________";
            this.barStaticItem3.Id = 10;
            this.barStaticItem3.Name = "barStaticItem3";
            this.barStaticItem3.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "gfjdfgj";
            this.barSubItem1.Id = 11;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "fgjg";
            this.barButtonItem1.Id = 12;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // pncBottom
            // 
            this.pncBottom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncBottom.Appearance.Options.UseBackColor = true;
            this.pncBottom.BorderStyle = BorderStyles.NoBorder;
            this.pncBottom.Controls.Add(this.chbToggleAdditionalFieldTypes);
            this.pncBottom.Controls.Add(this.btExecute);
            this.pncBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pncBottom.Location = new System.Drawing.Point(0, 422);
            this.pncBottom.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncBottom.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncBottom.Name = "pncBottom";
            this.pncBottom.Size = new System.Drawing.Size(214, 55);
            this.pncBottom.TabIndex = 1;
            // 
            // chbToggleAdditionalFieldTypes
            // 
            this.chbToggleAdditionalFieldTypes.Appearance.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbToggleAdditionalFieldTypes.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(87)))), ((int)(((byte)(87)))));
            this.chbToggleAdditionalFieldTypes.Appearance.Options.UseFont = true;
            this.chbToggleAdditionalFieldTypes.Appearance.Options.UseForeColor = true;
            this.chbToggleAdditionalFieldTypes.Location = new System.Drawing.Point(168, 10);
            this.chbToggleAdditionalFieldTypes.LookAndFeel.SkinName = "Metropolis";
            this.chbToggleAdditionalFieldTypes.Name = "chbToggleAdditionalFieldTypes";
            this.chbToggleAdditionalFieldTypes.Size = new System.Drawing.Size(33, 33);
            this.chbToggleAdditionalFieldTypes.TabIndex = 3;
            this.chbToggleAdditionalFieldTypes.Text = "+";
            this.chbToggleAdditionalFieldTypes.CheckedChanged += new System.EventHandler(this.chbToggleAdditionalFieldTypes_CheckedChanged);
            // 
            // btExecute
            // 
            this.btExecute.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExecute.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btExecute.Appearance.Options.UseFont = true;
            this.btExecute.Appearance.Options.UseForeColor = true;
            this.btExecute.Location = new System.Drawing.Point(9, 10);
            this.btExecute.LookAndFeel.SkinName = "Metropolis";
            this.btExecute.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btExecute.Name = "btExecute";
            this.btExecute.Size = new System.Drawing.Size(153, 33);
            this.btExecute.TabIndex = 2;
            this.btExecute.Text = "Immobilien finden";
            this.btExecute.Click += new System.EventHandler(this.btExecuteSelection_Click);
            this.btExecute.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btExecute_MouseDown);
            // 
            // pnlQickSelComponents
            // 
            this.pnlQickSelComponents.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlQickSelComponents.Appearance.Options.UseBackColor = true;
            this.pnlQickSelComponents.AutoSize = true;
            this.pnlQickSelComponents.BorderStyle = BorderStyles.NoBorder;
            this.pnlQickSelComponents.Controls.Add(this.pncQuickSelControls);
            this.pnlQickSelComponents.Controls.Add(this.navBarControl1);
            this.pnlQickSelComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlQickSelComponents.Location = new System.Drawing.Point(0, 67);
            this.pnlQickSelComponents.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pnlQickSelComponents.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlQickSelComponents.Name = "pnlQickSelComponents";
            this.pnlQickSelComponents.Size = new System.Drawing.Size(214, 355);
            this.pnlQickSelComponents.TabIndex = 2;
            // 
            // pncQuickSelControls
            // 
            this.pncQuickSelControls.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncQuickSelControls.Appearance.Options.UseBackColor = true;
            this.pncQuickSelControls.BorderStyle = BorderStyles.NoBorder;
            this.pncQuickSelControls.Controls.Add(this.sccQuickSelControls);
            this.pncQuickSelControls.Controls.Add(this.pncGeoPostInput);
            this.pncQuickSelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pncQuickSelControls.Location = new System.Drawing.Point(0, 0);
            this.pncQuickSelControls.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncQuickSelControls.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncQuickSelControls.Name = "pncQuickSelControls";
            this.pncQuickSelControls.Padding = new System.Windows.Forms.Padding(9, 0, 9, 0);
            this.pncQuickSelControls.Size = new System.Drawing.Size(214, 355);
            this.pncQuickSelControls.TabIndex = 1;
            // 
            // sccQuickSelControls
            // 
            this.sccQuickSelControls.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.sccQuickSelControls.Appearance.BackColor2 = System.Drawing.Color.Yellow;
            this.sccQuickSelControls.Appearance.BorderColor = System.Drawing.Color.Fuchsia;
            this.sccQuickSelControls.Appearance.ForeColor = System.Drawing.Color.Red;
            this.sccQuickSelControls.Appearance.Options.UseBackColor = true;
            this.sccQuickSelControls.Appearance.Options.UseBorderColor = true;
            this.sccQuickSelControls.Appearance.Options.UseForeColor = true;
            this.sccQuickSelControls.Dock = System.Windows.Forms.DockStyle.Right;
            this.sccQuickSelControls.Location = new System.Drawing.Point(8, 73);
            this.sccQuickSelControls.LookAndFeel.SkinName = "London Liquid Sky";
            this.sccQuickSelControls.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sccQuickSelControls.Name = "sccQuickSelControls";
            this.sccQuickSelControls.Size = new System.Drawing.Size(197, 282);
            this.sccQuickSelControls.TabIndex = 0;
            // 
            // pncGeoPostInput
            // 
            this.pncGeoPostInput.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncGeoPostInput.Appearance.Options.UseBackColor = true;
            this.pncGeoPostInput.AutoSize = true;
            this.pncGeoPostInput.BorderStyle = BorderStyles.NoBorder;
            this.pncGeoPostInput.Controls.Add(this.pncGeoPostCodeInput);
            this.pncGeoPostInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncGeoPostInput.Location = new System.Drawing.Point(9, 0);
            this.pncGeoPostInput.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncGeoPostInput.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncGeoPostInput.Margin = new System.Windows.Forms.Padding(0);
            this.pncGeoPostInput.Name = "pncGeoPostInput";
            this.pncGeoPostInput.Padding = new System.Windows.Forms.Padding(0, 0, 4, 40);
            this.pncGeoPostInput.Size = new System.Drawing.Size(196, 73);
            this.pncGeoPostInput.TabIndex = 3;
            // 
            // pncGeoPostCodeInput
            // 
            this.pncGeoPostCodeInput.Appearance.BackColor = System.Drawing.Color.White;
            this.pncGeoPostCodeInput.Appearance.Options.UseBackColor = true;
            this.pncGeoPostCodeInput.BorderStyle = BorderStyles.HotFlat;
            this.pncGeoPostCodeInput.Controls.Add(this.txtGeoPostCode);
            this.pncGeoPostCodeInput.Controls.Add(this.pncGeoForm);
            this.pncGeoPostCodeInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncGeoPostCodeInput.Location = new System.Drawing.Point(0, 0);
            this.pncGeoPostCodeInput.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncGeoPostCodeInput.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncGeoPostCodeInput.Margin = new System.Windows.Forms.Padding(0, 40, 0, 40);
            this.pncGeoPostCodeInput.Name = "pncGeoPostCodeInput";
            this.pncGeoPostCodeInput.Size = new System.Drawing.Size(192, 33);
            this.pncGeoPostCodeInput.TabIndex = 7;
            // 
            // txtGeoPostCode
            // 
            this.txtGeoPostCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGeoPostCode.EditValue = "";
            this.txtGeoPostCode.Location = new System.Drawing.Point(3, 3);
            this.txtGeoPostCode.Margin = new System.Windows.Forms.Padding(0);
            this.txtGeoPostCode.MenuManager = this.barManager;
            this.txtGeoPostCode.Name = "txtGeoPostCode";
            this.txtGeoPostCode.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGeoPostCode.Properties.Appearance.Options.UseFont = true;
            this.txtGeoPostCode.Properties.Appearance.Options.UseTextOptions = true;
            this.txtGeoPostCode.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.txtGeoPostCode.Properties.AutoHeight = false;
            this.txtGeoPostCode.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtGeoPostCode.Size = new System.Drawing.Size(160, 27);
            this.txtGeoPostCode.TabIndex = 1;
            this.txtGeoPostCode.EditValueChanged += new System.EventHandler(this.txtGeoPostCode_EditValueChanged);
            this.txtGeoPostCode.Enter += new System.EventHandler(this.txtGeoPostCode_Enter);
            this.txtGeoPostCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGeoPostCode_KeyPress);
            this.txtGeoPostCode.Leave += new System.EventHandler(this.txtGeoPostCode_Leave);
            // 
            // pncGeoForm
            // 
            this.pncGeoForm.Appearance.BackColor = System.Drawing.Color.White;
            this.pncGeoForm.Appearance.Options.UseBackColor = true;
            this.pncGeoForm.BorderStyle = BorderStyles.NoBorder;
            this.pncGeoForm.Dock = System.Windows.Forms.DockStyle.Right;
            this.pncGeoForm.Location = new System.Drawing.Point(163, 3);
            this.pncGeoForm.LookAndFeel.SkinName = "VS2010";
            this.pncGeoForm.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncGeoForm.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncGeoForm.Margin = new System.Windows.Forms.Padding(0);
            this.pncGeoForm.Name = "pncGeoForm";
            this.pncGeoForm.Size = new System.Drawing.Size(26, 27);
            this.pncGeoForm.TabIndex = 7;
            this.pncGeoForm.Click += new System.EventHandler(this.pncGeoForm_Click);
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.nbgQuickSelControls;
            this.navBarControl1.Controls.Add(this.nbgcQuickSel);
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgQuickSelControls});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 214;
            this.navBarControl1.Size = new System.Drawing.Size(214, 31);
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "nbcQuickSel";
            // 
            // nbgQuickSelControls
            // 
            this.nbgQuickSelControls.Caption = "";
            this.nbgQuickSelControls.ControlContainer = this.nbgcQuickSel;
            this.nbgQuickSelControls.GroupClientHeight = 374;
            this.nbgQuickSelControls.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgQuickSelControls.Name = "nbgQuickSelControls";
            this.nbgQuickSelControls.NavigationPaneVisible = false;
            // 
            // nbgcQuickSel
            // 
            this.nbgcQuickSel.Name = "nbgcQuickSel";
            this.nbgcQuickSel.Size = new System.Drawing.Size(206, 367);
            this.nbgcQuickSel.TabIndex = 0;
            // 
            // InquiryLeftArea
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pnlQickSelComponents);
            this.Controls.Add(this.pncBottom);
            this.Controls.Add(this.pncTop);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "InquiryLeftArea";
            this.Load += new System.EventHandler(this.InquiryLeftArea_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            this.pncTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncSelectedGeoBackground)).EndInit();
            this.pncSelectedGeoBackground.ResumeLayout(false);
            this.pncSelectedGeoBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncSelectedGeoGF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncButtonsTop)).EndInit();
            this.pncButtonsTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pmenEstateTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncBottom)).EndInit();
            this.pncBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlQickSelComponents)).EndInit();
            this.pnlQickSelComponents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncQuickSelControls)).EndInit();
            this.pncQuickSelControls.ResumeLayout(false);
            this.pncQuickSelControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoPostInput)).EndInit();
            this.pncGeoPostInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoPostCodeInput)).EndInit();
            this.pncGeoPostCodeInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtGeoPostCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncGeoForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
