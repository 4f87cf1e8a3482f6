/*
 * Exposes a COM-visible controller that opens the admin dialogs and starts or stops a Windows
 * service. Most public entry points begin with the same gate. When Utility.ServiceAlert returns
 * true they end at once, and when no license is loaded they offer the license import dialog.
 * Results go back to the COM caller as strings: an empty string covers both success and an early
 * stop, and exception text signals failure in the methods wrapped in try blocks. StartService,
 * WaitForWebServiceResponse and the start timer work together through the shared
 * serviceStartTimeout flag and the cached service_status string.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing;
using DorlaZa.Server.Partner.Isa.Admin.Util;

using System.ServiceProcess;
using System.Diagnostics;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;
using DorlaZa.Server.Partner.Isa.Admin.Monitoring;

namespace DorlaZa.Server.Partner.Isa.Admin
{
	/// <summary>
	/// The Guid is the class's CLSID and appears again in the registry paths of RegisterFunction
	/// and UnregisterFunction, so changing it means changing those paths too. AutoDispatch gives
	/// late-bound callers an IDispatch class interface, and ComSourceInterfaces publishes
	/// InterfaceControllerEvents as the event interface COM clients can sink.
	/// </summary>
	[ComSourceInterfaces(typeof(InterfaceControllerEvents))]
	[ComVisible(true)]
    [Guid("E3373109-65AC-4c65-BDF2-BE9B73B8DFCE")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class InterfaceController : System.ComponentModel.Component
	{
        /// <summary>
        /// StartService enables this Windows Forms timer just before it asks the service to start.
        /// Its Tick handler stops the timer and raises serviceStartTimeout, and its interval is set
        /// in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer serviceStartTimer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the last status string computed by ServiceStatus, StartService or
        /// WaitForWebServiceResponse. StartService returns it unchanged when the service is already
        /// running.
        /// </summary>
        private string service_status	= string.Empty;
        /// <summary>
        /// WaitForWebServiceResponse clears this flag and sets it once the service answers, and the
        /// start timer's Tick handler also sets it.
        /// </summary>
        private bool serviceStartTimeout = false;
        /// <summary>
        /// StartPublishWebServiceWizard sets this to false and StartPublishSecureWebServiceWizard
        /// sets it to true, each right before StartPublishWizard copies it into the form.
        /// </summary>
        private bool isWizardSecurePublish = false;
        /// <summary>
        /// Records the outcome of the last wizard run, which COM callers read back through
        /// PublishWebServiceWizardResult. It keeps its old value if the wizard throws before its
        /// dialog returns.
        /// </summary>
        private bool publishWebServiceWizardResult=false;

		public InterfaceController()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the publish wizard modally and records whether it closed with OK. It returns an
		/// empty string when the dialog ran and the exception message otherwise. A caller tells
		/// failure by the string and the OK/Cancel outcome by PublishWebServiceWizardResult.
		/// </summary>
		private string StartPublishWizard()
		{
			try
			{
				PublishWebServiceForm pwsf = new PublishWebServiceForm();
                // This method never sets the flag itself, so a public entry point must set it
                // before calling here.
                pwsf.SecurePublish = this.isWizardSecurePublish;
				if(pwsf.ShowDialog() == DialogResult.OK)
				{
					publishWebServiceWizardResult = true;
				}
				else
				{
					publishWebServiceWizardResult = false;
				}
				pwsf.Dispose();

				return string.Empty;
			}
			catch(Exception ex)
			{
				return ex.Message;
			}
		} 

        [ComVisible(true)] 
        public string StartPublishWebServiceWizard()
        {
            // This is the gate shared by most entry points. An alert ends the call with an empty
            // string, and a missing license opens the import dialog, where Cancel ends the call
            // and any other result goes on to the wizard.
            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            } 

            // A publishing rule needs a web listener, so with none configured the wizard is not
            // opened and the caller gets an empty string.
            if (Utility.FpcArray.RuleElements.WebListeners.Count == 0)
            {
                Utility.Warn(null, "No Web Listsener exists that can be used to create a Web Service publishing rule.\nUse the Toolbox in Firewall Policy page to create Web Listener");
                return String.Empty;
            }

            // Selects plain, non-secure publishing before the wizard reads the flag.
            this.isWizardSecurePublish = false;
            return this.StartPublishWizard();
        }
        
        /// <summary>
		/// The result returned by the wizard
		/// </summary>
		[ComVisible(true)]
		public bool PublishWebServiceWizardResult
		{
			get
			{
				return publishWebServiceWizardResult;
			}
		}

        

		/// <summary>
		/// Unlike Import and Export, here the gate and the dialog sit inside the try. An exception
		/// anywhere in them comes back as its message instead of propagating to the COM caller.
		/// </summary>
		[ComVisible(true)]
		public string ViewEditWsdlLibrary()
		{
			try
			{
				if(Utility.ServiceAlert())	return String.Empty;
				if(!Utility.LicenseEnabled)
				{
					Utility.Alert(null, "Please load the license");
					using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
					if(forumisalicense.ShowDialog()==DialogResult.Cancel)
					{
						return String.Empty;
					}
				}
				
				Wsdl.Library.EditViewWsdlLibrary viewWsdlLibrary = new Wsdl.Library.EditViewWsdlLibrary();
				viewWsdlLibrary.ShowDialog();
				viewWsdlLibrary.Dispose();
			 }
			catch(Exception ex)
			{
				return ex.Message;
			}

			return string.Empty;
		}

        /// <summary>
        /// Maps the integer from Utility.ServiceRunning onto status strings: 1 gives STARTED, 0
        /// gives STOPPED, and any other value gives PENDING. Each read refreshes service_status.
        /// </summary>
        [ComVisible(true)]
		public string ServiceStatus
		{
			get{ 

				int serviceState = Utility.ServiceRunning;

				if (serviceState == 1)
				{
					//service is running
					service_status = "STARTED";
				}
				else if (serviceState == 0)
				{
					service_status = "STOPPED";
				}
				else
				{
					service_status = "PENDING";
				}

                return service_status;
			}
		}

        /// <summary>
        /// Returns the fixed text "Import Called" after the dialog closes, whatever the user did in
        /// it. Only the gate paths return an empty string, and no try block wraps the dialog.
        /// </summary>
        [ComVisible(true)]
        public string Import()
        {
            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            } 
            DorlaZa.Server.Partner.Isa.Admin.ConfigManagement.ImportConfig importconfig = new DorlaZa.Server.Partner.Isa.Admin.ConfigManagement.ImportConfig();
            importconfig.ShowDialog();
            importconfig.Dispose();
            return "Import Called";
        }

        /// <summary>
        /// Works like Import: it returns "Export Called" after the dialog closes and an empty
        /// string when the gate stops the call.
        /// </summary>
        [ComVisible(true)]
        public string Export()
        {
            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            } 
            DorlaZa.Server.Partner.Isa.Admin.ConfigManagement.ExportConfig exportconfig = new DorlaZa.Server.Partner.Isa.Admin.ConfigManagement.ExportConfig();
            exportconfig.ShowDialog();
            exportconfig.Dispose();

            return "Export Called";
        }

        #region SERVICE methods

        

        /// <summary>
        /// Polls the service until a licensed() call succeeds. Each pass builds a fresh XWallConfig
        /// on Utility.GetConfigPort() and shortens its Timeout to 50 so a single attempt gives up
        /// quickly. Any exception while serviceStartTimeout is still false starts another pass, and
        /// the wait cursor stays up for the whole poll.
        /// </summary>
        private string WaitForWebServiceResponse()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            serviceStartTimeout = false;
            XWallConfig config = null;
            int timeout_old=0;
            while (!serviceStartTimeout)
            {
                try
                {
                    config = new XWallConfig(Utility.GetConfigPort());
                    // Remembers the proxy's own timeout so it can be put back after the poll.
                    timeout_old = config.Timeout;
                    config.Timeout = 50;
                    config.licensed();
                    serviceStartTimeout = true;
                }
                catch (Exception)
                {
                    if (!serviceStartTimeout)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                break;
            }
            
            config.Timeout = timeout_old;
            // The loop only ends after the service answered, which set the flag, so the flag
            // means STARTED here.
            if (serviceStartTimeout)
            {
                service_status = "STARTED";
            }
            else
            {
                service_status = "STOPPED";
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return service_status;
        }

        /// <summary>
        /// With bstart true, the service is started only when ServiceRunning reports 0, the poll is
        /// rerun when it reports 2, and otherwise service_status is left as it was. With bstart
        /// false, the method asks the service to stop and reports STOPPED at once. The returned
        /// strings use the same set as ServiceStatus.
        /// </summary>
        [ComVisible(true)]
        public string StartService(bool bstart)
        {

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            if (bstart)
            {
                int serviceState = Utility.ServiceRunning;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                if (serviceState == 0)
                {
                    
                    ServiceController ctrl = new ServiceController("Forum XWall");
                    // The timer is armed before Start, so its 120000 ms (two minute) interval
                    // covers both the service start and the poll that follows.
                    serviceStartTimer.Enabled = true;
                    ctrl.Start();

                    // Blocks with no time limit until the service control manager reports Running.
                    // The poll below then waits until the service also answers on its
                    // configuration port, which can happen later.
                    ctrl.WaitForStatus(ServiceControllerStatus.Running);

                    service_status = WaitForWebServiceResponse();
                }
                else
                {
                    //wait only while the service is starting
                    if (serviceState == 2)
                    {
                        service_status = WaitForWebServiceResponse();
                    }
                }
            }
            else
            {
              
                ServiceController ctrl = new ServiceController("Forum XWall");
                // Stop only requests the stop, and the status string is set without checking the
                // service's actual state.
                ctrl.Stop();
                service_status = "STOPPED";

            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return service_status;
        }

        /// <summary>
        /// Uses the same gate and web listener check as StartPublishWebServiceWizard, but runs the
        /// wizard in secure publishing mode.
        /// </summary>
        [ComVisible(true)]
        public string StartPublishSecureWebServiceWizard()
        {
            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            }

            if (Utility.FpcArray.RuleElements.WebListeners.Count == 0)
            {
                Utility.Warn(null, "No Web Listsener exists that can be used to create a Web Service publishing rule.\nUse the Toolbox in Firewall Policy page to create Web Listener");
                return String.Empty;
            }

            isWizardSecurePublish = true;
            return StartPublishWizard();
        }

        /// <summary>
        /// Opens the WsiTests dialog. Like ViewEditWsdlLibrary, it returns exception text on
        /// failure and an empty string otherwise.
        /// </summary>
        [ComVisible(true)]
        public string ConfigureWsiProfileTests()
        {
            try
            {
                if (Utility.ServiceAlert()) return String.Empty;
                if (!Utility.LicenseEnabled)
                {
                    Utility.Alert(null, "Please load the license");
                    using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                    if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                    {
                        return String.Empty;
                    }
                }

                Wsdl.Wsi.WsiTests wsiTests = new Wsdl.Wsi.WsiTests();
                wsiTests.ShowDialog();
                wsiTests.Dispose();
                return String.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }


        [ComVisible(true)]
        public string RefreshAll()
        {

            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            }
            
            return "NOT_IMPLEMENTED";
        }

        /// <summary>
        /// Returns the fixed text "Edit Filter Settings" after the dialog closes, or an empty
        /// string when the gate stops the call.
        /// </summary>
        [ComVisible(true)]
        public string EditFilterSettings()
        {
            if (Utility.ServiceAlert()) return String.Empty;
            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return String.Empty;
                }
            }
            DorlaZa.Server.Partner.Isa.Admin.General.EditFilterSettings editFilterSettings = new DorlaZa.Server.Partner.Isa.Admin.General.EditFilterSettings();
            editFilterSettings.ShowDialog();
            editFilterSettings.Dispose();
            return "Edit Filter Settings";
        }

        /// <summary>
        /// Applies the setting on the service first. It stores the setting in the local filter
        /// settings only after the service call succeeds with errorCode 0, so the saved flag holds
        /// only values the service accepted. No service or license gate runs here, and every exit
        /// path restores the default cursor.
        /// </summary>
        [ComVisible(true)]
        public void EnableReporting(bool enable)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            IsaConfigError c;

            try
            {
                c = Utility.XWConfig.configureReporting(enable);
            }
            catch (Exception ex)
            {
                Utility.Error(null, ex.Message);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                return;
            }

            if (c.errorCode != 0)
            {
                //report the error
                Utility.Error(null, Message.ConfigErrorMessages[c.errorCode], c.reason);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                return;
            }

            //save them in the filter settings
            Utility.FilterSettings settings = Utility.GetFilterSettings();
            settings.reporting = enable;
            Utility.SaveFilterSettings(settings);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads only the locally saved filter settings and never asks the service. The result
        /// therefore reflects the last successful EnableReporting call, or whatever
        /// GetFilterSettings otherwise returns.
        /// </summary>
        [ComVisible(true)]
        public bool IsReportingEnabled()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            //load from the filter settings
            Utility.FilterSettings settings = Utility.GetFilterSettings();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return settings.reporting;
        }

        [ComVisible(true)]
        public void ManageErrorTemplates()
        {
            // This entry point returns void, so the gate ends it silently instead of returning an
            // empty string.
            if (Utility.ServiceAlert()) return;

            if (!Utility.LicenseEnabled)
            {
                Utility.Alert(null, "Please load the license");
                using (DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense forumisalicense = new DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense())
                if (forumisalicense.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
            }

            Wsdl.PolicyManagement.ErrorTemplatesList ErrorTemplate = new Wsdl.PolicyManagement.ErrorTemplatesList();
            ErrorTemplate.ShowDialog();
            ErrorTemplate.Dispose();
        }

        #endregion

        /// <summary>
        /// Runs during COM registration of the assembly. It creates two Implemented Categories
        /// subkeys under this class's CLSID in HKLM and writes a value named "@" set to "0" in
        /// each. A null key shows a message box and returns, so the second key is skipped when the
        /// first fails. Other errors are shown with their stack trace rather than failing
        /// registration.
        /// </summary>
        [ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			try
			{
				Microsoft.Win32.RegistryKey regKeyFpcController_1 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{E3373109-65AC-4c65-BDF2-BE9B73B8DFCE}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				if (regKeyFpcController_1 == null)
				{
					MessageBox.Show("regKey1 is null"); 
					return;
				}
				regKeyFpcController_1.SetValue("@", "0");

				Microsoft.Win32.RegistryKey regKeyFpcController_2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{E3373109-65AC-4c65-BDF2-BE9B73B8DFCE}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
				if (regKeyFpcController_2 == null)
				{
					MessageBox.Show("regKey2 is null"); 
					return;
				}
				regKeyFpcController_2.SetValue("@", "0");

				regKeyFpcController_1.Close();
				regKeyFpcController_2.Close();

			} 	
			catch(Exception e)
			{
				MessageBox.Show(e.Message + "\n" + e.StackTrace); 
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.serviceStartTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// serviceStartTimer
			// 
			this.serviceStartTimer.Interval = 120000;
			this.serviceStartTimer.Tick += new System.EventHandler(this.serviceStartTimer_Tick);
		}
		#endregion

		/// <summary>
		/// Runs during COM unregistration. It removes both category keys written by
		/// RegisterFunction and ignores every error, such as a key that is already gone.
		/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			try
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{E3373109-65AC-4c65-BDF2-BE9B73B8DFCE}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{E3373109-65AC-4c65-BDF2-BE9B73B8DFCE}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
			}
			catch(Exception)
			{
			}
		}

        /// <summary>
        /// Fires after the timer interval to mark the start wait as timed out. It also stops the
        /// timer so it fires only once per start.
        /// </summary>
        private void serviceStartTimer_Tick(object sender, System.EventArgs e)
        {
            serviceStartTimer.Stop();
            serviceStartTimeout = true;
        }
	}
}
