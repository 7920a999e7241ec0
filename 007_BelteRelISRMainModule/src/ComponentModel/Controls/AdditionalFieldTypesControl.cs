/*
 * Empty user control whose setup is only the designer's InitializeComponent call, which sets size
 * and scaling.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public partial class AdditionalFieldTypesControl : XtraUserControl
    {
        public AdditionalFieldTypesControl()
        {
            InitializeComponent();
        }
    }
}
