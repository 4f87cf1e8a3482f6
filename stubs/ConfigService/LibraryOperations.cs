// Stand-in for the configuration web service: WSDL libraries, the WSDLs in them (added through uploadWsdl /
// upgradeWsdl with a targetLibraryID), their tree and namespaces, and policies made or upgraded from a library.
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace ConfigService
{
    public partial class IsaConfigService
    {
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlLibrariesReturn")]
        public IsaWsdlLibraryItem[] getWsdlLibraries()
        {
            lock (Store.Lock) return Store.S.Libraries.Select(l => l.Item).ToArray();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlLibraryReturn")]
        public IsaWsdlLibrary getWsdlLibrary(int libraryID)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                if (lib == null) return new IsaWsdlLibrary { ID = -1, name = "", settings = new IsaWsdlLibrarySettings { description = "" }, wsdls = new IsaWsdlInLibraryItem[0] };
                return new IsaWsdlLibrary
                {
                    ID = lib.Item.ID, name = lib.Item.name, settings = new IsaWsdlLibrarySettings { description = lib.Item.description },
                    wsdls = lib.Wsdls.Select(w => w.Item).ToArray()
                };
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createWsdlLibraryReturn")]
        public IsaIDGrant createWsdlLibrary(IsaWsdlLibrary library)
        {
            if (library == null || Store.Text(library.name).Trim().Length == 0) return Grant(-1, Store.Error(Store.ARGS_ERROR, "A library needs a name"));
            lock (Store.Lock)
            {
                if (Store.S.Libraries.Any(l => l.Item.name == library.name)) return Grant(-1, Store.Error(Store.DUPLICATE_NAME, "Library " + library.name + " exists"));
                Library lib = new Library { Item = new IsaWsdlLibraryItem { ID = Store.NewID(), name = library.name } };
                lib.Item.description = library.settings == null ? "" : Store.Text(library.settings.description);
                Store.S.Libraries.Add(lib);
                return Grant(lib.Item.ID, Store.Ok());
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateWsdlLibraryReturn")]
        public IsaConfigError updateWsdlLibrary(int libraryID, IsaWsdlLibrarySettings settings)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                if (lib == null) return Store.Error(Store.NO_SUCH_ID, "No such library");
                lib.Item.description = settings == null ? "" : Store.Text(settings.description);
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteWsdlLibraryReturn")]
        public IsaConfigError deleteWsdlLibrary(int libraryID)
        {
            lock (Store.Lock)
                if (Store.S.Libraries.Remove(Store.FindLibrary(libraryID))) return Store.Ok();
            return Store.Error(Store.NO_SUCH_ID, "No such library");
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("removeWsdlFromLibraryReturn")]
        public IsaConfigError removeWsdlFromLibrary(int libraryID, string wsdlName)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                if (lib == null || lib.Wsdls.RemoveAll(w => w.Item.name == wsdlName) == 0) return Store.Error(Store.NO_SUCH_ID, "No such WSDL in the library");
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlInLibraryDocumentReturn", DataType = "base64Binary")]
        public byte[] getWsdlInLibraryDocument(int libraryID, string wsdlName, int documentIndex)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                LibraryWsdl wsdl = lib == null ? null : lib.Wsdls.FirstOrDefault(w => w.Item.name == wsdlName);
                return wsdl == null || documentIndex < 0 || documentIndex >= wsdl.Docs.Count ? null : wsdl.Docs[documentIndex].Data;
            }
        }

        /// <summary>Roots are the library's WSDLs, then service, port and operation; the leaves carry operation IDs.</summary>
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getLibraryTreeReturn")]
        public IsaWsdlLibraryTree[] getLibraryTree(int libraryID)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                if (lib == null) return new IsaWsdlLibraryTree[0];
                return lib.Wsdls.Select(w => Node(w.Item.ID, w.Item.name, w.Services.Select(s => Node(0, s.name, s.ports.Select(p =>
                    Node(p.ID, p.name, p.operations.Select(o => Node(o.ID, o.name, new IsaWsdlLibraryTree[0])))))))).ToArray();
            }
        }

        static IsaWsdlLibraryTree Node(int id, string name, IEnumerable<IsaWsdlLibraryTree> children)
        {
            return new IsaWsdlLibraryTree { ID = id, name = name, children = children.ToArray() };
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getLibraryNamespacesReturn")]
        public string[] getLibraryNamespaces(int libraryID)
        {
            lock (Store.Lock)
            {
                Library lib = Store.FindLibrary(libraryID);
                if (lib == null) return new string[0];
                return lib.Wsdls.Select(w => w.Namespace).Concat(Store.S.Policies.Where(p => p.LibraryID == libraryID).Select(p => p.Model.@namespace))
                    .Where(n => n.Length > 0).Distinct().ToArray();
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createWsdlFromLibraryReturn")]
        public IsaIDGrant createWsdlFromLibrary(IsaWsdlLibraryEgg egg)
        {
            lock (Store.Lock)
            {
                if (egg != null && Store.S.Policies.Any(p => p.Model.name == egg.name)) return Grant(-1, Store.Error(Store.DUPLICATE_NAME, "WSDL policy " + egg.name + " exists"));
                Policy policy = new Policy();
                IsaConfigError error = FromLibrary(egg, policy);
                if (error.errorCode != 0) return Grant(-1, error);
                Store.S.Policies.Add(policy);
                return Grant(policy.Model.ID, error);
            }
        }

        /// <summary>The target is the policy named in the egg; IDs and settings are kept by name.</summary>
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("upgradeWsdlFromLibraryReturn")]
        public IsaIDGrant upgradeWsdlFromLibrary(IsaWsdlLibraryEgg egg)
        {
            lock (Store.Lock)
            {
                Policy old = egg == null ? null : Store.S.Policies.FirstOrDefault(p => p.Model.name == egg.name);
                if (old == null) return Grant(-1, Store.Error(Store.NO_SUCH_ID, "No such WSDL policy"));
                Policy policy = new Policy();
                IsaConfigError error = FromLibrary(egg, policy);
                if (error.errorCode != 0) return Grant(-1, error);
                old.Model.services = WsdlModel.Merge(policy.Model.services, old.Model.services);
                old.Model.@namespace = policy.Model.@namespace;
                old.Docs = policy.Docs;
                old.LibraryID = policy.LibraryID;
                WsdlModel.SetDocs(old);
                return Grant(old.Model.ID, error);
            }
        }

        /// <summary>Fills the policy with the selected library operations (rebuilt from the library's documents) and those documents.</summary>
        static IsaConfigError FromLibrary(IsaWsdlLibraryEgg egg, Policy policy)
        {
            if (egg == null || Store.Text(egg.name).Trim().Length == 0 || Store.Text(egg.@namespace).Trim().Length == 0)
                return Store.Error(Store.ARGS_ERROR, "A name and a namespace are needed");
            Library lib = Store.FindLibrary(egg.libraryID);
            if (lib == null) return Store.Error(Store.NO_SUCH_ID, "No such library");
            HashSet<int> selected = new HashSet<int>(egg.operationIDs ?? new int[0]);
            List<IsaWsdlService> services = new List<IsaWsdlService>();
            foreach (LibraryWsdl wsdl in lib.Wsdls)
            {
                string ns;
                IsaWsdlService[] fresh = WsdlModel.Build(wsdl.Docs, out ns);   // same order as wsdl.Services
                bool used = false;
                for (int s = 0; s < fresh.Length; s++)
                {
                    for (int p = 0; p < fresh[s].ports.Length; p++)
                    {
                        IsaWsdlOperation[] stored = wsdl.Services[s].ports[p].operations;
                        fresh[s].ports[p].operations = fresh[s].ports[p].operations.Where((o, i) => selected.Contains(stored[i].ID)).ToArray();
                    }
                    fresh[s].ports = fresh[s].ports.Where(p => p.operations.Length > 0).ToArray();
                    if (fresh[s].ports.Length > 0) { services.Add(fresh[s]); used = true; }
                }
                if (used) policy.Docs.AddRange(wsdl.Docs.Select(d => new Doc { ID = Store.NewID(), Name = d.Name, Data = d.Data }));
            }
            if (services.Count == 0) return Store.Error(Store.NO_SUCH_ID, "No such operation in the library");
            policy.LibraryID = lib.Item.ID;
            policy.Model = WsdlModel.NewPolicy(egg.name, egg.description, egg.@namespace, services.ToArray());
            WsdlModel.SetDocs(policy);
            return Store.Ok();
        }
    }
}
