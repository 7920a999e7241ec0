using System.Windows.Forms;
using BelteRel.Solution.Classic.UserInterface.Forms.Cockpit;

namespace BelteRel.Solution.Classic.UserInterface.Controls.Cockpit
{
    /// <summary>
    /// A box on a cockpit page; CockpitLayout.SetLayoutToForm hands every box the layout.
    /// </summary>
    public class CockpitBox : UserControl
    {
        /// <summary>
        /// A box without a header of its own takes the header style as a whole; boxes with a header
        /// override this.
        /// </summary>
        public virtual void InitLayout(CockpitLayout layout)
        {
            BackColor = layout.BoxHeaderBackColor;
            ForeColor = layout.BoxHeaderForeColor;
            Font = layout.BoxHeaderFont;
        }
    }
}
