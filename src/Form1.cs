/*
 * Windows Forms front end that collects license options, builds a KeyGen from them and shows the
 * formatted result, copying it to the clipboard. Selection handlers keep the controls consistent:
 * choosing a trial license type turns on expiry and features and walks the plugin list, and each
 * plugin selection appends a row to the shared dtPlugins table that the grid displays and the
 * generator reads. Form1_Load must run before any handler that touches dtPlugins, because it
 * creates that table. Other menu items open the requests and message-editing windows or check a
 * key held in the output box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


namespace BelsaVel.KeyCodes
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox edOut;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edRegTo;
		private System.Windows.Forms.CheckBox ckWebInterface;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edSchedUsers;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnGenerateKey;
		private System.Windows.Forms.MenuItem mnuReadKey;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox ckMBI;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.DataGridView GridPlugins;
        private System.Windows.Forms.ComboBox cbPlugins;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbLicenseType;
        private System.Windows.Forms.DateTimePicker dtExpiry;
        private System.Windows.Forms.CheckBox ckExpires;
        private System.Windows.Forms.CheckBox ckLite;
        private System.Windows.Forms.MenuItem mnuRequests;
        private System.Windows.Forms.MenuItem mnuEditMessages;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Plugin and Version rows for the key, created in Form1_Load and bound to GridPlugins. The
        /// same table object is handed to KeyGen.Plugins, so rows edited in the grid go into the
        /// key. No code here clears rows, so a plugin selected twice appears twice.
        /// </summary>
        DataTable dtPlugins;

		public Form1()
		{
			
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel1 = new System.Windows.Forms.Panel();
            this.ckLite = new System.Windows.Forms.CheckBox();
            this.ckExpires = new System.Windows.Forms.CheckBox();
            this.dtExpiry = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.cbLicenseType = new System.Windows.Forms.ComboBox();
            this.cbPlugins = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.GridPlugins = new System.Windows.Forms.DataGridView();
            this.ckMBI = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edSchedUsers = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ckWebInterface = new System.Windows.Forms.CheckBox();
            this.edRegTo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.edOut = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mnGenerateKey = new System.Windows.Forms.MenuItem();
            this.mnuReadKey = new System.Windows.Forms.MenuItem();
            this.mnuRequests = new System.Windows.Forms.MenuItem();
            this.mnuEditMessages = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridPlugins)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ckLite);
            this.panel1.Controls.Add(this.ckExpires);
            this.panel1.Controls.Add(this.dtExpiry);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cbLicenseType);
            this.panel1.Controls.Add(this.cbPlugins);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.GridPlugins);
            this.panel1.Controls.Add(this.ckMBI);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.edSchedUsers);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ckWebInterface);
            this.panel1.Controls.Add(this.edRegTo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(951, 410);
            this.panel1.TabIndex = 0;
            // 
            // ckLite
            // 
            this.ckLite.AutoSize = true;
            this.ckLite.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckLite.ForeColor = System.Drawing.Color.Black;
            this.ckLite.Location = new System.Drawing.Point(29, 65);
            this.ckLite.Name = "ckLite";
            this.ckLite.Size = new System.Drawing.Size(129, 24);
            this.ckLite.TabIndex = 23;
            this.ckLite.Text = "Lite license";
            this.ckLite.CheckedChanged += new System.EventHandler(this.ckLite_CheckedChanged);
            // 
            // ckExpires
            // 
            this.ckExpires.AutoSize = true;
            this.ckExpires.Location = new System.Drawing.Point(659, 96);
            this.ckExpires.Name = "ckExpires";
            this.ckExpires.Size = new System.Drawing.Size(76, 21);
            this.ckExpires.TabIndex = 22;
            this.ckExpires.Text = "Expires";
            this.ckExpires.UseVisualStyleBackColor = true;
            this.ckExpires.CheckedChanged += new System.EventHandler(this.ckExpires_CheckedChanged);
            // 
            // dtExpiry
            // 
            this.dtExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtExpiry.Location = new System.Drawing.Point(659, 122);
            this.dtExpiry.Name = "dtExpiry";
            this.dtExpiry.Size = new System.Drawing.Size(141, 22);
            this.dtExpiry.TabIndex = 21;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(29, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 19);
            this.label7.TabIndex = 19;
            this.label7.Text = "License type:";
            // 
            // cbLicenseType
            // 
            this.cbLicenseType.FormattingEnabled = true;
            this.cbLicenseType.Items.AddRange(new object[] {
            "New",
            "Add on",
            "Licensed trial",
            "Web requested trial"});
            this.cbLicenseType.Location = new System.Drawing.Point(29, 121);
            this.cbLicenseType.Name = "cbLicenseType";
            this.cbLicenseType.Size = new System.Drawing.Size(170, 24);
            this.cbLicenseType.TabIndex = 18;
            this.cbLicenseType.SelectedIndexChanged += new System.EventHandler(this.cbLicenseType_SelectedIndexChanged);
            // 
            // cbPlugins
            // 
            this.cbPlugins.FormattingEnabled = true;
            this.cbPlugins.Items.AddRange(new object[] {
            "QBI",
            "PTI",
            "QuickNotification",
            "ExportToXls",
            "OutlookSchedule",
            "AyaNovaOLI",
            "ImportExportCSV",
            "RI"});
            this.cbPlugins.Location = new System.Drawing.Point(206, 198);
            this.cbPlugins.Name = "cbPlugins";
            this.cbPlugins.Size = new System.Drawing.Size(207, 24);
            this.cbPlugins.TabIndex = 17;
            this.cbPlugins.SelectedValueChanged += new System.EventHandler(this.cbPlugins_SelectedValueChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(206, 177);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 18);
            this.label6.TabIndex = 16;
            this.label6.Text = "Plugins:";
            // 
            // GridPlugins
            // 
            this.GridPlugins.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.GridPlugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridPlugins.Location = new System.Drawing.Point(458, 163);
            this.GridPlugins.Name = "GridPlugins";
            this.GridPlugins.Size = new System.Drawing.Size(383, 240);
            this.GridPlugins.TabIndex = 15;
            // 
            // ckMBI
            // 
            this.ckMBI.AutoSize = true;
            this.ckMBI.Location = new System.Drawing.Point(31, 222);
            this.ckMBI.Name = "ckMBI";
            this.ckMBI.Size = new System.Drawing.Size(53, 21);
            this.ckMBI.TabIndex = 14;
            this.ckMBI.Text = "MBI";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.GhostWhite;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("Arial Black", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Crimson;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(951, 36);
            this.label5.TabIndex = 13;
            this.label5.Text = "***   AyaNova 7   ***";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // edSchedUsers
            // 
            this.edSchedUsers.Location = new System.Drawing.Point(564, 121);
            this.edSchedUsers.Name = "edSchedUsers";
            this.edSchedUsers.Size = new System.Drawing.Size(54, 22);
            this.edSchedUsers.TabIndex = 5;
            this.edSchedUsers.Text = "5";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(560, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 21);
            this.label3.TabIndex = 4;
            this.label3.Text = "Users:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 179);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Platforms:";
            // 
            // ckWebInterface
            // 
            this.ckWebInterface.AutoSize = true;
            this.ckWebInterface.Location = new System.Drawing.Point(31, 198);
            this.ckWebInterface.Name = "ckWebInterface";
            this.ckWebInterface.Size = new System.Drawing.Size(55, 21);
            this.ckWebInterface.TabIndex = 2;
            this.ckWebInterface.Text = "WBI";
            this.ckWebInterface.CheckedChanged += new System.EventHandler(this.ckWebInterface_CheckedChanged);
            // 
            // edRegTo
            // 
            this.edRegTo.Location = new System.Drawing.Point(206, 122);
            this.edRegTo.Name = "edRegTo";
            this.edRegTo.Size = new System.Drawing.Size(330, 22);
            this.edRegTo.TabIndex = 1;
            this.edRegTo.Text = "Unregistered trial";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(206, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Registered to:";
            // 
            // edOut
            // 
            this.edOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edOut.Location = new System.Drawing.Point(0, 410);
            this.edOut.Multiline = true;
            this.edOut.Name = "edOut";
            this.edOut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.edOut.Size = new System.Drawing.Size(951, 251);
            this.edOut.TabIndex = 1;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnGenerateKey,
            this.mnuReadKey,
            this.mnuRequests,
            this.mnuEditMessages});
            // 
            // mnGenerateKey
            // 
            this.mnGenerateKey.Index = 0;
            this.mnGenerateKey.Text = "Generate key to clipboard";
            this.mnGenerateKey.Click += new System.EventHandler(this.mnGenerateKey_Click);
            // 
            // mnuReadKey
            // 
            this.mnuReadKey.Index = 1;
            this.mnuReadKey.Text = "Validate key";
            this.mnuReadKey.Visible = false;
            this.mnuReadKey.Click += new System.EventHandler(this.mnuReadKey_Click);
            // 
            // mnuRequests
            // 
            this.mnuRequests.Index = 2;
            this.mnuRequests.Text = "&Requests";
            this.mnuRequests.Click += new System.EventHandler(this.mnuRequests_Click);
            // 
            // mnuEditMessages
            // 
            this.mnuEditMessages.Index = 3;
            this.mnuEditMessages.Text = "&Edit messages";
            this.mnuEditMessages.Click += new System.EventHandler(this.mnuEditMessages_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(951, 661);
            this.Controls.Add(this.edOut);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "AyaNova Key generator - Sept 2nd 2015";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridPlugins)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void mnGenerateKey_Click(object sender, System.EventArgs e)
		{

			// The combo accepts typed text, so its text rather than SelectedIndex decides the
			// type; an empty box stops here before any key is built.
			if (String.IsNullOrEmpty(cbLicenseType.Text))
			{
				MessageBox.Show("Select a license type to proceed");
				return;
			}
            
          

			KeyGen k = new KeyGen();

            k.SelectedLicenseType = cbLicenseType.Text;


			k.Plugins = dtPlugins;
			k.FeatureMBIInterface = ckMBI.Checked;
			k.FeatureWebInterface = ckWebInterface.Checked;
			k.Lite = ckLite.Checked;
			k.RegisteredTo =  edRegTo.Text;
			// Convert.ToInt32 throws FormatException for text that is not a whole number,
			// including an empty box, and nothing here catches it.
			k.ScheduleableUsers = Convert.ToInt32(edSchedUsers.Text);

			// When the key does not expire, Expires is set to today, which KeyGen.Generate treats
			// as no expiry and leaves out of the key; a picked expiry date equal to today is left
			// out the same way.
			if (ckExpires.Checked)
			{
			k.Expires = dtExpiry.Value;
			k.WillExpire = true;
			}
			else
			{
				k.Expires = DateTime.Today;
			}


			// Only this exact text sets RequestedTrial, which is written into the key.
			if (k.SelectedLicenseType == "Web requested trial")
			{
				k.RequestedTrial=true;
			}
			else
			{
				k.RequestedTrial=false;
			}

			// SelectAll followed by Copy puts the whole output on the clipboard, as the menu
			// caption says.
			edOut.Text=MsgGen.FormatMessage(k);
			edOut.SelectAll();
			edOut.Copy();
						

		}

		/// <summary>
		/// This item is hidden by the designer. It checks a key pasted into the output box;
		/// KeyReader does the parsing and checking, and when the key is not valid its Status text
		/// is shown.
		/// </summary>
		private void mnuReadKey_Click(object sender, System.EventArgs e)
		{

			KeyReader kr = new KeyReader(edOut.Text);

			if (kr.IsValid)
			{

			// Expires shows as n/a when KeyReader reports none; dates use the "f" pattern, full
			// date with short time.
			MessageBox.Show("Key is OK:\r\n"+
			    ((kr.Expires!=null)? "Expires: "+((DateTime)kr.Expires).ToString("f"):"Expires: n/a")+"\r\n"+
			    kr.RegisteredTo+"\r\n"+
			    kr.ScheduleableUsers.ToString()+"\r\n"+
                kr.Generated.ToString("f")+"\r\n"+
                "Installable: "+kr.Installable.ToString()
			    );
			}
			else
			{
			MessageBox.Show(kr.Status);
			}

				



		}

		/// <summary>
		/// Builds the plugin table before any handler can add rows, then sets defaults. The last
		/// line raises cbLicenseType_SelectedIndexChanged for "New", which only clears ckExpires.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{

			dtPlugins = new DataTable();
			dtPlugins.Columns.Add("Plugin");
			dtPlugins.Columns.Add("Version");

		
			// Mono's grid sizes AllCells columns while binding adds them, before their cells
			// exist, so binding is done unsized.
			GridPlugins.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			GridPlugins.DataSource = dtPlugins;
			GridPlugins.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			// Mono's grid adds a table row whenever its new-row line is entered, so it has none.
			GridPlugins.AllowUserToAddRows = false;



			// The default expiry is 31 days ahead. Setting ckExpires to false raises no
			// CheckedChanged when it is already unchecked, so the picker is disabled directly.
			dtExpiry.Value = DateTime.Now.AddDays(31);
			ckExpires.Checked = false;
			dtExpiry.Enabled = false;
			cbLicenseType.SelectedIndex =0;
  
		}

		private void ckExpires_CheckedChanged(object sender, System.EventArgs e)
		{
		dtExpiry.Enabled = ckExpires.Checked;
		}

		/// <summary>
		/// Appends one row each time the selection changes, including changes made in code, mapping
		/// the combo text to a display name and version. Text that matches no case still adds a
		/// row, with empty cells.
		/// </summary>
		private void cbPlugins_SelectedValueChanged(object sender, System.EventArgs e)
		{
			DataRow r1 = dtPlugins.NewRow();
			
				switch (cbPlugins.Text)
				{
					case "QBI":
						r1["Plugin"] = "QBI - QuickBooks interface";
						r1["Version"] = "7";
						break;
					case "PTI":
						r1["Plugin"] = "PTI - Peachtree interface";
						r1["Version"] = "7";
						break;
					case "Map v6":
						r1["Plugin"] = "Map - Mapping";
						r1["Version"] = "Licensed";
						break;
					case "QuickNotification":
						r1["Plugin"] = "QuickNotification";
						r1["Version"] = "Licensed";
						break;
					case "ExportToXls":
						r1["Plugin"] = "ExportToXls";
						r1["Version"] = "Licensed";
						break;
					case "OutlookSchedule":
						r1["Plugin"] = "OutlookSchedule";
						r1["Version"] = "Licensed";
						break;
					case "AyaNovaOLI":
						r1["Plugin"] = "AyaNovaOLI";
						r1["Version"] = "Licensed";
						break;
					case "ImportExportCSV":
						r1["Plugin"] = "ImportExportCSV";
						r1["Version"] = "Licensed";
						break;
                    case "RI":
						r1["Plugin"] = "RI - Responsive Interface";
						r1["Version"] = "7";
						break;
				

				}//end switch
				
			


			dtPlugins.Rows.Add(r1);
			// Mono's grid doesn't size columns for bound rows.
			GridPlugins.AutoResizeColumns();



		}

		/// <summary>
		/// Clears expiry on every type change. The two trial types then turn expiry on, tick MBI
		/// and WBI unless Lite is checked, and step cbPlugins through every item. Each step that
		/// changes the selection raises cbPlugins_SelectedValueChanged and adds a row: with nothing
		/// selected, eight items add eight rows, or seven with Lite, where QuickNotification is
		/// skipped. Choosing a trial type again appends another set of rows.
		/// </summary>
		private void cbLicenseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			ckExpires.Checked = false;

			switch (cbLicenseType.Text)
			{
				case "New":

					break;
				case "Add on":

					break;
				case "Licensed trial":
					ckExpires.Checked = true;
					if (!ckLite.Checked)
					{
						ckMBI.Checked = true;
						ckWebInterface.Checked = true;
					}

                    for (int z=0;z<=cbPlugins.Items.Count-1;z++)
                    {
                        if (ckLite.Checked!=true)
                        {
                            cbPlugins.SelectedIndex = z;
                        }
                        else
                        {
                            if (cbPlugins.Items[z].ToString() !="QuickNotification")
                            {
                                cbPlugins.SelectedIndex = z;
                            }
                        }
                    }


					break;
				case "Web requested trial":
                    ckExpires.Checked = true;
					if (!ckLite.Checked)
					{
						ckMBI.Checked = true;
						ckWebInterface.Checked = true;
					}
                    for (int z=0;z<=cbPlugins.Items.Count-1;z++)
                    {
                        if (ckLite.Checked != true)
                        {
                            cbPlugins.SelectedIndex = z;
                        }
                        else
                        {
                            if (cbPlugins.Items[z].ToString() != "QuickNotification")
                            {
                                cbPlugins.SelectedIndex = z;
                            }
                        }
                    }
					break;

			}


		}

		/// <summary>
		/// Runs on both check and uncheck, so the users box resets to 1 either way. While Lite is
		/// on, the users box, WBI and MBI are disabled and both features are cleared.
		/// </summary>
		private void ckLite_CheckedChanged(object sender, System.EventArgs e)
		{
			edSchedUsers.Text="1";
			edSchedUsers.Enabled = ckLite.Checked == false;

			if (ckLite.Checked)
			{
				ckWebInterface.Checked = false;
				ckMBI.Checked = false;
			}
			ckWebInterface.Enabled = ckLite.Checked == false;
			ckMBI.Enabled = ckLite.Checked == false;
			

		}

		private void ckWebInterface_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The requests window opens modelessly, while the message editor below uses ShowDialog, so
		/// this form waits until the editor closes.
		/// </summary>
		private void mnuRequests_Click(object sender, System.EventArgs e)
		{
			//Requests
			ALRequests req = new ALRequests();
			req.Show();
		}

		private void mnuEditMessages_Click(object sender, System.EventArgs e)
		{
			MsgEditor m = new MsgEditor();
			m.ShowDialog();
		}

	
	}
}
