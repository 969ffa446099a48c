using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace BelsaVel.KeyCodes.Tests
{
    public class RequestsTests : IDisposable
    {
        public RequestsTests()
        {
            Chilkat.Licence.Unlocked = true;
        }

        public void Dispose()
        {
            Chilkat.Licence.Unlocked = false;
        }

        /// <summary>Opens Requests from the main window, as the program joins them.</summary>
        static Form OpenRequests()
        {
            Ui.Click(Ui.MainWindow(), "menuItem1");
            return Application.OpenForms.Cast<Form>().Single(f => f is ALRequests);
        }

        static string[] Listed(Form requests)
        {
            return Ui.Get<DataGridView>(requests, "grid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).ToArray();
        }

        static string Row(MimeMessage m)
        {
            return m.From.Mailboxes.First().Address + ": " + m.Subject + " - " + m.Date.LocalDateTime;
        }

        static void Process(Form requests, int row)
        {
            DataGridView grid = Ui.Get<DataGridView>(requests, "grid");
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["Process"].Index, row) });
        }

        [Fact]
        public void ListsUnansweredRequestsNewestFirst()
        {
            MimeMessage older = Mail.Request("Jo Smith <jo@customer.test>", "Jo Smith", "Acme", false, 60);
            MimeMessage newer = Mail.Request("Al <al@customer.test>", "Al", "Beta", true, 5);
            MimeMessage other = Mail.Request("Ann <ann@customer.test>", "Ann", "Gamma", false, 1);
            other.Subject = "Question about prices";
            Mail.Inbox(older, Mail.Request("Bo <bo@customer.test>", "Bo", "Delta", false, 2, " answered"), newer, other);
            Ui.Run(() =>
            {
                Form requests = OpenRequests();
                Assert.Equal(new[] { Row(newer), Row(older) }, Listed(requests));
                Assert.Equal("Done...", Ui.Get<ToolStripStatusLabel>(requests, "toolStripStatusLabel1").Text);
                Assert.Equal(0, Ui.Get<ToolStripProgressBar>(requests, "toolStripProgressBar1").Value);

                MimeMessage newest = Mail.Request("Cy <cy@customer.test>", "Cy", "Eta", false, 0);
                Mail.Inbox(older, newest);
                Ui.Click(requests, "checkForRequestsToolStripMenuItem");
                Assert.Equal(new[] { Row(newest), Row(older) }, Listed(requests));
            });
        }

        [Fact]
        public void LockedReplacementListsNothing()
        {
            Chilkat.Licence.Unlocked = false;
            Mail.Inbox(Mail.Request("Jo <jo@customer.test>", "Jo", "Acme", false, 1));
            Ui.Run(() =>
            {
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Form requests = OpenRequests();
                Assert.Equal(Chilkat.Licence.NotUnlocked, shown());
                Assert.Empty(Listed(requests));
            });
        }

        [Fact]
        public void RefusedLoginShowsTheReasonAndListsNothing()
        {
            Mail.Inbox(Mail.Request("Jo <jo@customer.test>", "Jo", "Acme", false, 1));
            Mail.WithPasswordChanged(() => Ui.Run(() =>
            {
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Form requests = OpenRequests();
                Assert.Contains("Authentication failed", shown());
                Assert.Empty(Listed(requests));
            }));
        }

        [Fact]
        public void AbortMakesTheRunningCallFail()
        {
            Mail.Inbox(Mail.Request("Jo <jo@customer.test>", "Jo", "Acme", false, 1));
            // The refused login takes the server's failure delay, so the call is still running
            // when Abort is clicked at a heartbeat.
            Mail.WithPasswordChanged(() => Ui.Run(() =>
            {
                Ui.When("ALRequests", f => Ui.Click(f, "abortToolStripMenuItem"));
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Form requests = OpenRequests();
                Assert.Equal("Aborted by the application.", shown());
                Assert.Equal("Abort!", Ui.Get<ToolStripStatusLabel>(requests, "toolStripStatusLabel1").Text);
            }));
        }
    }
}
