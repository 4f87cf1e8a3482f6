// Stand-in for the configuration web service: reads WSDL 1.1 documents (plain XML), asks for each imported
// document that is missing (more / requiredName / ongoingID), builds services, ports, operations and messages,
// keeps IDs and settings by name on an upgrade, exports a policy's documents as a zip with the ports'
// addresses rewritten, and runs a few simple WS-I checks on them (no profile engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using WsiValidationResult = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.WsiValidationResult;

namespace ConfigService
{
    public static class WsdlModel
    {
        static readonly XNamespace W = "http://schemas.xmlsoap.org/wsdl/";
        static readonly XNamespace XSD = "http://www.w3.org/2001/XMLSchema";
        static readonly XNamespace SOAP = "http://schemas.xmlsoap.org/wsdl/soap/";

        /// <summary>An upload waiting for imported documents.</summary>
        class Pending
        {
            public IsaWsdlEgg Egg;
            public bool Upgrade;
            public List<Doc> Docs = new List<Doc>();
            public List<string> Missing = new List<string>();
            public HashSet<string> Seen = new HashSet<string>();
        }

        static Dictionary<int, Pending> pending = new Dictionary<int, Pending>();

        static IsaWsdlReturn Return(int id, int code, string reason)
        {
            return new IsaWsdlReturn { ID = id, error = Store.Error(code, reason), ongoingID = -1, requiredName = "" };
        }

        public static IsaWsdlReturn Upload(IsaWsdlEgg egg, bool upgrade)
        {
            if (egg == null) return Return(-1, Store.ARGS_ERROR, "No WSDL");
            int session = egg.ongoingImportID;
            Pending p;
            if (session > 0)
            {
                if (!pending.TryGetValue(session, out p)) return Return(-1, Store.NO_SUCH_ID, "No import in progress with this id");
            }
            else
            {
                string refused = Refusal(egg, upgrade);
                if (refused != null) return Return(-1, refused == "" ? Store.NO_SUCH_ID : Store.DUPLICATE_NAME, refused == "" ? "No such WSDL policy or library" : refused);
                p = new Pending { Egg = egg, Upgrade = upgrade };
                session = Store.NewID();
            }
            XDocument xml;
            try
            {
                xml = Parse(egg.source);
                if (p.Docs.Count == 0 && xml.Root.Name != W + "definitions") throw new XmlException("The document is not a WSDL 1.1 definitions document.");
            }
            catch (Exception e)
            {
                pending.Remove(session);
                return Return(-1, Store.ARGS_ERROR, Store.Text(egg.sourceName) + ": " + e.Message);
            }
            string name = Store.Text(egg.sourceName).Length > 0 ? egg.sourceName : p.Missing.Count > 0 ? p.Missing[0] : "document";
            if (p.Missing.Count > 0) p.Missing.RemoveAt(0); else p.Seen.Add(name);
            p.Docs.Add(new Doc { ID = Store.NewID(), Name = name, Data = egg.source });
            foreach (XElement import in xml.Descendants().Where(e => e.Name.LocalName == "import" || e.Name.LocalName == "include"))
            {
                string location = (string)import.Attribute("location") ?? (string)import.Attribute("schemaLocation");
                if (!string.IsNullOrEmpty(location) && p.Seen.Add(location)) p.Missing.Add(location);
            }
            if (p.Missing.Count > 0)
            {
                pending[session] = p;
                return new IsaWsdlReturn { ID = 0, error = Store.Ok(), more = true, requiredName = p.Missing[0], ongoingID = session };
            }
            pending.Remove(session);
            return Commit(p);
        }

        /// <summary>null when the egg may start an upload; "" for an unknown target; else the duplicate-name reason.</summary>
        static string Refusal(IsaWsdlEgg egg, bool upgrade)
        {
            if (egg.targetLibraryID < 0)
            {
                if (upgrade) return Store.FindPolicy(egg.ID) == null ? "" : null;
                return Store.S.Policies.Any(p => p.Model.name == egg.name) ? "WSDL policy " + egg.name + " exists" : null;
            }
            Library lib = Store.FindLibrary(egg.targetLibraryID);
            if (lib == null) return "";
            if (upgrade) return lib.Wsdls.Any(w => w.Item.ID == egg.ID) ? null : "";
            return lib.Wsdls.Any(w => w.Item.name == egg.name) ? "WSDL " + egg.name + " exists in the library" : null;
        }

        static XDocument Parse(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data ?? new byte[0]))
                return XDocument.Load(stream, LoadOptions.SetLineInfo);
        }

        static IsaWsdlReturn Commit(Pending p)
        {
            string ns;
            IsaWsdlService[] services = Build(p.Docs, out ns);
            IsaWsdlEgg egg = p.Egg;
            int id;
            if (egg.targetLibraryID < 0 && !p.Upgrade)
            {
                Policy policy = new Policy { Docs = p.Docs };
                policy.Model = NewPolicy(egg.name, egg.description, ns, services);
                SetDocs(policy);
                Store.S.Policies.Add(policy);
                id = policy.Model.ID;
            }
            else if (egg.targetLibraryID < 0)
            {
                Policy policy = Store.FindPolicy(egg.ID);
                policy.Model.services = Merge(services, policy.Model.services);
                policy.Model.@namespace = ns;
                policy.Docs = p.Docs;
                SetDocs(policy);
                id = policy.Model.ID;
            }
            else
            {
                Library lib = Store.FindLibrary(egg.targetLibraryID);
                LibraryWsdl wsdl = p.Upgrade ? lib.Wsdls.First(w => w.Item.ID == egg.ID) : new LibraryWsdl
                {
                    Item = new IsaWsdlInLibraryItem { ID = Store.NewID(), name = egg.name, description = Store.Text(egg.description) }
                };
                wsdl.Services = p.Upgrade ? Merge(services, wsdl.Services) : services;
                wsdl.Namespace = ns;
                wsdl.Docs = p.Docs;
                wsdl.Item.docNames = p.Docs.Select(d => d.Name).ToArray();
                if (!p.Upgrade) lib.Wsdls.Add(wsdl);
                id = wsdl.Item.ID;
            }
            return Return(id, Store.NO_ERROR, "");
        }

        public static IsaWsdlPolicy NewPolicy(string name, string description, string ns, IsaWsdlService[] services)
        {
            return new IsaWsdlPolicy
            {
                ID = Store.NewID(), name = name, @namespace = ns, services = services, docs = new IsaWsdlDocumentItem[0],
                requestIdpRules = new IsaIdpRule[0], responseIdpRules = new IsaIdpRule[0], alertRules = new IsaAlertRule[0],
                settings = new IsaWsdlPolicySettings { description = Store.Text(description), messageAssertions = Store.AssertionList("message").ToArray() }
            };
        }

        public static void SetDocs(Policy policy)
        {
            policy.Model.docs = policy.Docs.Select(d => new IsaWsdlDocumentItem { ID = d.ID, name = d.Name }).ToArray();
        }

        static string Local(string qname)
        {
            return qname == null ? null : qname.Substring(qname.IndexOf(':') + 1);
        }

        /// <summary>Services, ports, operations and messages of a WSDL and the documents it imports, with new IDs and default settings.</summary>
        public static IsaWsdlService[] Build(List<Doc> docs, out string ns)
        {
            List<XElement> all = docs.Select(d => Parse(d.Data)).SelectMany(x => x.Descendants()).ToList();
            ns = (string)all[0].Attribute("targetNamespace") ?? "";
            Dictionary<string, XElement> portTypes = new Dictionary<string, XElement>(), bindings = new Dictionary<string, XElement>();
            foreach (XElement e in all.Where(e => e.Name == W + "portType")) portTypes[(string)e.Attribute("name")] = e;
            foreach (XElement e in all.Where(e => e.Name == W + "binding")) bindings[(string)e.Attribute("name")] = e;
            return all.Where(e => e.Name == W + "service").Select(service => new IsaWsdlService
            {
                name = (string)service.Attribute("name"),
                ports = service.Elements(W + "port").Select(port =>
                {
                    XElement address = port.Elements().FirstOrDefault(e => e.Name.LocalName == "address");
                    string uri = address == null ? "" : (string)address.Attribute("location") ?? "";
                    XElement binding, portType = null;
                    if (bindings.TryGetValue(Local((string)port.Attribute("binding")) ?? "", out binding))
                        portTypes.TryGetValue(Local((string)binding.Attribute("type")) ?? "", out portType);
                    return NewPort((string)port.Attribute("name"), uri, portType == null ? new XElement[0] : portType.Elements(W + "operation"));
                }).ToArray()
            }).ToArray();
        }

        static IsaWsdlPort NewPort(string name, string uri, IEnumerable<XElement> operations)
        {
            Uri parsed;
            string path = Uri.TryCreate(uri, UriKind.Absolute, out parsed) ? parsed.AbsolutePath : "";
            IsaWsdlPort port = new IsaWsdlPort { ID = Store.NewID(), name = name, physicalUri = uri, filters = new IsaHttpRequestFilter[0] };
            port.settings = new IsaWsdlPortSettings
            {
                acl = "", enabled = true, errorTemplateName = Store.S.Templates.Select(t => t.name).FirstOrDefault() ?? "",
                filterExpression = "(/.*)?", replaceExpression = "$0", publishLocation = "", virtualPath = path
            };
            port.operations = operations.Select(op => new IsaWsdlOperation
            {
                ID = Store.NewID(), name = (string)op.Attribute("name"), physicalUri = uri,
                settings = new IsaWsdlOperationSettings { acl = "", enabled = true },
                inputMessage = NewMessage(op.Element(W + "input")),
                outputMessage = NewMessage(op.Element(W + "output"))
            }).ToArray();
            return port;
        }

        static IsaWsdlMessage NewMessage(XElement io)
        {
            return new IsaWsdlMessage
            {
                ID = Store.NewID(), name = io == null ? "" : Local((string)io.Attribute("message")) ?? "",
                settings = new IsaWsdlMessageSettings { useDefault = true }, idpRules = new IsaIdpRule[0]
            };
        }

        /// <summary>The new model, keeping the ID and settings of each port, operation and message whose name was there before.</summary>
        public static IsaWsdlService[] Merge(IsaWsdlService[] fresh, IsaWsdlService[] old)
        {
            foreach (IsaWsdlService s in fresh)
            {
                IsaWsdlService oldService = old.FirstOrDefault(o => o.name == s.name);
                if (oldService == null) continue;
                foreach (IsaWsdlPort port in s.ports)
                {
                    IsaWsdlPort oldPort = oldService.ports.FirstOrDefault(o => o.name == port.name);
                    if (oldPort == null) continue;
                    port.ID = oldPort.ID;
                    port.settings = oldPort.settings;
                    port.filters = oldPort.filters;
                    foreach (IsaWsdlOperation op in port.operations)
                    {
                        IsaWsdlOperation oldOp = oldPort.operations.FirstOrDefault(o => o.name == op.name);
                        if (oldOp == null) continue;
                        op.ID = oldOp.ID;
                        op.settings = oldOp.settings;
                        op.inputMessage = KeepMessage(op.inputMessage, oldOp.inputMessage);
                        op.outputMessage = KeepMessage(op.outputMessage, oldOp.outputMessage);
                    }
                }
            }
            return fresh;
        }

        static IsaWsdlMessage KeepMessage(IsaWsdlMessage fresh, IsaWsdlMessage old)
        {
            return fresh.name == old.name ? old : fresh;
        }

        /// <summary>A zip of the policy's documents, each port's address rewritten to its published one, and only the operations of the given ACLs (all when none).</summary>
        public static byte[] Export(Policy policy, string[] acls)
        {
            List<IsaWsdlOperation> ops = Store.Operations(policy.Model.services).ToList();
            HashSet<string> kept = new HashSet<string>(ops.Where(o => acls.Length == 0 || acls.Contains(o.settings.acl)).Select(o => o.name));
            HashSet<string> dropped = new HashSet<string>(ops.Select(o => o.name).Where(n => !kept.Contains(n)));
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                HashSet<string> names = new HashSet<string>();
                foreach (Doc doc in policy.Docs)
                {
                    XDocument xml = Parse(doc.Data);
                    foreach (XElement service in xml.Descendants(W + "service"))
                        foreach (XElement port in service.Elements(W + "port"))
                        {
                            IsaWsdlPort model = policy.Model.services.Where(s => s.name == (string)service.Attribute("name"))
                                .SelectMany(s => s.ports).FirstOrDefault(p => p.name == (string)port.Attribute("name"));
                            XElement address = port.Elements().FirstOrDefault(e => e.Name.LocalName == "address");
                            if (model != null && address != null) address.SetAttributeValue("location", PublishedAddress(model.settings));
                        }
                    foreach (XElement op in xml.Descendants(W + "operation").Where(e => dropped.Contains((string)e.Attribute("name"))).ToList())
                        if (op.Parent.Name == W + "portType" || op.Parent.Name == W + "binding") op.Remove();
                    string name = doc.Name.Substring(doc.Name.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                    if (name.Length == 0 || !names.Add(name)) names.Add(name = doc.ID + "-" + name);
                    using (Stream entry = archive.CreateEntry(name).Open())
                        xml.Save(entry);
                }
            }
            return zip.ToArray();
        }

        static string PublishedAddress(IsaWsdlPortSettings s)
        {
            string path = s.virtualPath.StartsWith("/") ? s.virtualPath : "/" + s.virtualPath;
            return (s.useHttps ? "https" : "http") + "://" + s.publishLocation + (s.port > 0 ? ":" + s.port : "") + path;
        }

        // WS-I check per assertion name: the elements it looks at and the fault it finds in one (null = fine).
        static readonly Dictionary<string, KeyValuePair<Func<XElement, bool>, Func<XElement, string>>> checks = new Dictionary<string, KeyValuePair<Func<XElement, bool>, Func<XElement, string>>>
        {
            { "R2002", Check(e => e.Name == W + "import", e => ((string)e.Attribute("location") ?? "").EndsWith(".xsd", StringComparison.OrdinalIgnoreCase) ? "wsdl:import of a schema" : null) },
            { "R2003", Check(e => e.Name == XSD + "import", e => e.Parent.Name != XSD + "schema" ? "xsd:import outside xsd:schema" : null) },
            { "R2007", Check(e => e.Name == W + "import", e => string.IsNullOrEmpty((string)e.Attribute("location")) ? "wsdl:import without a location" : null) },
            { "R2401", Check(e => e.Name == W + "binding", e => e.Element(SOAP + "binding") == null ? "binding " + (string)e.Attribute("name") + " has no soap:binding" : null) },
            { "R2701", Check(e => e.Name == SOAP + "binding", e => e.Attribute("transport") == null ? "soap:binding without a transport" : null) },
            { "R2702", Check(e => e.Name == SOAP + "binding", e => (string)e.Attribute("transport") != "http://schemas.xmlsoap.org/soap/http" ? "transport is not SOAP over HTTP" : null) },
            { "R2706", Check(e => e.Name.Namespace == SOAP && e.Attribute("use") != null, e => (string)e.Attribute("use") != "literal" ? "use=\"" + (string)e.Attribute("use") + "\"" : null) },
            { "R2718", Check(e => e.Name == W + "binding", e => BindingOperationsDiffer(e) ? "binding " + (string)e.Attribute("name") + " differs from its port type" : null) },
        };

        static KeyValuePair<Func<XElement, bool>, Func<XElement, string>> Check(Func<XElement, bool> applies, Func<XElement, string> fault)
        {
            return new KeyValuePair<Func<XElement, bool>, Func<XElement, string>>(applies, fault);
        }

        static bool BindingOperationsDiffer(XElement binding)
        {
            string type = Local((string)binding.Attribute("type"));
            XElement portType = binding.Document.Descendants(W + "portType").FirstOrDefault(p => (string)p.Attribute("name") == type);
            if (portType == null) return false;
            Func<XElement, string> name = e => (string)e.Attribute("name");
            return !new HashSet<string>(binding.Elements(W + "operation").Select(name)).SetEquals(portType.Elements(W + "operation").Select(name));
        }

        /// <summary>One result per assertion: 1 failed, 15 passed, 20 not applicable (nothing to check).</summary>
        public static IsaWsiValidationResult[] Validate(Policy policy, IEnumerable<IsaWsiAssertion> assertions)
        {
            List<IsaWsiValidationResult> results = new List<IsaWsiValidationResult>();
            foreach (IsaWsiAssertion a in assertions)
            {
                IsaWsiValidationResult r = new IsaWsiValidationResult { assertionName = a.name, assertionDesc = a.description, result = WsiValidationResult.RESULT_NOT_APPLICABLE };
                r.detail = new IsaWsiResultDetail { description = a.description, filename = "", message = "" };
                KeyValuePair<Func<XElement, bool>, Func<XElement, string>> check;
                if (checks.TryGetValue(a.name, out check))
                    foreach (Doc doc in policy.Docs)
                        foreach (XElement e in Parse(doc.Data).Descendants().Where(check.Key))
                        {
                            string fault = check.Value(e);
                            if (r.result == WsiValidationResult.RESULT_FAILED || (fault == null && r.result == WsiValidationResult.RESULT_PASSED)) continue;
                            r.result = fault == null ? WsiValidationResult.RESULT_PASSED : WsiValidationResult.RESULT_FAILED;
                            r.detail.filename = doc.Name;
                            r.detail.line = ((IXmlLineInfo)e).LineNumber;
                            r.detail.message = fault ?? "Passed";
                        }
                results.Add(r);
            }
            return results.ToArray();
        }
    }
}
