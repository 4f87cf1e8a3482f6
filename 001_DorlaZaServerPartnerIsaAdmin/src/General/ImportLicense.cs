using System;
using System.Drawing;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;

namespace DorlaZa.Server.Partner.Isa.Admin.General
{
	/// <summary>
	/// Licence import dialog, opened when the service reports no licence. It shows the system ID
	/// that a licence is issued for and sends the chosen licence file to the service. The result is
	/// OK only when the service accepted the licence; every other way out is Cancel.
	/// </summary>
	public class ImportLicense : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox SystemIdTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox LicenseFileTextBox;
		private System.Windows.Forms.Button BrowseButton;
		private System.Windows.Forms.Button ImportLicenseOKButton;
		private System.Windows.Forms.Button ImportLicenseCancelButton;
		private System.Windows.Forms.OpenFileDialog licenseFileDialog;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;

		private System.ComponentModel.Container components = null;

		public ImportLicense()
		{
			InitializeComponent();
			config = Utility.XWConfig;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this.SystemIdTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.LicenseFileTextBox = new System.Windows.Forms.TextBox();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.ImportLicenseOKButton = new System.Windows.Forms.Button();
			this.ImportLicenseCancelButton = new System.Windows.Forms.Button();
			this.licenseFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "System ID:";
			// 
			// SystemIdTextBox
			// 
			this.SystemIdTextBox.Location = new System.Drawing.Point(88, 12);
			this.SystemIdTextBox.Name = "SystemIdTextBox";
			this.SystemIdTextBox.ReadOnly = true;
			this.SystemIdTextBox.Size = new System.Drawing.Size(288, 20);
			this.SystemIdTextBox.TabIndex = 1;
			this.SystemIdTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "&License file:";
			// 
			// LicenseFileTextBox
			// 
			this.LicenseFileTextBox.Location = new System.Drawing.Point(88, 44);
			this.LicenseFileTextBox.Name = "LicenseFileTextBox";
			this.LicenseFileTextBox.Size = new System.Drawing.Size(208, 20);
			this.LicenseFileTextBox.TabIndex = 3;
			this.LicenseFileTextBox.Text = "";
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(304, 43);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.TabIndex = 4;
			this.BrowseButton.Text = "&Browse...";
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 78);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(392, 4);
			this.lineFrame1.TabIndex = 5;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// ImportLicenseOKButton
			// 
			this.ImportLicenseOKButton.Location = new System.Drawing.Point(216, 90);
			this.ImportLicenseOKButton.Name = "ImportLicenseOKButton";
			this.ImportLicenseOKButton.TabIndex = 6;
			this.ImportLicenseOKButton.Text = "Import";
			this.ImportLicenseOKButton.Click += new System.EventHandler(this.ImportLicenseOKButton_Click);
			// 
			// ImportLicenseCancelButton
			// 
			this.ImportLicenseCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ImportLicenseCancelButton.Location = new System.Drawing.Point(304, 90);
			this.ImportLicenseCancelButton.Name = "ImportLicenseCancelButton";
			this.ImportLicenseCancelButton.TabIndex = 7;
			this.ImportLicenseCancelButton.Text = "Cancel";
			// 
			// licenseFileDialog
			// 
			this.licenseFileDialog.Filter = "All files (*.*)|*.*";
			this.licenseFileDialog.Title = "Select License File";
			// 
			// ImportLicense
			// 
			this.AcceptButton = this.ImportLicenseOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ImportLicenseCancelButton;
			this.ClientSize = new System.Drawing.Size(386, 123);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SystemIdTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.LicenseFileTextBox);
			this.Controls.Add(this.BrowseButton);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.ImportLicenseOKButton);
			this.Controls.Add(this.ImportLicenseCancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportLicense";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Load License";
			this.Load += new System.EventHandler(this.ImportLicense_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ImportLicense_Load(object sender, System.EventArgs e)
		{
			try
			{
				SystemIdTextBox.Text = config.systemIDForLicense();
			}
			catch (Exception ex)
			{
				Utility.Error(this, "Config call failed.", ex);
			}
		}

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			if (licenseFileDialog.ShowDialog(this) == DialogResult.OK)
				LicenseFileTextBox.Text = licenseFileDialog.FileName;
		}

		/// <summary>
		/// Sends the licence file to the service. The dialog closes with OK only when the service
		/// accepts it; a refusal or a failure is shown and the dialog stays open.
		/// </summary>
		private void ImportLicenseOKButton_Click(object sender, System.EventArgs e)
		{
			if (LicenseFileTextBox.Text.Trim().Length == 0)
			{
				Utility.Error(this, "Please select a license file.");
				return;
			}

			IsaConfigError configError;
			try
			{
				string sourceName;
				byte[] license = Utility.ReadFileBytes(LicenseFileTextBox.Text, out sourceName);
				if (license == null)
					return;
				configError = config.importLicense(license);
			}
			catch (Exception ex)
			{
				Utility.Error(this, "Config call failed.", ex);
				return;
			}

			if (configError.errorCode != 0)
			{
				Utility.Error(this, Message.ConfigErrorMessages[configError.errorCode], configError.reason);
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
