/*
 * Starts the tool: turns on visual styles, sets the text rendering default, then passes the
 * command-line arguments to MainController.InitTool.
 */
using System;
using System.Windows.Forms;
using AdresslinkFieldTransformer.Controller;

namespace AdresslinkFieldTransformer
{
    /// <summary>
    /// Einstiegspunkt für die Anwendung.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes before InitTool.
            Application.SetCompatibleTextRenderingDefault(false);

            new MainController().InitTool(args);
        }
    }
}
