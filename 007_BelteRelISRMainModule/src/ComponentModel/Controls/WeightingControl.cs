/*
 * A DevExpress user control that edits the weighting of one inquiry detail. A track bar picks a
 * weight type from 1 to 7, and a three-zone image switches between optional, must and must-not.
 * Both inputs write straight into the bound DSInquiryDet (Quantifier and IsMustField) through
 * CurrentWeight and MustFeature. updateUI then redraws the image, caption and tooltip and
 * recomputes WeightingChanged against the field type's defaults, and changes are reported through
 * INotifyPropertyChanged. InquiryDet must be assigned before most other members are used, since
 * they dereference it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.Common.Nodes;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls {
    public partial class WeightingControl : XtraUserControl, INotifyPropertyChanged {
        /// <summary>
        /// Looked up once per instance; supplies translations, the weight list and the dataset of
        /// original field types.
        /// </summary>
        private ISRRootNode _root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);

        private DSInquiryDet _inquiryDet;

        private ISRWeight _currentWeight;

        public static Size PopupContainerSize {
            get { return new Size(285, 108); }
        }

        string _toolTipText = string.Empty;
        string _optionalCaption = string.Empty;
        string _mustCaption = string.Empty;
        string _mustNOTCaption = string.Empty;

        public WeightingControl() {
            InitializeComponent();

            // These captions are translated once here and reused by updateWeightingAndMustUI
            // whenever the must state changes.
            _optionalCaption = _root.TranslateString("Diese Eigenschaft kann sein");
            _mustCaption = _root.TranslateString("Diese Eigenschaft muss sein");
            _mustNOTCaption = _root.TranslateString("Diese Eigenschaft darf nicht sein");

            _root.FFApplication.LanguagePack.TranslateControls(this);
        }

        public WeightingControl(DSInquiryDet inquiryDet)
            : this() {
            // Null is rejected because the InquiryDet setter dereferences the detail immediately.
            if (inquiryDet == null)
                throw new ArgumentNullException("inquiryDet");

            InquiryDet = inquiryDet;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DSInquiryDet InquiryDet {
            get { return _inquiryDet; }
            set {
                _inquiryDet = value;

                // A Quantifier of 0 is treated as unset and defaults to the field type's Loading
                // plus one, so Loading 2 gives Quantifier 3. updateWeightingChanged compares
                // against the same offset.
                if (_inquiryDet.Quantifier == 0) {
                    _inquiryDet.Quantifier = _inquiryDet.FieldType.Loading + 1;
                }

                // The handler is detached so that setting the track bar does not call back into
                // tbcLoading_EditValueChanged. The finally block re-attaches it even if the weight
                // lookup throws.
                tbcLoading.EditValueChanged -= tbcLoading_EditValueChanged;
                try {
                    // Assigning CurrentWeight also writes the weight type back into Quantifier.
                    CurrentWeight = _root.WeightList.GetByWeightType((ISRWeightType)_inquiryDet.Quantifier);
                    tbcLoading.EditValue = (int)_currentWeight.WeightType;
                    lbLoading.Text = _currentWeight.Caption;
                }
                finally {
                    tbcLoading.EditValueChanged += tbcLoading_EditValueChanged;
                }

                // Writes the same flag back, but raises the MustFeature notification so that
                // listeners see the loaded state.
                MustFeature = _inquiryDet.IsMustField;

                updateWeightingAndMustUI(_inquiryDet.IsMustField, _currentWeight);

                // Looks up the field type by DSN in the root dataset. When the loaded detail
                // deviates from that type's defaults, listeners are told ToolTipText changed.
                DSFieldType origFT = _root.DataSet.FieldTypes.Childs().FirstOrDefault(a => a.FieldTypeDSN == _inquiryDet.FieldTypeDSN);

                if (origFT != null && (_inquiryDet.Quantifier != origFT.Loading + 1 || _inquiryDet.IsMustField != origFT.Must)) {
                    notifyPropertyChanged("ToolTipText");
                }

                updateUI();
            }
        }

        public ISRWeight CurrentWeight {
            get { return _currentWeight; }
            private set {
                // Only a different weight is stored; it is mirrored into Quantifier as the integer
                // weight type, so the inquiry detail holds the current selection.
                if (_currentWeight != value) {
                    _currentWeight = value;
                    _inquiryDet.Quantifier = (int)value.WeightType;
                    notifyPropertyChanged("CurrentWeight");
                }
            }
        }

        /// <summary>
        /// Has no field of its own: it reads and writes IsMustField on the bound detail, and the
        /// setter notifies even when the value is unchanged.
        /// </summary>
        public bool MustFeature {
            get { return _inquiryDet.IsMustField; }
            private set {
                _inquiryDet.IsMustField = value;
                notifyPropertyChanged("MustFeature");
            }
        }

        private bool _weightingChanged;
        public bool WeightingChanged {
            get { return _weightingChanged; }
            private set {
                if (value != _weightingChanged) {
                    _weightingChanged = value;
                    notifyPropertyChanged("WeightingChanged");
                }
            }
        }

        /// <summary>
        /// Flags a deviation from the field type's defaults: a different Must flag, or a Quantifier
        /// other than Loading plus one. For Loading 2 and Must false, Quantifier 3 without must
        /// counts as unchanged, while moving the slider to 5 sets WeightingChanged.
        /// </summary>
        private void updateWeightingChanged() {
            bool blnChanged = false;

            DSFieldType ft = _inquiryDet.FieldType;

            if (!blnChanged)
                blnChanged = _inquiryDet.IsMustField != ft.Must;

            if (!blnChanged)
                blnChanged = _inquiryDet.Quantifier != ft.Loading + 1;

            if (blnChanged != WeightingChanged)
                WeightingChanged = blnChanged;
        }

        /// <summary>
        /// Chooses one of three states. Must with weight Never shows the must-not image and
        /// disables the slider; must with any other weight shows the must image. Optional shows the
        /// maybe image and snaps the slider back to the current weight type.
        /// </summary>
        private void updateWeightingAndMustUI(bool blnMust, ISRWeight weight) {
            if (blnMust) {
                if (weight.WeightType == ISRWeightType.Never) {
                    pncOptionalMust.ContentImage = global::BelteRel.ISR.MainModule.Properties.Resources.Weighting_Never;
                    lbOptionalMustCaption.Text = _mustNOTCaption;
                    tbcLoading.Enabled = false;
                }
                else {
                    pncOptionalMust.ContentImage = global::BelteRel.ISR.MainModule.Properties.Resources.Weighting_Must;
                    lbOptionalMustCaption.Text = _mustCaption;
                    tbcLoading.Enabled = true;
                }
            }
            else {
                pncOptionalMust.ContentImage = global::BelteRel.ISR.MainModule.Properties.Resources.Weighting_Maybe;
                lbOptionalMustCaption.Text = _optionalCaption;
                tbcLoading.Enabled = true;
                tbcLoading.EditValue = (int)_currentWeight.WeightType;
            }

            updateWeightingChanged();
        }

        private void notifyPropertyChanged(string propertyName) {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Puts the weight caption on the first line and the optional/must caption on the second.
        /// </summary>
        private void updateToolTipText() {
            ToolTipText = _currentWeight.Caption + Environment.NewLine + lbOptionalMustCaption.Text;
        }

        public string ToolTipText {
            get { return _toolTipText; }
            private set {
                if (_toolTipText != value) {
                    _toolTipText = value;
                    notifyPropertyChanged("ToolTipText");
                }
            }
        }

        private void tbcLoading_EditValueChanged(object sender, EventArgs e) {
            // EditValue holds an int in the designer range 1 to 7. It is unboxed here as the
            // weight type and resolved through the root weight list.
            var q = (ISRWeightType)tbcLoading.EditValue;

            var cw = _root.WeightList.GetByWeightType(q);

            CurrentWeight = cw;
            lbLoading.Text = cw.Caption;

            updateUI();
        }

        private void pncOptionalMust_Click(object sender, EventArgs e) {
            int xpos = 0, sw = 0;

            // The event args are read as MouseEventArgs to get the click's x coordinate, which
            // picks one of three equal zones of the image. With a 60-pixel-wide image, sw is 20: x
            // up to 20 selects Never plus must, 21 to 40 Normal optional, and beyond 40 Normal
            // plus must.
            xpos = ((MouseEventArgs)e).X;
            sw = ((PanelControl)sender).ContentImage.Size.Width / 3;

            if (xpos <= sw) {
                CurrentWeight = new ISRWeight(ISRWeightType.Never);
                MustFeature = true;
            }
            else if (xpos <= sw * 2) {
                CurrentWeight = new ISRWeight(ISRWeightType.Normal);
                MustFeature = false;
            }
            else {
                CurrentWeight = new ISRWeight(ISRWeightType.Normal);
                MustFeature = true;
            }

            // Detached so that syncing the slider does not rerun tbcLoading_EditValueChanged and
            // replace the chosen weight with the list entry.
            tbcLoading.EditValueChanged -= tbcLoading_EditValueChanged;
            tbcLoading.EditValue = (int)_currentWeight.WeightType;
            tbcLoading.EditValueChanged += tbcLoading_EditValueChanged;
            lbLoading.Text = _currentWeight.Caption;

            updateUI();
        }

        /// <summary>
        /// Order matters: the caption label set by updateWeightingAndMustUI feeds the tooltip text.
        /// </summary>
        private void updateUI() {
            updateWeightingAndMustUI(MustFeature, CurrentWeight);
            updateToolTipText();
        }
    }
}
