/*
 * Starts Windows Forms, hands the command-line arguments to MainController.Run and catches any
 * exception that escapes it. Paths that end through Environment.Exit never reach this handler.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace MLSDoppelnachweis
{
    using MLSDoppelnachweis.Controller;

    /// <summary>
    /// Einstiegspunkt für die Anwendung.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// STAThread is required for Windows Forms dialogs and for COM objects such as the ADODB
        /// recordsets.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try 
            {
                var controller = new MainController();
                controller.Run(args);
            }
            catch (Exception ex)
            {
                var error = new StringBuilder()
                    .AppendLine(string.Format("{0} - Es ist ein Fehler in aufgetreten:", DateTime.Now))
                    .AppendLine()
                    .AppendLine()
                    .AppendLine(ex.ToString())
                    .ToString();

                // The relative path writes the timestamped details to the current working
                // directory, not to the controller's control folder, and the user sees no message.
                File.AppendAllText("error.log", error);
            }

        }
    }
}
