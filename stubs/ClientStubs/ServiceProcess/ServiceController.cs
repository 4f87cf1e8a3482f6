// Stand-in for System.ServiceProcess.ServiceController (Mono's throws NotImplementedException): controls the
// one service the plug-in names, the configuration service stand-in. The service is installed when HKLM
// SYSTEM\CurrentControlSet\Services\<name> has an ImagePath, either "mono <path>\ConfigService.exe [args]" or
// the exe path alone (then started with mono). It is Running while the process whose id the stand-in keeps in
// ConfigService.pid beside that exe is alive; Stop() ends that process.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        string name;

        public ServiceController(string name)
        {
            this.name = name;
        }

        /// <summary>The ImagePath split into words (quotes group words); throws when the service is not installed, as Windows does.</summary>
        string[] ImagePath()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + name))
            {
                string path = key == null ? null : key.GetValue("ImagePath") as string;
                if (string.IsNullOrEmpty(path)) throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
                return Regex.Matches(path, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            }
        }

        string PidFile()
        {
            string exe = ImagePath().First(w => w.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)).Replace('\\', Path.DirectorySeparatorChar);
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(exe)), "ConfigService.pid");
        }

        Process Running()
        {
            string pidFile = PidFile();
            int pid;
            if (!File.Exists(pidFile) || !int.TryParse(File.ReadAllText(pidFile).Trim(), out pid)) return null;
            try
            {
                Process process = Process.GetProcessById(pid);
                return process.HasExited ? null : process;
            }
            catch (ArgumentException) { return null; }
        }

        public ServiceControllerStatus Status
        {
            get { return Running() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Start()
        {
            if (Running() != null) throw new InvalidOperationException("Service " + name + " is already running.");
            string[] words = ImagePath();
            bool viaMono = words[0].EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
            string args = string.Join(" ", words.Skip(viaMono ? 0 : 1).Select(w => "\"" + w + "\""));
            Process.Start(new ProcessStartInfo(viaMono ? "mono" : words[0], args) { UseShellExecute = false });
        }

        public void Stop()
        {
            Process process = Running();
            if (process == null) throw new InvalidOperationException("Service " + name + " is not running.");
            process.Kill();
            process.WaitForExit();
            File.Delete(PidFile());
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (Status != desiredStatus)
                Thread.Sleep(100);
        }
    }
}
