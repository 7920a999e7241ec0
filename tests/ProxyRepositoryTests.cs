/*
 * Stores proxy settings with ProxyRepository, globally and per user, and reads them back, partly
 * checking the INI table directly with SQL. Each test uses a fresh user GUID, so only the global
 * row is shared between runs.
 */
using System;
using System.Data.SqlClient;
using BelteRel.Proxy.Shared;
using Xunit;

namespace BelteRel.Tests
{
    public class ProxyRepositoryTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own repository on the same
        /// database.
        /// </summary>
        private readonly ProxyRepository _repository = new ProxyRepository(TestDatabase.ConnectionString);

        [Fact]
        public void UserSettingsOverrideTheGlobalOnes()
        {
            var user = Guid.NewGuid();
            _repository.SetSettings(new ProxySettings { ProxyMode = ProxyMode.System });
            _repository.SetSettings(new ProxySettings { ProxyMode = ProxyMode.Manual, ProxyAddress = "proxy.local", ProxyPort = 3128, AskForCredentials = false }, user);

            var own = _repository.GetSettings(user);

            Assert.Equal(ProxyMode.Manual, own.ProxyMode);
            Assert.Equal("proxy.local", own.ProxyAddress);
            Assert.Equal(3128, own.ProxyPort);
            Assert.False(own.AskForCredentials);
            // Both no user and an unknown user fall back to the global settings.
            Assert.Equal(ProxyMode.System, _repository.GetSettings().ProxyMode);
            Assert.Equal(ProxyMode.System, _repository.GetSettings(Guid.NewGuid()).ProxyMode);
        }

        [Fact]
        public void WritingReplacesOnlyTheRowsOfItsScope()
        {
            var user = Guid.NewGuid();
            _repository.SetSettings(new ProxySettings { ProxyMode = ProxyMode.Manual, ProxyAddress = "user.local", ProxyPort = 8080 }, user);
            // Two global writes in a row replace the global row instead of adding one, and the
            // user's row stays as it was.
            _repository.SetSettings(new ProxySettings { ProxyMode = ProxyMode.System });
            _repository.SetSettings(new ProxySettings { ProxyMode = ProxyMode.None });

            Assert.Equal(ProxyMode.None, _repository.GetSettings().ProxyMode);
            Assert.Equal("user.local", _repository.GetSettings(user).ProxyAddress);
            using (var connection = new SqlConnection(TestDatabase.ConnectionString))
            {
                connection.Open();
                // Type 0 selects the global rows, and exactly one may remain.
                var count = new SqlCommand("SELECT COUNT(*) FROM INI WHERE Type = 0 AND Section = 'Proxy' AND [Key] = 'Configuration'", connection);
                Assert.Equal(1, (int)count.ExecuteScalar());
            }
        }
    }
}
