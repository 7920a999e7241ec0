using System;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.DataImport.Engine;

namespace BelteRel.Solution.Classic.DataImport
{
    /// <summary>
    /// Einstiegspunkt des Excel-Imports: Interactive=1 [ShowProgressForm=1].
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!Core.InitDeveloper()) return;
            var controller = new Controller(args);
            // Die vom Formular erstellte Importdatei wird danach importiert.
            controller.Event_DataEditingFinished += controller.StartImport;
            controller.ShowMainForm();
        }
    }
}
