/*
 * Checks that ProxySettings written by ToString is read back by ParseString in strict mode.
 * Lenient parsing skips lines and values it cannot use, while strict parsing throws on them.
 * GetProxy returns null, a WebProxy or a system proxy, according to ProxyMode.
 */
using System;
using System.Net;
using BelteRel.Proxy.Shared;
using Xunit;

namespace BelteRel.Tests
{
    public class ProxySettingsTests
    {
        [Fact]
        public void ToStringIsReadBackByParseString()
        {
            var settings = new ProxySettings { ProxyMode = ProxyMode.Manual, ProxyAddress = "proxy.local", ProxyPort = 3128, AskForCredentials = false };

            var parsed = ProxySettings.ParseString(settings.ToString(), true);

            Assert.Equal(ProxyMode.Manual, parsed.ProxyMode);
            Assert.Equal("proxy.local", parsed.ProxyAddress);
            Assert.Equal(3128, parsed.ProxyPort);
            Assert.False(parsed.AskForCredentials);
        }

        [Fact]
        public void ParseStringSkipsBadLinesAndValuesUnlessStrict()
        {
            // Lenient parsing skips the line with no value and the non-numeric port, so the later
            // "proxyport: 81" wins; the mixed key case and "system" are expected to match too.
            var text = "ProxyMode: system\nrubbish\nproxyport: many\nproxyport: 81";

            var parsed = ProxySettings.ParseString(text);

            Assert.Equal(ProxyMode.System, parsed.ProxyMode);
            Assert.Equal(81, parsed.ProxyPort);
            // The text never sets AskForCredentials, so it keeps the default, which is expected to
            // be true.
            Assert.True(parsed.AskForCredentials);
            Assert.Equal(ProxyMode.None, ProxySettings.ParseString(null).ProxyMode);
            // xUnit's Assert.Throws demands the exact type, so strict mode is expected to report
            // the whole text with a plain Exception but a lone bad port with FormatException.
            Assert.Throws<Exception>(() => ProxySettings.ParseString(text, true));
            Assert.Throws<FormatException>(() => ProxySettings.ParseString("proxyport: many", true));
        }

        [Fact]
        public void GetProxyFollowsTheMode()
        {
            Assert.Null(new ProxySettings().GetProxy());

            var manual = (WebProxy)new ProxySettings { ProxyMode = ProxyMode.Manual, ProxyAddress = "proxy.local", ProxyPort = 3128 }.GetProxy();
            Assert.Equal(new Uri("http://proxy.local:3128/"), manual.Address);

            Assert.NotNull(new ProxySettings { ProxyMode = ProxyMode.System }.GetProxy());
        }
    }
}
