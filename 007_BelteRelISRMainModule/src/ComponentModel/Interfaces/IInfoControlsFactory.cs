/*
 * Declares an IRepoItem that builds info controls for one DSInquiry. The caller passes the inquiry
 * and an IDXMenuManager for the DevExpress editors the implementer creates. CreateInfoControls
 * returns nothing, so the controls it builds are never handed back to the caller, and the
 * implementer decides where they go.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.Addresses;
using BelteRel.ISR.MainModule.DataSet.Enums;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Properties;
using BelteRel.ISR.MainModule.Structs;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.DataSet.Interfaces;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IInfoControlsFactory : IRepoItem
    {
        void CreateInfoControls(DSInquiry inquiry, IDXMenuManager menuManager);
    }
}
