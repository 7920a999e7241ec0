/*
 * Vertical three-lamp traffic light in which setLights shows at most one colored label, hides the
 * rest and records the new state in the inherited LightStatus.
 */
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    /// <summary>
    /// Traffic light - Variant 1
    /// - Three lights vertically
    /// </summary>
    public partial class LightVariant1 : LightBase
    {
        public LightVariant1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Change the light status
        /// </summary>
        /// <param name="status">New light status</param>
        public void setLights(LStatus status)
        {
            // A status outside these four cases changes neither the labels nor LightStatus.
            switch (status)
            {
                case LStatus.Red:
                    this.lRed.Visible = true;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = false;
                    // LightStatus is written to match the lamp just shown; LightVariant2 drives
                    // its embedded instance through this method.
                    this.LightStatus = LStatus.Red;
                    break;
                case LStatus.Yellow:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = true;
                    this.lGreen.Visible = false;
                    this.LightStatus = LStatus.Yellow;
                    break;
                case LStatus.Green:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = true;
                    this.LightStatus = LStatus.Green;
                    break;
                // Out hides all three labels, so no lamp is lit.
                case LStatus.Out:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = false;
                    this.LightStatus = LStatus.Out;
                    break;
            }
        }
    }
}
