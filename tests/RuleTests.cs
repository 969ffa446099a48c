/*
 * Tests the text built for license keys and the key signature: trial, pending-payment and
 * permanent keys get different wording, the trial key message changes with the lite flag, and an
 * edited generated key must fail its signature check. Each test builds its key through the Key
 * helper.
 */
using System;
using System.Data;
using Xunit;

namespace BelsaVel.KeyCodes.Tests
{
    public class RuleTests
    {
        static KeyGen Key(string type, DateTime expires)
        {
            KeyGen k = new KeyGen { SelectedLicenseType = type, Expires = expires, RegisteredTo = "Acme Ltd", Plugins = new DataTable() };
            // The plugin table gets Plugin and Version columns but no rows, so every key built
            // here lists no plugins.
            k.Plugins.Columns.Add("Plugin");
            k.Plugins.Columns.Add("Version");
            return k;
        }

        [Fact]
        public void LicenseInfoWordsEvaluationPendingPaymentAndNoExpiry()
        {
            DateTime later = DateTime.Today.AddDays(10);
            string trial = MsgGen.LicenseInfo(Key("Web requested trial", later));
            Assert.Contains("provided for temporary evaluation purposes only", trial);
            Assert.Contains("This key will stop working after: " + later.ToString("f"), trial);
            Assert.DoesNotContain("pending payment", trial);

            string pending = MsgGen.LicenseInfo(Key("Licensed trial", later));
            Assert.Contains("provided for temporary use pending payment", pending);
            Assert.Contains("The key will stop working after: " + later.ToString("f"), pending);

            // An expiry of today must still give no "stop working" line.
            string permanent = MsgGen.LicenseInfo(Key("New", DateTime.Today));
            Assert.DoesNotContain("stop working", permanent);
            Assert.Contains("Registered to: Acme Ltd", permanent);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TrialKeyLeavesQuickNotificationOutOfLite(bool lite)
        {
            // Ui.Run supplies an STA thread and a fresh copy of the messages templates as working
            // directory, and rethrows failures.
            Ui.Run(() =>
            {
                string message = MsgGen.TrialKeyMessage(lite, "Acme Ltd");
                // With lite true the QuickNotification line must be absent, and with false
                // present.
                Assert.Equal(!lite, message.Contains("\tQuickNotification Licensed"));
                Assert.Contains("Schedulable users: " + (lite ? 1 : 5), message);
            });
        }

        [Fact]
        public void ChangedKeyFailsItsSignature()
        {
            string key = Key("New", DateTime.Today).Generate();
            Assert.True(Keys.SignatureHolds(key));
            // Changing only the registered name must be enough to break the signature.
            Assert.False(Keys.SignatureHolds(key.Replace("Acme Ltd", "Acme Inc")));
        }
    }
}
