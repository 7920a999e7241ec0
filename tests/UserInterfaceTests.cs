using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.UserInterface.Controls;
using BelteRel.Solution.Classic.UserInterface.Controls.Cockpit;
using BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight;
using BelteRel.Solution.Classic.UserInterface.Forms;
using BelteRel.Solution.Classic.UserInterface.Forms.Cockpit;
using Xunit;
using static BelteRel.Tests.Dialogs;
using Debug = BelteRel.Solution.Classic.UserInterface.Forms.Debug;

namespace BelteRel.Tests
{
    /// <summary>
    /// 014's dialogs and controls with the host stand-in (TestDatabase.HostRoot, logged in as "ui") and the
    /// SQL Server stand-in; modal dialogs are answered from Application.Idle.
    /// </summary>
    public class UserInterfaceTests
    {
        /// <summary>
        /// Static initializers run in textual order, so User exists before Group lists it as a
        /// member, written as "U" plus the braced user DSN.
        /// </summary>
        private static readonly Guid User = TestDatabase.Insert("BEN", "Name, Login_Name, PAßWORT", "Uta Ilg", "ui", "PASSWORT6");
        private static readonly Guid Group = TestDatabase.Insert("Gruppen", "GruppenName, Mitglieder", "UI Vertrieb", "U" + User.ToString("B"));
        /// <summary>
        /// Both address rows are built so that the search text "z" matches both of them and "zand"
        /// matches only Zander, which the search tests rely on.
        /// </summary>
        private static readonly Guid Zander = TestDatabase.Insert("AD", "Kennung, Name, IDX_NAME, Firma, Ort, fArchiv", "Z        1", "Zander", "ZANDER", "Zander Bau", "Bonn", 0);
        private static readonly Guid Zeller = TestDatabase.Insert("AD", "Kennung, Name, IDX_NAME, Ort, fArchiv", "Z        2", "Zeller", "ZELLERHOF", "Köln", 0);
        private static readonly Guid Villa = TestDatabase.Insert("OBJ", "Kennung, Intern, fArchiv", "UI       1", "Villa am See", 0);
        /// <summary>
        /// Rooms gets its per-object value through the OBJDET row the static constructor adds,
        /// which the detail field test expects to read as "5".
        /// </summary>
        private static readonly Guid Rooms = TestDatabase.Insert("FLDART", "Kürzel, TYP, FORMATIERUNG", "UI Zimmer", 3, "");
        private static readonly Guid Visit = TestDatabase.Insert("AKT", "Kennung, Subject, datum, Art_Dsn, fArchiv", "UI       1", "Besichtigung", new DateTime(2026, 12, 1), Guid.NewGuid(), 0);
        /// <summary>
        /// Linked to the activity through uidLINK_DSN and strLinkTable "AKT", so the attachment
        /// field finds the file through Visit.
        /// </summary>
        private static readonly Guid Expose = TestDatabase.Insert("BLOB", "Blob, strSourceFilename, lngSize, lngTyp, uidLINK_DSN, strLinkTable", new byte[] { 72, 105 }, @"C:\Temp\Expose.txt", 2, 0, Visit, "AKT");
        /// <summary>
        /// Linked to the activity by AKT_DSN; the attachment test expects it among the archive
        /// pages.
        /// </summary>
        private static readonly Guid Page = TestDatabase.Insert("Archiv", "AKT_DSN", Visit);
        private static readonly Guid Important = TestDatabase.Insert("MKM", "Merkmal, GRUPPE", "UI Wichtig", "UI/Status");

        static UserInterfaceTests()
        {
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, Eingabe", Villa, Rooms, "5");
            // Logs in as the user inserted above, whose login name is "ui".
            Core.InitConnector(TestDatabase.HostRoot, "ui", CommonTests.Password);
            Core.InitDeveloper();
        }

        /// <summary>
        /// The dialogs write DSNs braced and in upper case, so expected strings are built the same
        /// way.
        /// </summary>
        private static string Dsn(Guid dsn) => dsn.ToString("B").ToUpper();

        /// <summary>
        /// GetMethod returns null for a wrong name. Invoke wraps any exception the handler throws
        /// in TargetInvocationException.
        /// </summary>
        private static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        /// <summary>
        /// Without pick, the search is expected to end without showing a list, as it does with one
        /// hit or none.
        /// </summary>
        private static string Search(string text, Action<SearchForm> pick = null) =>
            Answer(() => BelteRel.Solution.Classic.UserInterface.Forms.Search.SearchDSN(Typs.Pane.F_AD, text), form => pick((SearchForm)form));

        [Fact]
        public void InputBoxReturnsTheTextOrEmptyOnCancel()
        {
            Assert.Equal("Zander", Answer(() => InputBox.Show("Suchen", "Name?", ""), form => { ((InputBoxForm)form).txtReturn.Text = "Zander"; form.DialogResult = DialogResult.OK; }));
            // Cancel gives an empty string even though a default text was passed in.
            Assert.Equal("", Answer(() => InputBox.Show("Suchen", "Name?", "Zander"), form => form.DialogResult = DialogResult.Cancel));
        }

        [Fact]
        public void SplashShowMsgWritesTheLineOfASplashItOpensIfNoneIsShown()
        {
            // No splash is open, so this call is expected to open one and write the text into its
            // label3.
            Splash.SplashShowMsg(3, "Daten werden geladen");
            var splash = Application.OpenForms.OfType<SplashForm>().Single();
            Assert.Equal("Daten werden geladen", splash.label3.Text);
            Splash.SplashFree();
            Assert.Empty(Application.OpenForms.OfType<SplashForm>());
        }

        [Fact]
        public void DebugPrintWritesNewestFirstInTheFormAndAppendsToTheUnicodeLog()
        {
            string log = Path.GetTempFileName();
            // Both outputs are switched on only around the two prints, so later tests do not write
            // into this log or form.
            Debug.DebugInForm = Debug.DebugInLog = true;
            Debug.DebugInLogName = log;
            Debug.Print("eins");
            Debug.Print("zwei");
            Debug.DebugInForm = Debug.DebugInLog = false;
            string text = Application.OpenForms.OfType<DebugForm>().Single().txtText.Text;
            Debug.Hide();
            // The form puts the newest line first, while the log appends in call order. The log is
            // read as UTF-16 and its newlines are normalised to CR LF so the check holds on either
            // platform.
            Assert.True(text.IndexOf("zwei") < text.IndexOf("eins"));
            Assert.EndsWith("eins\r\nzwei\r\n", File.ReadAllText(log, Encoding.Unicode).Replace(Environment.NewLine, "\r\n"));
        }

        [Fact]
        public void ProgressShowsTheValueAsPercentOfTheRangeUntilTheUserAborts()
        {
            // With a maximum of 50, a value of 10 is 20 percent, which is what the bar is expected
            // to hold.
            var progress = new Progress("Import") { VisibleProgress1 = true, Progress1Maximum = 50 };
            progress.Show();
            progress.Progress1Value = 10;
            var form = Application.OpenForms.OfType<ProgressForm>().Single();
            Assert.Equal(20, form.ProgressBar1.Value);
            Assert.False(progress.IsUserAbort());
            // The abort button is found by its caption inside a panel; clicking it should set what
            // IsUserAbort reports.
            form.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "Abbrechen").PerformClick();
            Assert.True(progress.IsUserAbort());
            progress.Hide();
        }

        [Fact]
        public void SearchGivesTheOneHitOrTheOnePickedFromTheListOrEmpty()
        {
            Assert.Equal(Zander.ToString(), Search("zand"));
            // The second row is selected and the first deselected, so only the second row is
            // picked when accepting.
            Assert.Equal(Zeller.ToString(), Search("z", form => { form.dataGridView.Rows[1].Selected = true; form.dataGridView.Rows[0].Selected = false; form.AcceptButton.PerformClick(); }));
            Assert.Equal("", Search("z", form => form.CancelButton.PerformClick()));
            // No hit gives an empty string, just like Cancel.
            Assert.Equal("", Search("niemand"));
        }

        [Fact]
        public void MerkmalePicksCharacteristicsAndRights()
        {
            var merkmale = new Merkmale();
            // A count of 1 allows one characteristic, and the where clause limits the tree to the
            // UI entries.
            string picked = Answer(() => merkmale.Show("", 1, "where Merkmal like 'UI%'"), form =>
            {
                var dialog = (MerkmaleForm)form;
                TreeNode node = dialog.tvMKM.Nodes[0].Nodes[0].Nodes[0];
                // The click handler is private, so it is invoked with a left click on the
                // third-level node to pick it.
                Call(merkmale, "tvMKM_NodeMouseClick", dialog.tvMKM, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                // Unlike the next test, the first row loses full rights, so an ACL list is
                // expected.
                dialog.ugSecurity.Rows[0].Cells["Voll"].Value = false;
                dialog.ugSecurity.Rows.Single(r => r.Cells["Name"].Value.Equals("UI Vertrieb")).Cells["Lesen"].Value = true;
                form.DialogResult = DialogResult.OK;
            });

            Assert.Equal("'" + Dsn(Important) + "'", picked);
            Assert.Equal("UI Wichtig", merkmale.MKMNameList);
            // Each ACL entry is a type letter, G or U, then the braced DSN, then a rights letter.
            // The names list below shows R as read and X as full.
            Assert.Equal("G" + Dsn(Group) + "R,U" + Dsn(User) + "X", merkmale.ACLDsnList);
            Assert.Equal("UI Vertrieb (Lesen), Uta Ilg (Voll)", merkmale.ACLNameList);
        }

        [Fact]
        public void MerkmaleRefusesMoreThanTheCountAndEveryoneWithFullRightsNeedsNoAclList()
        {
            var merkmale = new Merkmale();
            bool clicked = false;
            string message = null;
            // A count of 0 refuses any pick, so a message box appears, and the dialog stays open
            // after it.
            string picked = Answer(() => merkmale.Show("", 0, "where Merkmal like 'UI%'"), form =>
            {
                // The callback gets every form that appears, the message box included, so the form
                // type decides what to do. The clicked flag stops the pick from repeating when the
                // dialog comes back.
                if (!(form is MerkmaleForm dialog))
                {
                    message = MessageText(form);
                    form.DialogResult = DialogResult.OK;
                }
                else if (!clicked)
                {
                    clicked = true;
                    Call(merkmale, "tvMKM_NodeMouseClick", dialog.tvMKM, new TreeNodeMouseClickEventArgs(dialog.tvMKM.Nodes[0].Nodes[0].Nodes[0], MouseButtons.Left, 1, 0, 0));
                    form.DialogResult = DialogResult.OK;
                }
            });

            Assert.Equal("Bitte wählen Sie nur 0 Merkmale aus!", message);
            // With the pick refused and everyone still on full rights, the result and the ACL DSN
            // list both stay empty.
            Assert.Equal("", picked);
            Assert.Equal("", merkmale.ACLDsnList);
            Assert.Equal("(Jeder) (Voll)", merkmale.ACLNameList);
        }

        [Fact]
        public void BelteRelFieldShowsAndSavesAMainAndADetailField()
        {
            // The main field reads a column of the object row by name; the detail field reads the
            // OBJDET value for the field type DSN.
            var main = new BelteRelField { Pane = Typs.Pane.F_OBJ, PaneDSN = Villa.ToString(), FieldIdentifier = "Intern" };
            var detail = new BelteRelField { Pane = Typs.Pane.F_OBJ, PaneDSN = Villa.ToString(), DataIdentifier = BelteRelField.DataSource.DetailField };
            detail.FieldIdentifier = Rooms.ToString();
            main.GetFieldData();
            detail.GetFieldData();
            Assert.Equal("Villa am See", main.Value);
            Assert.Equal("5", detail.textBox1.Text);

            main.Value = "Villa am Hang";
            detail.Value = "6";
            // Saving and then reloading shows the values reached the database and not just the
            // controls.
            main.SaveFieldData();
            detail.SaveFieldData();
            main.GetFieldData();
            detail.GetFieldData();
            Assert.Equal("Villa am Hang", main.Value);
            Assert.Equal("6", detail.textBox1.Text);
        }

        [Fact]
        public void SearchLinkShowsTheCaptionNavigatesToThePaneAndUnlinks()
        {
            var link = new SearchLinkControlExpandedGroupbox { Pane = Typs.Pane.F_AD, Lable = "Anbieter" };
            int afterSet = 0;
            link.AfterSetDSN += (s, e) => afterSet++;
            // LinkSet_Click asks for a search text. "zand" has one hit, so no result list follows.
            Answer(() => Call(link, "LinkSet_Click", null, EventArgs.Empty), form => { ((InputBoxForm)form).txtReturn.Text = "zand"; form.DialogResult = DialogResult.OK; });
            Assert.Equal("{" + Zander + "}", link.DSN);
            // The caption is the label, then Firma, Name and Ort of the linked row.
            Assert.Equal("Anbieter: Zander Bau, Zander, Bonn", link.Controls[0].Text);

            // Navigating writes the pane and the braced DSN to the output.
            Assert.Contains("F_AD FindDsn: {" + Zander + "}", Output(() => Call(link, "LinkNavigateTo_Click", null, EventArgs.Empty)));

            Call(link, "LinkDelete_Click", null, EventArgs.Empty);
            Assert.Null(link.DSN);
            Assert.Equal("Anbieter: verknüpfen", link.Controls[0].Text);
            // AfterSetDSN is expected once for setting the link and once for removing it.
            Assert.Equal(2, afterSet);
        }

        [Fact]
        public void AttachmentFieldListsTheActivitiesFilesAndArchivePagesAndOpensThem()
        {
            var field = new AttachmentFieldSmall { AktDsnList = "'" + Visit + "'" };
            field.LoadFileList();
            field.InitView();
            Assert.Equal(new[] { "Besichtigung" }, field.Akts.Select(a => a.Subject));
            Assert.Equal(new[] { @"C:\Temp\Expose.txt" }, field.Blobs.Select(b => b.FileName));
            Assert.Equal(new[] { Dsn(Page) }, field.Archives.Select(a => a.Dsn));
            // One item each for the activity, the file and the archive page.
            Assert.Equal(3, field.ultraListView1.Items.Count);

            // Items whose Typ is 0 are skipped; the rest are expected to open the activity and the
            // archive page.
            string opened = Output(() => { foreach (var item in field.ultraListView1.Items.Where(i => !i.SubItems["Typ"].Value.Equals(0))) Call(field, "OpenListItem", item); });
            Assert.Contains("F_AKT FindDsn: " + Dsn(Visit), opened);
            Assert.Contains("F_ARCHIV FindDsn: " + Dsn(Page), opened);

            // A new random type DSN matches no activity, so the activities disappear while the
            // file stays listed.
            field.AktArtFilter = Guid.NewGuid().ToString();
            field.LoadFileList();
            Assert.Empty(field.Akts);
            Assert.Single(field.Blobs);
        }

        [Fact]
        public void TrafficLightsShowOnlyTheLampOfTheirStatus()
        {
            var light = new LightVariant3();
            var form = new Form();
            form.Controls.Add(light);
            // WinForms reports Visible as false for controls on a form that is not shown, so the
            // light is placed on one.
            form.Show();
            light.setLights(LightBase.LStatus.Yellow);
            // Only the lamp named lYellow inside the inner container is expected to be visible.
            Assert.Equal(new[] { "lYellow" }, light.Controls[0].Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Name));
            light.setLights(LightBase.LStatus.Out);
            Assert.Empty(light.Controls[0].Controls.Cast<Control>().Where(c => c.Visible));
            Assert.Equal(LightBase.LStatus.Out, light.LightStatus);
            form.Close();
        }

        [Fact]
        public void CockpitTurnsThePagesReloadsTheGaugesAndSavesSnapshots()
        {
            string pictures = Path.Combine(Path.GetTempPath(), "Cockpit" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pictures);
            var pages = new[] { new CockpitPage(), new CockpitPage() };
            var gauge = new GaugeBox { SQL = "SELECT COUNT(*) FROM OBJ" };
            pages[0].Controls.Add(gauge);
            var controller = new CockpitController();
            var cockpit = new CockpitMain();
            // The timer closes the cockpit after 3.5 seconds, which ends Run. The test then
            // expects a reload more than one second after the start and one saved picture per
            // page.
            var stop = new Timer { Interval = 3500, Enabled = true };
            stop.Tick += (s, e) => { stop.Stop(); cockpit.Close(); };
            DateTime start = DateTime.Now;
            controller.Run(cockpit, new CockpitLayout { PageList = { pages[0], pages[1] }, DataLoadTime = 1, ShowTimePage = 1, PicturePath = pictures, SavePic = true });

            Assert.True(controller.LastUpdate > start.AddSeconds(1));
            // The needle is the first marker on the first scale of the gauge's first radial gauge,
            // and it should show the count of OBJ rows.
            var needle = ((Infragistics.UltraGauge.Resources.RadialGauge)gauge.Controls[0].Controls.OfType<Infragistics.Win.UltraWinGauge.UltraGauge>().Single().Gauges[0]).Scales[0].Markers[0];
            Assert.Equal(TestDatabase.Rows("SELECT COUNT(*) FROM OBJ")[0][0], needle.Value);
            // Under Mono the image is saved under the path as given, so the backslash before the name stays in the file name.
            Assert.All(pages, page => Assert.Single(Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(pictures) + "*" + page.PagePicName)));
        }
    }
}
