/*
 * Tests the Requests window against the local mail server, through the Chilkat replacement. Each
 * test fills the support Inbox with Mail.Inbox, opens Requests from the main window and reads the
 * grid's second column. Process clicks a row's Process cell to open the response window, where the
 * greeting and trial key are checked, regenerated, cancelled or sent. Other cases cover a locked
 * component, a refused login and an abort.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace BelsaVel.KeyCodes.Tests
{
    public class RequestsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the replacement
        /// unlocked.
        /// </summary>
        public RequestsTests()
        {
            Chilkat.Licence.Unlocked = true;
        }

        public void Dispose()
        {
            // Setting the static flag back to false after each test means other test classes see
            // the locked default.
            Chilkat.Licence.Unlocked = false;
        }

        /// <summary>Opens Requests from the main window, as the program joins them.</summary>
        static Form OpenRequests()
        {
            Ui.Click(Ui.MainWindow(), "mnuRequests");
            // Single throws unless exactly one Requests window is open.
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
            // OnCellClick is protected, so it is called through reflection. It raises CellClick as
            // a real click on the Process cell of that row would.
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
            // The Inbox holds four mails: older (60 minutes ago), Bo's answered request (2),
            // newer, a Lite request (5), and a non-request (1). Only newer and older are expected,
            // newest first. The answered mail and the other subject are left out, while the Lite
            // subject suffix still counts as a request.
            Mail.Inbox(older, Mail.Request("Bo <bo@customer.test>", "Bo", "Delta", false, 2, " answered"), newer, other);
            Ui.Run(() =>
            {
                Form requests = OpenRequests();
                Assert.Equal(new[] { Row(newer), Row(older) }, Listed(requests));
                Assert.Equal("Done...", Ui.Get<ToolStripStatusLabel>(requests, "toolStripStatusLabel1").Text);
                // After loading, the status is expected to read "Done..." and the progress bar to
                // be back at 0.
                Assert.Equal(0, Ui.Get<ToolStripProgressBar>(requests, "toolStripProgressBar1").Value);

                MimeMessage newest = Mail.Request("Cy <cy@customer.test>", "Cy", "Eta", false, 0);
                // The Inbox is refilled while the window stays open, so the check item must reload
                // the list: newest replaces newer.
                Mail.Inbox(older, newest);
                Ui.Click(requests, "checkForRequestsToolStripMenuItem");
                Assert.Equal(new[] { Row(newest), Row(older) }, Listed(requests));
            });
        }

        [Fact]
        public void LockedReplacementListsNothing()
        {
            // The lock is turned on inside this test, overriding the constructor; Dispose turns it
            // off again.
            Chilkat.Licence.Unlocked = false;
            Mail.Inbox(Mail.Request("Jo <jo@customer.test>", "Jo", "Acme", false, 1));
            Ui.Run(() =>
            {
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Form requests = OpenRequests();
                // The expected text is the replacement's locked message, shown when Requests
                // opens.
                Assert.Equal(Chilkat.Licence.NotUnlocked, shown());
                Assert.Empty(Listed(requests));
            });
        }

        [Fact]
        public void RefusedLoginShowsTheReasonAndListsNothing()
        {
            Mail.Inbox(Mail.Request("Jo <jo@customer.test>", "Jo", "Acme", false, 1));
            // The support password on the server is swapped during the body, so the login is
            // refused. The expected message is expected to contain the server's refusal.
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
                // The handler clicks Abort as soon as the Requests window appears. The failure
                // text is the one the replacement sets when a heartbeat handler aborts.
                Ui.When("ALRequests", f => Ui.Click(f, "abortToolStripMenuItem"));
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Form requests = OpenRequests();
                Assert.Equal("Aborted by the application.", shown());
                Assert.Equal("Abort!", Ui.Get<ToolStripStatusLabel>(requests, "toolStripStatusLabel1").Text);
            }));
        }
    
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ProcessWritesGreetingAndTrialKeyForTheRequest(bool lite)
        {
            MimeMessage request = Mail.Request("jo smith <jo@customer.test>", "jo smith", "Acme", lite, 1);
            // Both requests use the same edition. Jo's came one minute ago and Al's just now.
            MimeMessage newer = Mail.Request("Al <al@customer.test>", "Al", "Beta", lite, 0);
            Mail.Inbox(request, newer);
            Ui.Run(() =>
            {
                Form requests = OpenRequests();
                // Sorted by its text, descending, the grid shows the older request first.
                DataGridView grid = Ui.Get<DataGridView>(requests, "grid");
                // Descending by text, "jo@..." sorts before "al@...", so row 0 is Jo's request.
                grid.Sort(grid.Columns["Request"], ListSortDirection.Descending);
                Ui.When("ALResponse", f =>
                {
                    TextBox edRequest = Ui.Get<TextBox>(f, "edRequest"), edGreeting = Ui.Get<TextBox>(f, "edGreeting"), edKeyCode = Ui.Get<TextBox>(f, "edKeyCode");
                    // The body is turned into CRLF form, matching how the replacement's Email.Body
                    // returns text.
                    string body = Mail.Crlf(request.TextBody);
                    Assert.Equal(body, edRequest.Text);
                    // The first name is expected capitalised: "jo smith" gives "Jo".
                    string greeting = System.IO.File.ReadAllText(lite ? "TrialGreetingLite.txt" : "TrialGreetingFull.txt").Replace("[FirstName]", "Jo");
                    // The quote begins with "On <date>, <From> wrote:", and a ">" follows each
                    // CRLF of the body. The first line gets no ">", and the body's closing CRLF
                    // leaves a bare ">" at the end.
                    Assert.Equal(greeting + "\r\n\r\nOn " + request.Date.LocalDateTime + ", " + request.From + " wrote:\r\n" + body.Replace("\r\n", "\r\n>"), edGreeting.Text);
                    Assert.Contains("Registered to: Acme\r\nSchedulable users: " + (lite ? 1 : 5), edKeyCode.Text);
                    // The key text must begin with the template's text up to its first
                    // placeholder.
                    Assert.StartsWith(System.IO.File.ReadAllText(lite ? "KeyTrialLite.txt" : "KeyTrialFull.txt").Split('[')[0], edKeyCode.Text);

                    // Regeneration must re-read the edited request, so the company changes from
                    // Acme to Beta.
                    edRequest.Text = edRequest.Text.Replace("Acme", "Beta");
                    Ui.Click(f, "regenerateMessagesToolStripMenuItem");
                    Assert.Contains("Registered to: Beta\r\n", edKeyCode.Text);

                    Func<string> shown = Ui.Answer(DialogResult.OK);
                    edRequest.Text = "Name:\r\nJo\r\nReferrer:\r\nsearch\r\n";
                    Ui.Click(f, "regenerateMessagesToolStripMenuItem");
                    // A request without a Company: line must give this message and clear both
                    // replies.
                    Assert.Equal("The request needs Name:, Company: and Referrer: lines, in that order.", shown());
                    Assert.Equal("", edGreeting.Text + edKeyCode.Text);
                    Ui.Click(f, "cancelToolStripMenuItem");
                });
                Process(requests, 0);
                // After cancelling, both requests are still listed, in newest-first order rather
                // than the text sort applied above.
                Assert.Equal(new[] { Row(newer), Row(request) }, Listed(requests));
            });
        }

        [Theory]
        [InlineData(true, "GarroNex Lite and optional add-ons temporary 30 day Activation key")]
        [InlineData(false, "GarroNex and optional add-on's temporary 30 day Activation key")]
        public void SendMailsBothRepliesFilesThemAndFlagsTheRequest(bool lite, string keySubject)
        {
            // A new address for each run keeps its mail folder holding only this run's two mails,
            // because Delivered reads every file in that folder.
            string requester = "jo" + Guid.NewGuid().ToString("N") + "@customer.test";
            MimeMessage request = Mail.Request("Jo <" + requester + ">", "Jo", "Acme", lite, 1);
            Mail.Inbox(request);
            // The Sent count before the test, compared below against two more.
            int sent = Mail.SentCount();
            string greeting = null, keyCode = null, question = null;
            Ui.Run(() =>
            {
                Form requests = OpenRequests();
                Ui.When("ALResponse", f =>
                {
                    greeting = Ui.Get<TextBox>(f, "edGreeting").Text;
                    keyCode = Ui.Get<TextBox>(f, "edKeyCode").Text;
                    Func<string> asked = Ui.Answer(DialogResult.Yes);
                    Ui.Click(f, "sendToolStripMenuItem");
                    question = asked();
                });
                Process(requests, 0);
                // After sending, the request must no longer be listed.
                Assert.Empty(Listed(requests));
            });
            Assert.Equal("Send both response emails to customer now?", question);
            // The reply (subject starting "re: ") is put first and the key mail second.
            MimeMessage[] mails = Mail.Delivered(requester, 2).OrderBy(m => m.Subject.StartsWith("re: ") ? 0 : 1).ToArray();
            Assert.Equal(new[] { "re: " + request.Subject, keySubject }, mails.Select(m => m.Subject));
            // The mail transport ends a body with a line break of its own.
            Func<string, string> text = t => Mail.Crlf(t).TrimEnd();
            Assert.Equal(new[] { text(greeting), text(keyCode) }, mails.Select(m => text(m.TextBody)));
            // Both sent mails must also be filed in the Sent folder.
            Assert.Equal(sent + 2, Mail.SentCount());
        }
    }
}
