// Replacement for the commercial Chilkat mail library, which no package registry here serves.
// It holds only the members this program calls and hands the real work to MailKit and MimeKit.
// UnlockComponent is the library's licence check and stays in force: it refuses every code, and
// only a test's own call (Licence.Unlocked = true) switches the replacement to unlocked.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

[assembly: InternalsVisibleTo("Generator.Tests")]

namespace Chilkat
{
    internal static class Licence
    {
        /// <summary>Set by a test's own call only; no code, setting, file or date sets it.</summary>
        internal static bool Unlocked;
        internal const string NotUnlocked = "The component is not unlocked: no unlock code is accepted.";
    }

    public class AbortCheckEventArgs : EventArgs
    {
        public bool Abort { get; set; }
    }

    public class PercentDoneEventArgs : EventArgs
    {
        public int PercentDone { get; internal set; }
    }

    /// <summary>
    /// The messages that a search found, always by IMAP UID (the search is sent as UID SEARCH).
    /// </summary>
    public class MessageSet
    {
        internal IList<UniqueId> Uids;
    }

    public class Email
    {
        internal readonly MimeMessage Message;
        internal readonly UniqueId Uid;

        public Email() : this(new MimeMessage(), UniqueId.Invalid) { }

        internal Email(MimeMessage message, UniqueId uid)
        {
            Message = message;
            Uid = uid;
        }

        public string Subject
        {
            get { return Message.Subject ?? ""; }
            set { Message.Subject = value; }
        }

        public string Body
        {
            get { return Crlf(Message.TextBody ?? Message.HtmlBody ?? ""); }
            set { Message.Body = new TextPart("plain") { Text = value }; }
        }

        /// <summary>The sender in display form, name and address.</summary>
        public string From
        {
            get { return Message.From.ToString(); }
            set
            {
                Message.From.Clear();
                Message.From.Add(MailboxAddress.Parse(value));
            }
        }

        public string FromAddress
        {
            get
            {
                foreach (MailboxAddress m in Message.From.Mailboxes)
                    return m.Address;
                return "";
            }
        }

        /// <summary>The Date header in local time.</summary>
        public DateTime LocalDate
        {
            get { return Message.Date.LocalDateTime; }
        }

        public string GetPlainTextBody()
        {
            return Crlf(Message.TextBody);
        }

        /// <summary>Mail text has CRLF line breaks; MimeKit decodes it with this platform's.</summary>
        static string Crlf(string text)
        {
            return text == null ? null : Regex.Replace(text, "\r?\n", "\r\n");
        }

        public int GetImapUid()
        {
            return Uid.IsValid ? (int)Uid.Id : -1;
        }

        public void AddTo(string name, string address)
        {
            Message.To.Add(new MailboxAddress(name, address));
        }
    }

    public class EmailBundle
    {
        internal readonly List<Email> Emails = new List<Email>();

        public int MessageCount
        {
            get { return Emails.Count; }
        }

        public Email GetEmail(int index)
        {
            return index >= 0 && index < Emails.Count ? Emails[index] : null;
        }

        public void SortByDate(bool ascending)
        {
            Emails.Sort((a, b) => (ascending ? 1 : -1) * a.Message.Date.CompareTo(b.Message.Date));
        }
    }

    public class Imap
    {
        public delegate void AbortCheckEventHandler(object sender, AbortCheckEventArgs args);
        public delegate void PercentDoneEventHandler(object sender, PercentDoneEventArgs args);

        /// <summary>Raised on the calling thread every HeartbeatMs while a call runs.</summary>
        public event AbortCheckEventHandler OnAbortCheck;
        public event PercentDoneEventHandler OnPercentDone;

        public bool EnableEvents { get; set; }
        public int HeartbeatMs { get; set; }
        public bool Ssl { get; set; }
        public int Port { get; set; } = 143;
        public string LastErrorText { get; private set; } = "";

        readonly ImapClient client = new ImapClient();
        IMailFolder selected;
        int percentDone = -1;

        public bool UnlockComponent(string code)
        {
            LastErrorText = Licence.Unlocked ? "" : Licence.NotUnlocked;
            return Licence.Unlocked;
        }

        public bool Connect(string host)
        {
            if (!Licence.Unlocked)
                return Fail(Licence.NotUnlocked);
            SecureSocketOptions tls = Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None;
            return Run(async ct => { await client.ConnectAsync(host, Port, tls, ct); return true; });
        }

        public bool Login(string user, string password)
        {
            return Run(async ct => { await client.AuthenticateAsync(user, password, ct); return true; });
        }

        public bool SelectMailbox(string name)
        {
            return Run(async ct =>
            {
                IMailFolder folder = await client.GetFolderAsync(name, ct);
                await folder.OpenAsync(FolderAccess.ReadWrite, ct);
                selected = folder;
                return true;
            });
        }

        /// <summary>Sends the criteria to the server as written; null on failure.</summary>
        public MessageSet Search(string criteria, bool uid)
        {
            return Run(async ct => new MessageSet { Uids = (await ((ImapFolder)selected).SearchAsync(criteria, ct)).UniqueIds });
        }

        /// <summary>Fetches the whole messages of the set; null on failure, a null set included.</summary>
        public EmailBundle FetchBundle(MessageSet set)
        {
            if (set == null)
            {
                Fail("No message set to fetch.");
                return null;
            }
            return Run(async ct =>
            {
                EmailBundle bundle = new EmailBundle();
                Volatile.Write(ref percentDone, 0);
                foreach (UniqueId uid in set.Uids)
                {
                    bundle.Emails.Add(new Email(await selected.GetMessageAsync(uid, ct), uid));
                    Volatile.Write(ref percentDone, 100 * bundle.Emails.Count / set.Uids.Count);
                }
                Volatile.Write(ref percentDone, 100);
                return bundle;
            });
        }

        public bool SaveLastError(string path)
        {
            new XElement("LastError", LastErrorText).Save(path);
            return true;
        }

        /// <summary>Sets (1) or clears (0) a flag on the mail, by its UID in the selected mailbox.</summary>
        public bool SetMailFlag(Email email, string flagName, int value)
        {
            return Run(async ct =>
            {
                MessageFlags flag = (MessageFlags)Enum.Parse(typeof(MessageFlags), flagName, true);
                if (value != 0)
                    await selected.AddFlagsAsync(email.Uid, flag, true, ct);
                else
                    await selected.RemoveFlagsAsync(email.Uid, flag, true, ct);
                return true;
            });
        }

        public bool AppendMail(string mailbox, Email email)
        {
            return Run(async ct =>
            {
                IMailFolder folder = await client.GetFolderAsync(mailbox, ct);
                await folder.AppendAsync(email.Message, MessageFlags.Seen, ct);
                return true;
            });
        }

        public bool Logout()
        {
            return Run(async ct => { await client.DisconnectAsync(true, ct); return true; });
        }

        public bool Disconnect()
        {
            return Run(async ct => { await client.DisconnectAsync(false, ct); return true; });
        }

        bool Fail(string reason)
        {
            LastErrorText = reason;
            return false;
        }

        /// <summary>
        /// Runs the operation off the calling thread and waits for it there, raising the heartbeat
        /// events while it runs. Returns the default value, with the reason in LastErrorText, when
        /// the operation fails or a heartbeat handler aborts it.
        /// </summary>
        T Run<T>(Func<CancellationToken, Task<T>> operation)
        {
            CancellationTokenSource cancel = new CancellationTokenSource();
            Task<T> task = Task.Run(() => operation(cancel.Token));
            int heartbeat = EnableEvents && HeartbeatMs > 0 ? HeartbeatMs : Timeout.Infinite;
            int reported = -1;
            try
            {
                while (!task.Wait(heartbeat))
                {
                    reported = ReportPercentDone(reported);
                    AbortCheckEventArgs args = new AbortCheckEventArgs();
                    if (OnAbortCheck != null)
                        OnAbortCheck(this, args);
                    if (args.Abort)
                    {
                        cancel.Cancel();
                        Fail("Aborted by the application.");
                        return default(T);
                    }
                }
                if (heartbeat != Timeout.Infinite)
                    ReportPercentDone(reported);
                LastErrorText = "";
                return task.Result;
            }
            catch (AggregateException e)
            {
                Fail(e.InnerException.Message);
                return default(T);
            }
            finally
            {
                percentDone = -1;
            }
        }

        int ReportPercentDone(int reported)
        {
            int percent = Volatile.Read(ref percentDone);
            if (percent != reported && percent >= 0 && OnPercentDone != null)
                OnPercentDone(this, new PercentDoneEventArgs { PercentDone = percent });
            return percent;
        }
    }

    public class MailMan
    {
        public string SmtpHost { get; set; }
        public bool SmtpSsl { get; set; }
        public int SmtpPort { get; set; } = 25;
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        public string LastErrorText { get; private set; } = "";

        public bool UnlockComponent(string code)
        {
            LastErrorText = Licence.Unlocked ? "" : Licence.NotUnlocked;
            return Licence.Unlocked;
        }

        /// <summary>Sends over TLS from the start when SmtpSsl, logging in when a user name is set.</summary>
        public bool SendEmail(Email email)
        {
            if (!Licence.Unlocked)
            {
                LastErrorText = Licence.NotUnlocked;
                return false;
            }
            try
            {
                using (SmtpClient smtp = new SmtpClient())
                {
                    smtp.Connect(SmtpHost, SmtpPort, SmtpSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                    if (!string.IsNullOrEmpty(SmtpUsername))
                        smtp.Authenticate(SmtpUsername, SmtpPassword);
                    smtp.Send(email.Message);
                    smtp.Disconnect(true);
                }
                LastErrorText = "";
                return true;
            }
            catch (Exception e)
            {
                LastErrorText = e.Message;
                return false;
            }
        }
    }
}
