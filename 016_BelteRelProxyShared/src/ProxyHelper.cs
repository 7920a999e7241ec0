/*
 * Runs web calls through the proxy chosen by ProxySettings and retries them with a sequence of
 * credentials when the proxy answers 407 Proxy Authentication Required. GetCredentialList supplies
 * credential factories in order: the last credential that worked, the default credentials, the
 * default network credentials and, if allowed, a login dialog. RetryWebCall asks for a fresh proxy
 * on each attempt and records the credential that succeeded in the shared static
 * LastSuccessfullCredential; its overloads all funnel into the generic getProxy version.
 * GetWorkingProxy uses this to probe a URL and return the proxy that reached it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace BelteRel.Proxy.Shared
{
    public class ProxyHelper
    {
        /// <summary>
        /// Adapts a void callback into a function that returns true, so the Action overloads can
        /// reuse the generic retry logic and discard the result.
        /// </summary>
        private static readonly Func<Action<IWebProxy>, Func<IWebProxy, bool>> ActionToFuncWrapper = action => (proxy => { action(proxy); return true; });

        private static readonly System.Resources.ResourceManager TranslationResource = Translations.ResourceManager;

        public static IWebProxy GetWorkingProxy(ProxySettings settings, Uri uri = null)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            uri = uri ?? new Uri("http://www.belterel.example/");

            // The download is only a reachability probe: its content is discarded, and any
            // exception propagates to RetryWebCall, which decides whether to retry.
            Func<IWebProxy, IWebProxy> call = proxy =>
            {
                using (var client = new WebClient { Proxy = proxy })
                {
                    client.DownloadString(uri);
                }
                return proxy;
            };

            return RetryWebCall(call, settings);
        }

        /// <summary>
        /// Shared by all callers and set only after a successful call through a non-null proxy. It
        /// is read lazily as the first candidate of the next retry sequence.
        /// </summary>
        public static ICredentials LastSuccessfullCredential { get; private set; }

        public static IEnumerable<Func<ICredentials>> GetCredentialList(bool askUser = false, ProxyAuthUi ui = null)
        {
            // Each entry is a factory, so its value is read when the attempt runs, not when the
            // list is built; before any success this first candidate yields null.
            yield return () => LastSuccessfullCredential;
            yield return () => CredentialCache.DefaultCredentials;
            yield return () => CredentialCache.DefaultNetworkCredentials;

            if (askUser)
            {
                // Cancelling the dialog yields null, and the attempt still runs without
                // credentials.
                yield return () => {
                    var dialog = ui ?? new ProxyAuthUi();

                    var result = dialog.ShowDialog();
                    if (result != DialogResult.OK)
                    {
                        return null;
                    }

                    return new NetworkCredential(dialog.Username, dialog.Password);
                };
            }
        }
        
        public static T RetryWebCall<T>(Func<IWebProxy, T> makeWebCall, Func<IWebProxy> getProxy, bool askUser = false)
        {
            // ToArray only materializes the factories; the dialog is shown only when its factory
            // is invoked. This gives three attempts without askUser and four with it.
            var credentialGetters = GetCredentialList(askUser).ToArray();
            var count = credentialGetters.Length;
            var max = count - 1;
            foreach (var i in Enumerable.Range(0, count))
            {
                try
                {
                    var getCredential = credentialGetters[i];
                    // A new proxy per attempt keeps a rejected credential from carrying over to
                    // the next try; a null proxy means a direct call, which still counts as an
                    // attempt.
                    var proxy = getProxy();
                    if (proxy != null)
                    {
                        proxy.Credentials = getCredential();
                    }
                    var result = makeWebCall(proxy);
                    if (proxy != null)
                    {
                        LastSuccessfullCredential = proxy.Credentials;
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    var webEx = ex as WebException;
                    if (webEx != null)
                    {
                        var response = webEx.Response as HttpWebResponse;
                        if (response != null)
                        {
                            if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                            {
                                // Only a 407 on a non-final attempt moves on. For example, with
                                // four candidates (max 3), a 407 on attempts 0, 1 or 2 continues,
                                // while a 407 on attempt 3 is rethrown, as is every other error.
                                if (i != max)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    throw;
                }
            }
            throw new Exception();
        }

        public static T RetryWebCall<T>(Func<IWebProxy, T> makeWebCall, ProxySettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            return RetryWebCall(makeWebCall, settings.GetProxy, settings.AskForCredentials);
        }

        public static void RetryWebCall(Action<IWebProxy> makeWebCall, Func<IWebProxy> getProxy, bool askUser = false)
        {
            RetryWebCall(ActionToFuncWrapper(makeWebCall), getProxy, askUser);
        }

        public static void RetryWebCall(Action<IWebProxy> makeWebCall, ProxySettings settings)
        {
            RetryWebCall(ActionToFuncWrapper(makeWebCall), settings);
        }

        internal static bool BelteRelIsRunning()
        {
            // Matches by process name without extension, so any process with that name counts.
            var existingProcesses = Process.GetProcessesByName("BelteRel");
            var belteRelRunning = existingProcesses.Length > 0;
            return belteRelRunning;
        }
    }
}
