/*
 * A position control whose caption and tooltip are both the inquiry detail's raw Input text; once
 * initialized, it refreshes itself through UpdateControl.
 */
using System.Windows.Forms;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using DevExpress.XtraEditors;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls {
    public partial class ZipPositionControl : PositionBaseControl {
        public ZipPositionControl() {
            InitializeComponent();
        }

        internal protected override void OnInitialized() {
            UpdateControl();
        }

        internal protected override string GetControlCaption() {
            return InquiryDet.Input;
        }

        internal protected override string GetControlToolTipCaption() {
            return GetControlCaption();
        }
    }
}
