using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorlaZa.Tests
{
	/// <summary>
	/// What every test stands on, as an installation would have it: the settings written by the example's
	/// register step (free loopback ports, a log folder), the firewall stand-in's store and TEMP in a fresh
	/// folder, and the configuration service stand-in started as the service.
	/// </summary>
	public class ServiceFixture : IDisposable
	{
		public string Folder;
		public string LogFolder;
		public int ConfigPort;
		public int ListenerPort;

		public ServiceFixture()
		{
			Folder = Path.Combine(Path.GetTempPath(), "dorlazatests" + System.Diagnostics.Process.GetCurrentProcess().Id);
			LogFolder = Path.Combine(Folder, "logs");
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("TEMP", Folder);
			Environment.SetEnvironmentVariable("FPC_STORE", Path.Combine(Folder, "fpc.xml"));
			ConfigPort = FreePort();
			ListenerPort = FreePort();
			ConsoleHost.Program.Register(ConfigPort, ListenerPort, LogFolder);
			// An installation starts with no rule map; one left by an earlier run names rules and policy IDs of a
			// firewall store and a service that are gone, and would be taken for this run's.
			Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Constant.REG_MAPPING_PATH, false);
			Service.Start();
			WaitForAnswer();
		}

		public ServiceController Service
		{
			get { return new ServiceController(Constant.SERVICE_NAME); }
		}

		public XWallConfig Config
		{
			get { return new XWallConfig(ConfigPort); }
		}

		public void WaitForAnswer()
		{
			for (DateTime end = DateTime.Now.AddSeconds(60); ; Thread.Sleep(100))
			{
				try
				{
					Config.licensed();
					return;
				}
				catch (Exception)
				{
					if (DateTime.Now > end)
						throw;
				}
			}
		}

		/// <summary>A name no other test uses: the prefix and eight hex digits.</summary>
		public static string Unique(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>The path of a sample file in stubs/uddi-sample.</summary>
		public static string Sample(string name)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "stubs")))
				dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "stubs", "uddi-sample", name);
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			if (Service.Status == ServiceControllerStatus.Running)
				Service.Stop();
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}
	}

	[CollectionDefinition("Service")]
	public class ServiceCollection : ICollectionFixture<ServiceFixture>
	{
	}
}
