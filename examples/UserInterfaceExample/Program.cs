// Example of the dialogs and controls of 014: opens the screen of one job with data from the database,
// through the host stand-in (BELTEREL_ROOT) and prints what the screen gave back. Each window is closed
// (its OK pressed) after three seconds. Argument: inputbox, splash, debug, progress, search, merkmale,
// field, link, attachments, lights or cockpit.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using Connectivity = BelteRel.Solution.Classic.Common.Database.Connectivity;
using BelteRel.Solution.Classic.UserInterface.Controls;
using BelteRel.Solution.Classic.UserInterface.Controls.Cockpit;
using BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight;
using BelteRel.Solution.Classic.UserInterface.Forms;
using BelteRel.Solution.Classic.UserInterface.Forms.Cockpit;

namespace UserInterfaceExample
{
    static class Program
    {
        static string First(string sql) => Connectivity.GetDataRowFieldValue("DSN", sql);

        [STAThread]
        static void Main(string[] args)
        {
            Core.InitDeveloper();
            // A Windows Forms timer ticks only while a message loop runs, such as a dialog's or
            // Application.Run's. It is never stopped, so it fires every three seconds for the rest
            // of the run, and each window is closed at the first tick after it opens.
            var close = new Timer { Interval = 3000, Enabled = true };
            close.Tick += (s, e) =>
            {
                // The copy to a list lets forms close while the loop runs. Reverse handles the
                // newest form first, so a dialog over another form is answered before its owner.
                // Pressing the AcceptButton lets a dialog return its OK result; a form without one
                // is simply closed.
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    if (form.AcceptButton is IButtonControl ok) ok.PerformClick(); else form.Close();
            };
            // A missing argument throws IndexOutOfRangeException. A word that matches no case
            // opens nothing and prints nothing.
            switch (args[0])
            {
                case "inputbox":
                    // The quotes make an empty result visible as ''.
                    Console.WriteLine("InputBox: '" + InputBox.Show("Eingabe", "Ihr Name?", Core.CurrentUserLoginName) + "'");
                    break;
                case "splash":
                    // The splash is opened before Show starts the message loop, so it stays up
                    // while the plain form runs. It is freed only after the timer has closed that
                    // form.
                    Splash.SplashShow("BelteRel", "Start");
                    Splash.SplashShowMsg(3, "Benutzer " + Core.CurrentUserLoginName);
                    Show(new Form { Text = "Splash" });
                    Splash.SplashFree();
                    break;
                case "debug":
                    Debug.DebugInForm = true;
                    Debug.Print("Adressen: " + Connectivity.GetDataTable("SELECT DSN FROM AD").Rows.Count);
                    Debug.Print("Objekte: " + Connectivity.GetDataTable("SELECT DSN FROM OBJ").Rows.Count);
                    Show(new Form { Text = "Debug" });
                    break;
                case "progress":
                    // Progress1Maximum matches the loop bound. The loop sets the values 0 to 50,
                    // which is 51 steps of 40 ms, about 2 seconds.
                    var progress = new Progress("Fortschritt") { VisibleProgress1 = true, Progress1Maximum = 50 };
                    progress.Title1 = "Objekte werden gezählt";
                    progress.Show();
                    // A user abort ends the loop early, so the printed value can be below 50.
                    for (int i = 0; i <= 50 && !progress.IsUserAbort(); i++) { progress.Progress1Value = i; System.Threading.Thread.Sleep(40); }
                    progress.Hide();
                    Console.WriteLine("Progress: " + progress.Progress1Value + " of 50, aborted: " + progress.IsUserAbort());
                    break;
                case "search":
                    string term = args.Length > 1 ? args[1] : "a";
                    Console.WriteLine("Search F_AD '" + term + "': " + Search.SearchDSN(Typs.Pane.F_AD, term));
                    break;
                case "merkmale":
                    var merkmale = new Merkmale();
                    Console.WriteLine("Merkmale: " + merkmale.Show() + " (" + merkmale.MKMNameList + "), rights " + merkmale.ACLNameList);
                    break;
                case "field":
                    // Both fields show the same object, the first by Kennung. They must have Pane,
                    // PaneDSN and FieldIdentifier set before GetFieldData reads them.
                    string obj = First("SELECT TOP 1 DSN FROM OBJ ORDER BY Kennung");
                    var main = new BelteRelField { Pane = Typs.Pane.F_OBJ, PaneDSN = obj, FieldIdentifier = "Intern", Dock = DockStyle.Top };
                    var detail = new BelteRelField { Pane = Typs.Pane.F_OBJ, PaneDSN = obj, DataIdentifier = BelteRelField.DataSource.DetailField, Dock = DockStyle.Top };
                    detail.FieldIdentifier = First("SELECT TOP 1 DSN FROM FLDART ORDER BY Kürzel");
                    main.GetFieldData();
                    detail.GetFieldData();
                    // The controls are passed in reverse order. Docking places the last control of
                    // the collection first, so main ends up above detail.
                    Show(new Form { Text = "BelteRelField" }, detail, main);
                    Console.WriteLine("Field Intern: '" + main.Value + "', detail: '" + detail.textBox1.Text + "'");
                    break;
                case "link":
                    var label = new SearchLinkControlLinkLable { Pane = Typs.Pane.F_AD, Dock = DockStyle.Top };
                    var box = new SearchLinkControlExpandedGroupbox { Pane = Typs.Pane.F_AD, Lable = "Anbieter", Dock = DockStyle.Top };
                    // Both controls get the same address DSN through the chained assignment.
                    label.DSN = box.DSN = First("SELECT TOP 1 DSN FROM AD ORDER BY Kennung");
                    Show(new Form { Text = "SearchLink" }, box, label);
                    break;
                case "attachments":
                    // The list quotes every AKT DSN, for example two rows x and y give 'x','y'. An
                    // empty table gives "".
                    var attachments = new AttachmentFieldSmall { Dock = DockStyle.Fill, AktDsnList = string.Join(",", Connectivity.GetDataTable("SELECT DSN FROM AKT").Rows.Cast<System.Data.DataRow>().Select(r => "'" + r["DSN"] + "'")) };
                    // The control is filled before Show opens the window.
                    attachments.LoadFileList();
                    attachments.LoadAttachmentNumber();
                    attachments.InitView();
                    Show(new Form { Text = "AttachmentField" }, attachments);
                    break;
                case "lights":
                    var light1 = new LightVariant1 { Dock = DockStyle.Left };
                    var light2 = new LightVariant2 { Dock = DockStyle.Left };
                    var light3 = new LightVariant3 { Dock = DockStyle.Top };
                    light1.setLights(LightBase.LStatus.Green);
                    light2.setLights(LightBase.LStatus.Yellow);
                    light2.setInfo(Connectivity.GetDataTable("SELECT DSN FROM OBJ").Rows.Count + " Objekte");
                    light3.setLights(LightBase.LStatus.Red);
                    Show(new Form { Text = "Ampeln" }, light1, light2, light3);
                    break;
                case "cockpit":
                    var gauge = new GaugeBox { SQL = "SELECT COUNT(*) FROM OBJ", Dock = DockStyle.Fill };
                    gauge.lHeader.Text = "Objekte";
                    var page = new CockpitPage();
                    page.Controls.Add(gauge);
                    // The cockpit window gets six seconds before the timer closes it, twice what
                    // the other windows get.
                    close.Interval = 6000;
                    new CockpitController().Run(new CockpitMain(), new CockpitLayout { PageList = { page }, DataLoadTime = 2, ShowTimePage = 2, PicturePath = System.IO.Path.GetTempPath(), SavePic = true });
                    // The path joins the temp folder given as PicturePath with the page's picture
                    // name. It is read only after Run has returned.
                    Console.WriteLine("Cockpit: snapshot " + System.IO.Path.Combine(System.IO.Path.GetTempPath(), page.PagePicName));
                    break;
            }
        }

        /// <summary>
        /// Application.Run blocks until the timer closes the form, and only then does the calling
        /// case go on to print.
        /// </summary>
        static void Show(Form form, params Control[] controls)
        {
            form.Controls.AddRange(controls);
            form.ClientSize = new Size(500, 300);
            Application.Run(form);
        }
    }
}
