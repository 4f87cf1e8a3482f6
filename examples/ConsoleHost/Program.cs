using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Monitoring;
using DorlaZa.Server.Partner.Isa.Admin.General;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using ListControl = DorlaZa.Server.Partner.Isa.Admin.Util.ListControl;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace ConsoleHost
{
	/// <summary>
	/// Does the management console's part: the installer's registration, then one command per entry
	/// point of the plug-in's COM classes, printing what each returns and hosting the controls in a Form.
	/// </summary>
	public class Program
	{
		const string USAGE =
@"usage: ConsoleHost <command> [arguments]
  register [configPort [listenerPort [logFolder]]]   write the settings and COM registrations
  unregister
  status | start | stop
  publish | publish-secure | library | import | export | wsi-tests
  filter-settings | error-templates | refresh-all
  reporting-on | reporting-off | reporting
  policies | statistics | monitoring | report       (windows)
  system-logs | audit-logs | product-info
  open-log <file> | download-log <file> | delete-log <file>";

		/// <summary>
		/// Windows Forms and the hosted COM controls expect a single-threaded apartment, and Show
		/// runs its form on this thread.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine(USAGE);
				// A missing command exits with 1, as an unknown one does below. Every handled
				// command returns 0.
				return 1;
			}
			// This is built for every command, so its constructor runs even for register and
			// unregister.
			InterfaceController controller = new InterfaceController();
			switch (args[0])
			{
				case "register":
					// The defaults are config port 5080, listener port 5090 and logs under
					// xwalllogs in the temp folder. int.Parse throws FormatException on a
					// non-numeric port, before anything is written.
					Register(args.Length > 1 ? int.Parse(args[1]) : 5080,
						args.Length > 2 ? int.Parse(args[2]) : 5090,
						args.Length > 3 ? args[3] : Path.Combine(Path.GetTempPath(), "xwalllogs"));
					Console.WriteLine("registered");
					break;
				case "unregister":
					Unregister();
					Console.WriteLine("unregistered");
					break;
				case "status": Console.WriteLine(controller.ServiceStatus); break;
				case "start": Console.WriteLine(controller.StartService(true)); break;
				case "stop": Console.WriteLine(controller.StartService(false)); break;
				case "publish":
					Console.WriteLine(controller.StartPublishWebServiceWizard());
					Console.WriteLine("published: " + controller.PublishWebServiceWizardResult);
					break;
				case "publish-secure":
					Console.WriteLine(controller.StartPublishSecureWebServiceWizard());
					Console.WriteLine("published: " + controller.PublishWebServiceWizardResult);
					break;
				case "library": Console.WriteLine(controller.ViewEditWsdlLibrary()); break;
				case "import": Console.WriteLine(controller.Import()); break;
				case "export": Console.WriteLine(controller.Export()); break;
				case "wsi-tests": Console.WriteLine(controller.ConfigureWsiProfileTests()); break;
				case "filter-settings": Console.WriteLine(controller.EditFilterSettings()); break;
				case "error-templates": controller.ManageErrorTemplates(); break;
				case "refresh-all": Console.WriteLine(controller.RefreshAll()); break;
				case "reporting-on": controller.EnableReporting(true); Console.WriteLine(controller.IsReportingEnabled()); break;
				case "reporting-off": controller.EnableReporting(false); Console.WriteLine(controller.IsReportingEnabled()); break;
				case "reporting": Console.WriteLine(controller.IsReportingEnabled()); break;
				case "policies":
				case "statistics":
					ListControl list = new ListControl();
					// The second argument picks what the list shows, and the list is filled before
					// the window opens.
					list.SetContextMenuParameters(true, args[0] == "policies" ? "WSDL_POLICIES" : "STATISTICS");
					list.RefreshList();
					Show(list, args[0]);
					break;
				case "monitoring": Show(new MonitoringScreen(), args[0]); break;
				case "report": Show(new ReportView(), args[0]); break;
				case "system-logs": PrintLogs(new XWallConfig().GetSystemLogs()); break;
				case "audit-logs": PrintLogs(new XWallConfig().GetAuditLogs()); break;
				// These three commands need a file argument; without one, args[1] throws
				// IndexOutOfRangeException.
				case "open-log": Console.WriteLine(new XWallConfig().OpenLogFile(args[1])); break;
				case "download-log": new XWallConfig().DownloadLog(args[1]); break;
				case "delete-log": new XWallConfig().DeleteLog(args[1]); break;
				case "product-info":
					XIsaGeneralInfo info = new XWallConfig().GetXIsaGeneralInfo();
					if (info == null)
					{
						Console.WriteLine("(none)");
						break;
					}
					Console.WriteLine("version: " + info.version + ", licensee: " + info.licensee + ", serial: " + info.serialNum + ", model: " + info.fsModel + ", expires: " + info.licenseExp);
					// ToArray(typeof(string)) throws InvalidCastException if any feature is not a
					// string.
					Console.WriteLine("available: " + String.Join(", ", (string[]) info.XAvailableFeatures.ToArray(typeof(string))));
					Console.WriteLine("supported: " + String.Join(", ", (string[]) info.XSupportedFeatures.ToArray(typeof(string))));
					break;
				default:
					Console.WriteLine(USAGE);
					return 1;
			}
			return 0;
		}

		/// <summary>
		/// What an installer and regasm do: the settings the plug-in reads, the configuration service's
		/// entry (its ImagePath is the stand-in's exe), and the classes' COM registration functions.
		/// </summary>
		public static void Register(int configPort, int listenerPort, string logFolder)
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			// Keys under HKEY_LOCAL_MACHINE can only be written with administrator rights.
			// CreateSubKey opens a key that already exists, so register can be run again.
			RegistryKey key = Registry.LocalMachine.CreateSubKey(Constant.REG_CONFIG_PATH);
			key.SetValue("Config Port", configPort);
			key.SetValue("Listener Port", listenerPort);
			key.Close();

			string install = here;
			// This walks up from the exe's folder to the first folder holding
			// 001_DorlaZaServerPartnerIsaAdmin\UI_HTMLs. If no ancestor has it, GetDirectoryName
			// of the root gives null and Path.Combine throws ArgumentNullException.
			while (!Directory.Exists(Path.Combine(Path.Combine(install, "001_DorlaZaServerPartnerIsaAdmin"), "UI_HTMLs")))
				install = Path.GetDirectoryName(install);
			key = Registry.LocalMachine.CreateSubKey(Constant.REG_ISA_PATH);
			key.SetValue(Constant.ISA_PATH, Path.Combine(install, "001_DorlaZaServerPartnerIsaAdmin"));
			key.Close();

			// CreateDirectory makes every missing level and leaves existing folders as they are.
			Directory.CreateDirectory(Path.Combine(Path.Combine(Path.Combine(logFolder, "xmlserver"), "logging"), "audit"));
			Directory.CreateDirectory(Path.Combine(Path.Combine(Path.Combine(logFolder, "xmlserver"), "logging"), "system"));
			key = Registry.LocalMachine.CreateSubKey(Constant.REG_XWALL_PATH);
			key.SetValue("Path", logFolder);
			key.Close();

			// The service's entry is written straight into the registry; no service is created
			// through the service control manager.
			key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\" + Constant.SERVICE_NAME);
			key.SetValue("ImagePath", Path.Combine(here, "ConfigService.exe"));
			key.Close();

			// These call the classes' own COM registration functions, as regasm would.
			InterfaceController.RegisterFunction(typeof(InterfaceController));
			XWallConfig.RegisterFunction(typeof(XWallConfig));
			ListControl.RegisterFunction(typeof(ListControl));
			MonitoringScreen.RegisterFunction(typeof(MonitoringScreen));
		}

		public static void Unregister()
		{
			// This undoes only the COM registrations and the service entry; the settings keys and
			// log folders written by Register stay.
			InterfaceController.UnregisterFunction(typeof(InterfaceController));
			XWallConfig.UnregisterFunction(typeof(XWallConfig));
			ListControl.UnregisterFunction(typeof(ListControl));
			MonitoringScreen.UnregisterFunction(typeof(MonitoringScreen));
			// With false, a missing service key is not an error.
			Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\" + Constant.SERVICE_NAME, false);
		}

		static void Show(Control control, string title)
		{
			Form form = new Form();
			form.Text = title;
			form.Size = new System.Drawing.Size(800, 600);
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			// This blocks until the form is closed, so the command ends only then.
			Application.Run(form);
		}

		static void PrintLogs(ArrayList logs)
		{
			// Each entry is cast to IsaLogInfo, and any other type throws InvalidCastException.
			foreach (IsaLogInfo log in logs)
				Console.WriteLine(log.Name + "\t" + log.FileName);
		}
	}
}
