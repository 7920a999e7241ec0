using System.Collections.Generic;
using System.Drawing;

namespace BelteRel.Solution.Classic.UserInterface.Forms.Cockpit
{
    /// <summary>
    /// What the cockpit shows and how: its pages, the reload and page times, the snapshots and the
    /// box header style.
    /// </summary>
    public class CockpitLayout
    {
        public List<CockpitPage> PageList { get; set; } = new List<CockpitPage>();

        /// <summary>
        /// Seconds between two data loads; 0 loads once.
        /// </summary>
        public int DataLoadTime { get; set; }

        /// <summary>
        /// Seconds a page is shown; 0 keeps the first page.
        /// </summary>
        public int ShowTimePage { get; set; }

        /// <summary>
        /// Folder of the PNG snapshots taken when SavePic is set.
        /// </summary>
        public string PicturePath { get; set; } = string.Empty;
        public bool SavePic { get; set; }

        public Color BoxHeaderBackColor { get; set; } = Color.FromArgb(198, 30, 20);
        public Color BoxHeaderForeColor { get; set; } = Color.White;
        public Font BoxHeaderFont { get; set; } = new Font(FontFamily.GenericSansSerif, 18F);

        /// <summary>
        /// Gives every box on the pages the layout, and the form's time line the header style.
        /// </summary>
        public void SetLayoutToForm(CockpitMain form)
        {
            foreach (CockpitPage page in PageList)
                foreach (var box in page.Boxes) box.InitLayout(this);
            form.lLastUpdate.Font = BoxHeaderFont;
            form.lLastUpdate.ForeColor = BoxHeaderForeColor;
            form.lLastUpdate.BackColor = BoxHeaderBackColor;
        }
    }
}
