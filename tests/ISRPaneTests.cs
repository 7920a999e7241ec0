using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.Controls;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule;
using BelteRel.ISR.MainModule.Forms;
using BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// 007's ISR pane as the host runs it and examples/ISRMainModuleExample does: ISRMainControl in a shown window, loaded
    /// into the host stand-in's pane F_ISR, then Init, setMainGuids and Form_Activate; the host's text commands go through
    /// the pane. Data on the SQL Server stand-in, settings as ISRMainModuleTests writes them.
    /// </summary>
    public class ISRPaneTests
    {
        private static readonly Guid Price = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV, SELEKTION, SELEKTIONSRELEVANT", "Kaufpreis", 1, true, true, true);

        /// <summary>Opens the pane on the DSNs (Guid.Empty: none) and runs the job on it; then closes it and empties the pane.</summary>
        internal static string Open(Guid address, Guid inquiry, Guid estate, Action<ISRMainControl, BelteRelHost.PaneControl> job)
        {
            ISRMainModuleTests.UseSettings();
            var pane = new BelteRelHost.Application().Panes("F_ISR").Control;
            return Dialogs.Output(() =>
            {
                using (var form = new Form { Width = 1280, Height = 800 })
                {
                    var control = new ISRMainControl { Dock = DockStyle.Fill };
                    Form progress = ProgressOnThisThread();
                    form.Controls.Add(control);
                    form.Show();
                    pane.NetControl = control;
                    try
                    {
                        control.Init(Guid.NewGuid().ToString("B"));
                        control.setMainGuids(Dsn(address), Dsn(inquiry), Dsn(estate));
                        control.Form_Activate();
                        Application.DoEvents();
                        job(control, pane);
                    }
                    finally
                    {
                        pane.NetControl = null;
                        // Init with a key turned on 011's process-wide exception handlers.
                        UserOcxBridgeTests.PaneControl.StopGlobalExceptionHandlers();
                        progress.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// 007's progress window runs a message loop on a thread of its own, which each new ISRMainControl makes anew.
        /// Mono's WinForms is not made for two threads drawing at once (now and then it crashes), so the tests give
        /// the progress manager a window of the pane's thread, which it then takes as made.
        /// </summary>
        private static Form ProgressOnThisThread()
        {
            var progress = new ISRProgressForm();
            _ = progress.Handle;
            typeof(ISRProgressInfoManager).GetField("_frmProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, progress);
            typeof(ISRProgressInfoManager).GetField("_workerThread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Thread.CurrentThread);
            return progress;
        }

        internal static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Calls the control's protected On... method, as the user's action does.</summary>
        internal static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        private static string Dsn(Guid dsn) => dsn == Guid.Empty ? "" : dsn.ToString("B");

        /// <summary>An inquiry for a price range and an estate in it and one above it; returns (address, inquiry, estate in range).</summary>
        internal static (Guid address, Guid inquiry, Guid estate) InquiryAndEstates(string name)
        {
            var address = TestDatabase.Insert("AD", "Name", name);
            var inquiry = TestDatabase.Insert("ANF", "AD_DSN, PRIORITÄT, EART, AKTIV, FARCHIV", address, 1, 1, true, 0);
            TestDatabase.Insert("ANFDET", "ANF_DSN, FLDART_DSN, EINGABE, von_str, bis_str, von_num, bis_num, GEWICHTUNG, Muß", inquiry, Price, "200000 BIS 300000", "200000", "300000", 200000, 300000, 5, false);
            Guid estate(string price)
            {
                var dsn = TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", 0, 1, 1, 0);
                TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, EINGABE, GEWICHTUNG", dsn, Price, price, 5);
                return dsn;
            }
            estate("350000");
            return (address, inquiry, estate("250000"));
        }

        [Fact]
        public void TheHostOpensThePaneOnAnInquiryWithItsCaptionAndAreasAndFindsItsEstates()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Abel");
            string entries = null;
            string output = Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                Assert.Equal((short)SelectionType.SelectionInquiry, control.SelectionKind());
                Assert.IsType<InquiryLeftArea>(control.GetArea(ISRAreaControlType.LeftArea));
                Assert.IsType<InquiryClientArea>(control.GetArea(ISRAreaControlType.MainArea));
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                entries = pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "");
            });
            Assert.Contains("Caption: Passende Immobilien für Interessent Abel finden", output);
            Assert.Contains("," + estate + "|", entries);
        }
    }
}
