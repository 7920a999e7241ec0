using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Solution.Classic.UserInterface.Controls.Cockpit;

namespace BelteRel.Solution.Classic.UserInterface.Forms.Cockpit
{
    /// <summary>
    /// One page of the cockpit, shown in turn by CockpitController; its boxes are its controls.
    /// </summary>
    public class CockpitPage : UserControl
    {
        /// <summary>
        /// File name of the page's snapshot in CockpitLayout.PicturePath.
        /// </summary>
        public string PagePicName { get; set; }

        /// <summary>
        /// The boxes on the page, also inside panels.
        /// </summary>
        internal IEnumerable<CockpitBox> Boxes => FindBoxes(Controls);

        private static IEnumerable<CockpitBox> FindBoxes(Control.ControlCollection controls) =>
            controls.Cast<Control>().SelectMany(c => c is CockpitBox box ? new[] { box } : FindBoxes(c.Controls));

        /// <summary>
        /// The controller finds the page by its Name in the form's table, so a page gets one; the
        /// snapshot is named after it unless PagePicName is set.
        /// </summary>
        public virtual void Init()
        {
            if (string.IsNullOrEmpty(Name)) Name = GetType().Name + GetHashCode();
            if (string.IsNullOrEmpty(PagePicName)) PagePicName = Name + ".png";
        }

        /// <summary>
        /// Reloads the data of the page's gauges.
        /// </summary>
        public virtual void LoadData()
        {
            foreach (GaugeBox box in Boxes.OfType<GaugeBox>()) box.LoadData();
        }
    }
}
