using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    /// <summary>
    /// Traffic light - Variant 2
    /// - Three lights veritcally
    /// - One label under the lights vertically centered
    /// </summary>
    public partial class LightVariant2 : LightBase
    {
        public LightVariant2()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Change the light status
        /// </summary>
        /// <param name="status">New light status</param>
        public void setLights(LStatus status)
        {
            // Only the embedded LightVariant1 is switched. This control's own LightStatus is not
            // changed here.
            this.lightVariant11.setLights(status);
        }

        /// <summary>
        /// Change the info text under the lights
        /// </summary>
        /// <param name="text">New informative text</param>
        public void setInfo(string text)
        {
            // The caption sits in the fixed 50-pixel row below the lights.
            this.lblInfo.Text = text;
        }
    }
}
