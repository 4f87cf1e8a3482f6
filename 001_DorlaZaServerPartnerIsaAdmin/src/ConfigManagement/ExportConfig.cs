/*
 * A modal Windows Forms dialog that packs configuration into one ZIP file. On OK, Export checks
 * the file name and two matching passwords. It writes the config service's password-protected
 * export and an XML dump of a registry subtree to temporary files. If the checkbox is ticked, it
 * also exports firewall rules, their distinct web listeners, an alert and an event definition
 * through FPCLib. Each temporary path is collected in a StringCollection and then zipped by bare
 * file name into the chosen file, with the progress bar moved after each step.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Microsoft.Win32;
using System.Xml;
using FPCLib;

namespace DorlaZa.Server.Partner.Isa.Admin.ConfigManagement
{
	public class ExportConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button ImportCancelButton;
		private System.Windows.Forms.Button ImportOKButton;
		private System.Windows.Forms.Button ImportBrowseButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.SaveFileDialog exportFileDialog;
		private System.Windows.Forms.TextBox ExportPasswordTextBox;
		private System.Windows.Forms.TextBox ExportFileNameTextBox;
		/// <summary>
		/// Configuration service object taken from Utility.XWConfig in the constructor; Export
		/// reads the WSDL policy list and writes the encrypted config through it.
		/// </summary>
		XWallConfig config;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ExportConfirmPasswordTextBox;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.CheckBox exportFirewallPolicies;
		
		private System.ComponentModel.Container components = null;
		private ProgressBar progressBar;

		public ExportConfig()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			config = DorlaZa.Server.Partner.Isa.Admin.Util.Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		/// <summary>
		/// Cancel is set as CancelButton and OK as AcceptButton, so Esc and Enter trigger them; the
		/// progress bar starts hidden and the firewall checkbox starts checked.
		/// </summary>
		private void InitializeComponent() {
			this.ImportCancelButton = new System.Windows.Forms.Button();
			this.ImportOKButton = new System.Windows.Forms.Button();
			this.ImportBrowseButton = new System.Windows.Forms.Button();
			this.ExportPasswordTextBox = new System.Windows.Forms.TextBox();
			this.ExportFileNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.ExportConfirmPasswordTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.exportFirewallPolicies = new System.Windows.Forms.CheckBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// ImportCancelButton
			// 
			this.ImportCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ImportCancelButton.Location = new System.Drawing.Point(308, 132);
			this.ImportCancelButton.Name = "ImportCancelButton";
			this.ImportCancelButton.TabIndex = 7;
			this.ImportCancelButton.Text = "Cancel";
			this.ImportCancelButton.Click += new System.EventHandler(this.ImportCancelButton_Click);
			// 
			// ImportOKButton
			// 
			this.ImportOKButton.Location = new System.Drawing.Point(224, 132);
			this.ImportOKButton.Name = "ImportOKButton";
			this.ImportOKButton.TabIndex = 6;
			this.ImportOKButton.Text = "OK";
			this.ImportOKButton.Click += new System.EventHandler(this.ImportOKButton_Click);
			// 
			// ImportBrowseButton
			// 
			this.ImportBrowseButton.Location = new System.Drawing.Point(308, 8);
			this.ImportBrowseButton.Name = "ImportBrowseButton";
			this.ImportBrowseButton.TabIndex = 2;
			this.ImportBrowseButton.Text = "&Browse...";
			this.ImportBrowseButton.Click += new System.EventHandler(this.ImportBrowseButton_Click);
			// 
			// ExportPasswordTextBox
			// 
			this.ExportPasswordTextBox.Location = new System.Drawing.Point(132, 36);
			this.ExportPasswordTextBox.Name = "ExportPasswordTextBox";
			this.ExportPasswordTextBox.PasswordChar = '*';
			this.ExportPasswordTextBox.Size = new System.Drawing.Size(160, 20);
			this.ExportPasswordTextBox.TabIndex = 3;
			this.ExportPasswordTextBox.Text = "";
			// 
			// ExportFileNameTextBox
			// 
			this.ExportFileNameTextBox.Location = new System.Drawing.Point(132, 8);
			this.ExportFileNameTextBox.Name = "ExportFileNameTextBox";
			this.ExportFileNameTextBox.Size = new System.Drawing.Size(160, 20);
			this.ExportFileNameTextBox.TabIndex = 1;
			this.ExportFileNameTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "&Password*:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "&File*:";
			// 
			// exportFileDialog
			// 
			this.exportFileDialog.DefaultExt = "zip";
			this.exportFileDialog.FileName = "config.zip";
			this.exportFileDialog.Filter = "ZIP file (*.zip)|*.zip|All files (*.*)|*.*";
			this.exportFileDialog.Title = "Select Export file name...";
			this.exportFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.exportFileDialog_FileOk);
			// 
			// ExportConfirmPasswordTextBox
			// 
			this.ExportConfirmPasswordTextBox.Location = new System.Drawing.Point(132, 64);
			this.ExportConfirmPasswordTextBox.Name = "ExportConfirmPasswordTextBox";
			this.ExportConfirmPasswordTextBox.PasswordChar = '*';
			this.ExportConfirmPasswordTextBox.Size = new System.Drawing.Size(160, 20);
			this.ExportConfirmPasswordTextBox.TabIndex = 4;
			this.ExportConfirmPasswordTextBox.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(111, 13);
			this.label3.TabIndex = 13;
			this.label3.Text = "&Confirm Password*:";
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 119);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(392, 4);
			this.lineFrame1.TabIndex = 15;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// exportFirewallPolicies
			// 
			this.exportFirewallPolicies.Checked = true;
			this.exportFirewallPolicies.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportFirewallPolicies.Location = new System.Drawing.Point(12, 96);
			this.exportFirewallPolicies.Name = "exportFirewallPolicies";
			this.exportFirewallPolicies.Size = new System.Drawing.Size(156, 16);
			this.exportFirewallPolicies.TabIndex = 5;
			this.exportFirewallPolicies.Text = "Export Firewall Policies";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 132);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(180, 23);
			this.progressBar.TabIndex = 16;
			this.progressBar.Visible = false;
			// 
			// ExportConfig
			// 
			this.AcceptButton = this.ImportOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ImportCancelButton;
			this.ClientSize = new System.Drawing.Size(394, 163);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.exportFirewallPolicies);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.ExportConfirmPasswordTextBox);
			this.Controls.Add(this.ExportPasswordTextBox);
			this.Controls.Add(this.ExportFileNameTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ImportCancelButton);
			this.Controls.Add(this.ImportOKButton);
			this.Controls.Add(this.ImportBrowseButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportConfig";
			this.ShowInTaskbar = false;
			this.Text = "Export";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The dialog's result is ignored; the chosen path reaches the text box only through the
		/// FileOk handler.
		/// </summary>
		private void ImportBrowseButton_Click(object sender, System.EventArgs e) {
			exportFileDialog.ShowDialog();
		}

		private void exportFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			ExportFileNameTextBox.Text = exportFileDialog.FileName;
		}

		/// <summary>
		/// Rejects only null or whitespace-only fields; Export checks afterwards that the passwords
		/// match and are long enough.
		/// </summary>
		private bool ValidateInput() {
			if ((ExportFileNameTextBox.Text == null) || ExportFileNameTextBox.Text.Trim().Equals("")) {
				return false;
			}
			if ((ExportPasswordTextBox.Text == null) || ExportPasswordTextBox.Text.Trim().Equals("")) {
				return false;
			}
			if ((ExportConfirmPasswordTextBox.Text == null) || ExportConfirmPasswordTextBox.Text.Trim().Equals("")) {
				return false;
			}
			return true;
		}

		private bool Export() {
			if (!ValidateInput()) {
				Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}
			// Both sides are trimmed, so "secret1 " and "secret1" count as matching.
			if (!ExportPasswordTextBox.Text.Trim().Equals(ExportConfirmPasswordTextBox.Text.Trim())) {
				Utility.Error(this, "Passwords do not match");
				return false;
			}
			if (ExportPasswordTextBox.Text.Trim().Length < 6) {
				Utility.Error(this, "Password should be of at-least 6 characters");
				return false;
			}

			Cursor.Current = Cursors.WaitCursor;
			progressBar.Visible = true;
			// Base step count before policies are added; the sum is doubled below.
			int total_steps = 4; // xwall fsx , xwall reg, xwall zipping itself, default value

			int step = 0;
			IsaWsdlPolicyItem[] policies = config.getWsdlPolicies() ;
			StringCollection fileCollection = new StringCollection();


			if (exportFirewallPolicies.Checked) {
				total_steps += policies.Length;
			}
			// Example: three policies with the box ticked gives (4+3)*2 = 14, so each progress
			// update is step*100/14.
			total_steps *= 2;

			//xwall fsx
			string fsxPath = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar + "xwall.fsx";
			// The password is trimmed before use; a non-zero errorCode selects its message by
			// index and aborts before anything is zipped.
			IsaConfigError error = config.exportConfig(fsxPath, ExportPasswordTextBox.Text.Trim()) ;
			if (error.errorCode != 0) {
				Utility.Error(this, Constant.Message.ConfigErrorMessages[error.errorCode],error.reason);
				Cursor.Current = Cursors.Default;
				return false;
			}
			fileCollection.Add(fsxPath);
			progressBar.Value = step*100/total_steps;
			step++;


			//xwall reg
			XmlDocument regDoc = new XmlDocument();
			// Root <key> element, later named with the full registry key name and filled
			// recursively by SaveRegistryKey.
			regDoc.LoadXml("<?xml version='1.0' ?><key></key>");
			RegistryKey sub = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Forum Systems\XWall Config");
			regDoc.DocumentElement.SetAttribute("name",sub.Name);
			SaveRegistryKey(sub,regDoc, regDoc.DocumentElement);
			if (sub != null) {
				sub.Close();
			}
			progressBar.Value = step*100/total_steps;
			step++;

			string regPath = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar + "reg.xml";
			regDoc.Save(regPath);
			fileCollection.Add(regPath);

			

			//firewall export
			if (exportFirewallPolicies.Checked) {
				string temp_folder = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar;

				// Keyed by listener name so that a listener shared by several rules is exported
				// only once.
				StringDictionary webListenersDictionary = new StringDictionary();//for exporting unique webListenersDictionary
				int index = 1;
				IFPCWebListeners listeners = Utility.FpcArray.RuleElements.WebListeners;
				IFPCPolicyRules rules = Utility.FpcArray.ArrayPolicy.PolicyRules;

				foreach (IsaWsdlPolicyItem item in policies) {
					IsaWsdlPolicy policyItem = config.getWsdlPolicy(item.ID);
					// Each policy maps to several firewall rule GUIDs; each rule is found by name
					// and exported to isa.N.xml, with N counting on across all policies from 1.
					string[] fpcPolicyItems = Utility.GetFirewallPolicyGuidArray(item.ID);
					foreach(string guid in fpcPolicyItems) {
						string policyname = Utility.GetFirewallPolicyName(guid);
						IFPCPolicyRule rule = (IFPCPolicyRule) rules.Item(policyname);
						string filename = temp_folder + "isa." + index.ToString() + ".xml";
						rule.ExportToFile(filename,0,"","");
						index++;
						string webListenerGuid = ((IFPCRef)rule.WebPublishingProperties.WebListenerUsed).Name;
						if (!webListenersDictionary.ContainsKey(webListenerGuid)) {
							webListenersDictionary.Add(webListenerGuid,webListenerGuid);
						}
						fileCollection.Add(filename);
					}

					// Progress moves once per policy, however many rules it has.
					progressBar.Value = step*100/total_steps;
					step++;
				}

				// Listener files get their own numbering, wl.1.xml, wl.2.xml and so on.
				index = 1;
				foreach(string guid in webListenersDictionary.Values) {
						IFPCWebListener listener = (IFPCWebListener)listeners.Item(guid);
						string filename = temp_folder + "wl." + index.ToString() + ".xml";
						listener.ExportToFile(filename,0,"","");
						index++;
						fileCollection.Add(filename);
				}

				progressBar.Value = step*100/total_steps;
				step++;
			
				//Export the Alert
				IFPCAlert alert = Utility.FpcArray.Alerts.Item("Forum XWall Alert");
				string alertfile = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar + "alert.xml";
				alert.ExportToFile(alertfile,0,"","");
				fileCollection.Add(alertfile);

				progressBar.Value = step*100/total_steps;
				step++;

				//Export the Event
				IFPCEventDefinition eventdef = (IFPCEventDefinition) Utility.FpcArray.RuleElements.EventDefinitions.Item("Forum XWall Event");
				string eventfile = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar + "event.xml";
				eventdef.ExportToFile(eventfile,0,"","");
				fileCollection.Add(eventfile);

				progressBar.Value = step*100/total_steps;
				step++;
			}

			// With the box cleared, total_steps is 8, step is 2 and two files are listed, so
			// Maximum becomes (2+2)*100/8 = 50; the zip loop sets 25 and 37 before the final jump
			// to 50.
			progressBar.Maximum = (fileCollection.Count+step) * 100/total_steps;

			// File.Create overwrites any existing file; SharpZipLib levels run from 0 to 9.
			ZipOutputStream outstream = new ZipOutputStream(File.Create(ExportFileNameTextBox.Text));
			outstream.SetLevel(5);

			foreach(string file in fileCollection) {
				// Each file is read whole into a buffer sized to its length; entries use only the
				// file name, so the archive is flat.
				FileStream sourcestream = File.OpenRead(file);
				byte[] buffer = new byte[sourcestream.Length];
				sourcestream.Read(buffer,0,buffer.Length);
				ZipEntry zipentry = new ZipEntry(Path.GetFileName(file));
				outstream.PutNextEntry(zipentry);
				outstream.Write(buffer, 0, buffer.Length);
				sourcestream.Close();

				progressBar.Value = step*100/total_steps;
				step++;
			}

			outstream.Finish();
			outstream.Close();


			progressBar.Value = progressBar.Maximum;
			Cursor.Current = Cursors.Default;


			Utility.Alert(this,"Export successful.");

			return true;
		}

		/// <summary>
		/// Depth-first copy of a registry key into XML: a null key returns at once, values become
		/// &lt;value name type&gt; elements with their ToString text, and subkeys become nested
		/// &lt;key name&gt; elements.
		/// </summary>
		private void SaveRegistryKey(RegistryKey rk, XmlDocument doc, XmlNode node) {
			if (rk == null) {
				return;
			}
			string[] values = rk.GetValueNames();
			foreach(string value in values) {

				XmlElement xmlval = doc.CreateElement("value");
				xmlval.SetAttribute("name",value);

				object val = rk.GetValue(value);

  				// Strings and 32-bit integers get short type names; any other type is written as
  				// its CLR type name.
  				if (val.GetType() == typeof(System.String)) {
					xmlval.SetAttribute("type","string");
				} else if (val.GetType() == typeof(System.Int32)) {
					xmlval.SetAttribute("type","int");
				} else  {
					xmlval.SetAttribute("type",val.GetType().Name);
				}

				xmlval.InnerText = val.ToString();
				node.AppendChild(xmlval);
			}

			string[] subkeys = rk.GetSubKeyNames();
			foreach(string key in subkeys) {
				XmlElement xmlkey = doc.CreateElement("key");
				xmlkey.SetAttribute("name",key);
				// Subkeys are opened read-only and closed once their subtree has been written.
				RegistryKey currentkey = rk.OpenSubKey(key);
				SaveRegistryKey(currentkey,doc,xmlkey);
				node.AppendChild(xmlkey);
				if (currentkey != null) {
					currentkey.Close();
				}
			}
		}

		private void ImportOKButton_Click(object sender, System.EventArgs e) {
			// The form closes only when Export succeeds, so after an error the user can correct
			// the fields and retry.
			if (Export()) {
				this.Close();
			}
		}

		private void ImportCancelButton_Click(object sender, System.EventArgs e) {
			this.Close();
		}

	}

}
