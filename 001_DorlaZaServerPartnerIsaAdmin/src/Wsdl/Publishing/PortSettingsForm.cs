/*
 * A fixed dialog that hosts PortSettingsControl with OK and Cancel buttons. The caller supplies a
 * list row through PortListItem. OK reads the control's Settings, copies name, path, ACL and a
 * Yes/No flag into subitems 1 to 4, stores the object in Tag, and closes. Cancel closes without
 * touching the row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing
{
	public class PortSettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		public PortSettingsControl portSettingsControl;

		/// <summary>
		///	Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Must be set before OK is clicked, and the row needs at least five subitems.
		/// </summary>
		private System.Windows.Forms.ListViewItem portListItem = null;

		public PortSettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.portSettingsControl = new PortSettingsControl();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.SuspendLayout();
			// 
			// portSettingsControl
			// 
			this.portSettingsControl.Location = new System.Drawing.Point(0, 0);
			this.portSettingsControl.Name = "portSettingsControl";
			this.portSettingsControl.Size = new System.Drawing.Size(384, 184);
			this.portSettingsControl.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(220, 204);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 204);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(-8, 192);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(396, 4);
			this.lineFrame1.TabIndex = 3;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// PortSettingsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(386, 234);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.portSettingsControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PortSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Port Settings - ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PortSettingsForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.ListViewItem PortListItem
		{
			set
			{
				portListItem = value;
			}
		}


		private void PortSettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			return;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The getter normalizes the name and folder and maps "(none)" to an empty ACL.
			PortSettings ps = this.portSettingsControl.Settings;
			portListItem.SubItems[1].Text = ps.publicNameOrIP;
			portListItem.SubItems[2].Text = ps.wsdlPort.settings.virtualPath;
			portListItem.SubItems[3].Text = ps.wsdlPort.settings.acl;			
			portListItem.SubItems[4].Text = ps.wsdlPort.settings.wsdlAccess? "Yes" : "No";
			// Tag keeps the same object the control mutated, so later reads of the row see these
			// values.
			portListItem.Tag = ps;
			this.Close();
		}
	}

}
