/*
 * Position controls are set up in one call with a DSInquiryDet and menu manager.
 */
using DevExpress.Utils.Menu;
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IPositionControl
    {
        void Init(DSInquiryDet inquiryDet, IDXMenuManager menuManager);
    }
}
