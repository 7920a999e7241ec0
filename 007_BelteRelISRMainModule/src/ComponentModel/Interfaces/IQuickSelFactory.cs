/*
 * Declares an IRepoItem that builds IQuickSelControl instances, each from a DSInquiryDet and a
 * menu manager. One overload returns a single control and one returns an array for a whole
 * DSInquiry. The third overload takes a Control.ControlCollection and returns nothing.
 */
using DevExpress.Utils.Menu;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using System.Windows.Forms;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IQuickSelFactory : IRepoItem
    {
        IQuickSelControl CreateQuickSelControl(DSInquiryDet inquiryDet, IDXMenuManager menuManager);
        IQuickSelControl[] CreateQuickSelControls(DSInquiry inquiry, IDXMenuManager menuManager);
        void CreateQuickSelControls(DSInquiry inquiry, IDXMenuManager menuManager, Control.ControlCollection controls);
    }
}
