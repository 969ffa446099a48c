using System;
using System.Windows.Forms;

namespace BelsaVel.KeyCodes
{
    public partial class ALResponse : Form
    {
        Chilkat.Email em;
        bool bLite;

        /// <summary>
        /// Display the response emails from the original AL request
        /// </summary>
        /// <param name="ALRequestEmail"></param>
        public ALResponse(Chilkat.Email ALRequestEmail)
        {
            InitializeComponent();
            
            if (ALRequestEmail == null)
            {
                MessageBox.Show("No request email found - tell Pat");
                // Closing inside the constructor would dispose the form before its caller shows it, so
                // it closes as soon as it loads; return stops Generate from running with a null email.
                this.Load += (sender, e) => this.Close();
                return;
            }
            em = ALRequestEmail;
            string s = "";
            if (!string.IsNullOrWhiteSpace(em.GetPlainTextBody()))
            {
                s = em.GetPlainTextBody();
            }
            else
            {
                s = em.Body;
            }
            edRequest.Text = s;
            this.sendToolStripMenuItem.Text = "&Send to " + em.FromAddress;
            Generate();
        }

        private void sendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Send both response emails to customer now?", "Email now",MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            string sTo = em.FromAddress;
            if (string.IsNullOrWhiteSpace(sTo))
            {
                MessageBox.Show("Error, the return email address is empty, no one to reply to!");
                return;
            }

            //send greeting
            //====================================
            string sErr = SendMessage(sTo, "re: " + em.Subject, edGreeting.Text, "");
            // The greeting goes first. If it fails, the key message is never sent, so a retry
            // cannot produce a lone key email.
            if (sErr != null)
            {
                MessageBox.Show("Error sending greeting message:\r\n" + sErr);
                return;
            }
            string sSubject ="";
            // The subject follows the Lite flag that Generate sets from the request subject, so it
            // must match the key message built in Generate.
            if (bLite)
            {
                sSubject = "GarroNex Lite and optional add-ons temporary 30 day Activation key";
            }
            else
            {
                sSubject = "GarroNex and optional add-on's temporary 30 day Activation key";
            }
            sErr = SendMessage(sTo, sSubject, edKeyCode.Text, "");
            if(sErr !=null)
            {
                MessageBox.Show("Error sending keycode message:\r\n" + sErr);
                return;
            }
            // Yes is returned to the caller only when both messages were sent; Cancel and errors
            // leave it otherwise.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            Close();
            
        }

        private string SendMessage(string sTo, string sSubject, string sBody, string sAttach)
        {
            Chilkat.MailMan m = new Chilkat.MailMan();
            m.UnlockComponent("CHILKAT_MAIL_UNLOCK_CODE");
            m.SmtpHost = "smtp.helpdesk.example";
            m.SmtpSsl = true;
            m.SmtpPort = 465;
            m.SmtpUsername = "support@helpdesk.example";
            m.SmtpPassword = "MAIL_PASSWORD";

            Chilkat.Email eml = new Chilkat.Email();
            eml.Body = sBody;
            eml.Subject = sSubject;
            eml.AddTo("", sTo);
            eml.From = "support@helpdesk.example";

            bool success = m.SendEmail(eml);
            if (success)
            {
                // A copy is filed only after a send succeeds. Filing errors are shown by
                // CopyToSentFolder itself and do not count as a send failure.
                CopyToSentFolder(eml);
                return null;
            }
            return m.LastErrorText;
        }
        /// <summary>
        /// Every failed step shows LastErrorText and returns, so the caller never learns whether
        /// the copy was stored.
        /// </summary>
        public static void CopyToSentFolder(Chilkat.Email em)
        {

            Chilkat.Imap imap = new Chilkat.Imap();

            bool success;
            success = imap.UnlockComponent("CHILKAT_IMAP_UNLOCK_CODE");
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show(imap.LastErrorText);
                return;
            }

            //  Set the IMAP server's port & indicate that it uses SSL/TLS.
            imap.Ssl = true;
            imap.Port = 993;

            //  Connect to the IMAP server.
            success = imap.Connect("mail.helpdesk.example");
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show(imap.LastErrorText);
                return;
            }

            //  Login
            success = imap.Login("support@helpdesk.example", "MAIL_PASSWORD");
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show(imap.LastErrorText);
                imap.Disconnect();
                return;
            }

            success = imap.AppendMail("Sent", em);
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show("Error copying to sent folder: \r\n" + imap.LastErrorText);
                imap.Disconnect();
                return;
            }

            imap.Logout();
            imap.Disconnect();

        }

        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void Generate()
        {
            string s = edRequest.Text;

            //first, determine if it's a lite or a regular request email
            //from the subject line
            bLite = em.Subject.Contains("GarroNex Lite");


            //Grab the name and company, we'll use the name for the greeting
            //the company for the email subject
            int iOffset = s.IndexOf("Name:\r\n") + 7;
            // The request body is expected to hold "Name:", "Company:" and "Referrer:" each
            // followed by CRLF, in that order. 7 and 10 are the lengths of "Name:\r\n" and
            // "Company:\r\n", so the name runs from just past "Name:\r\n" up to "Company:", and
            // the company starts 10 characters after that. A missing marker makes IndexOf return
            // -1, which, like markers out of order, gives an offset below 7 or a negative length:
            // then nothing is generated, and the request can be corrected and regenerated.
            int iLen = s.IndexOf("Company:\r\n") - iOffset;
            int iOffset2 = iOffset + iLen + 10;
            int iLen2 = s.IndexOf("Referrer:\r\n") - iOffset2;
            if (iOffset < 7 || iLen < 0 || iLen2 < 0)
            {
                MessageBox.Show("The request needs Name:, Company: and Referrer: lines, in that order.");
                return;
            }
            string sName = s.Substring(iOffset, iLen).Trim();
            // Only the first word of the name is kept for the greeting, so "Jo Smith" becomes
            // "Jo".
            if (sName.Contains(" ")) sName = sName.Split(' ')[0];
            string sCompany = s.Substring(iOffset2, iLen2).Trim();

            //now create the emails
            edKeyCode.Text = MsgGen.TrialKeyMessage(bLite, sCompany);
            edGreeting.Text = MsgGen.TrialGreetingMessage(bLite, sName);
            
            // The request text is quoted below the greeting. Each CRLF is replaced with CRLF plus
            // ">", so every line after the first gets a quote mark; the first line gets none.
            edGreeting.Text = edGreeting.Text + "\r\n\r\nOn " + em.LocalDate + ", " + em.From + " wrote:\r\n" + (edRequest.Text.Replace("\r\n", "\r\n>"));


        }

        private void regenerateMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The boxes are cleared before Generate rebuilds both messages from whatever is now in
            // the request box.
            this.edKeyCode.Text = "";
            this.edGreeting.Text = "";
            Generate();
        }

    }
}
