/*
 * Contract for a QuickSel control tied to one DSInquiryDet. Init passes the DSInquiryDet and the
 * DevExpress menu manager the control should use. The control reports changes through
 * QuickSelValueChanged and through INotifyPropertyChanged. It raises RemoveClicked, and
 * RemovableEnabled is a read-write flag.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.Properties;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IQuickSelControl : INotifyPropertyChanged
    {
        void Init(DSInquiryDet inquiryDet, DevExpress.Utils.Menu.IDXMenuManager menuManager);

        bool RemovableEnabled { get; set; }
        
        DSInquiryDet InquiryDet { get; }

        event EventHandler<EventArgs> RemoveClicked;

        event EventHandler QuickSelValueChanged;
    }
}
