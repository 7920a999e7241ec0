using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    /// <summary>
    /// Base of the traffic lights: the status a light shows.
    /// </summary>
    public class LightBase : UserControl
    {
        public enum LStatus
        {
            Red,
            Yellow,
            Green,
            Out
        }

        /// <summary>
        /// Set by setLights of each variant to the status it shows.
        /// </summary>
        public LStatus LightStatus { get; set; }
    }
}
