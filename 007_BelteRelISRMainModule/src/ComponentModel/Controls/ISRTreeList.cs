using DevExpress.XtraTreeList;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    /// <summary>
    /// The option tree of the ISR dialogs; it adds nothing to the TreeList.
    /// </summary>
    public class ISRTreeList : TreeList
    {
    }
}
