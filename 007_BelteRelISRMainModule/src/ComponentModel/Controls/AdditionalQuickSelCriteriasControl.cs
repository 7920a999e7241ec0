/*
 * Fills a flow panel with one clickable label per additional search field of the selected
 * inquiry's property assist, and keeps those labels in step with the selection. The constructor
 * subscribes to the root node's SelectionChanged; each selection clears the panel, moves the
 * PropertyChanged subscription to the new inquiry and calls RebuildSearchCriterias. That method
 * gathers details from the current property assist and from every assist that lists it among its
 * merge targets. Each label relays its QuickSelControlAdded event through this control, and labels
 * whose field already has an inquiry detail are linked to the host's quick-select control through
 * the GetQuickSelControlByInquiryDet callback. Resizing the scroll area recomputes the panel
 * height from a row count.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BelteRel.Common.Nodes;
using BelteRel.ISR.MainModule.ComponentModel.Event.Args;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using System.Linq;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.Common.ComponentModel;
using DevExpress.Utils.Menu;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.Event.Args;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    /// <summary>
    /// This control is filled at runtime with the quickselects from an DSPropertyAssist object.
    /// </summary>
    public partial class AdditionalQuickSelCriteriasControl : XtraUserControl
    {
        #region Members
        /// <summary>
        /// the barmanager used for this control
        /// </summary>
        private IDXMenuManager _menuManager;
        /// <summary>
        /// node instance to ISRRootNode
        /// </summary>
        private ISRRootNode _root;
        /// <summary>
        /// Currently selected DSInquiry object
        /// </summary>
        private DSInquiry _curInquiry;
        /// <summary>
        /// Currently selected property assist object
        /// </summary>
        private DSPropertyAssist _currentPropertyAssist;
        #endregion

        #region Events

        /// <summary>
        /// this event is triggered, when a labelctrl is clicked for a quickselctrl
        /// </summary>
        public event EventHandler<QuickSelControlEventArgs> QuickSelControlAdded;

        /// <summary>
        /// this event is triggered, when a quickselctrl was removed
        /// </summary>
        public event EventHandler<QuickSelControlEventArgs> QuickSelControlRemoved;

        #endregion

        #region Callback function

        /// <summary>
        /// Supposed to return IQuickSelControl, that is tied to current DSPropertyAssistDet container
        /// </summary>
        public Func<DSInquiryDet, IQuickSelControl> GetQuickSelControlByInquiryDet = null;

        #endregion

        #region ctor

        /// <summary>
        /// the ctor
        /// </summary>
        public AdditionalQuickSelCriteriasControl()
        {
            InitializeComponent();
            // Unsubscribing from the root and the inquiry on dispose keeps those objects from
            // calling into this control after it is gone.
            Disposed += AdditionalQuickSelCriteriasControl_Disposed;
            if (!DesignMode)
            {
                // The root node is looked up by its fixed id; Init can later replace this
                // reference.
                _root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
                _root.SelectionChanged += root_SelectionChanged;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// unsubscribe for events
        /// </summary>
        private void AdditionalQuickSelCriteriasControl_Disposed(object sender, EventArgs e)
        {
            if (_root != null)
                _root.SelectionChanged -= root_SelectionChanged;
            if (_curInquiry != null)
                _curInquiry.PropertyChanged -= curInq_PropertyChanged;
        }

        /// <summary>
        /// this event is triggered when the exposeselection of wizard control changes
        /// </summary>
        private void root_SelectionChanged(object sender, ISRSelectionChangedEventArgs e)
        {
            // Labels are cleared on every selection change, even when the new selection has no
            // inquiry, in which case the panel stays empty.
            pnlFlowLayout.DisposeControls();

            DSInquiry inquiry = _root.SelectionInquiry;
            if (inquiry != null)
            {
                // Detaching from the previous inquiry first ensures only one inquiry at a time can
                // update _currentPropertyAssist.
                if (_curInquiry != null)
                    _curInquiry.PropertyChanged -= curInq_PropertyChanged;

                _curInquiry = inquiry;
                _curInquiry.PropertyChanged += curInq_PropertyChanged;
                _currentPropertyAssist = _curInquiry.PropertyAssist;

                // Passes false because the panel was already cleared at the top of this handler.
                RebuildSearchCriterias(false);
            }
        }

        /// <summary>
        /// this event is triggered when curInq property changes
        /// </summary>
        private void curInq_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the stored property assist is updated here; the labels are not rebuilt, so the
            // displayed criteria change on the next rebuild.
            if (e.PropertyName == "PropertyAssistDSN")
            {
                _currentPropertyAssist = _curInquiry.PropertyAssist;
            }
        }

        private void cnt_QuickSelControlAdded(object sender, QuickSelControlEventArgs e)
        {
            // Re-raises a label's event with this control as sender, so subscribers see the
            // criteria control rather than the individual label.
            if (QuickSelControlAdded != null)
                QuickSelControlAdded(this, e);
        }

        /// <summary>
        /// the cntsrc controls shall align all sub controls
        /// </summary>
        private void cntSrc_Resize(object sender, EventArgs e)
        {
            realignFlwlPanelControls();
        }

        /// <summary>
        /// align all sub controls
        /// </summary>
        private void realignFlwlPanelControls()
        {
            // Row height is taken from the first child only, so all labels are treated as sharing
            // one height.
            int tmpContentHeight = 0;

            int overallControlPixels = 0;
            int overallElementsInRow = 0;
            // Counts how many children fit side by side in the scroll area's width. A child that
            // brings the sum to the width or beyond is not counted, so an exact fit counts as
            // overflow: with width 700 and 177-pixel labels, the sums 177, 354 and 531 fit and 708
            // breaks, giving 3 per row.
            for (int i = 0; 
                (overallControlPixels < cntSrc.Width) && 
                    (i < pnlFlowLayout.Controls.Count); 
                        i++)
            {
                if (tmpContentHeight == 0)
                    tmpContentHeight = pnlFlowLayout.Controls[i].Height;

                overallControlPixels += pnlFlowLayout.Controls[i].Width;

                if (overallControlPixels >= cntSrc.Width)
                    break;

                overallElementsInRow++;
            }

            // At least one element per row, so a first child wider than the area still yields one
            // row per child and the division below never divides by zero.
            if (overallElementsInRow == 0)
                overallElementsInRow = 1;

            // Example: 10 labels at 3 per row give 3.33, rounded up to 4 rows; at 21 pixels each
            // the panel becomes 84 pixels tall. With no children the result is 0 rows and a height
            // of 0.
            double singleRows = (pnlFlowLayout.Controls.Count / Convert.ToDouble(overallElementsInRow));
            double overallRows = Math.Ceiling(singleRows);

            double res = (overallRows * tmpContentHeight);
            if (double.IsNaN(res))
            {
                pnlFlowLayout.Height = 0;
                return;
            }

            if (double.IsInfinity(res))
                return;

            pnlFlowLayout.Height = Convert.ToInt32(res);  
        }

        private void cnt_QuickSelControlRemoved(object sender, QuickSelControlEventArgs e)
        {

        }

        #endregion

        #region public methods

        /// <summary>
        /// Initializes the control
        /// </summary>
        /// <param name="root">isrroot node, needed for initializing</param>
        /// <param name="menuManager">the barmanager, needed for quickselcontrol creation</param>
        public void Init(ISRRootNode root, IDXMenuManager menuManager)
        {
            // Both arguments are required. Init sets the root, the translated heading and the menu
            // manager that every later label receives, but not the current inquiry, so
            // RebuildSearchCriterias still returns early until a selection change assigns one.
            if (root == null)
                throw new ArgumentNullException("root");

            if (menuManager == null)
                throw new ArgumentNullException("menuManager");

            lbFurtherSearchCiterias.Text = root.TranslateString("Weitere Suchkriterien");
            _root = root;
            if (_root.SelectionInquiry != null)
            {
                _currentPropertyAssist = _root.SelectionInquiry.PropertyAssist;
            }
            this._menuManager = menuManager;
        }

        /// <summary>
        /// Resets all controls in this control
        /// </summary>
        public void Reset()
        {
            foreach (Control ctrl in this.pnlFlowLayout.Controls)
            {
                // The exact type comparison means only labels of exactly this type are reset, not
                // subclasses; each keeps its quick-select control and inquiry detail.
                if (ctrl.GetType() == typeof(AdditionalQuickSelLabelControl))
                    ((AdditionalQuickSelLabelControl)ctrl).Reset();
            }
        }

        /// <summary>
        /// Returns the current propertyassist container
        /// </summary>
        public DSPropertyAssist CurrentPropertyAssist
        {
            get { return _currentPropertyAssist; }
            set 
            {
                // Assigning the same instance does nothing; a different one, including null,
                // rebuilds with the panel cleared first, and with null no labels are added.
                if (_currentPropertyAssist != value)
                {
                    _currentPropertyAssist = value;
                    RebuildSearchCriterias(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds the search criterias on the user interface
        /// </summary>
        public void RebuildSearchCriterias(bool pDisposeControls = true)
        {
            // Without an inquiry nothing happens, not even clearing the panel, so existing labels
            // remain.
            if (_curInquiry == null)
                return;
            if (pDisposeControls)
                pnlFlowLayout.DisposeControls();
            // Read once into a local so the query and the loop below work with one assist.
            DSPropertyAssist curPropAssist = _currentPropertyAssist;
            if (curPropAssist != null)
            {
                // By operator precedence the filter keeps assists with a non-empty name whose
                // MergeTargets contain the current assist's name, plus the current assist itself
                // matched by name.
                var foundPropAssists = _root.DataSet.PropertyAssists.Childs()
                                                                               .Where(p => !string.IsNullOrEmpty(p.Name) && p.MergeTargets.Contains(curPropAssist.Name) ||
                                                                                           p.Name == curPropAssist.Name)
                                                                               .ToList();

                foundPropAssists.ForEach(p =>
                {
                    foreach (DSPropertyAssistDet det in p.Childs())
                    {
                        DSFieldType fieldType = det.FieldType;
                        // Only active, selectable field types become labels. Excluded are those
                        // already shown as quick-selects and the three field types
                        // configured in the settings.
                        if (fieldType != null && fieldType.Selection &&
                            fieldType.Active && !det.QuickSelEnabled &&
                            det.FieldTypeDSN != _root.Settings.DefaultEstateTypeDSN &&
                            det.FieldTypeDSN != _root.Settings.GeoFieldTypeDSN &&
                            det.FieldTypeDSN != _root.Settings.CountryPlacePostCodeDSN)
                        {
                            var tmpCnt = new AdditionalQuickSelLabelControl();
                            tmpCnt.MenuManager = _menuManager;
                            tmpCnt.PropertyAssistDet = det;
                            // The label's events are hooked before it joins the panel, so its
                            // activations reach this control's QuickSelControlAdded subscribers.
                            tmpCnt.QuickSelControlAdded += cnt_QuickSelControlAdded;
                            tmpCnt.QuickSelControlRemoved += cnt_QuickSelControlRemoved;
                            pnlFlowLayout.Controls.Add(tmpCnt);

                            System.Threading.Thread.Sleep(1);

                            // Here the last argument to GetDet is false, whereas the label's own
                            // click passes true. When a detail is returned for this field type,
                            // the label is linked to the host's matching quick-select control and
                            // starts out red.
                            DSInquiryDet foundDet = FFRegistry.Get<IDSInquiryTools>().GetDet(_curInquiry, det.FieldType, false);
                            if (foundDet != null)
                            {
                                // GetQuickSelControlByInquiryDet must be assigned by the host
                                // before any rebuild that finds an inquiry detail.
                                IQuickSelControl foundCtrl = GetQuickSelControlByInquiryDet(foundDet);
                                if (foundCtrl != null)
                                    tmpCnt.LinkToExistingQuickSelControl(foundCtrl);
                            }
                        }
                    }
                });
            }
        }
        #endregion
    }
}
