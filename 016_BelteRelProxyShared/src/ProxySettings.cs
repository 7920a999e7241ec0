/*
 * Holds the proxy configuration (mode, address, port and whether to ask for credentials) and
 * converts it to and from line-based "key: value" text. ToString writes four lines with lower-case
 * keys that ParseString reads back, so the repository can round-trip the settings. ParseString
 * starts from defaults and overwrites only the keys it recognizes, skipping bad lines and values
 * unless strict is set. GetProxy turns the current mode into an IWebProxy for ProxyHelper, or null
 * for a direct connection.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace BelteRel.Proxy.Shared
{
    public class ProxySettings
    {
        private const string ProxyModeConst = "proxymode";
        private const string ProxyAddressConst = "proxyaddress";
        private const string ProxyPortConst = "proxyport";
        private const string ProxyAskConst = "proxyaskcredentials";

        public ProxySettings()
        {
            ProxyAddress = string.Empty;
            // Defaults: empty address, mode None and port 0 by type default, and credential
            // prompting enabled.
            AskForCredentials = true;
        }

        public bool AskForCredentials { get; set; }

        public ProxyMode ProxyMode { get; set; }

        public string ProxyAddress { get; set; }

        public int ProxyPort { get; set; }

        public static ProxySettings ParseString(string proxySettings, bool strict = false)
        {
            proxySettings = (proxySettings ?? string.Empty).Trim();
            // Splits on any line-ending style and drops blank lines.
            var lines = proxySettings.Split(new[] { Environment.NewLine, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Keys match case-insensitively and must be followed by exactly a colon and a space.
            // For example, "ProxyPort: 8080" gives group 1 ProxyPort and group 2 8080, while
            // "ProxyPort:8080" does not match.
            var regStr = @"\s*(?i)({0}|{1}|{2}|{3}): (.*)\s*";
            regStr = string.Format(regStr, ProxyModeConst, ProxyAddressConst, ProxyPortConst, ProxyAskConst);

            var result = new ProxySettings();

            foreach (var line in lines)
            {
                var match = Regex.Match(line, regStr);
                if (!match.Success)
                {
                    if (strict)
                    {
                        throw new Exception("Die Proxyeinstellungen sind nicht korrekt. Fehlerhafte Zeile: " + line);
                    }
                    continue;
                }

                // Lower-casing lets the switch compare against the lower-case constants.
                var key = match.Groups[1].Value.Trim().ToLower();
                var strValue = match.Groups[2].Value.Trim();

                switch (key)
                {
                    case ProxyModeConst:
                        try
                        {
                            // Enum names are matched ignoring case, so "manual" is accepted.
                            result.ProxyMode = (ProxyMode)Enum.Parse(typeof(ProxyMode), strValue, true);
                        }
                        catch (Exception)
                        {
                            // In non-strict mode a bad value is skipped, and the earlier or
                            // default value stays.
                            if (strict)
                            {
                                throw;
                            }
                        }
                        break;
                    case ProxyAddressConst:
                        result.ProxyAddress = strValue;
                        break;
                    case ProxyPortConst:
                        try
                        {
                            result.ProxyPort = Convert.ToInt32(strValue);
                        }
                        catch (Exception)
                        {
                            if (strict)
                            {
                                throw;
                            }
                        }
                        break;
                    case ProxyAskConst:
                        try
                        {
                            // Convert.ToBoolean accepts only True or False text, in any case.
                            result.AskForCredentials = Convert.ToBoolean(strValue);
                        }
                        catch (Exception)
                        {
                            if (strict)
                            {
                                throw;
                            }
                        }
                        break;
                }
            }

            return result;
        }

        public override string ToString()
        {
            // Every line ends with a newline, including the last. Enum and bool values are written
            // by name, such as Manual and True, which ParseString reads back.
            return
                string.Format(
                    "{1}: {2}{0}{3}: {4}{0}{5}: {6}{0}{7}: {8}{0}",
                    Environment.NewLine, ProxyModeConst, ProxyMode, ProxyAddressConst, ProxyAddress, ProxyPortConst, ProxyPort, ProxyAskConst, AskForCredentials);
        }

        public IWebProxy GetProxy()
        {
            IWebProxy proxy = null;

            // Mode None leaves proxy null, which ProxyHelper treats as a direct call without
            // credentials.
            switch (ProxyMode)
            {
                case ProxyMode.System:
                    proxy = WebRequest.GetSystemWebProxy();
                    break;

                case ProxyMode.Manual:
                    // Builds the proxy from the host name and port.
                    proxy = new WebProxy(ProxyAddress, ProxyPort);
                    break;
            }

            return proxy;
        }
    }

    public enum ProxyMode
    {
        None,
        System,
        Manual
    }
}
