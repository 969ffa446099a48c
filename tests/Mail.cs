using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;

namespace BelsaVel.KeyCodes.Tests
{
    /// <summary>The test's own access to the local mail servers that stubs/mail/start runs.</summary>
    static class Mail
    {
        public const string RequestSubject = "Request for 30 day temporary activation key";

        static ImapClient Login(string user, string password)
        {
            ImapClient c = new ImapClient();
            c.Connect("mail.example", 993, true);
            c.Authenticate(user, password);
            return c;
        }

        /// <summary>Empties the support Inbox and puts these mails in it, the last one newest.</summary>
        public static void Inbox(params MimeMessage[] mails)
        {
            using (ImapClient c = Login("support@mail.example", "IMAP_PASSWORD_PLACEHOLDER"))
            {
                c.Inbox.Open(FolderAccess.ReadWrite);
                c.Inbox.AddFlags(c.Inbox.Search(SearchQuery.All), MessageFlags.Deleted, true);
                c.Inbox.Expunge();
                foreach (MimeMessage m in mails)
                    c.Inbox.Append(m, m.Subject.EndsWith("answered") ? MessageFlags.Answered : MessageFlags.None);
            }
        }

        /// <summary>A trial-key request as the web form sends it; a subject tail of "answered" marks it answered.</summary>
        public static MimeMessage Request(string from, string name, string company, bool lite, int minutesAgo, string subjectTail = "")
        {
            MimeMessage m = new MimeMessage();
            m.From.Add(MailboxAddress.Parse(from));
            m.Sender = MailboxAddress.Parse("noreply@mail.example");
            m.To.Add(MailboxAddress.Parse("support@mail.example"));
            m.Subject = RequestSubject + (lite ? " for GarroNex Lite" : "") + subjectTail;
            m.Date = DateTimeOffset.Now.AddMinutes(-minutesAgo);
            m.Body = new TextPart("plain") { Text = "Name:\r\n" + name + "\r\nCompany:\r\n" + company + "\r\nReferrer:\r\nsearch\r\n" };
            return m;
        }

        /// <summary>The mails delivered to an address, waiting up to 30 s for at least count of them.</summary>
        public static List<MimeMessage> Delivered(string address, int count)
        {
            string[] parts = address.Split('@');
            string dir = Path.Combine("/var/mail/vhosts", parts[1], parts[0]);
            List<MimeMessage> mails = new List<MimeMessage>();
            for (int i = 0; i < 300 && mails.Count < count; i++, Thread.Sleep(100))
                mails = new[] { "new", "cur" }.Select(d => Path.Combine(dir, d)).Where(Directory.Exists)
                    .SelectMany(Directory.GetFiles).Select(f => MimeMessage.Load(f)).ToList();
            return mails;
        }

        public static string Crlf(string text)
        {
            return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public static int SentCount()
        {
            using (ImapClient c = Login("support@helpdesk.example", "MAIL_PASSWORD"))
            {
                IMailFolder sent = c.GetFolder("Sent");
                sent.Open(FolderAccess.ReadOnly);
                return sent.Count;
            }
        }

        /// <summary>Runs body while the support account's password on the server is another one.</summary>
        public static void WithPasswordChanged(Action body)
        {
            const string users = "/etc/dovecot/mailstub-users";
            string before = File.ReadAllText(users);
            // The server looks at the file at most once a second.
            File.WriteAllText(users, before.Replace(":IMAP_PASSWORD_PLACEHOLDER", ":changed"));
            Thread.Sleep(1100);
            try { body(); }
            finally
            {
                File.WriteAllText(users, before);
                Thread.Sleep(1100);
            }
        }
    }
}
