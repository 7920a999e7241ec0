using System;
using System.Threading;
using System.Windows.Forms;
using BelteRel;

namespace ISRMainModuleExample
{
    /// <summary>
    /// Does the host's part for 007's ISR pane: loads ISRMainControl into the host's pane F_ISR, calls Init,
    /// setMainGuids with the DSNs of the command line (address, inquiry, estate; "" for none) and Form_Activate,
    /// then sends the text commands read from the console, one a line: "command [parameter]". A command whose
    /// name starts with "Get_" is asked for its result, which is printed; ISR_OFFER_SEND, HTMLOFFER and WINWORD
    /// are checked with the pane first and then print the rows marked for offers; "&lt;program&gt;.exe arguments" starts a
    /// host add-on in this process, where it reaches this host (015: "MLSDoppelnachweis.exe /SEL"). The input's end
    /// closes the window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var control = new ISRMainControl { Dock = DockStyle.Fill };
            var form = new Form { Text = "F_ISR", Width = 1280, Height = 800 };
            form.Controls.Add(control);
            var pane = new BelteRelHost.Application().Panes("F_ISR");
            pane.Control.NetControl = control;
            form.Shown += (sender, e) =>
            {
                control.Init(Guid.NewGuid().ToString("B"));
                control.setMainGuids(args[0], args[1], args[2]);
                pane.Show();
                control.Form_Activate();
                new Thread(() =>
                {
                    for (string line; (line = Console.ReadLine()) != null;)
                        try { form.Invoke(new Action(() => Send(pane.Control, control, line.Trim()))); }
                        catch (Exception ex) { Console.WriteLine(ex); }
                    form.Invoke(new Action(form.Close));
                }) { IsBackground = true }.Start();
            };
            Application.Run(form);
        }

        private static void Send(BelteRelHost.PaneControl pane, ISRMainControl control, string line)
        {
            string command = line.Split(' ')[0], parameter = line.Substring(command.Length).Trim();
            if (command.EndsWith(".exe"))
                AppDomain.CurrentDomain.ExecuteAssembly(command, parameter.Split(' '));
            else if (command.StartsWith("Get_"))
                Console.WriteLine(command + ": " + pane.ExecuteCommandWithResult(command, parameter));
            else if (command == "ISR_OFFER_SEND" || command == "HTMLOFFER" || command == "WINWORD")
            {
                if (control.BeforeExecuteCommand("ISR", command))
                    return;
                for (int row = 0; row < control.GetMaxRows; row++)
                    if (control.GetDocumentType(row) is string document && document != "")
                        Console.WriteLine(command + ": " + control.GetAdDSN(row) + " " + control.GetObjDSN(row) + " " + document);
            }
            else
                pane.ExecuteCommandWithParam(command, parameter);
        }
    }
}
