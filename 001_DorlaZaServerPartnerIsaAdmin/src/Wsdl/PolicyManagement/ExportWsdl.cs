/*
 * Exports a WSDL policy to a zip file the user chooses. On load the group list is filled; OK
 * validates the selection, asks for a save path and then calls exportWsdl, which reads
 * wsdlPolicyID, so WsdlPolicyID has to be set before OK is pressed. exportWsdl first writes each
 * port's current web-listener port back to the configuration service, then asks the service for
 * the zipped WSDL, filtered by the selected groups, and writes those bytes to the chosen file. The
 * form closes only when the export succeeds.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using UtilityLibrary.Wizards;
using FPCLib;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	public class ExportWsdl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton ExportAllOperationsRadioButton;
		private System.Windows.Forms.ListBox AclListBox;
		private System.Windows.Forms.Button ExportWsdlOKButton;
		private System.Windows.Forms.Button ExportWsdlCancelButton;
		private System.Windows.Forms.RadioButton ExportOperationsACL;
		private System.Windows.Forms.SaveFileDialog exportWsdlFileDialog;
		private XWallConfigService.XWallConfig config;
		private FPCArray fpcArray;
		private LineFrame lineFrame1;
		/// <summary>
		/// Writable only through WsdlPolicyID; it is 0 if never set.
		/// </summary>
		private int wsdlPolicyID;
		public int WsdlPolicyID
		{
			set { wsdlPolicyID = value; }
		}
		/// <summary>
		/// Set only by the save dialog's FileOk handler; while it is null, exportWsdl returns
		/// false.
		/// </summary>
		private string fileSaveLocation = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExportWsdl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			config = Utility.XWConfig;
			fpcArray = Utility.FpcArray;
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
			this.ExportAllOperationsRadioButton = new System.Windows.Forms.RadioButton();
			this.ExportOperationsACL = new System.Windows.Forms.RadioButton();
			this.AclListBox = new System.Windows.Forms.ListBox();
			this.ExportWsdlOKButton = new System.Windows.Forms.Button();
			this.ExportWsdlCancelButton = new System.Windows.Forms.Button();
			this.exportWsdlFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.SuspendLayout();
			// 
			// ExportAllOperationsRadioButton
			// 
			this.ExportAllOperationsRadioButton.Location = new System.Drawing.Point(12, 12);
			this.ExportAllOperationsRadioButton.Name = "ExportAllOperationsRadioButton";
			this.ExportAllOperationsRadioButton.Size = new System.Drawing.Size(200, 16);
			this.ExportAllOperationsRadioButton.TabIndex = 0;
			this.ExportAllOperationsRadioButton.Text = "Export &All Operations";
			// 
			// ExportOperationsACL
			// 
			this.ExportOperationsACL.Location = new System.Drawing.Point(12, 44);
			this.ExportOperationsACL.Name = "ExportOperationsACL";
			this.ExportOperationsACL.Size = new System.Drawing.Size(252, 16);
			this.ExportOperationsACL.TabIndex = 1;
			this.ExportOperationsACL.Text = "Export Operations based on following &Groups:";
			this.ExportOperationsACL.CheckedChanged += new System.EventHandler(this.ExportOperationsACL_CheckedChanged);
			// 
			// AclListBox
			// 
			this.AclListBox.Location = new System.Drawing.Point(25, 68);
			this.AclListBox.Name = "AclListBox";
			this.AclListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.AclListBox.Size = new System.Drawing.Size(215, 95);
			this.AclListBox.TabIndex = 2;
			// 
			// ExportWsdlOKButton
			// 
			this.ExportWsdlOKButton.Location = new System.Drawing.Point(80, 188);
			this.ExportWsdlOKButton.Name = "ExportWsdlOKButton";
			this.ExportWsdlOKButton.TabIndex = 3;
			this.ExportWsdlOKButton.Text = "OK";
			this.ExportWsdlOKButton.Click += new System.EventHandler(this.ExportWsdlOKButton_Click);
			// 
			// ExportWsdlCancelButton
			// 
			this.ExportWsdlCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ExportWsdlCancelButton.Location = new System.Drawing.Point(164, 188);
			this.ExportWsdlCancelButton.Name = "ExportWsdlCancelButton";
			this.ExportWsdlCancelButton.TabIndex = 4;
			this.ExportWsdlCancelButton.Text = "Cancel";
			this.ExportWsdlCancelButton.Click += new System.EventHandler(this.ExportWsdlCancelButton_Click);
			// 
			// exportWsdlFileDialog
			// 
			this.exportWsdlFileDialog.DefaultExt = "zip";
			this.exportWsdlFileDialog.FileName = "ExportedWsdl.zip";
			this.exportWsdlFileDialog.Filter = "ZIP Files|*.zip";
			this.exportWsdlFileDialog.Title = "Export WSDL";
			this.exportWsdlFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.exportWsdlFileDialog_FileOk);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(-4, 176);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(260, 4);
			this.lineFrame1.TabIndex = 5;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// ExportWsdl
			// 
			this.AcceptButton = this.ExportWsdlOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ExportWsdlCancelButton;
			this.ClientSize = new System.Drawing.Size(250, 223);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.ExportWsdlCancelButton);
			this.Controls.Add(this.ExportWsdlOKButton);
			this.Controls.Add(this.AclListBox);
			this.Controls.Add(this.ExportOperationsACL);
			this.Controls.Add(this.ExportAllOperationsRadioButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportWsdl";
			this.ShowInTaskbar = false;
			this.Text = "Export Wsdl";
			this.Load += new System.EventHandler(this.ExportWsdl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public void InitializeExportWsdlValues()
		{
			// The list starts disabled and is enabled only by choosing the group radio button.
			ExportAllOperationsRadioButton.Checked=true;
			ExportOperationsACL.Checked=false;
			AclListBox.Enabled=false;
			FPCArray fpcArray = Utility.FpcArray;
			// (none) is the first item; exportWsdl maps it to an empty string.
			AclListBox.Items.Add("(none)");
			foreach(string acl in Utility.ACLs)
			{
				AclListBox.Items.Add(acl);
			}		
		}

		public bool validateInput()
		{
			// With the group option chosen, the list's Text is the selected item's text, so the
			// check fails when nothing is selected.
			if(AclListBox.Enabled)
			{
				if(AclListBox.Text==null || AclListBox.Text.Trim().Length==0)
				{
					return false;
				}
			}
			return true;
		}

		public bool exportWsdl()
		{
			if (fileSaveLocation == null || fileSaveLocation.Trim().Length == 0)
			{
				return false;
			}
			// An empty array is sent for the export-all case; otherwise each selected group is one
			// element.
			string[] acls = null;
			if (AclListBox.Enabled)
			{
				IEnumerator selectedObjects = AclListBox.SelectedItems.GetEnumerator();
				// Example: selecting (none) and Admins gives the array { "", "Admins" }.
				acls = new string[AclListBox.SelectedItems.Count];
				int iSelected = 0;

				while(selectedObjects.MoveNext())
				{
					string acl = ((string)selectedObjects.Current);
					if (acl.Trim().Equals("(none)"))
						acls[iSelected++] = string.Empty;
					else
						acls[iSelected++] = acl;
				}
			}
			else // export all
				acls = new string[0];			
			

			IsaWsdlPolicy wsdlPolicy = config.getWsdlPolicy(wsdlPolicyID);

			// modify ports as per events/alerts and then export wsdl
			foreach(IsaWsdlService service in wsdlPolicy.services)
			{
				foreach(IsaWsdlPort port in service.ports)
				{
					// get the web listener
					string webListenerName = Utility.GetWebListenerName(wsdlPolicyID, port.ID);
					IFPCWebListener p_o_WebListener = fpcArray.RuleElements.WebListeners.Item(webListenerName);
					// get the port the web listener is listening on
					int webListenerPort;
					// The SSL port takes precedence when set: SSLPort 443 with TCPPort 80 gives
					// 443, while SSLPort 0 gives the TCP port.
					if (p_o_WebListener.Properties.SSLPort > 0)
						webListenerPort = p_o_WebListener.Properties.SSLPort;
					else
						webListenerPort = p_o_WebListener.Properties.TCPPort;
										
					// update the port node if it has changed
					IsaWsdlPortSettings settings = (IsaWsdlPortSettings)port.settings;
					settings.port = webListenerPort;
					
					// use port.ID just to redundantly verify that it matches the node's ID
					// in case we have messed up the flow logic
					IsaConfigError error = config.updateWsdlPort(port.ID, settings);
					if (error.errorCode != 0)
					{
						Utility.Error(this, Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
						return false;
					}
				}
			}

			byte[] zippedWsdl = config.exportWsdl(wsdlPolicyID, acls);
			// FileMode.Create overwrites any existing file at the chosen path.
			FileStream file = new FileStream(fileSaveLocation, FileMode.Create, FileAccess.Write);
			BinaryWriter bw = new BinaryWriter(file);
			bw.Write(zippedWsdl);
			bw.Close();

			System.Windows.Forms.MessageBox.Show(this, "Wsdl File Exported Successfully", "WSDL File Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

			return true;
		}

		private void ExportWsdlOKButton_Click(object sender, System.EventArgs e)
		{
			if(!validateInput())
			{
				Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return;
			}

			// A cancelled dialog leaves fileSaveLocation unchanged; if it was never set,
			// exportWsdl returns false and the form stays open.
			exportWsdlFileDialog.ShowDialog();
			Cursor.Current = Cursors.WaitCursor;
			if (exportWsdl())
				Close();
			Cursor.Current = Cursors.Default;
		}

		private void exportWsdlFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			fileSaveLocation = exportWsdlFileDialog.FileName;
		}

		private void ExportWsdlCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		private void ExportWsdl_Load(object sender, System.EventArgs e)
		{
			InitializeExportWsdlValues();
		}

		private void ExportOperationsACL_CheckedChanged(object sender, System.EventArgs e)
		{
			// Choosing the all-operations button clears this one, which disables the list again.
			if (ExportOperationsACL.Checked == true)
			{
				AclListBox.Enabled = true;
			}
			else
			{
				AclListBox.Enabled = false;
			}
		}
	}
}
