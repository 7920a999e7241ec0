/*
 * Tests the pane base through a subclass that records each event it raises, with its arguments, in
 * Raised. Where the host expects an answer, the subclass writes it into those arguments. xUnit
 * creates a new test class instance for each test, so each test gets a fresh control and an empty
 * list. Dispose switches the global exception handlers off and then disposes the control. Last
 * asserts that the newest event has the given name and casts its arguments, so each check sees
 * only what the call just raised.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ADODB;
using BelteRel.Common.Messaging;
using BelteRel.UserOcxBridge;
using BelteRel.UserOcxBridge.Enums;
using BelteRel.UserOcxBridge.EvArgs;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>011's base of the host's .NET panes, through a control derived from it as 007's ISRMainControl is: each host call raises its event.</summary>
    public class UserOcxBridgeTests : IDisposable
    {
        /// <summary>A pane control: it keeps each event it gets with its arguments and answers the host through them.</summary>
        internal class PaneControl : FFUserOcx
        {
            public readonly List<(string Name, EventArgs Args)> Raised = new List<(string, EventArgs)>();
            /// <summary>
            /// Saved inside the handler to show that the mode has already changed when the event
            /// fires.
            /// </summary>
            public HModusType ModusAtEvent;

            public PaneControl()
            {
                FFInit += (s, e) => Raised.Add(("Init", e));
                FFOM += (s, e) => Raised.Add(("OM", e));
                FFHModus += (s, e) => { Raised.Add(("HModus", e)); ModusAtEvent = CurrentModus; };
                // The 3 set here is what reading SSTab.SelectedItem returns in the tab test.
                FFGetTabIndex += (s, e) => { Raised.Add(("GetTabIndex", e)); e.SelectedIndex = 3; };
                FFSetTabIndex += (s, e) => Raised.Add(("SetTabIndex", e));
                FFClearForm += (s, e) => Raised.Add(("ClearForm", e));
                FFFormActivate += (s, e) => Raised.Add(("FormActivate", e));
                FFRsToForm += (s, e) => Raised.Add(("RsToForm", e));
                FFFormToRRs += (s, e) => Raised.Add(("FormToRs", e));
                // Echoes the table and the DSN, so the return of pRemote_Read shows that the
                // handler's result is passed on.
                FFRemoteRead += (s, e) => { Raised.Add(("RemoteRead", e)); e.RemoteReadResult = e.TableName + " " + e.Dsn; };
                // For example, the pattern "OBJ" gives "Kennung LIKE 'OBJ%'".
                FFDoSearch += (s, e) => { Raised.Add(("DoSearch", e)); e.SqlWhere = "Kennung LIKE '" + e.searchPattern + "%'"; };
                FFTextCommand += (s, e) => Raised.Add(("TextCommand", e));
                FFExtendetTextCommand += (s, e) => { Raised.Add(("ExtendedTextCommand", e)); e.ResultText = e.TextCommand + " " + e.CommandParameter; };
                // An empty ResultText for "Loeschen" is what makes BeforeExecuteCommand return
                // true; other commands leave it unset and get false.
                FFBeforeExecuteCommand += (s, e) => { Raised.Add(("BeforeExecuteCommand", e)); if (e.TextCommand == "Loeschen") e.ResultText = ""; };
                FFLisMainSqlChanged += (s, e) => Raised.Add(("LisMainSqlChanged", e));
            }

            /// <summary>
            /// Dispose calls this after each test, so the next test starts with the flag off.
            /// </summary>
            public static void StopGlobalExceptionHandlers() => GlbExceptionHandlerActive = false;
        }

        private readonly PaneControl control = new PaneControl();

        public void Dispose()
        {
            PaneControl.StopGlobalExceptionHandlers();
            control.Dispose();
        }

        private T Last<T>(string name) where T : EventArgs
        {
            // Fails if another event was raised after the expected one.
            Assert.Equal(name, control.Raised[control.Raised.Count - 1].Name);
            return (T)control.Raised[control.Raised.Count - 1].Args;
        }

        [Fact]
        public void InitRaisesFFInitAndLogsAndCaptionsReachTheHostUnderTheKey()
        {
            string output = Dialogs.Output(() =>
            {
                control.Init("{OCX-1}");
                // {0} is filled with 5. The logged line holds a time, the type and the text,
                // separated by bars.
                control.DoLog(FFLogMsgType.Warning, "{0} Zeilen", 5);
                control.SetMainControlCaption("Selektion");
                // Without the handler Init installs, the runtime would show its exception dialog.
                Dialogs.Answer(() => Application.OnThreadException(new InvalidOperationException("kaputt")), form => form.Close());
            });

            Last<EventArgs>("Init");
            Assert.Matches(@"UserOcx \{OCX-1\} Log: [\d:.]+\|Warning\|5 Zeilen\r?\n", output);
            Assert.Contains("UserOcx {OCX-1} Caption: Selektion", output);
            Assert.Contains("|Error|Application_ThreadException: kaputt", output);
        }

        [Fact]
        public void OMAndHModusHandTheHostsMessageAndModeOn()
        {
            control.OM((short)OMType.Refresh, 2, "F_OBJ", true);
            var om = Last<FFOMEventArgs>("OM");
            // The host's short comes back as OMType. Sstr is typed object, hence the cast in the
            // expected tuple.
            Assert.Equal((OMType.Refresh, 2, (object)"F_OBJ", true), (om.Mode, om.P, om.Sstr, om.Cancel));

            // The host passes the mode as a number; 2 is expected to arrive as Edit.
            control.hModus(2);
            Assert.Equal(HModusType.Edit, Last<FFHModusEventArgs>("HModus").NewMode);
            Assert.Equal(HModusType.Edit, control.ModusAtEvent);
        }

        [Fact]
        public void TheTabIndexIsAskedOfTheControlAndSetOnlyWhenItChanges()
        {
            // Reading SelectedItem raises GetTabIndex and returns the value the handler set.
            Assert.Equal(3, control.SSTab.SelectedItem);
            // Writing the value it already holds raises only GetTabIndex and no SetTabIndex.
            control.SSTab.SelectedItem = 3;
            Last<FFTabEventArgs>("GetTabIndex");
            control.SSTab.SelectedItem = 5;
            Assert.Equal(5, Last<FFTabEventArgs>("SetTabIndex").SelectedIndex);
        }

        [Fact]
        public void ClearFormAndFormActivateRaiseTheirEvents()
        {
            control.ClearForm();
            Last<EventArgs>("ClearForm");
            control.Form_Activate();
            Last<EventArgs>("FormActivate");
        }

        [Fact]
        public void TheHostsRecordsetIsHandedToAndFromTheControl()
        {
            var table = new DataTable();
            table.Columns.Add("KENNUNG");
            table.Rows.Add("OBJ 1");
            table.Rows.Add("OBJ 2");
            var records = new RecordsetClass(table);

            // Both directions pass the host's recordset on in FFRecordSetEventArgs.
            control.RSToForm(records);
            Assert.Equal(2, Last<FFRecordSetEventArgs>("RsToForm").RecordSet.RecordCount);
            control.FormToRs(records);
            var recordSet = Last<FFRecordSetEventArgs>("FormToRs").RecordSet;
            recordSet.MoveNext();
            recordSet.MoveNext();
            // Two MoveNext calls on the recordset from the event reach EOF on the original, so the
            // control is expected to get the same recordset.
            Assert.True(records.EOF);
        }

        [Fact]
        public void RemoteReadAndSearchReturnWhatTheControlSet()
        {
            var dsn = Guid.NewGuid();
            // The "B" format gives the braced DSN text that the host would pass.
            Assert.Equal("OBJ " + dsn, control.pRemote_Read("OBJ", dsn.ToString("B")));
            Assert.Equal("Kennung LIKE 'OBJ%'", control.DoSearch("OBJ", (short)GSuchType.Standard));
            // The flag is passed as a short and arrives in the arguments as GSuchType.
            Assert.Equal(GSuchType.Standard, Last<FFDoSearchEventArgs>("DoSearch").searchFlag);
        }

        [Fact]
        public void CommandsReachTheControlWithTheirParameterAndResult()
        {
            control.ExecuteCommand("Drucken");
            var command = Last<FFTextCommandEventArgs>("TextCommand");
            // Without a parameter, CommandParameter is expected to be empty.
            Assert.Equal(("Drucken", ""), (command.TextCommand, command.CommandParameter));
            control.ExecuteCommandWithParam("Zeigen", "F_ANF");
            command = Last<FFTextCommandEventArgs>("TextCommand");
            Assert.Equal(("Zeigen", "F_ANF"), (command.TextCommand, command.CommandParameter));

            Assert.Equal("Zaehlen OBJ", control.ExecuteCommandWithResult("Zaehlen", "OBJ"));
            Assert.True(control.BeforeExecuteCommand("F_ISR", "Loeschen"));
            Assert.False(control.BeforeExecuteCommand("F_ISR", "Drucken"));
            // The first argument of BeforeExecuteCommand becomes CommandParameter and the second
            // TextCommand.
            Assert.Equal("F_ISR", Last<FFExtendedTextCommandEventArgs>("BeforeExecuteCommand").CommandParameter);
        }

        [Fact]
        public void LisMainFillHandsTheListSqlOn()
        {
            control.LisMainFill("SELECT * FROM OBJ");
            Assert.Equal("SELECT * FROM OBJ", Last<FFLisMainEventArgs>("LisMainSqlChanged").LisMainSql);
        }
    }
}
