/*
 * A WinForms user control that edits one port's publishing settings: public name or IP, folder,
 * ACL group and the WSDL access flag. The Settings setter fills the controls from a PortSettings
 * object. The getter writes normalized control values back into that same object, creating one if
 * none was set. Edits to the name or folder boxes rebuild a read-only site preview, whose scheme
 * depends on IsSecurePublish, so set that flag before the user types.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing
{
	public class PortSettingsControl : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.CheckBox wsdlAccess;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox site;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.TextBox folder;
		public System.Windows.Forms.TextBox publicNameOrIp;
		private System.Windows.Forms.Label publicNameOrIpHelpText;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.ComboBox acl;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		private bool isSecurePublish = false;
		private PortSettings portSettings = null;

		public PortSettingsControl()
		{
			InitializeComponent();
			// The list always starts with "(none)" at index 0, followed by Utility.ACLs; the
			// Settings getter turns "(none)" back into an empty string.
			acl.Items.Clear();
			acl.Items.Add("(none)");

			foreach(string s in Utility.ACLs)
			{
				acl.Items.Add(s);
			}
			acl.SelectedIndex = 0;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		public bool IsSecurePublish
		{
			set
			{
				isSecurePublish = value;
			}
		}
		public PortSettings Settings
		{
			get
			{
				// The getter changes and returns the instance given to the setter, so the caller's
				// object sees the new values.
				if( portSettings == null)
					portSettings = new PortSettings();
				string pn = CorrectPublicName();
				string p = CorrectFolder();

				portSettings.publicNameOrIP = pn;
				portSettings.wsdlPort.settings.virtualPath = p;
				portSettings.wsdlPort.settings.acl = acl.Items[acl.SelectedIndex] as String;
				// An empty ACL round-trips: the setter finds no item equal to "" and leaves index
				// 0, "(none)", selected.
				if(portSettings.wsdlPort.settings.acl.Equals("(none)"))
				{
					portSettings.wsdlPort.settings.acl = String.Empty;

				}
				portSettings.wsdlPort.settings.wsdlAccess = wsdlAccess.Checked;
				return portSettings;
			}
			set
			{
				portSettings = value;
				if( portSettings == null)
					return;
						
				this.publicNameOrIp.Text = portSettings.publicNameOrIP;
				this.folder.Text = portSettings.wsdlPort.settings.virtualPath;
				// Resetting first means an ACL not in the list falls back to "(none)".
				this.acl.SelectedIndex = 0;
				for(int i=0; i < this.acl.Items.Count; i++)
				{
					if(this.acl.Items[i].ToString().Equals( portSettings.wsdlPort.settings.acl ) )
					{
						this.acl.SelectedIndex = i;
						break;
					}
				}
				wsdlAccess.Checked = portSettings.wsdlPort.settings.wsdlAccess;
			}

		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.wsdlAccess = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.site = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.folder = new System.Windows.Forms.TextBox();
			this.publicNameOrIp = new System.Windows.Forms.TextBox();
			this.publicNameOrIpHelpText = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.acl = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// wsdlAccess
			// 
			this.wsdlAccess.Location = new System.Drawing.Point(88, 168);
			this.wsdlAccess.Name = "wsdlAccess";
			this.wsdlAccess.Size = new System.Drawing.Size(144, 16);
			this.wsdlAccess.TabIndex = 49;
			this.wsdlAccess.Text = "Enable &WSDL access";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(40, 142);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(40, 16);
			this.label13.TabIndex = 43;
			this.label13.Text = "&Group:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// site
			// 
			this.site.Enabled = false;
			this.site.Location = new System.Drawing.Point(88, 116);
			this.site.Name = "site";
			this.site.ReadOnly = true;
			this.site.Size = new System.Drawing.Size(280, 20);
			this.site.TabIndex = 42;
			this.site.Text = "";
			this.site.VisibleChanged += new System.EventHandler(this.site_VisibleChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 118);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 41;
			this.label7.Text = "Site:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(392, 28);
			this.label6.TabIndex = 40;
			this.label6.Text = "Based on your selection, request sent to this site (host header value) will be a" +
				"ccepted";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 39;
			this.label5.Text = "&Folder:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// folder
			// 
			this.folder.Location = new System.Drawing.Point(88, 52);
			this.folder.Name = "folder";
			this.folder.Size = new System.Drawing.Size(280, 20);
			this.folder.TabIndex = 46;
			this.folder.Text = "";
			this.folder.TextChanged += new System.EventHandler(this.folder_TextChanged);
			// 
			// publicNameOrIp
			// 
			this.publicNameOrIp.Location = new System.Drawing.Point(88, 24);
			this.publicNameOrIp.Name = "publicNameOrIp";
			this.publicNameOrIp.Size = new System.Drawing.Size(280, 20);
			this.publicNameOrIp.TabIndex = 45;
			this.publicNameOrIp.Text = "";
			this.publicNameOrIp.TextChanged += new System.EventHandler(this.publicNameOrIp_TextChanged);
			// 
			// publicNameOrIpHelpText
			// 
			this.publicNameOrIpHelpText.Location = new System.Drawing.Point(0, 4);
			this.publicNameOrIpHelpText.Name = "publicNameOrIpHelpText";
			this.publicNameOrIpHelpText.Size = new System.Drawing.Size(396, 16);
			this.publicNameOrIpHelpText.TabIndex = 38;
			this.publicNameOrIpHelpText.Text = "Only requests for this public name or IP will be forwarded to the published site" +
				".";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 37;
			this.label3.Text = "Public &Domain:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// acl
			// 
			this.acl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.acl.Location = new System.Drawing.Point(88, 140);
			this.acl.Name = "acl";
			this.acl.Size = new System.Drawing.Size(280, 21);
			this.acl.TabIndex = 47;
			// 
			// PortSettingsControl
			// 
			this.Controls.Add(this.acl);
			this.Controls.Add(this.wsdlAccess);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.site);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.folder);
			this.Controls.Add(this.publicNameOrIp);
			this.Controls.Add(this.publicNameOrIpHelpText);
			this.Controls.Add(this.label3);
			this.Name = "PortSettingsControl";
			this.Size = new System.Drawing.Size(388, 184);
			this.VisibleChanged += new System.EventHandler(this.PortSettingsControl_VisibleChanged);
			this.Load += new System.EventHandler(this.PortSettingsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Trims, then strips one leading and one trailing slash, e.g. " /pub/ " becomes "pub".
		/// Blank input or a lone "/" gives an empty string.
		/// </summary>
		private string CorrectPublicName()
		{
			string pn = publicNameOrIp.Text.Trim();
			if(pn.Length == 0 || pn.Trim().Equals("/"))
			{
				return string.Empty;
			}
			//remove leading slash
			if(pn[0] == '/')
			{
				pn = pn.Substring(1);
			}
			//remove traling slash
			if(pn[pn.Length - 1] == '/')
				pn = pn.Substring(0, pn.Length - 1);
			return pn;
		}

		/// <summary>
		/// Gives a non-empty folder exactly one added leading slash after removing one: "docs" and
		/// "/docs" both become "/docs", while "//docs" stays "//docs". Blank stays empty.
		/// </summary>
		private string CorrectFolder()
		{
			string f = folder.Text.Trim();
			if(f.Length == 0)
			{
				return string.Empty;
			}
			//remove leading slash
			if(f[0] == '/')
			{
				f = f.Substring(1);
			}
			//add start slash
			f = "/" + f;
			return f;
		}
		private void publicNameOrIp_TextChanged(object sender, System.EventArgs e)
		{
			if(publicNameOrIp.Text.Length == 0)
			{
				site.Text = string.Empty;
				return;
			}
			string pr;
			if(isSecurePublish)
				pr = "https://";
			else
				pr = "http://";

			string pn = CorrectPublicName();
			string f = CorrectFolder();
			if(folder.Text.Trim().Length == 0)
			{
				site.Text = pr + pn + "/";
				return;
			}

			site.Text = pr + pn + f;
		}

		private void folder_TextChanged(object sender, System.EventArgs e)
		{
			// Unlike the name handler, an empty name leaves the existing preview untouched instead
			// of clearing it.
			if(publicNameOrIp.Text.Length == 0)
				return;
			string pr;
			if(isSecurePublish)
				pr = "https://";
			else
				pr = "http://";

			string pn = CorrectPublicName();
			string f = CorrectFolder();
			if(folder.Text.Trim().Length == 0)
			{
				site.Text = pr + pn + "/";
				return;
			}

			site.Text = pr + pn + f;
		}

		private void site_VisibleChanged(object sender, System.EventArgs e)
		{
			// Recomputes the preview when the site box is shown, picking up an IsSecurePublish
			// value set after typing.
			publicNameOrIp_TextChanged(null, null);
		}

		private void PortSettingsControl_Load(object sender, System.EventArgs e)
		{
			
		}

		private void PortSettingsControl_VisibleChanged(object sender, System.EventArgs e)
		{
		}

	}


}
