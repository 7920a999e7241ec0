using System.Windows.Forms;
using DevExpress.XtraEditors;
using BelteRel.Settings;
using BelteRel.ISR.Engine.DataStructures.Settings;
using DevExpress.XtraEditors.Controls;
using BelteRel.ISR.MainModule.Tools;
using BelteRel.ISR.Common.ComponentModel.Controls;
using BelteRel.DataStorage.Expressions;
using BelteRel.ISR.Common.ExpressionBuilder;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public partial class AdditionalFieldTypesControl : XtraUserControl
    {
        /// <summary>
        /// The panel holds no child controls; InitializeComponent only sets name, size and scaling.
        /// </summary>
        public AdditionalFieldTypesControl()
        {
            InitializeComponent();
        }
    }
}
