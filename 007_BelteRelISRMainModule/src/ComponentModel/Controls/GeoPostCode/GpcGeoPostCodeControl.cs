/*
 * Empty DevExpress user control whose constructor only runs the designer-generated layout setup.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
    internal partial class GpcGeoPostCodeControl : DevExpress.XtraEditors.XtraUserControl {
        public GpcGeoPostCodeControl() {
            InitializeComponent();
        }



    }
}
