/*
 * Edits eight message templates, each kept as a text file whose name FileName picks from the
 * message type. A menu click calls OpenMessage, which offers to save unsaved edits and then has
 * Read load the chosen file into edMsg. Read and Save set currentMessage to the text last loaded
 * or written. IsDirty compares that text with the editor's, and ShowDirty marks the title with "*"
 * while they differ. Closing the form asks the same save question.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BelsaVel.KeyCodes
{
	public partial class MsgEditor : Form
	{
		enum MessageType
		{ 
			None = 0,
			TrialGreetingLite = 1,
			TrialGreetingFull=2,
			KeyNewFull = 3,
			KeyNewLite=4,
			KeyAddOnFull=5,
			KeyAddOnLite=6,
			KeyTrialFull=7,
			KeyTrialLite=8,
		}

		/// <summary>
		/// Stays None until the first message is opened; until then IsDirty is false and Save does
		/// nothing.
		/// </summary>
		private MessageType currentMessageType = MessageType.None;
		string currentMessage = "";

		public MsgEditor()
		{
			InitializeComponent();
		}

		private void mnuLiteTrialGreeting_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.TrialGreetingLite);
		}

		private void mnuFullTrialGreeting_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.TrialGreetingFull);
		}

		private void mnuKeyNewFull_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyNewFull);
		}

		private void mnuKeyNewLite_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyNewLite);
		}

		private void mnuKeyAddOnFull_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyAddOnFull);
		}

		private void mnuKeyAddOnLite_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyAddOnLite);
		}

		private void mnuKeyTrialFull_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyTrialFull);
		}

		private void mnuKeyTrialLite_Click(object sender, EventArgs e)
		{
			OpenMessage(MessageType.KeyTrialLite);
		}

		bool IsDirty
		{
			get
			{
				if (currentMessageType == MessageType.None)
					return false;
				// Example: after loading "Hi", typing "!" makes the text dirty, and deleting it
				// makes it clean again.
				return currentMessage != edMsg.Text;
			}
		}

		void OpenMessage(MessageType mtype)
		{
			// If the user cancels, the current message stays open and unchanged.
			if (IsDirty && !PromptToSave())
				return;
			Read(mtype);
			edMsg.Enabled = true;
		}

		/// <summary>
		/// Returns false only for Cancel. Yes saves first and No discards; both let the caller go
		/// on.
		/// </summary>
		private bool PromptToSave()
		{
			DialogResult rslt = MessageBox.Show("Save changes?", "Changes have been made", MessageBoxButtons.YesNoCancel);
			if (rslt == DialogResult.Cancel)
				return false;
			if (rslt == DialogResult.No)
				return true;
			Save();
			return true;
		}

		void Save()
		{
			if (currentMessageType == MessageType.None)
				return;
			File.WriteAllText(FileName(currentMessageType), edMsg.Text);
			currentMessage = edMsg.Text;
			ShowDirty();
		}

		void Read(MessageType mtype)
		{
			currentMessageType = mtype;
			// The title is set before ShowDirty so that any "*" is added to the new title.
			this.Text = "Key generator message editor - " + FileName(mtype);
			if (!File.Exists(FileName(mtype)))
			{
				System.Windows.Forms.MessageBox.Show("File " + FileName(mtype) + " not found, a new one will be created on save");
				edMsg.Text = "";
				currentMessage = "";
				// Setting edMsg.Text above fires TextChanged while currentMessage still holds the
				// old text, so the title is refreshed here.
				ShowDirty();
				return;
			}
			// The editor text is set first, and its TextChanged runs against the old baseline. The
			// call below corrects the marker.
			currentMessage = edMsg.Text = File.ReadAllText(FileName(mtype));
			ShowDirty();
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Save();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void MsgEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancelling the save prompt keeps the form open.
			if (IsDirty && !PromptToSave())
				e.Cancel = true;
		}

		private void edMsg_TextChanged(object sender, EventArgs e)
		{
			ShowDirty();
		}

		void ShowDirty()
		{
			// Removes any earlier marker so the title has at most one "*".
			this.Text = this.Text.Replace("*", "");
			if (IsDirty)
				this.Text = "*" + this.Text;
		}

		private void mnuInsertFirstNameToken_Click(object sender, EventArgs e)
		{
			// Replaces the selection, or inserts at the caret when nothing is selected.
			edMsg.SelectedText = "[FirstName]";
		}

		private void mnuInsertTokenLicenseExpiryDate_Click(object sender, EventArgs e)
		{
			edMsg.SelectedText = "[LicenseExpiryDate]";
		}

		private void mnuInsertTokenLicenseDescription_Click(object sender, EventArgs e)
		{
			edMsg.SelectedText = "[LicenseDescription]";
		}

		private void mnuInsertTokenLicenseKey_Click(object sender, EventArgs e)
		{
			edMsg.SelectedText = "[LicenseKey]";
		}

		/// <summary>
		/// The names are relative paths, so the files sit in the process's current directory.
		/// </summary>
		string FileName(MessageType mtype)
		{
			switch (mtype)
			{
				case MessageType.TrialGreetingFull:
					return "TrialGreetingFull.txt";
				case MessageType.TrialGreetingLite:
					return "TrialGreetingLite.txt";
				case MessageType.KeyNewFull:
					return "KeyNewFull.txt";
				case MessageType.KeyNewLite:
					return "KeyNewLite.txt";
				case MessageType.KeyAddOnFull:
					return "KeyAddOnFull.txt";
				case MessageType.KeyAddOnLite:
					return "KeyAddOnLite.txt";
				case MessageType.KeyTrialFull:
					return "KeyTrialFull.txt";
				case MessageType.KeyTrialLite:
					return "KeyTrialLite.txt";
				default:
					return "";
			}
		}
	}
}
