/*
 * Shows one additional search field as a clickable caption that toggles a quick-select control for
 * that field on the selected inquiry. A click with no linked control requests the inquiry detail,
 * builds a quick-select control through the registered factory, marks it removable and announces
 * it through QuickSelControlAdded. A second click announces removal, detaches and disposes the
 * control and deletes its inquiry detail. The caption is red while a control is linked and black
 * otherwise; LinkToExistingQuickSelControl, the RemoveClicked handler and Reset also change that
 * state.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using BelteRel.Common.Classic;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.ISR.MainModule.ComponentModel.Event.Args;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    /// <summary>
    /// This control represents an additional quickupdatectrl in AdditionalQuickSelCriteriasControl
    /// </summary>
    public partial class AdditionalQuickSelLabelControl : XtraUserControl
    {
        #region Members

        /// <summary>
        /// Container of this ctrl
        /// </summary>
        private DSPropertyAssistDet _propertyAssistDet;
        /// <summary>
        /// The rootnode needed for creation
        /// </summary>
        private ISRRootNode _root;
        /// <summary>
        /// The created quickselctrl
        /// </summary>
        private IQuickSelControl _quickSelControl;

        #endregion

        #region Events

        /// <summary>
        /// this event is triggered, when a quicksel ctrl is added
        /// </summary>
        public event EventHandler<QuickSelControlEventArgs> QuickSelControlAdded;

        /// <summary>
        /// this event is triggered, when a quicksel ctrl is removed
        /// </summary>
        public event EventHandler<QuickSelControlEventArgs> QuickSelControlRemoved;

        #endregion

        #region ctor

        /// <summary>
        /// the ctor
        /// </summary>
        public AdditionalQuickSelLabelControl()
        {
            InitializeComponent();
            // The root node supplies the selected inquiry on click and the language pack when a
            // detail is assigned.
            _root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Events are raised with this label as sender; the criteria control re-raises the added
        /// event with itself as sender.
        /// </summary>
        private void notifyQuickSelControlAdded(IQuickSelControl quickSelcontrol)
        {
            if (QuickSelControlAdded != null)
                QuickSelControlAdded(this, new QuickSelControlEventArgs(quickSelcontrol));
        }

        private void notifyQuickSelControlRemoved(IQuickSelControl quickSelControl)
        {
            if (QuickSelControlRemoved != null)
                QuickSelControlRemoved(this, new QuickSelControlEventArgs(quickSelControl));
        }

        /// <summary>
        /// change cursor icon
        /// </summary>
        private void lbInfo_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// change cursor icon
        /// </summary>
        private void lbInfo_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Set search criteria to active / deactivated
        /// </summary>
        private void lbInfo_Click(object sender, EventArgs e)
        {
            DSInquiryDet newDet = null;
            // A null _quickSelControl means the field is inactive and the click activates it;
            // otherwise the click deactivates it. Without a detail or a selected inquiry, an
            // activating click does nothing.
            if (_quickSelControl == null)
            {
                if (PropertyAssistDet != null)
                {
                    DSInquiry curInquiry = _root.SelectionInquiry;
                    if (curInquiry != null)
                    {
                        // The detail for this field type is requested with true as the last
                        // argument, and the factory builds the control around it using this
                        // label's menu manager.
                        newDet = FFRegistry.Get<IDSInquiryTools>().GetDet(curInquiry, PropertyAssistDet.FieldType, true);

                        _quickSelControl = FFRegistry.Get<IQuickSelFactory>().CreateQuickSelControl(newDet, MenuManager);
                        // The control is made removable and its RemoveClicked is watched so the
                        // label can drop its link when the control's own remove action is used.
                        _quickSelControl.RemovableEnabled = true;
                        _quickSelControl.RemoveClicked += _quickSelControl_RemoveClicked;
                        notifyQuickSelControlAdded(_quickSelControl);
                        lbInfo.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
            else
            {

                // Listeners are notified before the control is detached and disposed, so they
                // receive it while it is still intact.
                notifyQuickSelControlRemoved(_quickSelControl);
                // A control without a parent is not disposed here, but its inquiry detail is still
                // marked and deleted below.
                if (((Control)_quickSelControl).Parent != null)
                {
                    ((Control)_quickSelControl).Parent.Controls.Remove((Control)_quickSelControl);
                    ((Control)_quickSelControl).Dispose();
                }
                // The detail is flagged for database deletion before Delete is called on it.
                _quickSelControl.InquiryDet.MarkForDBDelete = true;
                _quickSelControl.InquiryDet.Delete();

                _quickSelControl = null;
                lbInfo.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// This event is triggered, when quicksel control raises removeclicked event
        /// </summary>
        private void _quickSelControl_RemoveClicked(object sender, EventArgs e)
        {
            // Only the label's state is reset here; unlike the click path, this handler does not
            // delete the inquiry detail.
            lbInfo.ForeColor = System.Drawing.Color.Black;
            _quickSelControl = null;
        }

        #endregion

        #region public methods
        
        public DSPropertyAssistDet PropertyAssistDet 
        { 
            get { return _propertyAssistDet; }
            set
            {
                // The same instance is ignored and null keeps the previous caption; otherwise the
                // caption is the field type's name translated as a label through the application's
                // language pack.
                if (value != _propertyAssistDet)
                {
                    _propertyAssistDet = value;
                    if (_propertyAssistDet != null)
                    {
                        FFLanguagePackAdapter langadapter = _root.FFApplication.LanguagePack;
                        lbInfo.Text = langadapter.TranslateContent(FFContentTableType.FieldType, _propertyAssistDet.FieldType.Name, FFContentFieldNameType.Label);
                    }
                }
            }
        }

        public void LinkToExistingQuickSelControl(IQuickSelControl control)
        {
            _quickSelControl = control;
            // Removing before adding keeps a single subscription even if the same control is
            // linked repeatedly.
            _quickSelControl.RemoveClicked -= _quickSelControl_RemoveClicked;
            _quickSelControl.RemoveClicked += _quickSelControl_RemoveClicked;
            lbInfo.ForeColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Passed to the factory when a click creates a quick-select control; the criteria control
        /// sets it on each label it builds.
        /// </summary>
        public IDXMenuManager MenuManager { get; set; }

        /// <summary>
        /// Resets the quick sel control
        /// </summary>
        public void Reset()
        {
            // Reset only forgets the link and turns the caption black; the quick-select control
            // and its inquiry detail are left in place.
            _quickSelControl = null;
            lbInfo.ForeColor = System.Drawing.Color.Black;
        }
        #endregion

    }
}
