/*
 * A Windows Forms tool that builds a licence key, wraps it in a customer letter, and checks a key
 * that is pasted back in. The operator picks a licence type, features, a registered name, a user
 * count and an optional expiry. mnGenerateKey_Click copies these onto a KeyGen and picks one of
 * three letter texts from the type's data value. It then splices in the details block from
 * LicenseInfo and the output of KeyGen.Generate, and puts the result in edOut and on the
 * clipboard. mnuReadKey_Click hands all of edOut's text to KeyReader and reports what it finds. A
 * blank expiry reaches KeyGen as today's date, and LicenseInfo then leaves out every expiry line.
 */
using System;
using System.Security;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelsaVel.KeyCodes
{
	/// <summary>
	/// The main form and the program's entry point; it holds the input controls and the output box
	/// that both menu actions share.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Holds the generated letter after Generate and is also the only input that Validate
		/// reads.
		/// </summary>
		private System.Windows.Forms.TextBox edOut;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edRegTo;
		private System.Windows.Forms.CheckBox ckWebInterface;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edSchedUsers;
        private System.Windows.Forms.CheckBox ckQuickBooksInterface;
		private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnGenerateKey;
        private System.Windows.Forms.MenuItem mnuReadKey;
        private System.Windows.Forms.Label label4; 
        private System.Windows.Forms.Button btn31Days;
        /// <summary>
        /// A blank value here means no expiry; Form1_Load blanks it with DBNull and btn31Days_Click
        /// fills it.
        /// </summary>
        private UltraDateTimeEditor dtExpires;
        /// <summary>
        /// Its items' DataValues (NEW, ADD, LICENSETRIAL) decide which letter mnGenerateKey_Click
        /// builds, not the display text.
        /// </summary>
        private UltraOptionSet setType;
        private CheckBox ckPeachTreeInterface;
        private System.ComponentModel.IContainer components;

        public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposing components also releases the main menu, which was created with that container;
		/// the base call runs whether or not disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// panel1 docks at the top and holds the inputs, while edOut fills the rest. setType starts
		/// at index 0, the user count at 5 and the expiry at null, and the click and Load handlers
		/// are wired here. BeginInit and EndInit bracket the two Infragistics editors so that their
		/// settings apply together.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ckPeachTreeInterface = new System.Windows.Forms.CheckBox();
			this.setType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.btn31Days = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.dtExpires = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.ckQuickBooksInterface = new System.Windows.Forms.CheckBox();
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
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.setType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpires)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ckPeachTreeInterface);
			this.panel1.Controls.Add(this.setType);
			this.panel1.Controls.Add(this.btn31Days);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.dtExpires);
			this.panel1.Controls.Add(this.ckQuickBooksInterface);
			this.panel1.Controls.Add(this.edSchedUsers);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.ckWebInterface);
			this.panel1.Controls.Add(this.edRegTo);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(704, 232);
			this.panel1.TabIndex = 0;
			// 
			// ckPeachTreeInterface
			// 
			this.ckPeachTreeInterface.Location = new System.Drawing.Point(456, 70);
			this.ckPeachTreeInterface.Name = "ckPeachTreeInterface";
			this.ckPeachTreeInterface.Size = new System.Drawing.Size(184, 24);
			this.ckPeachTreeInterface.TabIndex = 12;
			this.ckPeachTreeInterface.Text = "Peachtree interface";
			// 
			// setType
			// 
			this.setType.CheckedIndex = 0;
			valueListItem1.DataValue = "NEW";
			valueListItem1.DisplayText = "New license";
			valueListItem2.DataValue = "ADD";
			valueListItem2.DisplayText = "Add on";
			valueListItem3.DataValue = "LICENSETRIAL";
			valueListItem3.DisplayText = "Licensed trial";
			this.setType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.setType.ItemSpacingVertical = 5;
			this.setType.Location = new System.Drawing.Point(8, 16);
			this.setType.Name = "setType";
			this.setType.Size = new System.Drawing.Size(272, 56);
			this.setType.TabIndex = 11;
			this.setType.Text = "New license";
			this.setType.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			// 
			// btn31Days
			// 
			this.btn31Days.Location = new System.Drawing.Point(176, 200);
			this.btn31Days.Name = "btn31Days";
			this.btn31Days.Size = new System.Drawing.Size(75, 23);
			this.btn31Days.TabIndex = 10;
			this.btn31Days.Text = "31 days";
			this.btn31Days.Click += new System.EventHandler(this.btn31Days_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 184);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(312, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Expires: (leave blank for no expiry)";
			// 
			// dtExpires
			// 
			this.dtExpires.Location = new System.Drawing.Point(8, 200);
			this.dtExpires.Name = "dtExpires";
			this.dtExpires.Size = new System.Drawing.Size(144, 21);
			this.dtExpires.TabIndex = 8;
			this.dtExpires.Value = null;
			// 
			// ckQuickBooksInterface
			// 
			this.ckQuickBooksInterface.Location = new System.Drawing.Point(456, 43);
			this.ckQuickBooksInterface.Name = "ckQuickBooksInterface";
			this.ckQuickBooksInterface.Size = new System.Drawing.Size(184, 24);
			this.ckQuickBooksInterface.TabIndex = 6;
			this.ckQuickBooksInterface.Text = "QuickBooks interface";
			// 
			// edSchedUsers
			// 
			this.edSchedUsers.Location = new System.Drawing.Point(8, 144);
			this.edSchedUsers.Name = "edSchedUsers";
			this.edSchedUsers.Size = new System.Drawing.Size(100, 20);
			this.edSchedUsers.TabIndex = 5;
			this.edSchedUsers.Text = "5";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(312, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Scheduleable users:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(456, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Options:";
			// 
			// ckWebInterface
			// 
			this.ckWebInterface.Location = new System.Drawing.Point(456, 16);
			this.ckWebInterface.Name = "ckWebInterface";
			this.ckWebInterface.Size = new System.Drawing.Size(184, 24);
			this.ckWebInterface.TabIndex = 2;
			this.ckWebInterface.Text = "Web interface";
			// 
			// edRegTo
			// 
			this.edRegTo.Location = new System.Drawing.Point(8, 96);
			this.edRegTo.Name = "edRegTo";
			this.edRegTo.Size = new System.Drawing.Size(360, 20);
			this.edRegTo.TabIndex = 1;
			this.edRegTo.Text = "Unregistered trial";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Registered to:";
			// 
			// edOut
			// 
			this.edOut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edOut.Location = new System.Drawing.Point(0, 232);
			this.edOut.Multiline = true;
			this.edOut.Name = "edOut";
			this.edOut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.edOut.Size = new System.Drawing.Size(704, 321);
			this.edOut.TabIndex = 1;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnGenerateKey,
            this.mnuReadKey});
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
			this.mnuReadKey.Click += new System.EventHandler(this.mnuReadKey_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 553);
			this.Controls.Add(this.edOut);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Keymaster v3 May 23 2007";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.setType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpires)).EndInit();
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
			// Run blocks until the form closes; the STAThread attribute is needed for Windows
			// Forms and for clipboard access.
			Application.Run(new Form1());
		}

        private void mnGenerateKey_Click(object sender, System.EventArgs e)
        {
            // CheckedItem is null when no option is selected. The designer starts at index 0, so
            // this only catches a cleared selection.
            if (setType.CheckedItem == null)
            {
                MessageBox.Show("Select a license type to proceed");
                return;
            }
            // Only the DataValue picks the branch below: NEW, ADD, and any other value falls into
            // the trial letter.
            string sType = setType.CheckedItem.DataValue.ToString();
            KeyGen kg = new KeyGen();
            kg.FeatureQuickBooksInterface = ckQuickBooksInterface.Checked;
            kg.FeaturePeachTreeInterface = ckPeachTreeInterface.Checked;
            kg.FeatureWebInterface = ckWebInterface.Checked;
            kg.RegisteredTo = edRegTo.Text;
            // Text that is not a whole number makes Convert.ToInt32 throw here, so no letter is
            // produced.
            kg.ScheduleableUsers = Convert.ToInt32(edSchedUsers.Text);
            bool bExpiry = false;
            // The editor can report blank as either null or DBNull (Form1_Load sets DBNull), so
            // both are tested before DateTime is read.
            if( dtExpires.Value != null && dtExpires.Value != DBNull.Value )
            {
                kg.Expires = dtExpires.DateTime;
                bExpiry = true;
            } else
            {
                // With no expiry, today's date is stored. LicenseInfo compares Expires with today,
                // so with the box blank it prints no "stop working" lines.
                kg.Expires = DateTime.Today;
            }

            string sOut = "";

            // Each branch builds the whole letter in one concatenation. LicenseInfo and
            // kg.Generate are called inside it, so both see every KeyGen property set above.
            if (sType == "NEW")
            {
                sOut = "Thank you for your purchase and welcome to the  \r\n" +
					"world-wide community of AyaNova users!  \r\n" +
					"  \r\n" +
					"Below is your activation key with instructions for entry into the \r\n" +
					"trial of AyaNova v3 that you previously downloaded from our website,  \r\n" +
					"installed and tested for suitability.  \r\n" +
					"  \r\n" +
					"Be sure to review and implement the backup procedures for AyaNova v3 \r\n" +
                    "as outlined in the AyaNova v3 Manual from http://www.vendor.example/download.htm  \r\n" +
                    "  \r\n" +
					"You must apply this license before the Install By date. Once the keycode is applied, \r\n" +
					" there is never a need to re-apply as the keycode is maintained in  \r\n" +
					"the database along with your data. Re-issue of a keycode may  \r\n" +
					"require payment of an administration fee. \r\n" +
					" Reminder: no physical product will be shipped to you, this license key \r\n" +
	       			"fulfills your order in full.  \r\n" +
					"  \r\n" +
					"PURCHASING ADDITIONAL LICENSES   \r\n"+
					"If you wish to purchase additional licenses in future you must use the   \r\n"+
					"same registration name and registered email address used when you purchased this key.   \r\n"+
					"Additional AyaNova v3 licenses can be purchased via the link at  \r\n"+
					"http://www.vendor.example/purchase.htm   \r\n"+
					"  \r\n" +
					"  \r\n"+
					"HELP AND SUPPORT RESOURCES   \r\n\r\n"+
					"ONLINE:\r\n"+
					"AyaNova web site:  \r\n"+
					"http://www.vendor.example  \r\n\r\n"+
					"Answers to frequently asked questions:   \r\n"+
					"http://www.vendor.example/faqAnswers.htm  \r\n\r\n"+
					"Technical support forum:   \r\n"+
					"http://forum.vendor.example  \r\n\r\n"+
					"Latest AyaNova version update information: \r\n"+
					"http://forum.vendor.example  \r\n\r\n\r\n"+
					"USER MANUALS:\r\n"+
					"AyaNova user manual (tutorials, tips, installation and configuration, networking):   \r\n"+
					"http://www.vendor.example/download.htm  \r\n\r\n"+
					"WBI (Web browser interface) user manual:\r\n"+
					"http://www.vendor.example/wbidownload.htm \r\n\r\n"+
					"QBI (QuickBooks integration) user manual:\r\n"+
					"http://www.vendor.example/qbidownload.htm \r\n\r\n"+
					"PTI (PeachTree integration) user manual:\r\n"+
					"http://www.vendor.example/ptidownload.htm \r\n\r\n"+
					" \r\n"+
					" \r\n"+
					"" +
					LicenseInfo(kg, setType.Value.ToString()) +
					"HOW TO ENTER YOUR LICENSE KEY  \r\n"+
					"  \r\n"+
					"1. Ensure no other users are running AyaNova. \r\n"+
					"  \r\n"+
					"2. Copy the unaltered text from between the -=-=-=-=-=-  below to the Windows clipboard   \r\n"+
					"(highlight the text, right-click, select Copy).  \r\n"+
					" \r\n"+
					"3. Log in as the AyaNova Administrator  \r\n"+
					"(default login is manager with password letmein ). \r\n"+
					"  \r\n"+
					"4. Select Help->License from the main menu to open the license key entry window.  \r\n"+
					" \r\n"+
					"5. Select the menu option Paste license key, AyaNova will close. \r\n"+
					"  \r\n"+
					"6. Log into AyaNova as the AyaNova Administrator.  \r\n"+
					" \r\n"+
					" 7. If you receive a LICENSE VIOLATION message, this is because   \r\n"+
					" the number of schedulable user licenses purchased is less than the 4    \r\n"+
					" sample schedulable users.  \r\n"+
					" Erase the trial data or set the sample scheduleable users to In-active. \r\n"+
					" \r\n"+
					"8. You can now erase all trial data and users from the license key entry window\r\nonce a license key has been entered.\r\n"+
					" \r\n"+
					" =-=-=-=-=-=-< LICENSE KEYCODE >-=-=-=-=-=-=- \r\n" +
					kg.Generate() +
					" \r\n"+
                    "=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \r\n"+
					" \r\n";
			}
            else if(sType == "ADD")
            {
                // Uses the same pieces as the new-licence letter in a different order: the details
                // come after the manuals list, then the purchasing note, and the entry steps end
                // at step 5.
                sOut = "Thank you for your additional license purchase!  \r\n\r\n" +
                "Below is your replacement activation key with  \r\n" +
                "instructions for entering it.  \r\n\r\n" +
				"This key replaces your previous key which is no longer required.  \r\n\r\n"+
				"Reminder: no physical product will be shipped to you, this license key \r\n" +
				"fulfills your order in full.  \r\n\r\n\r\n" +
				"HELP AND SUPPORT RESOURCES   \r\n\r\n"+
				"ONLINE:\r\n"+
				"AyaNova web site:  \r\n"+
				"http://www.vendor.example  \r\n\r\n"+
				"Answers to frequently asked questions:   \r\n"+
				"http://www.vendor.example/faqAnswers.htm  \r\n\r\n"+
				"Technical support forum:   \r\n"+
				"http://forum.vendor.example  \r\n\r\n"+
				"Latest AyaNova version update information: \r\n"+
				"http://forum.vendor.example  \r\n\r\n\r\n"+
				"USER MANUALS:\r\n"+
				"AyaNova user manual (tutorials, tips, installation and configuration, networking):   \r\n"+
				"http://www.vendor.example/download.htm  \r\n\r\n"+
				"WBI (Web browser interface) user manual:\r\n"+
				"http://www.vendor.example/wbidownload.htm \r\n\r\n"+
				"QBI (QuickBooks integration) user manual:\r\n"+
				"http://www.vendor.example/qbidownload.htm \r\n\r\n"+
				"PTI (PeachTree integration) user manual:\r\n"+
				"http://www.vendor.example/ptidownload.htm \r\n\r\n\r\n\r\n "+
                LicenseInfo(kg, setType.Value.ToString()) +
				"PURCHASING ADDITIONAL LICENSES   \r\n"+
				"If you wish to purchase additional licenses in future you must use the  \r\n"+
				"same registration name and registered email address used when you purchased this key.  \r\n"+
				"  \r\n"+
                "  \r\n"+
				"HOW TO ENTER YOUR LICENSE KEY  \r\n"+
				"  \r\n"+
				"1. Ensure no other users are running AyaNova. \r\n"+
				"  \r\n"+
				"2. Copy the unaltered text from between the -=-=-=-=-=-  below to the Windows clipboard   \r\n"+
				"(highlight the text, right-click, select Copy).  \r\n"+
				" \r\n"+
				"3. Log in as the AyaNova Administrator  \r\n"+
				"(default login is manager with password letmein ). \r\n"+
				"  \r\n"+
				"4. Select Help->License from the main menu to open the license key entry window.  \r\n"+
				" \r\n"+
				"5. Select the menu option Paste license key, AyaNova will close. \r\n"+
                "  \r\n"+
                " \r\n"+
                " =-=-=-=-=-=-< LICENSE KEYCODE >-=-=-=-=-=-=- \r\n" +
                kg.Generate() +
                " \r\n"+
				"=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \r\n"+
                " \r\n";
            } else
            {
                // A missing expiry only raises a warning; the key is still produced with Expires
                // set to today, so LicenseInfo prints no expiry for it.
                if( bExpiry == false )
                {
                    MessageBox.Show("WARNING: A licensed trial should have an expiry date");
                }
                // This letter's marker line reads "LICENSE KEY", while the other two use "LICENSE
                // KEYCODE".
                sOut = "Thank you for evaluating AyaNova \r\n" +
					"  \r\n" +
					"Below is your temporary license key with instructions for entry into the \r\n" +
					"trial of AyaNova v3 that you previously downloaded from our website.  \r\n" +
					"  \r\n" +
					"  \r\n" +
					"HELP AND SUPPORT RESOURCES   \r\n\r\n"+
					"ONLINE:\r\n"+
					"AyaNova web site:  \r\n"+
					"http://www.vendor.example  \r\n\r\n"+
					"Answers to frequently asked questions:   \r\n"+
					"http://www.vendor.example/faqAnswers.htm  \r\n\r\n"+
					"Technical support forum:   \r\n"+
					"http://forum.vendor.example  \r\n\r\n"+
					"Latest AyaNova version update information: \r\n"+
					"http://forum.vendor.example  \r\n\r\n\r\n"+
					"USER MANUALS:\r\n"+
					"AyaNova user manual (tutorials, tips, installation and configuration, networking):   \r\n"+
					"http://www.vendor.example/download.htm  \r\n\r\n"+
					"WBI (Web browser interface) user manual:\r\n"+
					"http://www.vendor.example/wbidownload.htm \r\n\r\n"+
					"QBI (QuickBooks integration) user manual:\r\n"+
					"http://www.vendor.example/qbidownload.htm \r\n\r\n"+
					"PTI (PeachTree integration) user manual:\r\n"+
					"http://www.vendor.example/ptidownload.htm \r\n\r\n"+
					" \r\n"+
					" \r\n"+
					"" +
					LicenseInfo(kg, setType.Value.ToString()) +
					"HOW TO ENTER YOUR LICENSE KEY  \r\n"+
					"  \r\n"+
					"1. Ensure no other users are running AyaNova. \r\n"+
					"  \r\n"+
					"2. Copy the unaltered text from between the -=-=-=-=-=-  below to the Windows clipboard   \r\n"+
					"(highlight the text, right-click, select Copy).  \r\n"+
					" \r\n"+
					"3. Log in as the AyaNova Administrator  \r\n"+
					"(default login is manager with password letmein ). \r\n"+
					"  \r\n"+
					"4. Select Help->License from the main menu to open the license key entry window.  \r\n"+
					" \r\n"+
					"5. Select the menu option Paste license key, AyaNova will close. \r\n"+
					"  \r\n"+
					"6. Log into AyaNova as the AyaNova Administrator.  \r\n"+
					" \r\n"+
					" 7. If you receive a LICENSE VIOLATION message, this is because   \r\n"+
					" the number of schedulable user licenses purchased is less than the 4    \r\n"+
					" sample schedulable users.  \r\n"+
					" Erase the trial data or set the sample scheduleable users to In-active. \r\n"+
					" \r\n"+
					"8. You can now erase all trial data and users from the license key entry window\r\nonce a license key has been entered.\r\n"+
					" \r\n"+
					" \r\n"+
					" =-=-=-=-=-=-< LICENSE KEY >-=-=-=-=-=-=- \r\n" +
					kg.Generate() +
					" \r\n"+
                    "=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \r\n"+
                    " \r\n";
            }

            // SelectAll must come before Copy, because TextBox.Copy puts only the selected text on
            // the clipboard; this copies the whole letter, not just the key.
            edOut.Text = sOut;
            edOut.SelectAll();
            edOut.Copy();

        }

        /// <summary>
        /// Builds the details block from the KeyGen's properties. stype is the option set's Value
        /// as text and only decides which expiry wording is used.
        /// </summary>
        private string LicenseInfo(KeyGen kg, string stype)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("LICENSE DETAILS\r\n");
            sb.Append("This key must be installed by: ");
            sb.Append(kg.InstallableUntil.ToString());
            sb.Append("\r\n");
            // Only the date parts are compared, so a time of day on the expiry does not matter. An
            // expiry picked for today's date is left out, just like a blank one.
            if (DateTime.Today.Date != kg.Expires.Date)
            {
                // LICENSETRIAL gets the evaluation wording; NEW or ADD with a real expiry get the
                // pending-payment wording.
                if (stype == "LICENSETRIAL")
                {
                    sb.Append("*** This has been provided for temporary evaluation purposes only *** \r\n");
                    sb.Append("This key will stop working after: " + kg.Expires.ToString() + "\r\n");
                }
                else
                {
                    sb.Append("This license key is provided for temporary use pending payment.\r\n");
                    sb.Append("The key will stop working after: " + kg.Expires.ToString() + "\r\n");
                    sb.Append("\r\n");
                    sb.Append("A permanent license key will be sent to you when payment \r\n"+
                        "has been received and processed.  There will be no extensions or \r\n"+
                        "exceptions.  Please send in payment early enough to allow for \r\n"+
                        "mail and processing time to ensure uninterrupted use of AyaNova. \r\n");
                }
                sb.Append("\r\n");
            }
            sb.Append("Registered to: ");
            sb.Append(kg.RegisteredTo);
            sb.Append("\r\n");

            sb.Append("Schedulable users: ");
            // Append(int) writes the count in decimal, e.g. "Schedulable users: 5" for the
            // default.
            sb.Append(kg.ScheduleableUsers);
            sb.Append("\r\n");

            sb.Append("QuickBooks interface optional add on: ");
            // Each option prints YES when set; otherwise the text starts with a space before "Not
            // purchased".
            sb.Append(kg.FeatureQuickBooksInterface ? "YES" : " Not purchased");
            sb.Append("\r\n");

            sb.Append("PeachTree interface optional add on: ");
            sb.Append(kg.FeaturePeachTreeInterface ? "YES" : " Not purchased");
            sb.Append("\r\n");

            sb.Append("Web interface optional add on: ");
            sb.Append(kg.FeatureWebInterface ? "YES" : " Not purchased");
            sb.Append("\r\n\r\n");

            return sb.ToString();
        }

        private void mnuReadKey_Click(object sender, System.EventArgs e)
        {
             // KeyReader gets the whole box, which may be the full letter from Generate or a key
             // typed or pasted in by hand.
             KeyReader kr = new KeyReader(edOut.Text);
             // When the key is not valid, only Status is shown and no other field is read.
             if( !kr.IsValid )
             {
                 MessageBox.Show(kr.Status);
                 return;
             }

            string sExp = "Expires: n/a";
            // A null Expires shows as n/a; otherwise the cast turns the value into a DateTime for
            // the message.
            if( kr.Expires != null )
                sExp = "Expires: " + (DateTime)kr.Expires;

             MessageBox.Show("Key is OK:\r\n" + sExp +
                 "\r\n" + kr.RegisteredTo + 
                 "\r\n" + kr.ScheduleableUsers + 
                 "\r\n" + kr.Generated +
                 "\r\nInstallable: " + kr.Installable);
        }

        private void btn31Days_Click(object sender, System.EventArgs e)
        {
            // DateTime.Now keeps the time of day, so a click at 14:30 sets the expiry to 14:30 on
            // the day 31 days later.
            dtExpires.Value = DateTime.Now.AddDays(31);
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // DBNull leaves the editor blank, which mnGenerateKey_Click treats as no expiry and
            // passes to KeyGen as today's date.
            dtExpires.Value = DBNull.Value;
        }
	}
}
