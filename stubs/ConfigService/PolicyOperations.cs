// Stand-in for the configuration web service: WSDL policies and what hangs under them (ports, operations,
// messages, documents, IDP rules, alert rules, HTTP request filters). Parsing and building: WsdlModel.cs.
using System;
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
        [return: SoapElement("getWsdlPoliciesReturn")]
        public IsaWsdlPolicyItem[] getWsdlPolicies()
        {
            lock (Store.Lock)
                return Store.S.Policies.Select(p => new IsaWsdlPolicyItem { ID = p.Model.ID, name = p.Model.name, description = p.Model.settings.description }).ToArray();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlPolicyReturn")]
        public IsaWsdlPolicy getWsdlPolicy(int policyID)
        {
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(policyID);
                if (p != null) return p.Model;
                return new IsaWsdlPolicy
                {
                    ID = -1, name = "", @namespace = "", services = new IsaWsdlService[0], docs = new IsaWsdlDocumentItem[0],
                    requestIdpRules = new IsaIdpRule[0], responseIdpRules = new IsaIdpRule[0], alertRules = new IsaAlertRule[0],
                    settings = new IsaWsdlPolicySettings { description = "", messageAssertions = Store.AssertionList("message").ToArray() }
                };
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteWsdlPolicyReturn")]
        public IsaConfigError deleteWsdlPolicy(int id)
        {
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(id);
                if (p == null) return Store.Error(Store.NO_SUCH_ID, "No such policy");
                Store.S.Policies.Remove(p);
                Store.S.Hits.RemoveAll(h => h.PolicyID == id);
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("uploadWsdlReturn")]
        public IsaWsdlReturn uploadWsdl(IsaWsdlEgg egg)
        {
            lock (Store.Lock) return WsdlModel.Upload(egg, false);
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("upgradeWsdlReturn")]
        public IsaWsdlReturn upgradeWsdl(IsaWsdlEgg egg)
        {
            lock (Store.Lock) return WsdlModel.Upload(egg, true);
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateWsdlPolicyReturn")]
        public IsaConfigError updateWsdlPolicy(int policyID, IsaWsdlPolicySettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(policyID);
                if (p == null) return Store.Error(Store.NO_SUCH_ID, "No such policy");
                settings.description = Store.Text(settings.description);
                if (settings.messageAssertions == null) settings.messageAssertions = p.Model.settings.messageAssertions;
                p.Model.settings = settings;
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateWsdlPortReturn")]
        public IsaConfigError updateWsdlPort(int portID, IsaWsdlPortSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                if (Store.PolicyOfPort(portID, out port) == null) return Store.Error(Store.NO_SUCH_ID, "No such port");
                settings.acl = Store.Text(settings.acl);
                settings.errorTemplateName = Store.Text(settings.errorTemplateName);
                settings.filterExpression = Store.Text(settings.filterExpression);
                settings.publishLocation = Store.Text(settings.publishLocation);
                settings.replaceExpression = Store.Text(settings.replaceExpression);
                settings.virtualPath = Store.Text(settings.virtualPath);
                port.settings = settings;
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateWsdlOperationReturn")]
        public IsaConfigError updateWsdlOperation(int opID, IsaWsdlOperationSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaWsdlOperation op = Store.S.Policies.SelectMany(p => Store.Operations(p.Model.services)).FirstOrDefault(o => o.ID == opID);
                if (op == null) return Store.Error(Store.NO_SUCH_ID, "No such operation");
                settings.acl = Store.Text(settings.acl);
                op.settings = settings;
            }
            return Store.Ok();
        }

        static IEnumerable<IsaWsdlMessage> Messages()
        {
            return Store.S.Policies.SelectMany(p => Store.Operations(p.Model.services)).SelectMany(o => new IsaWsdlMessage[] { o.inputMessage, o.outputMessage });
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateWsdlMessageReturn")]
        public IsaConfigError updateWsdlMessage(int messageID, IsaWsdlMessageSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaWsdlMessage message = Messages().FirstOrDefault(m => m.ID == messageID);
                if (message == null) return Store.Error(Store.NO_SUCH_ID, "No such message");
                message.settings = settings;
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlDocumentReturn", DataType = "base64Binary")]
        public byte[] getWsdlDocument(int docID)
        {
            lock (Store.Lock)
            {
                Doc doc = Store.S.Policies.SelectMany(p => p.Docs).FirstOrDefault(d => d.ID == docID);
                return doc == null ? new byte[0] : doc.Data;
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("exportWsdlReturn", DataType = "base64Binary")]
        public byte[] exportWsdl(int policyID, string[] acls)
        {
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(policyID);
                if (p == null) throw new ArgumentException("No such policy: " + policyID);
                return WsdlModel.Export(p, acls ?? new string[0]);
            }
        }

        // IDP rules: under a policy (request or response list) or under a message.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createIdpRuleReturn")]
        public IsaIDGrant createIdpRule(int parentID, IsaIdpRule rule, bool request)
        {
            if (rule == null || rule.settings == null || Store.Text(rule.name).Trim().Length == 0) return Grant(-1, Store.Error(Store.ARGS_ERROR, "A rule needs a name and settings"));
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(parentID);
                IsaWsdlMessage message = p != null ? null : Messages().FirstOrDefault(m => m.ID == parentID);
                if (p == null && message == null) return Grant(-1, Store.Error(Store.NO_SUCH_ID, "No such policy or message"));
                IsaIdpRule[] list = p == null ? message.idpRules : request ? p.Model.requestIdpRules : p.Model.responseIdpRules;
                if (list.Any(r => r.name == rule.name)) return Grant(-1, Store.Error(Store.DUPLICATE_NAME, "Rule " + rule.name + " exists"));
                IsaIdpRule added = new IsaIdpRule { ID = Store.NewID(), name = rule.name, settings = rule.settings };
                added.settings.alertName = Store.Text(added.settings.alertName);
                added.settings.schedule = Store.Text(added.settings.schedule);
                added.settings.scheduleDesc = Store.Text(added.settings.scheduleDesc);
                list = list.Concat(new IsaIdpRule[] { added }).ToArray();
                if (p == null) message.idpRules = list;
                else if (request) p.Model.requestIdpRules = list;
                else p.Model.responseIdpRules = list;
                return Grant(added.ID, Store.Ok());
            }
        }

        internal static IsaIDGrant Grant(int id, IsaConfigError error) { return new IsaIDGrant { ID = id, error = error }; }

        /// <summary>Every rule list: the policies' request and response lists and the messages' lists.</summary>
        static IEnumerable<Action<Func<IsaIdpRule[], IsaIdpRule[]>>> IdpRuleLists()
        {
            foreach (Policy p in Store.S.Policies)
            {
                IsaWsdlPolicy m = p.Model;
                yield return f => m.requestIdpRules = f(m.requestIdpRules);
                yield return f => m.responseIdpRules = f(m.responseIdpRules);
            }
            foreach (IsaWsdlMessage message in Messages())
                yield return f => message.idpRules = f(message.idpRules);
        }

        static IsaIdpRule FindIdpRule(int ruleID)
        {
            return Store.S.Policies.SelectMany(p => p.Model.requestIdpRules.Concat(p.Model.responseIdpRules))
                .Concat(Messages().SelectMany(m => m.idpRules)).FirstOrDefault(r => r.ID == ruleID);
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateIdpRuleReturn")]
        public IsaConfigError updateIdpRule(int ruleID, IsaIdpRuleSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaIdpRule rule = FindIdpRule(ruleID);
                if (rule == null) return Store.Error(Store.NO_SUCH_ID, "No such rule");
                settings.alertName = Store.Text(settings.alertName);
                settings.schedule = Store.Text(settings.schedule);
                settings.scheduleDesc = Store.Text(settings.scheduleDesc);
                rule.settings = settings;
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteIdpRuleReturn")]
        public IsaConfigError deleteIdpRule(int ruleID)
        {
            lock (Store.Lock)
            {
                if (FindIdpRule(ruleID) == null) return Store.Error(Store.NO_SUCH_ID, "No such rule");
                foreach (Action<Func<IsaIdpRule[], IsaIdpRule[]>> list in IdpRuleLists().ToList())
                    list(rules => rules.Where(r => r.ID != ruleID).ToArray());
            }
            return Store.Ok();
        }

        // Alert rules, per policy.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createAlertRuleReturn")]
        public IsaIDGrant createAlertRule(int parentID, IsaAlertRule rule)
        {
            if (rule == null || rule.settings == null || Store.Text(rule.name).Trim().Length == 0) return Grant(-1, Store.Error(Store.ARGS_ERROR, "A rule needs a name and settings"));
            lock (Store.Lock)
            {
                Policy p = Store.FindPolicy(parentID);
                if (p == null) return Grant(-1, Store.Error(Store.NO_SUCH_ID, "No such policy"));
                if (p.Model.alertRules.Any(r => r.name == rule.name)) return Grant(-1, Store.Error(Store.DUPLICATE_NAME, "Alert rule " + rule.name + " exists"));
                IsaAlertRule added = new IsaAlertRule { ID = Store.NewID(), name = rule.name, settings = rule.settings };
                added.settings.alertEmail = Store.Text(added.settings.alertEmail);
                p.Model.alertRules = p.Model.alertRules.Concat(new IsaAlertRule[] { added }).ToArray();
                return Grant(added.ID, Store.Ok());
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateAlertRuleReturn")]
        public IsaConfigError updateAlertRule(int ruleID, IsaAlertRuleSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaAlertRule rule = Store.S.Policies.SelectMany(p => p.Model.alertRules).FirstOrDefault(r => r.ID == ruleID);
                if (rule == null) return Store.Error(Store.NO_SUCH_ID, "No such alert rule");
                settings.alertEmail = Store.Text(settings.alertEmail);
                rule.settings = settings;
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteAlertRuleReturn")]
        public IsaConfigError deleteAlertRule(int ruleID)
        {
            lock (Store.Lock)
            {
                Policy p = Store.S.Policies.FirstOrDefault(q => q.Model.alertRules.Any(r => r.ID == ruleID));
                if (p == null) return Store.Error(Store.NO_SUCH_ID, "No such alert rule");
                p.Model.alertRules = p.Model.alertRules.Where(r => r.ID != ruleID).ToArray();
            }
            return Store.Ok();
        }

        // HTTP request filters, per port, keyed by an index that is never renumbered.
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("createHttpFilterReturn")]
        public IsaIDGrant createHttpFilter(int portID, IsaHttpRequestFilter filter)
        {
            if (filter == null || filter.settings == null || Store.Text(filter.name).Trim().Length == 0) return Grant(-1, Store.Error(Store.ARGS_ERROR, "A filter needs a name and settings"));
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                if (Store.PolicyOfPort(portID, out port) == null) return Grant(-1, Store.Error(Store.NO_SUCH_ID, "No such port"));
                if (port.filters.Any(f => f.name == filter.name)) return Grant(-1, Store.Error(Store.DUPLICATE_NAME, "Filter " + filter.name + " exists"));
                IsaHttpRequestFilter added = new IsaHttpRequestFilter { index = port.filters.Select(f => f.index).DefaultIfEmpty(0).Max() + 1, name = filter.name, settings = FilterSettings(filter.settings) };
                port.filters = port.filters.Concat(new IsaHttpRequestFilter[] { added }).ToArray();
                return Grant(added.index, Store.Ok());
            }
        }

        static IsaHttpRequestFilterSettings FilterSettings(IsaHttpRequestFilterSettings s)
        {
            s.description = Store.Text(s.description);
            s.expression = Store.Text(s.expression);
            s.parameter = Store.Text(s.parameter);
            return s;
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("updateHttpFilterReturn")]
        public IsaConfigError updateHttpFilter(int portID, int index, IsaHttpRequestFilterSettings settings)
        {
            if (settings == null) return Store.Error(Store.ARGS_ERROR, "No settings");
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                Store.PolicyOfPort(portID, out port);
                IsaHttpRequestFilter filter = port == null ? null : port.filters.FirstOrDefault(f => f.index == index);
                if (filter == null) return Store.Error(Store.NO_SUCH_ID, "No such filter");
                filter.settings = FilterSettings(settings);
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("deleteHttpFilterReturn")]
        public IsaConfigError deleteHttpFilter(int portID, int index)
        {
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                Store.PolicyOfPort(portID, out port);
                if (port == null || !port.filters.Any(f => f.index == index)) return Store.Error(Store.NO_SUCH_ID, "No such filter");
                port.filters = port.filters.Where(f => f.index != index).ToArray();
            }
            return Store.Ok();
        }

        /// <summary>orderingMap holds, for each new position, the index of the filter that goes there.</summary>
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("reorderHttpFiltersReturn")]
        public IsaConfigError reorderHttpFilters(int portID, int[] orderingMap)
        {
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                if (Store.PolicyOfPort(portID, out port) == null) return Store.Error(Store.NO_SUCH_ID, "No such port");
                if (orderingMap == null || orderingMap.Length != port.filters.Length || orderingMap.Distinct().Count() != orderingMap.Length
                    || orderingMap.Any(i => !port.filters.Any(f => f.index == i)))
                    return Store.Error(Store.ARGS_ERROR, "The map must name each filter index once");
                port.filters = orderingMap.Select(i => port.filters.First(f => f.index == i)).ToArray();
            }
            return Store.Ok();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("restoreDefaultHttpFiltersReturn")]
        public IsaConfigError restoreDefaultHttpFilters(int portID)
        {
            lock (Store.Lock)
            {
                IsaWsdlPort port;
                if (Store.PolicyOfPort(portID, out port) == null) return Store.Error(Store.NO_SUCH_ID, "No such port");
                port.filters = new IsaHttpRequestFilter[0];
            }
            return Store.Ok();
        }
    }
}
