/*
 * Tests the main window: which menus it shows and the form's starting state, how the two trial
 * types preset expiry, plugins and users, adding a plugin from the combo box, key generation, and
 * the prompt when no licence type is chosen. Key generation is checked three ways: a regular
 * expression built from the template file on disk, an XML signature check in Keys, and a
 * comparison with the clipboard. Keys finds the machine key container by reading the name string
 * out of the body of KeyGen.Generate. Parallel runs are turned off for the whole assembly because
 * the tests share the clipboard, the template files, the mail server and the static
 * Chilkat.Licence.Unlocked flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelsaVel.KeyCodes.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowOpensWithNewLicenceAndNoExpiry()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.MainWindow();
                // Only visible top-level items count, and they must appear in this order; the
                // ampersands are part of the expected menu text.
                Assert.Equal(new[] { "Generate key to clipboard", "&Requests", "&Edit messages" },
                    f.Menu.MenuItems.Cast<MenuItem>().Where(m => m.Visible).Select(m => m.Text));
                Assert.Equal("New", Ui.Get<ComboBox>(f, "cbLicenseType").Text);
                Assert.False(Ui.Get<CheckBox>(f, "ckExpires").Checked);
                // The date picker is expected to be disabled while the expiry box is unticked.
                Assert.False(Ui.Get<DateTimePicker>(f, "dtExpiry").Enabled);
            });
        }

        /// <summary>
        /// Only two rows are given, so each trial type is tried with one edition only: Licensed
        /// trial with Full, Web requested trial with Lite.
        /// </summary>
        [Theory]
        [InlineData("Licensed trial", false)]
        [InlineData("Web requested trial", true)]
        public void TrialTypeTicksExpiryAndAddsEveryPlugin(string type, bool lite)
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.MainWindow();
                Ui.Get<CheckBox>(f, "ckLite").Checked = lite;
                Ui.Get<ComboBox>(f, "cbLicenseType").Text = type;
                Assert.True(Ui.Get<CheckBox>(f, "ckExpires").Checked);
                // Full expects Web Interface and MBI ticked, MBI enabled and 5 scheduling users.
                // Lite expects both unticked, MBI disabled and 1 user.
                Assert.Equal(!lite, Ui.Get<CheckBox>(f, "ckWebInterface").Checked);
                Assert.Equal(!lite, Ui.Get<CheckBox>(f, "ckMBI").Checked);
                Assert.Equal(!lite, Ui.Get<CheckBox>(f, "ckMBI").Enabled);
                Assert.Equal(lite ? "1" : "5", Ui.Get<TextBox>(f, "edSchedUsers").Text);
                string[] plugins = Plugins(f);
                // Full expects 8 plugins including QuickNotification, and Lite expects 7 without
                // it. Both lists must include the Responsive Interface row.
                Assert.Equal(lite ? 7 : 8, plugins.Length);
                Assert.Equal(!lite, plugins.Contains("QuickNotification"));
                Assert.Contains("RI - Responsive Interface", plugins);
            });
        }

        [Fact]
        public void ChoosingAPluginAddsItsRow()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.MainWindow();
                // Choosing the short code PTI is expected to add a single row holding the long
                // name.
                Ui.Get<ComboBox>(f, "cbPlugins").SelectedItem = "PTI";
                Assert.Equal(new[] { "PTI - Peachtree interface" }, Plugins(f));
            });
        }

        /// <summary>The plugins that the grid shows, after checking that its Plugin column fits them.</summary>
        static string[] Plugins(Form1 f)
        {
            DataGridView grid = Ui.Get<DataGridView>(f, "GridPlugins");
            // Pending window messages are processed first, so the grid has laid out its rows and
            // column widths before they are read and measured.
            Application.DoEvents();
            string[] shown = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Plugin"].Value.ToString()).ToArray();
            // Each plugin name is measured in the grid's font and must fit the Plugin column's
            // width. A failure reports the name that did not fit.
            foreach (string text in shown)
                Assert.True(grid.Columns["Plugin"].Width >= TextRenderer.MeasureText(text, grid.Font).Width, text);
            return shown;
        }

        /// <summary>
        /// Each licence type and edition maps to one template file, and both trial types share the
        /// KeyTrial templates.
        /// </summary>
        [Theory]
        [InlineData("New", false, "KeyNewFull.txt")]
        [InlineData("New", true, "KeyNewLite.txt")]
        [InlineData("Add on", false, "KeyAddOnFull.txt")]
        [InlineData("Add on", true, "KeyAddOnLite.txt")]
        [InlineData("Licensed trial", false, "KeyTrialFull.txt")]
        [InlineData("Licensed trial", true, "KeyTrialLite.txt")]
        [InlineData("Web requested trial", false, "KeyTrialFull.txt")]
        [InlineData("Web requested trial", true, "KeyTrialLite.txt")]
        public void GenerateKeyFillsTheTemplateIntoOutputAndClipboard(string type, bool lite, string template)
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.MainWindow();
                Ui.Get<CheckBox>(f, "ckLite").Checked = lite;
                Ui.Get<ComboBox>(f, "cbLicenseType").Text = type;
                Ui.Get<TextBox>(f, "edRegTo").Text = "Acme Ltd";
                Ui.Click(f, "mnGenerateKey");
                string output = Ui.Get<TextBox>(f, "edOut").Text;

                // The template is escaped into a literal pattern. Regex.Escape turns '[' into '\['
                // but leaves ']' alone, which is why the placeholders are searched for in that
                // form. The expiry must be today plus 31 days at midnight (DateTime.Today has no
                // time part), written in the current culture's "f" format. The description is
                // matched lazily from LICENSE DETAILS, and the key greedily from the XML
                // declaration to the last closing tag.
                string pattern = Regex.Escape(File.ReadAllText(template))
                    .Replace(@"\[LicenseExpiryDate]", Regex.Escape(DateTime.Today.AddDays(31).ToString("f")))
                    .Replace(@"\[LicenseDescription]", "(?<desc>LICENSE DETAILS.*?)")
                    .Replace(@"\[LicenseKey]", @"(?<key><\?xml.*</\w+>)");
                // Singleline lets '.' match across line breaks, and the anchors make the whole
                // output match the template, not just part of it.
                Match m = Regex.Match(output, "^" + pattern + "$", RegexOptions.Singleline);
                Assert.True(m.Success, output);
                Assert.Contains("Registered to: Acme Ltd", m.Groups["desc"].Value);
                Assert.True(Keys.SignatureHolds(m.Groups["key"].Value));
                // The clipboard must hold exactly the output text.
                Assert.Equal(output, Clipboard.GetText());
            });
        }

        [Fact]
        public void GenerateKeyWithoutLicenceTypeAsksForOne()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.MainWindow();
                Ui.Get<ComboBox>(f, "cbLicenseType").Text = "";
                Func<string> shown = Ui.Answer(DialogResult.OK);
                Ui.Click(f, "mnGenerateKey");
                Assert.Equal("Select a license type to proceed", shown());
                // The output box staying empty shows that no key was produced after the prompt.
                Assert.Equal("", Ui.Get<TextBox>(f, "edOut").Text);
            });
        }
    }

    static class Keys
    {
        /// <summary>Checks a key's signature with the public key of KeyGen's machine container.</summary>
        public static bool SignatureHolds(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(key);
            SignedXml signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // The container is opened from the machine key store, using its signature key pair. If
            // no container with this name exists, the provider creates one with a new key, and the
            // check then returns false.
            CspParameters csp = new CspParameters(1) { Flags = CspProviderFlags.UseMachineKeyStore, KeyContainerName = ContainerName(), KeyNumber = (int)KeyNumber.Signature };
            // CheckSignature(key) checks against this public key, not against any KeyInfo carried
            // inside the document.
            return signed.CheckSignature(new RSACryptoServiceProvider(csp));
        }

        /// <summary>The container name that KeyGen.Generate loads (its string ending in LicenseContainer).</summary>
        static string ContainerName()
        {
            MethodInfo generate = typeof(KeyGen).GetMethod("Generate");
            byte[] il = generate.GetMethodBody().GetILAsByteArray();
            // The loop stops four bytes before the end, so the four token bytes after each
            // candidate byte can always be read.
            for (int i = 0; i + 4 < il.Length; i++)
            {
                // 0x72 is the ldstr opcode. Its operand is a four-byte little-endian token whose
                // top byte, 0x70, marks the user-string heap.
                if (il[i] != 0x72 || il[i + 4] != 0x70)
                    continue;
                string s = generate.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                // The first string literal in Generate that ends with LicenseContainer is taken as
                // the container name.
                if (s.EndsWith("LicenseContainer"))
                    return s;
            }
            throw new InvalidOperationException("KeyGen names no key container.");
        }
    }
}
