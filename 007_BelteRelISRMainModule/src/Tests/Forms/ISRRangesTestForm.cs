/*
 * Lists the sub-range lists held by the registry's range management in a lookup editor, and checks
 * a typed integer against them. The constructor fills the binding list once. The button converts
 * the text box value to an integer and asks range management for a matching sub-range list. It
 * then shows that list's full range, or a message that nothing matched.
 */
using BelteRel.Common;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.RangeManagement.Interfaces;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Layout;

namespace BelteRel.ISR.MainModule.Tests.Forms {
    public partial class ISRRangesTestForm : System.Windows.Forms.Form {
        
        #region Member-Variablen
        private ISRRootNode _root;

        /// <summary>
        /// Looked up in the registry on every access instead of being stored in a field.
        /// </summary>
        IRangeManagement RangeManagement {
            get { return FFRegistry.Get<IRangeManagement>(); }
        }
        #endregion

        #region Properties
        private BindingList<ISubRangeList> _settingsList = new BindingList<ISubRangeList>();
        private BindingList<IRangeSetting> _settingList = new BindingList<IRangeSetting>();
        #endregion

        public ISRRangesTestForm(ISRRootNode root) {
            InitializeComponent();
            _root = root;
            IRangeManagement rangeManagement = FFRegistry.Get<IRangeManagement>();
            foreach(ISubRangeList list in rangeManagement.SubRangeLists) {
                _settingsList.Add(list);
            }
            lueSettings.Properties.DataSource = _settingsList;
        }

        private void btCheckValue_Click(object sender, EventArgs e) {
            // The numeric "d" mask keeps input to whole numbers, so unedited the default "500" is
            // checked as 500. A null result means no sub-range list matched.
            ISubRangeList subRangeList = RangeManagement.FindSubRangeList(Convert.ToInt32(txtValue.EditValue));
            if (subRangeList != null) {
                MessageBox.Show(String.Format("Hab was gefunden (FullRange) Min={0} Max={1}", subRangeList.FullRange.Minimum, subRangeList.FullRange.Maximum));
            } else {
                MessageBox.Show("Keine passende Setting gefunden");
            }
        }        
    }
}
