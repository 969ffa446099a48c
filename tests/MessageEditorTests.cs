/*
 * Tests the message editor opened from the main window. Each menu entry must load its template
 * file and name it in the title. Token entries must insert at the caret, saving writes the current
 * file and clears the leading "*" that marks unsaved changes, and leaving unsaved text asks "Save
 * changes?" and acts on Cancel, No and Yes. The tests change the template files in the working
 * directory, which the key-generation tests read too.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BelsaVel.KeyCodes.Tests
{
    public class MessageEditorTests
    {
        /// <summary>
        /// Each row pairs a menu item name with the file that entry is expected to open.
        /// </summary>
        static readonly string[,] Entries =
        {
            { "mnuLiteTrialGreeting", "TrialGreetingLite.txt" }, { "mnuFullTrialGreeting", "TrialGreetingFull.txt" },
            { "mnuKeyNewFull", "KeyNewFull.txt" }, { "mnuKeyNewLite", "KeyNewLite.txt" },
            { "mnuKeyAddOnFull", "KeyAddOnFull.txt" }, { "mnuKeyAddOnLite", "KeyAddOnLite.txt" },
            { "mnuKeyTrialFull", "KeyTrialFull.txt" }, { "mnuKeyTrialLite", "KeyTrialLite.txt" },
        };

        /// <summary>Opens Edit messages from the main window and runs act on the editor.</summary>
        static void InEditor(Action<Form> act)
        {
            Ui.Run(() =>
            {
                Form1 main = Ui.MainWindow();
                bool ran = false;
                // The handler is registered before the click. The ran flag, checked once the click
                // returns, fails the test if act never ran on the editor.
                Ui.When("MsgEditor", f => { act(f); ran = true; });
                Ui.Click(main, "mnuEditMessages");
                Assert.True(ran);
            });
        }

        [Fact]
        public void EachEntryOpensItsFileAndSaveWritesIt()
        {
            InEditor(f =>
            {
                TextBox ed = Ui.Get<TextBox>(f, "edMsg");
                // The loop ends on mnuKeyTrialLite, so KeyTrialLite.txt is the file still open
                // when Save is clicked below.
                for (int i = 0; i < Entries.GetLength(0); i++)
                {
                    Ui.Click(f, Entries[i, 0]);
                    Assert.Equal(File.ReadAllText(Entries[i, 1]), ed.Text);
                    Assert.Equal("Key generator message editor - " + Entries[i, 1], f.Text);
                }
                string[,] tokens =
                {
                    { "mnuInsertFirstNameToken", "[FirstName]" }, { "mnuInsertTokenLicenseExpiryDate", "[LicenseExpiryDate]" },
                    { "mnuInsertTokenLicenseDescription", "[LicenseDescription]" }, { "mnuInsertTokenLicenseKey", "[LicenseKey]" },
                };
                for (int i = 0; i < tokens.GetLength(0); i++)
                {
                    ed.Text = "Dear ";
                    // Changing the text is expected to mark the title with a leading "*".
                    Assert.StartsWith("*", f.Text);
                    // With the caret at the end, the token is appended: "Dear " becomes "Dear
                    // [FirstName]".
                    ed.SelectionStart = ed.Text.Length;
                    Ui.Click(f, tokens[i, 0]);
                    Assert.Equal("Dear " + tokens[i, 1], ed.Text);
                }
                Ui.Click(f, "saveToolStripMenuItem");
                // Save writes the last token text, "Dear [LicenseKey]", into KeyTrialLite.txt.
                Assert.Equal(ed.Text, File.ReadAllText("KeyTrialLite.txt"));
                Assert.False(f.Text.StartsWith("*"));
                f.Close();
            });
        }

        [Fact]
        public void ChangesAreOfferedForSavingBeforeLeaving()
        {
            string before = null;
            InEditor(f =>
            {
                TextBox ed = Ui.Get<TextBox>(f, "edMsg");
                Ui.Click(f, "mnuKeyNewFull");
                before = ed.Text;
                ed.Text = "changed";
                // Cancel must leave both the changed text and the current file as they are.
                Func<string> asked = Ui.Answer(DialogResult.Cancel);
                Ui.Click(f, "mnuKeyNewLite");
                Assert.Equal("Save changes?", asked());
                Assert.Equal("changed", ed.Text);

                asked = Ui.Answer(DialogResult.No);
                Ui.Click(f, "mnuKeyNewLite");
                Assert.Equal("Save changes?", asked());
                // No must discard the change: KeyNewFull.txt keeps its earlier text, and the
                // editor moves on to KeyNewLite.txt.
                Assert.Equal(before, File.ReadAllText("KeyNewFull.txt"));
                Assert.Equal(File.ReadAllText("KeyNewLite.txt"), ed.Text);

                ed.Text = "closing";
                // Yes on closing saves into KeyNewLite.txt, the file open at that point. The test
                // checks this after the editor has gone.
                asked = Ui.Answer(DialogResult.Yes);
                f.Close();
                Assert.Equal("Save changes?", asked());
            });
            Assert.Equal("closing", File.ReadAllText("KeyNewLite.txt"));
        }

        [Fact]
        public void MissingFileOpensEmptyAndIsCreatedOnSave()
        {
            InEditor(f =>
            {
                // The file is deleted before its entry is chosen, so the editor must report it
                // missing and open empty.
                File.Delete("KeyAddOnLite.txt");
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Ui.Click(f, "mnuKeyAddOnLite");
                Assert.Equal("File KeyAddOnLite.txt not found, a new one will be created on save", shown());
                TextBox ed = Ui.Get<TextBox>(f, "edMsg");
                Assert.Equal("", ed.Text);
                ed.Text = "new";
                Ui.Click(f, "saveToolStripMenuItem");
                f.Close();
            });
            Assert.Equal("new", File.ReadAllText("KeyAddOnLite.txt"));
        }
    }
}
