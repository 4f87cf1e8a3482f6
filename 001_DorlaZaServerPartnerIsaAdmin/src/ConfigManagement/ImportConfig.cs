/*
 * Imports a configuration archive the user picks, together with a password. Import reads the zip
 * twice. The first pass reads each entry through, refuses any whose name matches none of the known
 * kinds, and counts entries to size the progress bar. The second pass extracts each entry to a
 * temporary folder and sends it, by name, to the configuration service, to the Windows registry
 * through CreateRegKeys, or to the firewall rule-element collections. Any exception stops the
 * import with an error message and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using UtilityLibrary.Wizards;
using ICSharpCode.SharpZipLib.Zip;
using FPCLib;

using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.ConfigManagement
{
	public class ImportConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.OpenFileDialog importFileDialog;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox ImportFileNameTextBox;
		private System.Windows.Forms.TextBox ImportPasswordTextBox;
		private System.Windows.Forms.Button ImportBrowseButton;
		private System.Windows.Forms.Button ImportOKButton;
		private System.Windows.Forms.Button ImportCancelButton;
		/// <summary>
		/// Configuration service client taken from Utility when the form is built; Import uses it
		/// to list policies and to export and import configuration.
		/// </summary>
		private XWallConfigService.XWallConfig config;
		private LineFrame lineFrame1;
		/// <summary>
		/// Checked by default; when cleared, entries routed to the isa, wl, event or alert branches
		/// are still extracted but not applied.
		/// </summary>
		private System.Windows.Forms.CheckBox importFirewallPolicies;
		/// <summary>
		/// Hidden until Import starts; its Value is doneAmount as a percentage of totalAmount.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ImportConfig()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			config = Utility.XWConfig;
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
			this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ImportFileNameTextBox = new System.Windows.Forms.TextBox();
			this.ImportPasswordTextBox = new System.Windows.Forms.TextBox();
			this.ImportBrowseButton = new System.Windows.Forms.Button();
			this.ImportOKButton = new System.Windows.Forms.Button();
			this.ImportCancelButton = new System.Windows.Forms.Button();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.importFirewallPolicies = new System.Windows.Forms.CheckBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// importFileDialog
			// 
			this.importFileDialog.FileName = "config.zip";
			this.importFileDialog.Filter = "ZIP files (*.zip)|*.zip|All files (*.*)|*.*";
			this.importFileDialog.Title = "Select File to import...";
			this.importFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.ImportFileDialog_FileOk);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "&File*:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "&Password*:";
			// 
			// ImportFileNameTextBox
			// 
			this.ImportFileNameTextBox.Location = new System.Drawing.Point(111, 10);
			this.ImportFileNameTextBox.Name = "ImportFileNameTextBox";
			this.ImportFileNameTextBox.Size = new System.Drawing.Size(160, 20);
			this.ImportFileNameTextBox.TabIndex = 1;
			this.ImportFileNameTextBox.Text = "";
			// 
			// ImportPasswordTextBox
			// 
			this.ImportPasswordTextBox.Location = new System.Drawing.Point(111, 40);
			this.ImportPasswordTextBox.Name = "ImportPasswordTextBox";
			this.ImportPasswordTextBox.PasswordChar = '*';
			this.ImportPasswordTextBox.Size = new System.Drawing.Size(160, 20);
			this.ImportPasswordTextBox.TabIndex = 3;
			this.ImportPasswordTextBox.Text = "";
			// 
			// ImportBrowseButton
			// 
			this.ImportBrowseButton.Location = new System.Drawing.Point(280, 9);
			this.ImportBrowseButton.Name = "ImportBrowseButton";
			this.ImportBrowseButton.TabIndex = 2;
			this.ImportBrowseButton.Text = "&Browse...";
			this.ImportBrowseButton.Click += new System.EventHandler(this.ImportBrowseButton_Click);
			// 
			// ImportOKButton
			// 
			this.ImportOKButton.Location = new System.Drawing.Point(196, 108);
			this.ImportOKButton.Name = "ImportOKButton";
			this.ImportOKButton.TabIndex = 5;
			this.ImportOKButton.Text = "OK";
			this.ImportOKButton.Click += new System.EventHandler(this.ImportOKButton_Click);
			// 
			// ImportCancelButton
			// 
			this.ImportCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ImportCancelButton.Location = new System.Drawing.Point(280, 108);
			this.ImportCancelButton.Name = "ImportCancelButton";
			this.ImportCancelButton.TabIndex = 6;
			this.ImportCancelButton.Text = "Cancel";
			this.ImportCancelButton.Click += new System.EventHandler(this.ImportCancelButton_Click);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(-4, 96);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(392, 4);
			this.lineFrame1.TabIndex = 7;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// importFirewallPolicies
			// 
			this.importFirewallPolicies.Checked = true;
			this.importFirewallPolicies.CheckState = System.Windows.Forms.CheckState.Checked;
			this.importFirewallPolicies.Location = new System.Drawing.Point(8, 76);
			this.importFirewallPolicies.Name = "importFirewallPolicies";
			this.importFirewallPolicies.Size = new System.Drawing.Size(156, 16);
			this.importFirewallPolicies.TabIndex = 4;
			this.importFirewallPolicies.Text = "Import Firewall Policies";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 108);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(180, 23);
			this.progressBar.TabIndex = 8;
			this.progressBar.Visible = false;
			// 
			// ImportConfig
			// 
			this.AcceptButton = this.ImportOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ImportCancelButton;
			this.ClientSize = new System.Drawing.Size(362, 135);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.importFirewallPolicies);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.ImportCancelButton);
			this.Controls.Add(this.ImportOKButton);
			this.Controls.Add(this.ImportBrowseButton);
			this.Controls.Add(this.ImportPasswordTextBox);
			this.Controls.Add(this.ImportFileNameTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportConfig";
			this.ShowInTaskbar = false;
			this.Text = "Import";
			this.ResumeLayout(false);

		}
		#endregion

		private void OpenFileDialogBox()
		{
			importFileDialog.ShowDialog();
		}

		/// <summary>
		/// Runs only when the user confirms a file, so cancelling the dialog leaves the text box as
		/// it was.
		/// </summary>
		private void ImportFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ImportFileNameTextBox.Text = importFileDialog.FileName;
		}

		private void ImportBrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialogBox();
		}

		// import
		private void ImportOKButton_Click(object sender, System.EventArgs e)
		{
			// The dialog closes only on success; on failure Import has already shown an error, so
			// the user can correct the input and retry.
			if (Import())
				Close();
		}

		/// <summary>
		/// Method to validate input
		/// </summary>
		/// <returns>If validation fails, it returns false, else true</returns>
		private bool ValidateInput()
		{
			// Whitespace-only text counts as missing for both fields.
			if(ImportFileNameTextBox.Text == null ||
				ImportFileNameTextBox.Text.Trim().Equals(""))
			{
				return false;
			}
			if(ImportPasswordTextBox.Text == null ||
				ImportPasswordTextBox.Text.Trim().Equals(""))
			{
				return false;
			}

			return true;
		}

		// extract the zip, update XWall config, the reg settings, and firewall policies
		private bool Import()
		{
			if(!ValidateInput())
			{
				Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}

			Cursor.Current = Cursors.WaitCursor;

			progressBar.Visible = true;

			// totalAmount starts at 2 for the step before the entries, gains 2 per archive entry
			// (extraction and application) and then one per existing WSDL policy. Example: 3
			// entries and 4 policies give 2 + 6 + 4 = 12 steps, about 8 percent each.
			int totalAmount = 2;
			int doneAmount = 0;

			// First pass counts entries so the progress total is known before extraction starts.
			// It also reads each entry through and checks its kind, so a corrupt entry or one of no
			// known kind is refused before any policy is deleted.
			ZipInputStream zipInputStream = null;
			ZipEntry entry = null;
			try
			{
				zipInputStream = new ZipInputStream(File.OpenRead(ImportFileNameTextBox.Text.Trim()));
				byte[] checkData = new byte[2048];
				while((entry = zipInputStream.GetNextEntry()) !=  null)
				{
					// checkData is only a scratch buffer; its contents are discarded.
					while (zipInputStream.Read(checkData, 0, checkData.Length) > 0)
					{
					}
					// The pattern is unanchored, so a name only has to contain one of these words;
					// the second pass tests the same words with IndexOf.
					if (!System.Text.RegularExpressions.Regex.IsMatch(entry.Name, "xwall|reg|isa|wl|event|alert"))
					{
						throw new Exception("Bad import data.");
					}
					totalAmount += 2;
				}
				zipInputStream.Close();
				zipInputStream = null;

				// The stream is reopened because ZipInputStream reads forward only and the first
				// pass has consumed it.
				zipInputStream = new ZipInputStream(File.OpenRead(ImportFileNameTextBox.Text.Trim()));
			}
			catch(Exception ex)
			{
				if (zipInputStream != null)
					zipInputStream.Close();
				progressBar.Visible = false;
				Cursor.Current = Cursors.Default;
				Utility.Error(this, ex.Message, ex);
				return false;
			}
			// fullSaveLocation is the absolute form of the temporary folder, used below as the
			// prefix every extracted path must keep.
			String fileSaveLocation = Utility.GetTemporaryFolder() + Path.DirectorySeparatorChar;
			String fullSaveLocation = Path.GetFullPath(fileSaveLocation);
			entry = null;

			try
			{
				// Policies are fetched before any entry is applied, so the list holds those that
				// existed before the import; these are the ones deleted when an xwall entry is
				// applied.
				IsaWsdlPolicyItem[] policies = config.getWsdlPolicies();
				totalAmount += policies.Length;

				FPCPolicyRules policyRules = Utility.FpcArray.ArrayPolicy.PolicyRules;
				FPCWebListeners webListeners = Utility.FpcArray.RuleElements.WebListeners;
				FPCEventDefinitions eventDefinitions = Utility.FpcArray.RuleElements.EventDefinitions;
				FPCAlerts alerts = Utility.FpcArray.Alerts;

				progressBar.Value = (doneAmount * 100) / totalAmount;
				doneAmount++;

				while((entry = zipInputStream.GetNextEntry()) !=  null)
				{
					// A name such as ../x resolves outside the temporary folder, fails the prefix
					// test and stops the import with Bad import data.
					String extractFilePath = Path.GetFullPath(fileSaveLocation + entry.Name);
					if (!extractFilePath.StartsWith(fullSaveLocation, StringComparison.OrdinalIgnoreCase))
					{
						throw new Exception("Bad import data.");
					}
					int size;
					// The copy loop stops when the bytes read reach the entry's recorded size or
					// when Read returns 0. Example: 5000 bytes are read as 2048, 2048 and 904;
					// after the last read readSoFar is 5000, so that chunk is written and the loop
					// ends.
					long fileSize = entry.Size;
					FileStream streamWriter = File.Create(extractFilePath);
					byte[] data = new byte[2048];
					long readSoFar = 0;
					while (true)
					{
						size = zipInputStream.Read(data, 0, data.Length);
						readSoFar += size;
						if (size > 0)
						{
							if (readSoFar == fileSize)
							{
								streamWriter.Write(data, 0, size);
								break;
							}
							streamWriter.Write(data, 0, size);
						}
						else
						{
							break;
						}
					}
					streamWriter.Close();

					progressBar.Value = (doneAmount * 100) / totalAmount;
					doneAmount++;

					// Names are tested in this order and the first match wins, so a name
					// containing both xwall and reg is treated as xwall.
					if (entry.Name.IndexOf("xwall") != -1)
					{
						// The service first takes the file on its own, so a wrong password or a bad
						// file is refused before any existing policy is deleted. The configuration
						// saved beforehand is then put back, so that the existing policies are
						// deleted with their firewall rules before the file is taken for good.
						String currentConfigPath = fileSaveLocation + "current.fsx";
						String password = ImportPasswordTextBox.Text.Trim();
						IsaConfigError error = config.exportConfig(currentConfigPath, password);
						// Each step runs only if the one before returned errorCode 0; the first
						// nonzero code skips the rest and is reported below.
						if (error.errorCode == 0)
							error = config.importConfig(extractFilePath, password);
						if (error.errorCode == 0)
							error = config.importConfig(currentConfigPath, password);
						if (error.errorCode == 0)
						{
							foreach (IsaWsdlPolicyItem policy in policies)
							{
								Utility.DeleteWsdlPolicy(policy.ID);
								progressBar.Value = (doneAmount * 100) / totalAmount;
								doneAmount++;
							}
							error = config.importConfig(extractFilePath, password);
						}
						if (error.errorCode != 0)
						{
							// The nonzero code selects the message from the shared table, and
							// reason carries the service's detail.
							Utility.Error(this, Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
							Cursor.Current = Cursors.Default;
							return false;
						}
					}
					else if (entry.Name.IndexOf("reg") != -1)
					{
						// update Windows registry
						XmlDocument regDocument = new XmlDocument();
						// With no resolver, external resources referenced by the document are not
						// fetched while it loads.
						regDocument.XmlResolver = null;
						regDocument.Load(extractFilePath);
						XmlElement rootElement = regDocument.DocumentElement;
						// CreateSubKey opens the key if it already exists, so values from the file
						// overwrite matching values and leave other values in place.
						RegistryKey configKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config");
						CreateRegKeys(rootElement, configKey);
						if (configKey != null)
							configKey.Close();
					}
					else if (entry.Name.IndexOf("isa") != -1)
					{
						if (importFirewallPolicies.Checked == true)
						{
							// update firewall policies (policy rules)
							policyRules.ImportFromFile(extractFilePath, 0, string.Empty, false, false, true);
						}
					}
					else if (entry.Name.IndexOf("wl") != -1)
					{
						if (importFirewallPolicies.Checked == true)
						{
							// update firewall policies (web listeners)
							webListeners.ImportFromFile(extractFilePath, 0, string.Empty, false, false, true);
						}
					}
					else if (entry.Name.IndexOf("event") != -1)
					{
						if (importFirewallPolicies.Checked == true)
						{
							// update firewall policies (event monitoring definitions)
							eventDefinitions.ImportFromFile(extractFilePath, 0, string.Empty, false, false, true);
						}
					}
					else if (entry.Name.IndexOf("alert") != -1)
					{
						if (importFirewallPolicies.Checked == true)
						{
							// update firewall policies (alert definitions)
							alerts.ImportFromFile(extractFilePath, 0, string.Empty, false, false, true);
						}
					}
					else
					{
						throw new Exception("Bad import data.");
					}

					progressBar.Value = (doneAmount * 100) / totalAmount;
					doneAmount++;

				}
				// Set to 100 directly because the counted total can include steps that never run,
				// such as policy deletions when no xwall entry is present.
				progressBar.Value = 100;
			}
			catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;
				Utility.Error(this, ex.Message, ex);
				return false;
			}
			finally
			{
				// Runs on every exit from the try, including the early return after a service
				// error.
				zipInputStream.Close();
			}

			Cursor.Current = Cursors.Default;
			Utility.Alert(this, "Import successful.");
			return true;
		}

		/// <summary>
		/// Walks the XML recursively: value children become named values on regKey, and key
		/// children become subkeys that a recursive call fills before they are closed. Example: a
		/// key named A holding a value n of type int with text 5 creates subkey A with the integer
		/// value n = 5. Any other type, or int text that does not parse, throws and stops the
		/// import.
		/// </summary>
		private void CreateRegKeys(XmlElement element, RegistryKey regKey)
		{
			// A null subkey or a missing element ends this branch without writing anything.
			if (regKey == null || element == null)
				return;

			foreach(XmlElement child in element.ChildNodes)
			{
				if (child.Name.Equals("value"))
				{
					string name = child.GetAttribute("name");
					string type = child.GetAttribute("type");
					string val = child.InnerText;

					if (type.Equals("int"))
					{
						regKey.SetValue(name, int.Parse(val));
					}
					else if (type.Equals("string"))
					{
						regKey.SetValue(name, val);
					}
					else
					{
						throw new Exception("Bad import data.");
					}
				}
				else if (child.Name.Equals("key"))
				{
					RegistryKey childKey = regKey.CreateSubKey(child.GetAttribute("name"));
					CreateRegKeys(child, childKey);
					if (childKey != null)
						childKey.Close();
				}
			}
		}

		private void ImportCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
