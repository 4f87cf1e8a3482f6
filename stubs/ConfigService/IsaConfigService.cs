// Stand-in for the configuration web service: the ASMX class behind isaconfig.asmx, answering the RPC/encoded
// calls of the plug-in's IsaConfigutronService proxy (same operation, namespace and return part names).
// This part: filter settings, reporting, general info, licence, error templates, WS-I assertions, whole-state
// export and import. Policies: PolicyOperations.cs; libraries: LibraryOperations.cs; monitoring: Traffic.cs.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using System.Xml.Serialization;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace ConfigService
{
    [WebService(Namespace = NS)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    [SoapInclude(typeof(IsaIDNameItem))]
    [SoapInclude(typeof(IsaWsdlValidateSettings))]
    public partial class IsaConfigService : WebService
    {
        public const string NS = "http://isa.partner.server.dorlaza.com";

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getFilterSettingsReturn")]
        public IsaFilterSettings getFilterSettings()
        {
            lock (Store.Lock) return new IsaFilterSettings { configPort = Store.S.Filter.configPort, listenerPort = Store.S.Filter.listenerPort };
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateFilterSettingsReturn")]
        public IsaConfigError updateFilterSettings(IsaFilterSettings settings)
        {
            if (settings == null || !ValidPort(settings.configPort) || !ValidPort(settings.listenerPort) || settings.configPort == settings.listenerPort)
                return Store.Error(Store.ARGS_ERROR, "Invalid port");
            lock (Store.Lock)
            {
                Store.S.Filter.configPort = settings.configPort;
                Store.S.Filter.listenerPort = settings.listenerPort;
            }
            Runner.Current.MoveTo(settings.configPort, settings.listenerPort);
            return Store.Ok();
        }

        static bool ValidPort(int port) { return port > 0 && port < 65536; }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("configureReportingReturn")]
        public IsaConfigError configureReporting(bool enable)
        {
            lock (Store.Lock) Store.S.Reporting = enable;
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getGeneralInfoReturn")]
        public IsaGeneralInfo getGeneralInfo()
        {
            IsaGeneralInfo info = new IsaGeneralInfo();
            info.version = "Configuration service stand-in " + GetType().Assembly.GetName().Version;
            info.fsModel = "stand-in";
            info.licensee = info.serialNum = info.licenseExp = "";
            info.availableFeatures = new string[0];
            info.supportedFeatures = new string[] { "wsdl", "http", "idp", "validation" };
            return info;
        }

        // The licence server: this stand-in always refuses.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("licensedReturn")]
        public bool licensed() { return false; }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("systemIDForLicenseReturn")]
        public string systemIDForLicense()
        {
            byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
            return BitConverter.ToString(hash, 0, 8);
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("importLicenseReturn")]
        public IsaConfigError importLicense([SoapElement(DataType = "base64Binary")] byte[] license)
        {
            return Store.Error(Store.UNLICENSED, "This licence server accepts no licence.");
        }

        // Error templates: name is the key (matched ignoring case).
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getErrorTemplateListReturn")]
        public string[] getErrorTemplateList()
        {
            lock (Store.Lock) return Store.S.Templates.Select(t => t.name).ToArray();
        }

        static IsaErrorTemplate FindTemplate(string name)
        {
            return Store.S.Templates.FirstOrDefault(t => string.Equals(t.name, name, StringComparison.OrdinalIgnoreCase));
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getErrorTemplateReturn")]
        public IsaErrorTemplate getErrorTemplate(string name)
        {
            lock (Store.Lock)
            {
                IsaErrorTemplate t = FindTemplate(name);
                return t == null ? null : new IsaErrorTemplate { name = t.name, errorCode = t.errorCode, errorFormat = HttpUtility.HtmlEncode(t.errorFormat) };
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createErrorTemplateReturn")]
        public IsaConfigError createErrorTemplate(IsaErrorTemplate newErr)
        {
            if (newErr == null || Store.Text(newErr.name).Trim().Length == 0) return Store.Error(Store.ARGS_ERROR, "A template needs a name");
            lock (Store.Lock)
            {
                if (FindTemplate(newErr.name) != null) return Store.Error(Store.DUPLICATE_NAME, "Template " + newErr.name + " exists");
                Store.S.Templates.Add(new IsaErrorTemplate { name = newErr.name.Trim(), errorCode = newErr.errorCode, errorFormat = Store.Text(newErr.errorFormat) });
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("saveErrorTemplateReturn")]
        public IsaConfigError saveErrorTemplate(IsaErrorTemplate err)
        {
            lock (Store.Lock)
            {
                IsaErrorTemplate t = err == null ? null : FindTemplate(err.name);
                if (t == null) return Store.Error(Store.NO_SUCH_ID, "No such template");
                t.errorCode = err.errorCode;
                t.errorFormat = Store.Text(err.errorFormat);
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteErrorTemplateReturn")]
        public IsaConfigError deleteErrorTemplate(string name)
        {
            lock (Store.Lock)
                if (Store.S.Templates.Remove(FindTemplate(name))) return Store.Ok();
            return Store.Error(Store.NO_SUCH_ID, "No such template");
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("restoreDefaultErrorTemplatesReturn")]
        public IsaConfigError restoreDefaultErrorTemplates()
        {
            lock (Store.Lock) Store.S.Templates = Store.DefaultTemplates();
            return Store.Ok();
        }

        // WS-I assertions, from wsi-assertions.xml; the WSDL-level enabled flags are kept in the state.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsiWsdlAssertionsReturn")]
        public IsaWsiAssertion[] getWsiWsdlAssertions()
        {
            lock (Store.Lock) return Store.S.WsdlAssertions.ToArray();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        public void setWsiWsdlAssertions(IsaWsiAssertion[] assertions)
        {
            lock (Store.Lock)
                foreach (IsaWsiAssertion a in assertions ?? new IsaWsiAssertion[0])
                    foreach (IsaWsiAssertion stored in Store.S.WsdlAssertions)
                        if (a != null && stored.name == a.name) stored.enabled = a.enabled;
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsiAssertionDetailReturn")]
        public IsaWsiAssertionDetail getWsiAssertionDetail(string name)
        {
            XElement a = Store.Assertions.Elements("assertion").FirstOrDefault(e => (string)e.Attribute("name") == name);
            if (a == null) return null;
            IsaWsiAssertionDetail detail = new IsaWsiAssertionDetail { name = name, fullDesc = (string)a.Element("fullDesc") };
            detail.prereqs = a.Elements("prereq").Select(p => Store.Assertions.Elements("assertion").First(e => (string)e.Attribute("name") == p.Value))
                .Select(p => new IsaWsiAssertion { name = (string)p.Attribute("name"), description = (string)p.Attribute("description"), enabled = (bool)p.Attribute("enabled") }).ToArray();
            return detail;
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("wsiValidateReturn")]
        public IsaWsiValidationResult[] wsiValidate(int policyID)
        {
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(policyID);
                return p == null ? new IsaWsiValidationResult[0] : WsdlModel.Validate(p, Store.S.WsdlAssertions.Where(a => a.enabled));
            }
        }

        // The whole state, to and from a file protected by the password.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("exportConfigReturn")]
        public IsaConfigError exportConfig(string filename, string password)
        {
            if (Store.Text(filename).Length == 0 || Store.Text(password).Length == 0) return Store.Error(Store.ARGS_ERROR, "A file name and a password are needed");
            try
            {
                lock (Store.Lock) Store.Export(filename, password);
            }
            catch (Exception e) { return Store.Error(Store.EXCEPTION, e.Message); }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("importConfigReturn")]
        public IsaConfigError importConfig(string filename, string password)
        {
            if (Store.Text(filename).Length == 0 || Store.Text(password).Length == 0) return Store.Error(Store.ARGS_ERROR, "A file name and a password are needed");
            try
            {
                State imported = Store.Import(filename, password);
                if (imported == null) return Store.Error(Store.ARGS_ERROR, "bad password");
                lock (Store.Lock)
                {
                    imported.Filter = Store.S.Filter;   // the ports stay those the service answers on
                    Store.S = imported;
                }
            }
            catch (Exception e) { return Store.Error(Store.EXCEPTION, e.Message); }
            return Store.Ok();
        }
    }
}
