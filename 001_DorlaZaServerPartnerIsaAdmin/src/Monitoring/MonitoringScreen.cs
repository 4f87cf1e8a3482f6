/*
 * Shows every monitored port from the configuration service as a stacked, scrollable page, with
 * name labels, a MonitoringListControl and a separator line for each port. The constructor checks
 * the service and the license, and only then calls InitMonitoringScreen, which requests the
 * monitors once and lays out all controls in one pass. The class is exposed to COM under a fixed
 * class id, and its static register and unregister functions add and remove two category subkeys
 * under that id in the machine registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using UtilityLibrary.Wizards;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
	/// <summary>
	/// Summary description for MonitoringScreen.
	/// </summary>
	[
	ComVisible(true),
	Guid("EDF467F4-DF0A-4e20-95C4-4B7A67283FA7"),
	ClassInterface(ClassInterfaceType.AutoDispatch),
	ComSourceInterfaces(typeof(MonitoringScreenEvents))
	]
	public class MonitoringScreen : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private XWallConfig config = null;

		/// <summary>
		/// When ServiceAlert returns true, or the license dialog is cancelled, the constructor
		/// returns early and the control stays empty. Accepting the dialog continues to
		/// InitMonitoringScreen without re-reading LicenseEnabled.
		/// </summary>
		public MonitoringScreen()
		{
			if (Utility.ServiceAlert())
			{
				return;
			}
			if (! Utility.LicenseEnabled)
			{
				Util.Utility.Alert(this, "Please load the license");
				// The using block disposes the dialog once its result has been read.
				using (General.ImportLicense license = new General.ImportLicense())
				if (license.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}
			}
			InitMonitoringScreen();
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

		/// <summary>
		/// Returns an autosized label at the given position; bold is used for captions and regular
		/// for values.
		/// </summary>
		private System.Windows.Forms.Label CreateLabel(string labelText, bool bold,
			int XCoord, int YCoord)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();

			//set bolded or default font
			if (bold)
				label.Font = new Font("Microsoft Sans Sarif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			else
				label.Font = new Font("Microsoft Sans Sarif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			label.Location = new Point(XCoord, YCoord);
			label.AutoSize = true;
			label.Text = labelText;
			return label;
		}

		#region Component Designer generated code
		/* added 0713 */
		private void InitMonitoringScreen()
		{
			IsaMonitoredPolicy[] policies = null;
			config = Utility.XWConfig;

			// If the monitor request throws, the error is reported and a single message label
			// replaces the page; this path returns before AutoScroll and Size are set.
			try {
				policies = config.getMonitors();
			} catch (Exception e) {
				Utility.Error(this, "Monitoring info request failed.", e);
				this.SuspendLayout();
				System.Windows.Forms.Label noneLabel = new System.Windows.Forms.Label();
				noneLabel.Font = new Font("Microsoft Sans Sarif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				noneLabel.Location = new Point(16, 32);
				noneLabel.AutoSize = true;
				noneLabel.Text = "Monitoring info request failed.";
				this.Controls.Add(noneLabel);
				this.ResumeLayout();
				return;
			}
			this.SuspendLayout();
			
			// A null or empty policy array gives a single placeholder label instead of any lists.
			if ((policies == null) || (policies.Length <= 0))
			{
				System.Windows.Forms.Label noneLabel = new System.Windows.Forms.Label();
				noneLabel.Font = new Font("Microsoft Sans Sarif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				noneLabel.Location = new Point(16, 32);
				noneLabel.AutoSize = true;
				noneLabel.Text = "No WSDL Policy to monitor.";
				this.Controls.Add(noneLabel);
			}
			else
			{
				System.Windows.Forms.Label label = null;
				MonitoringListControl pnlList = null;

				// Captions sit at x 16 and values 120 pixels further right; the first list starts
				// at y 60, below the three label rows at 8, 24 and 40 plus a 4-pixel gap.
				int labelXcoord = 16;
				int labelValueXcoord = labelXcoord + 120;
				int labelYcoord = 8;

				int pnlListYcoord = labelYcoord + 48 + 4;
				
				int count = 0;

				//policy labels
				string policyLabel = "Policy: ";
				//web service labels	
				string serviceLabel = "WSDL Service: ";
				//port labels
				string portLabel = "Port: ";

				int adjustHeight = 0;

				LineFrame line = null;

				foreach (IsaMonitoredPolicy policy in policies)
				{
					foreach (IsaMonitoredService service in policy.services)
					{
						// Each port gets its own block, so a service with two ports repeats the
						// policy and service labels.
						foreach (IsaMonitoredPort port in service.ports)
						{
							//policy label
							label = CreateLabel(policyLabel, true, labelXcoord,
								labelYcoord);
							this.Controls.Add(label);
							
							//policy label value
							label = CreateLabel(policy.name, false, labelValueXcoord,
								labelYcoord);
							this.Controls.Add(label);
							
							//service
							label = CreateLabel(serviceLabel, true, labelXcoord, labelYcoord + 16);
							this.Controls.Add(label);
							
							//service value
							label = CreateLabel(service.name, false, labelValueXcoord,
								labelYcoord + 16);
							this.Controls.Add(label);
							
							//port
							label = CreateLabel(portLabel, true, labelXcoord, labelYcoord + 32);
							this.Controls.Add(label);
							
							//port value
							label = CreateLabel(port.name, false, labelValueXcoord,
								labelYcoord + 32);
							this.Controls.Add(label);
							
							//create the list of monitored operations for the port
							pnlList =
								new MonitoringListControl(policy.name, service.name, port);
							pnlList.Location = new Point(labelXcoord, pnlListYcoord);
							// AdjustSize must run before Height is read below, otherwise the step
							// would use the designer height of 200.
							pnlList.AdjustSize();
							this.Controls.Add(pnlList);
							
							//increment y coords and counter
							adjustHeight = 52 + pnlList.Height + 16;

							// Each block advances by 52 + list height + 16: a list of 87 pixels
							// moves the labels from 8 to 163 and the list origin from 60 to 215.
							labelYcoord = labelYcoord + adjustHeight;
							pnlListYcoord = pnlListYcoord + adjustHeight;

							count ++;
							
							//indicator
							line = new LineFrame();
							// The separator sits 10 pixels above the next block's labels, at 153
							// in that example, just below the list that ends at 147.
							line.Location = new System.Drawing.Point(labelXcoord, labelYcoord - 10);
							line.Name = "lineFrame1";
							line.Size = new System.Drawing.Size(532, 4);
							line.TabStop = false;
							this.Controls.Add(line);
						}
					}
				}
			}
			// The fixed size together with AutoScroll lets the page scroll when the stacked blocks
			// run past 528 pixels.
			this.AutoScroll = true;
			this.Name = "MonitoringScreen";
			this.Size = new System.Drawing.Size(552, 528); 
			this.ResumeLayout(false);
		}
		#endregion

		#region ComInit
		/// <summary>
		/// Required method for COM registration
		/// This method is called by regasm to register this Control for use from COM
		/// register this Control under both versions of OCX Control
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			
			// Any failure is shown in a message box rather than propagated to the caller.
			try
			{
				// The key path embeds this class's Guid attribute value, so the two must be
				// changed together.
				RegistryKey regKey1 = Registry.LocalMachine.CreateSubKey(
					@"SOFTWARE\Classes\CLSID\{EDF467F4-DF0A-4e20-95C4-4B7A67283FA7}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				if (regKey1 == null)
				{
					System.Windows.Forms.MessageBox.Show("regKey1 is null");
					return;
				}
				// Writes a value named "@" with data "0" under each category key; a null key from
				// CreateSubKey stops the method with a message box.
				regKey1.SetValue("@", "0");

				RegistryKey regKey2 = Registry.LocalMachine.CreateSubKey(
					@"SOFTWARE\Classes\CLSID\{EDF467F4-DF0A-4e20-95C4-4B7A67283FA7}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
				if (regKey2 == null)
				{
					System.Windows.Forms.MessageBox.Show("regKey2 is null");
					return;
				}
				regKey2.SetValue("@", "0");
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message +"\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Required method for COM registration
		/// This method is called by regasm to unregister this Control for use from COM
		/// unregister this Control under both versions of OCX Control
		/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			
			// Deletes both category subkeys; any exception, such as one for a missing key, is
			// discarded.
			try {
				Registry.LocalMachine.DeleteSubKeyTree(
					@"SOFTWARE\Classes\CLSID\{EDF467F4-DF0A-4e20-95C4-4B7A67283FA7}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				Registry.LocalMachine.DeleteSubKeyTree(
					@"SOFTWARE\Classes\CLSID\{EDF467F4-DF0A-4e20-95C4-4B7A67283FA7}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
			} catch(Exception) {
				
			}
		}
		#endregion ComInit
	}
}
