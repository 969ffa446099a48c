/*
 * Lists unanswered trial-license request mails from an IMAP inbox in a grid and lets the operator
 * answer them one at a time. On load and from the "Check for requests" menu,
 * GetRequestsFromImapServer connects, searches and fetches the matching mails into the shared
 * bundle field, sorts them newest first and adds one grid row per mail, with the bundle index in
 * the row's Tag. Clicking a row's Process button finds that mail in the bundle and opens an
 * ALResponse dialog. If the dialog returns Yes, FlagImapEmailAnswered marks the mail Answered over
 * its own connection, and the list is then reloaded. While the fetch runs, Chilkat heartbeat
 * events drive the progress bar and read the abort flag that the Abort menu sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Chilkat;

namespace BelsaVel.KeyCodes
{
    public class ALRequests : Form
    {
        // This constructor is used by the Windows Form designer.
        // Form is implemented as its own component.
        public ALRequests()
            : base()
        {


            InitializeComponent();

        }
        #region Designer Code
        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem abortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForRequestsToolStripMenuItem;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ImapUid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Request;
        private System.Windows.Forms.DataGridViewButtonColumn Process;
        /// <summary>
        /// Set by the Abort menu and read by imap_OnAbortCheck, which clears it. It takes effect
        /// only at the next heartbeat, which comes about every 100 ms during a call.
        /// </summary>
        private bool m_abortAtNextHeartbeat;
        /// <summary>
        /// Column 0 is the hidden ImapUid column, which grid_CellClick reads back. grid_CellClick
        /// finds the button column by its name "Process", so renaming that column breaks the click
        /// handling.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.abortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForRequestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grid = new System.Windows.Forms.DataGridView();
            this.ImapUid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Request = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Process = new System.Windows.Forms.DataGridViewButtonColumn();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 660);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1305, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.abortToolStripMenuItem,
            this.checkForRequestsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1305, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // abortToolStripMenuItem
            // 
            this.abortToolStripMenuItem.Name = "abortToolStripMenuItem";
            this.abortToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.abortToolStripMenuItem.Text = "&Abort";
            this.abortToolStripMenuItem.Visible = false;
            this.abortToolStripMenuItem.Click += new System.EventHandler(this.abortToolStripMenuItem_Click);
            // 
            // checkForRequestsToolStripMenuItem
            // 
            this.checkForRequestsToolStripMenuItem.Name = "checkForRequestsToolStripMenuItem";
            this.checkForRequestsToolStripMenuItem.Size = new System.Drawing.Size(117, 20);
            this.checkForRequestsToolStripMenuItem.Text = "&Check for requests";
            this.checkForRequestsToolStripMenuItem.Click += new System.EventHandler(this.checkForRequestsToolStripMenuItem_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImapUid,
            this.Request,
            this.Process});
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 24);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grid.Size = new System.Drawing.Size(1305, 636);
            this.grid.TabIndex = 3;
            this.grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellClick);
            // 
            // ImapUid
            // 
            this.ImapUid.HeaderText = "UID";
            this.ImapUid.Name = "ImapUid";
            this.ImapUid.ReadOnly = true;
            this.ImapUid.Visible = false;
            // 
            // Request
            // 
            this.Request.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Request.DefaultCellStyle = dataGridViewCellStyle1;
            this.Request.HeaderText = "Request";
            this.Request.Name = "Request";
            this.Request.ReadOnly = true;
            this.Request.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Process
            // 
            this.Process.HeaderText = "Process";
            this.Process.Name = "Process";
            this.Process.ReadOnly = true;
            this.Process.Text = "Process";
            this.Process.UseColumnTextForButtonValue = true;
            // 
            // ALRequests
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1305, 682);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ALRequests";
            this.Text = "Trial license request processor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ALRequests_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void checkForRequestsToolStripMenuItem_Click(object sender, EventArgs e)
        {
             
            GetRequestsFromImapServer();

        }


        private void GetRequestsFromImapServer()
        {
            // The Abort menu shows only while a fetch is in progress. It is hidden again at the
            // end of this method and by the abort handler.
            abortToolStripMenuItem.Visible = true;

            Chilkat.Imap imap = new Chilkat.Imap();


            toolStripStatusLabel1.Text = "Unlock Chilkat...";
            bool success = imap.UnlockComponent("CHILKAT_IMAP_UNLOCK_CODE_PLACEHOLDER");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                return;
            }

            // Without EnableEvents, OnAbortCheck and OnPercentDone are not raised. With a 100 ms
            // heartbeat the abort flag is checked about ten times a second during blocking calls.
            imap.EnableEvents = true;

            imap.OnAbortCheck += new Chilkat.Imap.AbortCheckEventHandler(imap_OnAbortCheck);
            imap.OnPercentDone += new Chilkat.Imap.PercentDoneEventHandler(imap_OnPercentDone);
            imap.HeartbeatMs = 100;


            menuStrip1.Focus();
            toolStripStatusLabel1.Text = "Connecting to mail.example ...";
            // Uses SSL on port 993, the implicit-TLS IMAP port.
            imap.Ssl = true;
            imap.Port = 993;

            success = imap.Connect("mail.example");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                return;
            }


            toolStripStatusLabel1.Text = "Logging in...";

            // Login:
            success = imap.Login("support@mail.example", "IMAP_PASSWORD_PLACEHOLDER");
            // From here on a connection is open, so each failure path disconnects before it
            // returns.
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                imap.Disconnect();
                return;
            }


            toolStripStatusLabel1.Text = "Selecting Inbox...";

            // Select an IMAP mailbox.  Let's select the INBOX:
            success = imap.SelectMailbox("Inbox");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                imap.Disconnect();
                return;
            }
            // Search for all unanswered trial license request emails
            Chilkat.MessageSet messageSet = null;
            // With uid true, Search returns UIDs rather than sequence numbers, so they agree with
            // the GetImapUid values shown in the grid.
            bool uid = true;
            toolStripStatusLabel1.Text = "Searching ...";
            // Only unanswered, undeleted mails match, so a mail that FlagImapEmailAnswered has
            // flagged drops out of the next search.
            messageSet = imap.Search("UNANSWERED UNDELETED TEXT \"noreply@mail.example\" SUBJECT \"Request for 30 day temporary\"", uid);
            // The messageSet will contain a collection of unique IDS
            // (or sequence numbers) of the matching emails.  To download and
            // process each one, we'll do this:
            toolStripStatusLabel1.Text = "Fetching...";
            // Kept in a field so grid_CellClick can reach the mails after this method returns.
            // Each reload replaces it, which keeps the row Tags in step with the current bundle.
            bundle = imap.FetchBundle(messageSet);

            if (bundle == null)
            {
                MessageBox.Show("Failed to fetch mail bundle!");
                imap.SaveLastError("errorLog.xml");
                imap.Disconnect();
                return;
            }


//newest first
            bundle.SortByDate(false);
            // Each row's Tag holds its bundle index, which grid_CellClick uses, so the mail is found
            // even after the grid is sorted by a column.
            grid.Rows.Clear();
            // Example: with three fetched mails, rows get Tags 0, 1 and 2 in newest-first order.
            // The first cell goes into the hidden UID column, and the Process button shows its
            // column text.
            for (int i = 0; i <= bundle.MessageCount - 1; i++)

            {
                Chilkat.Email em = bundle.GetEmail(i);
                int row = grid.Rows.Add(new object[] { em.GetImapUid().ToString(), em.FromAddress + ": " + em.Subject + " - " + em.LocalDate  });
                grid.Rows[row].Tag = i;
            }


            //All done!

            imap.Disconnect();
            abortToolStripMenuItem.Visible = false;
            toolStripStatusLabel1.Text = "Done...";
            // Resets the bar that imap_OnPercentDone filled.
            toolStripProgressBar1.Value = 0;


        }

        private void imap_OnPercentDone(object sender, PercentDoneEventArgs args)
        {
            // PercentDone runs from 0 to 100, which matches the progress bar's default range.
            toolStripProgressBar1.Value = args.PercentDone;
        }

        /// <summary>
        /// The flag is cleared after it is used, so the next connection does not abort at once.
        /// DoEvents runs on every heartbeat, so clicks on Abort are processed while the IMAP call
        /// blocks the UI thread.
        /// </summary>
        private void imap_OnAbortCheck(object sender, AbortCheckEventArgs args)
        {
            if (m_abortAtNextHeartbeat)
            {
                args.Abort = true;
                m_abortAtNextHeartbeat = false;
                abortToolStripMenuItem.Visible = false;
                toolStripStatusLabel1.Text = "Abort!";
            }
            //Added DoEvents, otherwise the progress bar
            // won't keep up with the progress events.
            Application.DoEvents();
        }

        private void abortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_abortAtNextHeartbeat = true;
        }


        Chilkat.EmailBundle bundle;
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
      
            // A RowIndex of -1 is the header row. Clicks in any column other than the Process
            // button are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != grid.Columns["Process"].Index)
                return; 

            // Column 0 is the hidden ImapUid column, filled from GetImapUid when the row was
            // added.
            string UID = grid[0, e.RowIndex].Value.ToString();
            // Looks up the mail by the bundle index in the row's Tag, then checks its UID against the grid.
            Chilkat.Email em = bundle.GetEmail((int)grid.Rows[e.RowIndex].Tag);

            // Compares the mail at the Tag's bundle index with the UID shown in the row, and stops
            // before any reply if they differ.
            if(em.GetImapUid().ToString() != UID)
            {
                MessageBox.Show("Error UID not equal to message ID from grid.  Tell Alex.");
                return;
            }


            ALResponse al = new ALResponse(em);

            // Only a Yes result flags the mail. Any other result leaves it unanswered, so it
            // appears again.
            if(al.ShowDialog() == DialogResult.Yes)
            {
                //flag original mail "Answered"
                FlagImapEmailAnswered(em);
            }

            // The list is reloaded whatever the dialog returned, so flagged mails drop out and the
            // rows match a fresh bundle.
            GetRequestsFromImapServer();
        }




        /// <summary>
        /// Marks specified Chilkat email as Answered on server
        /// </summary>
        /// <param name="em">Email to flag</param>
        public static void FlagImapEmailAnswered(Chilkat.Email em)
        { 
            // Opens its own connection with the same settings as the fetch but with no events, so
            // this call shows no progress and cannot be aborted.
            Chilkat.Imap imap = new Chilkat.Imap();

            bool success = imap.UnlockComponent("CHILKAT_IMAP_UNLOCK_CODE_PLACEHOLDER");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                return;
            }

            imap.Ssl = true;
            imap.Port = 993;

            success = imap.Connect("mail.example");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                return;
            }

            // Login:
            success = imap.Login("support@mail.example", "IMAP_PASSWORD_PLACEHOLDER");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                imap.Disconnect();
                return;
            }

            // Select an IMAP mailbox.  Let's select the INBOX:
            success = imap.SelectMailbox("Inbox");
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
                imap.Disconnect();
                return;
            }

            // Sets the Answered flag to 1 on the server copy of the given mail. That flag is what
            // excludes the mail from the UNANSWERED search.
            success = imap.SetMailFlag(em, "Answered",1);
            if (!success)
            {
                MessageBox.Show(imap.LastErrorText);
            }

            // Logs out before disconnecting, unlike the fetch path, which only disconnects.
            imap.Logout();
            imap.Disconnect();

        }

        private void ALRequests_Load(object sender, EventArgs e)
        {
            GetRequestsFromImapServer();
        }

    }

}
