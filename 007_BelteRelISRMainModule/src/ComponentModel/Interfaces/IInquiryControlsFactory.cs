/*
 * Declares an IRepoItem that builds inquiry controls. CreateControl makes one control of an
 * InquiryControlType for one DSInquiryDet. The two CreateControls overloads return arrays for a
 * whole DSInquiry: one selects by control type, the other by the requested type T, which must
 * implement IInquiryControl.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Enums;
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    internal interface IInquiryControlsFactory : IRepoItem
    {
        IInquiryControl CreateControl(InquiryControlType controlType, DSInquiryDet inquiryDet);
        T[] CreateControls<T>(DSInquiry inquiry) where T : IInquiryControl;
        IInquiryControl[] CreateControls(InquiryControlType controlType, DSInquiry inquiry);
    }
}
