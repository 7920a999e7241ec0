/*
 * Runs ProxyHelper.GetWorkingProxy against local web servers that log each request they see, some
 * of them demanding proxy credentials. Settings builds manual, system or none settings pointed at
 * such a server. Answering fills or cancels the login dialogs the helper opens. Tests check the
 * proxy returned, the logged requests, the dialog count and the exceptions thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BelteRel.Proxy.Shared;
using WebStandIn;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>ProxyHelper against the web and proxy stand-in on 127.0.0.1 (stubs/WebStandIn), as 007 calls it.</summary>
    public class ProxyHelperTests
    {
        /// <summary>
        /// Without a server the port is 1; the last test expects a connect failure there.
        /// </summary>
        private static ProxySettings Settings(LocalWeb proxy, ProxyMode mode = ProxyMode.Manual, bool ask = false) =>
            new ProxySettings { ProxyMode = mode, ProxyAddress = "127.0.0.1", ProxyPort = proxy?.Port ?? 1, AskForCredentials = ask };

        /// <summary>Runs the call and answers each login dialog with the next user of the list (password "pw"), cancelling it when the list is done; the dialogs' titles.</summary>
        private static List<string> Answering(Action call, params string[] users)
        {
            var asked = new List<string>();
            var next = new Queue<string>(users);
            Dialogs.Answer(call, form =>
            {
                if (!(form is ProxyAuthUi dialog)) return;
                asked.Add(dialog.Text);
                string user = next.Count > 0 ? next.Dequeue() : null;
                // The first text box takes the user and the second the password, in control order.
                var boxes = dialog.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = user;
                boxes[1].Text = "pw";
                // Once the list is used up, the dialog is cancelled.
                dialog.DialogResult = user == null ? DialogResult.Cancel : DialogResult.OK;
            });
            return asked;
        }

        [Fact]
        public void ModeNoneFetchesTheAddressDirectlyWithoutProxy()
        {
            using (var web = new LocalWeb(0))
            {
                // Mode None returns no proxy and fetches the given address directly.
                Assert.Null(ProxyHelper.GetWorkingProxy(Settings(null, ProxyMode.None), new Uri(web.Address + "seite")));
                Assert.Equal(new[] { "direct GET /seite" }, web.Requests);
            }
        }

        [Fact]
        public void ModeSystemGivesTheSystemProxyWhichFetchesALocalAddressDirectly()
        {
            using (var web = new LocalWeb(0))
            {
                // Mode System returns a proxy, yet the local address is still fetched directly.
                Assert.NotNull(ProxyHelper.GetWorkingProxy(Settings(null, ProxyMode.System), new Uri(web.Address)));
                Assert.Equal(new[] { "direct GET /" }, web.Requests);
            }
        }

        [Fact]
        public void ModeManualFetchesTheDefaultAddressThroughTheGivenProxy()
        {
            using (var proxy = new LocalWeb(0))
            {
                // Without an address the default page is requested through the proxy, and the
                // returned WebProxy points at it.
                var working = (System.Net.WebProxy)ProxyHelper.GetWorkingProxy(Settings(proxy));

                Assert.Equal(new Uri(proxy.Address), working.Address);
                Assert.Equal(new[] { "proxy GET http://www.belterel.example/" }, proxy.Requests);
            }
        }

        [Fact]
        public void AProxyRefusingTheUsualCredentialsGetsThoseOfTheDialogWhichAreKeptForTheNextCall()
        {
            using (var proxy = new LocalWeb(0, "makler", "pw"))
            {
                // The server requires credentials. With AskForCredentials one dialog is shown, and
                // the retry carries the entered user.
                var asked = Answering(() => ProxyHelper.GetWorkingProxy(Settings(proxy, ask: true)), "makler");

                Assert.Single(asked);
                Assert.Equal("proxy GET http://www.belterel.example/ as makler", proxy.Requests.Last());
                Assert.Equal("makler", ((NetworkCredential)ProxyHelper.LastSuccessfullCredential).UserName);
                // The successful credentials are kept, so a second call shows no dialog.
                Assert.Empty(Answering(() => ProxyHelper.GetWorkingProxy(Settings(proxy, ask: true))));
            }
        }

        [Fact]
        public void ARefusalOnTheLastAttemptAndAnyOtherErrorAreThrown()
        {
            using (var proxy = new LocalWeb(0, "chef", "pw"))
            {
                // Without asking, the refusal is thrown as a WebException whose response status is
                // 407.
                var refused = Assert.Throws<WebException>(() => ProxyHelper.GetWorkingProxy(Settings(proxy)));
                Assert.Equal(HttpStatusCode.ProxyAuthenticationRequired, ((HttpWebResponse)refused.Response).StatusCode);

                // Asking but cancelling the one dialog also ends in a WebException.
                Assert.Single(Answering(() => Assert.Throws<WebException>(() => ProxyHelper.GetWorkingProxy(Settings(proxy, ask: true)))));
            }
            // A connection failure is thrown at once, without any dialog.
            Assert.Empty(Answering(() => Assert.Equal(WebExceptionStatus.ConnectFailure, Assert.Throws<WebException>(() => ProxyHelper.GetWorkingProxy(Settings(null, ask: true))).Status)));
        }
    }
}
