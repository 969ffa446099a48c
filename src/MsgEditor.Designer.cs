namespace BelsaVel.KeyCodes
{
	partial class MsgEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.edMsg = new System.Windows.Forms.TextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.messageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trialGreetingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLiteTrialGreeting = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFullTrialGreeting = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertFirstNameToken = new System.Windows.Forms.ToolStripMenuItem();
			this.licenseKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyNewFull = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyNewLite = new System.Windows.Forms.ToolStripMenuItem();
			this.additionalLicensesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyAddOnFull = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyAddOnLite = new System.Windows.Forms.ToolStripMenuItem();
			this.licensedTrialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyTrialFull = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKeyTrialLite = new System.Windows.Forms.ToolStripMenuItem();
			this.insertTokenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertTokenLicenseExpiryDate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertTokenLicenseDescription = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertTokenLicenseKey = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// edMsg
			// 
			this.edMsg.AcceptsReturn = true;
			this.edMsg.AcceptsTab = true;
			this.edMsg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edMsg.Enabled = false;
			this.edMsg.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edMsg.Location = new System.Drawing.Point(0, 24);
			this.edMsg.Multiline = true;
			this.edMsg.Name = "edMsg";
			this.edMsg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.edMsg.Size = new System.Drawing.Size(588, 414);
			this.edMsg.TabIndex = 0;
			this.edMsg.TextChanged += new System.EventHandler(this.edMsg_TextChanged);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.messageToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(588, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// messageToolStripMenuItem
			// 
			this.messageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trialGreetingToolStripMenuItem,
            this.licenseKeyToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exitToolStripMenuItem});
			this.messageToolStripMenuItem.Name = "messageToolStripMenuItem";
			this.messageToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
			this.messageToolStripMenuItem.Text = "&Message";
			// 
			// trialGreetingToolStripMenuItem
			// 
			this.trialGreetingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLiteTrialGreeting,
            this.mnuFullTrialGreeting,
            this.mnuInsertFirstNameToken});
			this.trialGreetingToolStripMenuItem.Name = "trialGreetingToolStripMenuItem";
			this.trialGreetingToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.trialGreetingToolStripMenuItem.Text = "Trial Greeting";
			// 
			// mnuLiteTrialGreeting
			// 
			this.mnuLiteTrialGreeting.Name = "mnuLiteTrialGreeting";
			this.mnuLiteTrialGreeting.Size = new System.Drawing.Size(204, 22);
			this.mnuLiteTrialGreeting.Text = "Lite";
			this.mnuLiteTrialGreeting.Click += new System.EventHandler(this.mnuLiteTrialGreeting_Click);
			// 
			// mnuFullTrialGreeting
			// 
			this.mnuFullTrialGreeting.Name = "mnuFullTrialGreeting";
			this.mnuFullTrialGreeting.Size = new System.Drawing.Size(204, 22);
			this.mnuFullTrialGreeting.Text = "Full";
			this.mnuFullTrialGreeting.Click += new System.EventHandler(this.mnuFullTrialGreeting_Click);
			// 
			// mnuInsertFirstNameToken
			// 
			this.mnuInsertFirstNameToken.Name = "mnuInsertFirstNameToken";
			this.mnuInsertFirstNameToken.Size = new System.Drawing.Size(204, 22);
			this.mnuInsertFirstNameToken.Text = "Insert token - First Name";
			this.mnuInsertFirstNameToken.Click += new System.EventHandler(this.mnuInsertFirstNameToken_Click);
			// 
			// licenseKeyToolStripMenuItem
			// 
			this.licenseKeyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.additionalLicensesToolStripMenuItem,
            this.licensedTrialToolStripMenuItem,
            this.insertTokenToolStripMenuItem});
			this.licenseKeyToolStripMenuItem.Name = "licenseKeyToolStripMenuItem";
			this.licenseKeyToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.licenseKeyToolStripMenuItem.Text = "License key";
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKeyNewFull,
            this.mnuKeyNewLite});
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.newToolStripMenuItem.Text = "New";
			// 
			// mnuKeyNewFull
			// 
			this.mnuKeyNewFull.Name = "mnuKeyNewFull";
			this.mnuKeyNewFull.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyNewFull.Text = "Full";
			this.mnuKeyNewFull.Click += new System.EventHandler(this.mnuKeyNewFull_Click);
			// 
			// mnuKeyNewLite
			// 
			this.mnuKeyNewLite.Name = "mnuKeyNewLite";
			this.mnuKeyNewLite.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyNewLite.Text = "Lite";
			this.mnuKeyNewLite.Click += new System.EventHandler(this.mnuKeyNewLite_Click);
			// 
			// additionalLicensesToolStripMenuItem
			// 
			this.additionalLicensesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKeyAddOnFull,
            this.mnuKeyAddOnLite});
			this.additionalLicensesToolStripMenuItem.Name = "additionalLicensesToolStripMenuItem";
			this.additionalLicensesToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.additionalLicensesToolStripMenuItem.Text = "Additional licenses";
			// 
			// mnuKeyAddOnFull
			// 
			this.mnuKeyAddOnFull.Name = "mnuKeyAddOnFull";
			this.mnuKeyAddOnFull.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyAddOnFull.Text = "Full";
			this.mnuKeyAddOnFull.Click += new System.EventHandler(this.mnuKeyAddOnFull_Click);
			// 
			// mnuKeyAddOnLite
			// 
			this.mnuKeyAddOnLite.Name = "mnuKeyAddOnLite";
			this.mnuKeyAddOnLite.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyAddOnLite.Text = "Lite";
			this.mnuKeyAddOnLite.Click += new System.EventHandler(this.mnuKeyAddOnLite_Click);
			// 
			// licensedTrialToolStripMenuItem
			// 
			this.licensedTrialToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKeyTrialFull,
            this.mnuKeyTrialLite});
			this.licensedTrialToolStripMenuItem.Name = "licensedTrialToolStripMenuItem";
			this.licensedTrialToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.licensedTrialToolStripMenuItem.Text = "Licensed Trial";
			// 
			// mnuKeyTrialFull
			// 
			this.mnuKeyTrialFull.Name = "mnuKeyTrialFull";
			this.mnuKeyTrialFull.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyTrialFull.Text = "Full";
			this.mnuKeyTrialFull.Click += new System.EventHandler(this.mnuKeyTrialFull_Click);
			// 
			// mnuKeyTrialLite
			// 
			this.mnuKeyTrialLite.Name = "mnuKeyTrialLite";
			this.mnuKeyTrialLite.Size = new System.Drawing.Size(93, 22);
			this.mnuKeyTrialLite.Text = "Lite";
			this.mnuKeyTrialLite.Click += new System.EventHandler(this.mnuKeyTrialLite_Click);
			// 
			// insertTokenToolStripMenuItem
			// 
			this.insertTokenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuInsertTokenLicenseExpiryDate,
            this.mnuInsertTokenLicenseDescription,
            this.mnuInsertTokenLicenseKey});
			this.insertTokenToolStripMenuItem.Name = "insertTokenToolStripMenuItem";
			this.insertTokenToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.insertTokenToolStripMenuItem.Text = "Insert Token";
			// 
			// mnuInsertTokenLicenseExpiryDate
			// 
			this.mnuInsertTokenLicenseExpiryDate.Name = "mnuInsertTokenLicenseExpiryDate";
			this.mnuInsertTokenLicenseExpiryDate.Size = new System.Drawing.Size(175, 22);
			this.mnuInsertTokenLicenseExpiryDate.Text = "License expiry date";
			this.mnuInsertTokenLicenseExpiryDate.Click += new System.EventHandler(this.mnuInsertTokenLicenseExpiryDate_Click);
			// 
			// mnuInsertTokenLicenseDescription
			// 
			this.mnuInsertTokenLicenseDescription.Name = "mnuInsertTokenLicenseDescription";
			this.mnuInsertTokenLicenseDescription.Size = new System.Drawing.Size(175, 22);
			this.mnuInsertTokenLicenseDescription.Text = "License description";
			this.mnuInsertTokenLicenseDescription.Click += new System.EventHandler(this.mnuInsertTokenLicenseDescription_Click);
			// 
			// mnuInsertTokenLicenseKey
			// 
			this.mnuInsertTokenLicenseKey.Name = "mnuInsertTokenLicenseKey";
			this.mnuInsertTokenLicenseKey.Size = new System.Drawing.Size(175, 22);
			this.mnuInsertTokenLicenseKey.Text = "License key";
			this.mnuInsertTokenLicenseKey.Click += new System.EventHandler(this.mnuInsertTokenLicenseKey_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// MsgEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(588, 438);
			this.Controls.Add(this.edMsg);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MsgEditor";
			this.Text = "Key generator message editor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MsgEditor_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox edMsg;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem messageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem trialGreetingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuLiteTrialGreeting;
		private System.Windows.Forms.ToolStripMenuItem mnuFullTrialGreeting;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertFirstNameToken;
		private System.Windows.Forms.ToolStripMenuItem licenseKeyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyNewFull;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyNewLite;
		private System.Windows.Forms.ToolStripMenuItem additionalLicensesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyAddOnFull;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyAddOnLite;
		private System.Windows.Forms.ToolStripMenuItem licensedTrialToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyTrialFull;
		private System.Windows.Forms.ToolStripMenuItem mnuKeyTrialLite;
		private System.Windows.Forms.ToolStripMenuItem insertTokenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertTokenLicenseExpiryDate;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertTokenLicenseDescription;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertTokenLicenseKey;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
	}
}
