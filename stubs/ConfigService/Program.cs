// Stand-in for the configuration web service: the exe `mono ConfigService.exe [port [listenerPort]]`.
// It hosts the ASMX class IsaConfigService (isaconfig.asmx) in Mono's System.Web in-process: a Runner
// inside the ASP.NET app domain owns an HttpListener on loopback and hands each request on the config port
// to HttpRuntime.ProcessRequest; requests on the listener port go to Traffic (monitoring records).
// Its pid is kept in ConfigService.pid beside the exe while it runs (the ServiceController stand-in reads it).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Microsoft.Win32;

namespace ConfigService
{
    public class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : RegistryPort("Config Port", 5080);
            int listenerPort = args.Length > 1 ? int.Parse(args[1]) : RegistryPort("Listener Port", 5090);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // ASP.NET loads the service class from the application's bin/ folder, wherever the exe was copied.
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            File.Copy(typeof(Program).Assembly.Location, Path.Combine(Path.Combine(dir, "bin"), "ConfigService.exe"), true);
            Runner runner = (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", dir);
            runner.Start(port, listenerPort);
            using (WebClient warmUp = new WebClient())   // the first call builds the serializers: answer it before saying "running"
            {
                warmUp.Headers["Content-Type"] = "text/xml; charset=utf-8";
                warmUp.Headers["SOAPAction"] = "\"\"";
                warmUp.UploadString("http://localhost:" + port + "/isaconfig", "<Envelope xmlns='http://schemas.xmlsoap.org/soap/envelope/'><Body><licensed xmlns='" + IsaConfigService.NS + "'/></Body></Envelope>");
            }
            string pidFile = Path.Combine(dir, "ConfigService.pid");
            File.WriteAllText(pidFile, System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            AppDomain.CurrentDomain.ProcessExit += delegate { File.Delete(pidFile); };
            Console.WriteLine("Configuration service stand-in on http://localhost:" + port + "/isaconfig, listener port " + listenerPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        // The plug-in's own settings (its CFG key), as the service would share them.
        static int RegistryPort(string name, int fallback)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DorlaZa.Server.Partner.Isa.Admin.Util.Constant.REG_CONFIG_PATH))
                return key == null ? fallback : Convert.ToInt32(key.GetValue(name, fallback));
        }
    }

    /// <summary>Lives in the ASP.NET app domain: listens on the config port and the listener port.</summary>
    public class Runner : MarshalByRefObject
    {
        public static Runner Current;
        HttpListener listener = new HttpListener();
        int configPort, listenerPort, newConfigPort, newListenerPort;

        public override object InitializeLifetimeService() { return null; }

        public void Start(int port, int trafficPort)
        {
            Current = this;
            Store.Load(port, trafficPort);
            configPort = newConfigPort = port;
            listenerPort = newListenerPort = trafficPort;
            Prefixes(configPort, true);
            Prefixes(listenerPort, true);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Prefixes(int port, bool add)
        {
            foreach (string host in new string[] { "localhost", "127.0.0.1" })
            {
                string prefix = "http://" + host + ":" + port + "/";
                if (add) listener.Prefixes.Add(prefix); else listener.Prefixes.Remove(prefix);
            }
        }

        /// <summary>Moves to new ports once the current answer is sent (updateFilterSettings).</summary>
        public void MoveTo(int port, int trafficPort)
        {
            lock (this) { newConfigPort = port; newListenerPort = trafficPort; }
        }

        void ApplyPorts()
        {
            lock (this)
            {
                try
                {
                    if (newConfigPort != configPort) { Prefixes(newConfigPort, true); Prefixes(configPort, false); configPort = newConfigPort; }
                    if (newListenerPort != listenerPort) { Prefixes(newListenerPort, true); Prefixes(listenerPort, false); listenerPort = newListenerPort; }
                }
                catch (Exception e) { Console.Error.WriteLine("Cannot move to the new port: " + e.Message); newConfigPort = configPort; newListenerPort = listenerPort; }
            }
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Serve(ctx); });
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.Url.Port == configPort || ctx.Request.Url.Port == newConfigPort) { HttpRuntime.ProcessRequest(new Worker(ctx)); return; }
                Traffic.Handle(ctx);
            }
            catch (Exception e) { Console.Error.WriteLine(e); ctx.Response.Abort(); }
        }

        internal void Done() { ApplyPorts(); }
    }

    /// <summary>One HTTP request handed to ASP.NET: verb, headers and body in, status, headers and body out.</summary>
    class Worker : SimpleWorkerRequest
    {
        HttpListenerContext ctx;
        byte[] body;
        MemoryStream output = new MemoryStream();

        public Worker(HttpListenerContext ctx)
            : base(ctx.Request.Url.AbsolutePath.TrimStart('/'), ctx.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.ctx = ctx;
            MemoryStream input = new MemoryStream();
            ctx.Request.InputStream.CopyTo(input);
            body = input.ToArray();
        }

        public override string GetHttpVerbName() { return ctx.Request.HttpMethod; }
        public override string GetRemoteAddress() { return ctx.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return ctx.Request.LocalEndPoint.Port; }
        public override string GetKnownRequestHeader(int index) { return ctx.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return ctx.Request.Headers[name]; }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override void SendStatus(int statusCode, string statusDescription) { ctx.Response.StatusCode = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Length" || name == "Transfer-Encoding" || name == "Connection") return;
            if (name == "Content-Type") ctx.Response.ContentType = value; else ctx.Response.Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }
        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            byte[] data = output.ToArray();
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.KeepAlive = false;   // a connection kept open on a port the service then leaves gets no answer
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
            Runner.Current.Done();
        }
    }
}
