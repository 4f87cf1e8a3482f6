/*
 * Acts as a typed SOAP client for a remote configuration service, covering filter settings,
 * configuration import and export, error templates, WS-I assertions, WSDL policies and libraries,
 * HTTP filters, IDP and alert rules, reporting, monitors and licensing. Each operation method
 * turns its arguments into an RPC-style SOAP request through the SoapHttpClientProtocol base,
 * sends it to Url and casts the deserialized reply back to the declared type. Most operations come
 * in three forms: a blocking call built on Invoke, and a Begin/End pair built on BeginInvoke and
 * EndInvoke, where End takes the IAsyncResult returned by its own Begin. All three forms pass the
 * operation name as a string, and the base class finds the SOAP metadata of the synchronous method
 * by that name, so the string, the method name and its attributes must stay in step. The only
 * state this class sets itself is the endpoint Url, chosen in the constructor and shared by every
 * call on the instance.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.Services;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService {
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these thin wrappers instead of into them,
    /// and DesignerCategory "code" makes a designer open the class as code rather than as a
    /// component surface. WebServiceBinding names the binding and its namespace, which every
    /// operation below shares.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="isaconfigSoapBinding", Namespace="http://isa.partner.server.dorlaza.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaIDNameItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaStatistic))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsiAssertion))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsiValidationResult))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlService))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlLibraryTree))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlValidateSettings))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaMonitoredService))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaMonitoredPort))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaMonitoredPolicy))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaMonitoredOperation))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaMonitoredOperationDetail))]
    public class IsaConfigutronService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint is resolved only here, so an instance keeps the address it was built with;
        /// Url can still be reassigned before a call, because Invoke and BeginInvoke read it on
        /// each request.
        /// </summary>
        public IsaConfigutronService() {
			// The app-settings lookup uses the exact key text; AppSettings gives null when the key
			// is absent, and that null is what selects the fallback branch.
			string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["IsaXWallAdmin.Server.Partner.Isa.Admin.XWallConfigService.IsaConfigutronService"];
			if ((urlSetting != null)) {
				// A configured value takes precedence over the built-in address, so the target
				// service can be moved by editing the application configuration without rebuilding
				// the proxy.
				this.Url = (urlSetting + "");
			}
			else {
				// Used only when the key is missing, which points the proxy at a service on the
				// local machine.
				this.Url = " http://localhost:5080/isaconfig";
			}
        }
        
        /// <summary>
        /// The empty action and shared request and response namespaces make this an RPC call whose
        /// body element is named after the operation; the return attribute names the reply element
        /// the serializer reads the result from.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilterSettingsReturn")]
        public IsaFilterSettings getFilterSettings() {
            // Invoke blocks the calling thread until the reply arrives; a SOAP fault is raised as
            // SoapException and a transport failure as a web exception, so neither appears as a
            // return value.
            object[] results = this.Invoke("getFilterSettings", new object[0]);
            // Element 0 of the result array is the return value; out or ref values would follow
            // it, and this operation declares none.
            return ((IsaFilterSettings)(results[0]));
        }
        
        /// <summary>
        /// Starts the same operation without blocking; the callback runs when the reply is ready,
        /// and asyncState comes back through the IAsyncResult for the caller's own use.
        /// </summary>
        public System.IAsyncResult BegingetFilterSettings(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFilterSettings", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BegingetFilterSettings; if the call is still running it
        /// waits, and any fault produced by the call is rethrown here rather than in Begin.
        /// </summary>
        public IsaFilterSettings EndgetFilterSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The cast mirrors the synchronous form, so both paths hand back the same
            // IsaFilterSettings type.
            return ((IsaFilterSettings)(results[0]));
        }
        
        /// <summary>
        /// Sends one IsaFilterSettings object as the only argument; the outcome comes back as an
        /// IsaConfigError object, while SOAP-level faults still surface as exceptions from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateFilterSettingsReturn")]
        public IsaConfigError updateFilterSettings(IsaFilterSettings settings) {
            // The argument array holds the parameters in declared order, and the serializer writes
            // the settings object member by member into the request body.
            object[] results = this.Invoke("updateFilterSettings", new object[] {
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// The settings object is passed to BeginInvoke together with the callback and state; the
        /// caller keeps its own reference, so edits made to it while the call runs are best
        /// avoided.
        /// </summary>
        public System.IAsyncResult BeginupdateFilterSettings(IsaFilterSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateFilterSettings", new object[] {
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginupdateFilterSettings and returns the same IsaConfigError the synchronous
        /// form would.
        /// </summary>
        public IsaConfigError EndupdateFilterSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Parameterless read returning a single IsaGeneralInfo object named by the
        /// getGeneralInfoReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getGeneralInfoReturn")]
        public IsaGeneralInfo getGeneralInfo() {
            // No arguments travel with the request; new object[0] stands for the empty parameter
            // list.
            object[] results = this.Invoke("getGeneralInfo", new object[0]);
            return ((IsaGeneralInfo)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of getGeneralInfo; nothing is sent besides the operation itself.
        /// </summary>
        public System.IAsyncResult BegingetGeneralInfo(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGeneralInfo", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the asynchronous getGeneralInfo call and casts its single result.
        /// </summary>
        public IsaGeneralInfo EndgetGeneralInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaGeneralInfo)(results[0]));
        }
        
        /// <summary>
        /// Returns an array of IsaStatistic; because that type is also listed in SoapInclude, the
        /// encoded array elements carrying an xsi:type can be read back.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStatisticsReturn")]
        public IsaStatistic[] getStatistics() {
            // The reply array arrives as one SOAP-encoded array value inside results[0].
            object[] results = this.Invoke("getStatistics", new object[0]);
            // A reply with no entries yields an empty array, while a nil reply element yields
            // null, so callers that loop over the result should allow for both.
            return ((IsaStatistic[])(results[0]));
        }
        
        /// <summary>
        /// Starts getStatistics in the background; the array is only available through
        /// EndgetStatistics.
        /// </summary>
        public System.IAsyncResult BegingetStatistics(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStatistics", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes the statistics request begun by BegingetStatistics and returns the same array
        /// type as the blocking form.
        /// </summary>
        public IsaStatistic[] EndgetStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaStatistic[])(results[0]));
        }
        
        /// <summary>
        /// Takes two strings, filename then password, and answers with an IsaConfigError describing
        /// the import outcome.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("importConfigReturn")]
        public IsaConfigError importConfig(string filename, string password) {
            // Order matters: filename is element 0 and password element 1, matching the declared
            // parameters the serializer pairs them with; both travel as plain string values in the
            // SOAP body.
            object[] results = this.Invoke("importConfig", new object[] {
                        filename,
                        password});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Same two string arguments as importConfig, followed by the usual callback and state.
        /// </summary>
        public System.IAsyncResult BeginimportConfig(string filename, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("importConfig", new object[] {
                        filename,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends an asynchronous importConfig and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndimportConfig(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Mirrors importConfig in shape, with filename and password as the only inputs and an
        /// IsaConfigError as the result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("exportConfigReturn")]
        public IsaConfigError exportConfig(string filename, string password) {
            // The two strings are serialized in declared order; swapping them here would send the
            // password as the file name.
            object[] results = this.Invoke("exportConfig", new object[] {
                        filename,
                        password});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of exportConfig with the same two strings.
        /// </summary>
        public System.IAsyncResult BeginexportConfig(string filename, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exportConfig", new object[] {
                        filename,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the asynchronous exportConfig and hands back its IsaConfigError.
        /// </summary>
        public IsaConfigError EndexportConfig(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Returns the names of the error templates as a string array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getErrorTemplateListReturn")]
        public string[] getErrorTemplateList() {
            // Parameterless call; the reply carries a SOAP-encoded string array.
            object[] results = this.Invoke("getErrorTemplateList", new object[0]);
            // The returned names can be passed to getErrorTemplate or deleteErrorTemplate, which
            // both take a template name string.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getErrorTemplateList.
        /// </summary>
        public System.IAsyncResult BegingetErrorTemplateList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getErrorTemplateList", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous list request and returns the string array.
        /// </summary>
        public string[] EndgetErrorTemplateList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Parameterless operation whose result is an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("restoreDefaultErrorTemplatesReturn")]
        public IsaConfigError restoreDefaultErrorTemplates() {
            // Nothing but the operation name is sent; any change to templates happens on the
            // server.
            object[] results = this.Invoke("restoreDefaultErrorTemplates", new object[0]);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Starts restoreDefaultErrorTemplates asynchronously.
        /// </summary>
        public System.IAsyncResult BeginrestoreDefaultErrorTemplates(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("restoreDefaultErrorTemplates", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes restoreDefaultErrorTemplates and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndrestoreDefaultErrorTemplates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Identifies the template by its name string alone and reports the outcome as an
        /// IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteErrorTemplateReturn")]
        public IsaConfigError deleteErrorTemplate(string name) {
            // The name is the only element of the argument array; the proxy sends it unchanged,
            // without checking it against getErrorTemplateList.
            object[] results = this.Invoke("deleteErrorTemplate", new object[] {
                        name});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous delete by name, same single string argument.
        /// </summary>
        public System.IAsyncResult BegindeleteErrorTemplate(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteErrorTemplate", new object[] {
                        name}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous delete and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteErrorTemplate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Sends a whole IsaErrorTemplate object, newErr, and returns an IsaConfigError rather than
        /// an identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createErrorTemplateReturn")]
        public IsaConfigError createErrorTemplate(IsaErrorTemplate newErr) {
            // The template object is serialized member by member as the single argument.
            object[] results = this.Invoke("createErrorTemplate", new object[] {
                        newErr});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Starts createErrorTemplate with the same template object.
        /// </summary>
        public System.IAsyncResult BegincreateErrorTemplate(IsaErrorTemplate newErr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createErrorTemplate", new object[] {
                        newErr}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes createErrorTemplate and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndcreateErrorTemplate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Fetches one IsaErrorTemplate by name; the same name string is what deleteErrorTemplate
        /// takes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getErrorTemplateReturn")]
        public IsaErrorTemplate getErrorTemplate(string name) {
            // A single string argument; the reply is deserialized into an IsaErrorTemplate.
            object[] results = this.Invoke("getErrorTemplate", new object[] {
                        name});
            // A nil reply element comes back as null, so a name the server does not resolve may
            // show up as null here rather than as an exception.
            return ((IsaErrorTemplate)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous fetch of one template by name.
        /// </summary>
        public System.IAsyncResult BegingetErrorTemplate(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getErrorTemplate", new object[] {
                        name}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous fetch and casts the reply to IsaErrorTemplate.
        /// </summary>
        public IsaErrorTemplate EndgetErrorTemplate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaErrorTemplate)(results[0]));
        }
        
        /// <summary>
        /// Sends an IsaErrorTemplate named err; apart from the operation name it has the same shape
        /// as createErrorTemplate.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("saveErrorTemplateReturn")]
        public IsaConfigError saveErrorTemplate(IsaErrorTemplate err) {
            // The template is the only argument and is serialized whole.
            object[] results = this.Invoke("saveErrorTemplate", new object[] {
                        err});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of saveErrorTemplate.
        /// </summary>
        public System.IAsyncResult BeginsaveErrorTemplate(IsaErrorTemplate err, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("saveErrorTemplate", new object[] {
                        err}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes saveErrorTemplate and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndsaveErrorTemplate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Reads the WS-I assertions as an IsaWsiAssertion array, a type listed in SoapInclude so
        /// encoded elements can be read back.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsiWsdlAssertionsReturn")]
        public IsaWsiAssertion[] getWsiWsdlAssertions() {
            // Parameterless call returning one encoded array.
            object[] results = this.Invoke("getWsiWsdlAssertions", new object[0]);
            return ((IsaWsiAssertion[])(results[0]));
        }
        
        /// <summary>
        /// Starts getWsiWsdlAssertions asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetWsiWsdlAssertions(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsiWsdlAssertions", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous assertion read and returns the array.
        /// </summary>
        public IsaWsiAssertion[] EndgetWsiWsdlAssertions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsiAssertion[])(results[0]));
        }
        
        /// <summary>
        /// The only operation here with no return attribute and a void result, so the reply body
        /// carries no value for the proxy to read.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        public void setWsiWsdlAssertions(IsaWsiAssertion[] assertions) {
            // The result array of Invoke is discarded; a failure can still reach the caller, but
            // only as an exception thrown by Invoke.
            this.Invoke("setWsiWsdlAssertions", new object[] {
                        assertions});
        }
        
        /// <summary>
        /// Starts setWsiWsdlAssertions with the assertion array, which is sent whole as one encoded
        /// array.
        /// </summary>
        public System.IAsyncResult BeginsetWsiWsdlAssertions(IsaWsiAssertion[] assertions, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setWsiWsdlAssertions", new object[] {
                        assertions}, callback, asyncState);
        }
        
        /// <summary>
        /// Still needed after BeginsetWsiWsdlAssertions even though nothing is returned, because
        /// EndInvoke is where a fault from the call is rethrown.
        /// </summary>
        public void EndsetWsiWsdlAssertions(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Looks up one assertion's detail by a name string and returns an IsaWsiAssertionDetail
        /// object.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsiAssertionDetailReturn")]
        public IsaWsiAssertionDetail getWsiAssertionDetail(string name) {
            // Single string argument; the reply is deserialized as IsaWsiAssertionDetail.
            object[] results = this.Invoke("getWsiAssertionDetail", new object[] {
                        name});
            return ((IsaWsiAssertionDetail)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getWsiAssertionDetail.
        /// </summary>
        public System.IAsyncResult BegingetWsiAssertionDetail(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsiAssertionDetail", new object[] {
                        name}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the detail request and casts the reply.
        /// </summary>
        public IsaWsiAssertionDetail EndgetWsiAssertionDetail(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsiAssertionDetail)(results[0]));
        }
        
        /// <summary>
        /// Lists policies as IsaWsdlPolicyItem entries; the integer ids used by getWsdlPolicy,
        /// deleteWsdlPolicy and the update calls are plain int parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlPoliciesReturn")]
        public IsaWsdlPolicyItem[] getWsdlPolicies() {
            // Parameterless call returning one encoded array of policy items.
            object[] results = this.Invoke("getWsdlPolicies", new object[0]);
            return ((IsaWsdlPolicyItem[])(results[0]));
        }
        
        /// <summary>
        /// Starts getWsdlPolicies asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetWsdlPolicies(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlPolicies", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous policy listing and returns the array.
        /// </summary>
        public IsaWsdlPolicyItem[] EndgetWsdlPolicies(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlPolicyItem[])(results[0]));
        }
        
        /// <summary>
        /// Takes a policy by its int id and reports the outcome as an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteWsdlPolicyReturn")]
        public IsaConfigError deleteWsdlPolicy(int id) {
            // The int is boxed into the argument array and written as an integer element.
            object[] results = this.Invoke("deleteWsdlPolicy", new object[] {
                        id});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous delete of a policy by id.
        /// </summary>
        public System.IAsyncResult BegindeleteWsdlPolicy(int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteWsdlPolicy", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes deleteWsdlPolicy and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteWsdlPolicy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Sends an IsaWsdlEgg object and returns an IsaWsdlReturn, a different result type from
        /// the IsaConfigError most changes return.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("uploadWsdlReturn")]
        public IsaWsdlReturn uploadWsdl(IsaWsdlEgg egg) {
            // The egg object is the sole argument and is serialized member by member.
            object[] results = this.Invoke("uploadWsdl", new object[] {
                        egg});
            return ((IsaWsdlReturn)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of uploadWsdl with the same egg argument.
        /// </summary>
        public System.IAsyncResult BeginuploadWsdl(IsaWsdlEgg egg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("uploadWsdl", new object[] {
                        egg}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends uploadWsdl and casts the reply to IsaWsdlReturn.
        /// </summary>
        public IsaWsdlReturn EnduploadWsdl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlReturn)(results[0]));
        }
        
        /// <summary>
        /// Same argument and result types as uploadWsdl; only the operation name sent to the server
        /// differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("upgradeWsdlReturn")]
        public IsaWsdlReturn upgradeWsdl(IsaWsdlEgg egg) {
            // Because the name string is the only thing telling the two calls apart on the wire,
            // copying code between uploadWsdl and upgradeWsdl needs this string changed as well.
            object[] results = this.Invoke("upgradeWsdl", new object[] {
                        egg});
            return ((IsaWsdlReturn)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of upgradeWsdl.
        /// </summary>
        public System.IAsyncResult BeginupgradeWsdl(IsaWsdlEgg egg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("upgradeWsdl", new object[] {
                        egg}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends upgradeWsdl and returns its IsaWsdlReturn.
        /// </summary>
        public IsaWsdlReturn EndupgradeWsdl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlReturn)(results[0]));
        }
        
        /// <summary>
        /// Takes a library id and returns the namespaces as a string array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLibraryNamespacesReturn")]
        public string[] getLibraryNamespaces(int libraryID) {
            // The library id is the only argument, boxed as an int.
            object[] results = this.Invoke("getLibraryNamespaces", new object[] {
                        libraryID});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getLibraryNamespaces.
        /// </summary>
        public System.IAsyncResult BegingetLibraryNamespaces(int libraryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLibraryNamespaces", new object[] {
                        libraryID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the namespace request and returns the string array.
        /// </summary>
        public string[] EndgetLibraryNamespaces(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Returns the library's tree as an IsaWsdlLibraryTree array for the given library id; that
        /// type is listed in SoapInclude.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLibraryTreeReturn")]
        public IsaWsdlLibraryTree[] getLibraryTree(int libraryID) {
            // Single int argument, the same library id as getLibraryNamespaces.
            object[] results = this.Invoke("getLibraryTree", new object[] {
                        libraryID});
            return ((IsaWsdlLibraryTree[])(results[0]));
        }
        
        /// <summary>
        /// Starts getLibraryTree asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetLibraryTree(int libraryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLibraryTree", new object[] {
                        libraryID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getLibraryTree and returns its array.
        /// </summary>
        public IsaWsdlLibraryTree[] EndgetLibraryTree(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlLibraryTree[])(results[0]));
        }
        
        /// <summary>
        /// Takes an IsaWsdlLibraryEgg and returns an IsaIDGrant instead of an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("upgradeWsdlFromLibraryReturn")]
        public IsaIDGrant upgradeWsdlFromLibrary(IsaWsdlLibraryEgg egg) {
            // The library egg is serialized as the single argument.
            object[] results = this.Invoke("upgradeWsdlFromLibrary", new object[] {
                        egg});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of upgradeWsdlFromLibrary.
        /// </summary>
        public System.IAsyncResult BeginupgradeWsdlFromLibrary(IsaWsdlLibraryEgg egg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("upgradeWsdlFromLibrary", new object[] {
                        egg}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes upgradeWsdlFromLibrary and casts the reply to IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndupgradeWsdlFromLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Same argument and result types as upgradeWsdlFromLibrary; the operation name is the only
        /// difference sent to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createWsdlFromLibraryReturn")]
        public IsaIDGrant createWsdlFromLibrary(IsaWsdlLibraryEgg egg) {
            // The name string must stay exactly createWsdlFromLibrary, because the base class
            // looks up this method's attributes by it.
            object[] results = this.Invoke("createWsdlFromLibrary", new object[] {
                        egg});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of createWsdlFromLibrary.
        /// </summary>
        public System.IAsyncResult BegincreateWsdlFromLibrary(IsaWsdlLibraryEgg egg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createWsdlFromLibrary", new object[] {
                        egg}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends createWsdlFromLibrary and returns its IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndcreateWsdlFromLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Fetches one IsaWsdlPolicy by its int policyID.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlPolicyReturn")]
        public IsaWsdlPolicy getWsdlPolicy(int policyID) {
            // A single boxed int travels as the request argument.
            object[] results = this.Invoke("getWsdlPolicy", new object[] {
                        policyID});
            return ((IsaWsdlPolicy)(results[0]));
        }
        
        /// <summary>
        /// Starts getWsdlPolicy asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetWsdlPolicy(int policyID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlPolicy", new object[] {
                        policyID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes getWsdlPolicy and casts the reply to IsaWsdlPolicy.
        /// </summary>
        public IsaWsdlPolicy EndgetWsdlPolicy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlPolicy)(results[0]));
        }
        
        /// <summary>
        /// Updates a policy from an id and a settings object, in that order, returning an
        /// IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateWsdlPolicyReturn")]
        public IsaConfigError updateWsdlPolicy(int policyID, IsaWsdlPolicySettings settings) {
            // Traced: updateWsdlPolicy(7, s) becomes the array {7, s}, which the serializer writes
            // as policyID 7 followed by the settings members, pairing values with parameters by
            // position.
            object[] results = this.Invoke("updateWsdlPolicy", new object[] {
                        policyID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form with the same id-then-settings order ahead of callback and state.
        /// </summary>
        public System.IAsyncResult BeginupdateWsdlPolicy(int policyID, IsaWsdlPolicySettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateWsdlPolicy", new object[] {
                        policyID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateWsdlPolicy and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateWsdlPolicy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Same id-plus-settings shape as updateWsdlPolicy, but the id is a port id and the
        /// settings type is IsaWsdlPortSettings.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateWsdlPortReturn")]
        public IsaConfigError updateWsdlPort(int portID, IsaWsdlPortSettings settings) {
            // portID is element 0 and settings element 1, matching the declared parameters.
            object[] results = this.Invoke("updateWsdlPort", new object[] {
                        portID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of updateWsdlPort.
        /// </summary>
        public System.IAsyncResult BeginupdateWsdlPort(int portID, IsaWsdlPortSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateWsdlPort", new object[] {
                        portID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes updateWsdlPort and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateWsdlPort(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Updates a message identified by an int id with an IsaWsdlMessageSettings object.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateWsdlMessageReturn")]
        public IsaConfigError updateWsdlMessage(int messageID, IsaWsdlMessageSettings settings) {
            // The argument array keeps the declared order, messageID before settings.
            object[] results = this.Invoke("updateWsdlMessage", new object[] {
                        messageID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of updateWsdlMessage.
        /// </summary>
        public System.IAsyncResult BeginupdateWsdlMessage(int messageID, IsaWsdlMessageSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateWsdlMessage", new object[] {
                        messageID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateWsdlMessage and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateWsdlMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Updates an operation identified by opID with an IsaWsdlOperationSettings object.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateWsdlOperationReturn")]
        public IsaConfigError updateWsdlOperation(int opID, IsaWsdlOperationSettings settings) {
            // Two arguments, opID then settings, serialized in that order.
            object[] results = this.Invoke("updateWsdlOperation", new object[] {
                        opID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of updateWsdlOperation.
        /// </summary>
        public System.IAsyncResult BeginupdateWsdlOperation(int opID, IsaWsdlOperationSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateWsdlOperation", new object[] {
                        opID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes updateWsdlOperation and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateWsdlOperation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Adds an IsaHttpRequestFilter under a port id and returns an IsaIDGrant rather than an
        /// IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createHttpFilterReturn")]
        public IsaIDGrant createHttpFilter(int portID, IsaHttpRequestFilter filter) {
            // portID comes first and the filter object second in the argument array.
            object[] results = this.Invoke("createHttpFilter", new object[] {
                        portID,
                        filter});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of createHttpFilter with the same two arguments.
        /// </summary>
        public System.IAsyncResult BegincreateHttpFilter(int portID, IsaHttpRequestFilter filter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createHttpFilter", new object[] {
                        portID,
                        filter}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends createHttpFilter and returns its IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndcreateHttpFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Addresses a filter by port id plus an int index, not by its own id, and sends
        /// replacement settings; the result is an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateHttpFilterReturn")]
        public IsaConfigError updateHttpFilter(int portID, int index, IsaHttpRequestFilterSettings settings) {
            // Traced: updateHttpFilter(3, 1, s) builds {3, 1, s}, sent as portID 3, index 1 and
            // then the settings; swapping the two ints would silently target another port and
            // position.
            object[] results = this.Invoke("updateHttpFilter", new object[] {
                        portID,
                        index,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form carrying the same three arguments in the same order.
        /// </summary>
        public System.IAsyncResult BeginupdateHttpFilter(int portID, int index, IsaHttpRequestFilterSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateHttpFilter", new object[] {
                        portID,
                        index,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes updateHttpFilter and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateHttpFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Sends a port id with an int array map and returns an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("reorderHttpFiltersReturn")]
        public IsaConfigError reorderHttpFilters(int portID, int[] orderingMap) {
            // The map goes out as one encoded int array exactly as given, for example {2, 0, 1} as
            // three elements in that order; the proxy checks neither its length nor its values
            // against the port's filters.
            object[] results = this.Invoke("reorderHttpFilters", new object[] {
                        portID,
                        orderingMap});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of reorderHttpFilters with the same port id and map.
        /// </summary>
        public System.IAsyncResult BeginreorderHttpFilters(int portID, int[] orderingMap, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("reorderHttpFilters", new object[] {
                        portID,
                        orderingMap}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends reorderHttpFilters and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndreorderHttpFilters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Takes only a port id and returns an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("restoreDefaultHttpFiltersReturn")]
        public IsaConfigError restoreDefaultHttpFilters(int portID) {
            // A single boxed int is the whole request payload.
            object[] results = this.Invoke("restoreDefaultHttpFilters", new object[] {
                        portID});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of restoreDefaultHttpFilters.
        /// </summary>
        public System.IAsyncResult BeginrestoreDefaultHttpFilters(int portID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("restoreDefaultHttpFilters", new object[] {
                        portID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes restoreDefaultHttpFilters and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndrestoreDefaultHttpFilters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Deletes by port id and position, the same addressing updateHttpFilter uses.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteHttpFilterReturn")]
        public IsaConfigError deleteHttpFilter(int portID, int index) {
            // portID then index; positions used after a delete should be read again, since the
            // proxy keeps no list of its own to adjust.
            object[] results = this.Invoke("deleteHttpFilter", new object[] {
                        portID,
                        index});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous delete with the same port id and index.
        /// </summary>
        public System.IAsyncResult BegindeleteHttpFilter(int portID, int index, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteHttpFilter", new object[] {
                        portID,
                        index}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteHttpFilter and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteHttpFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// The base64Binary data type on the return element makes the serializer decode the reply
        /// text from base64 into raw bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlDocumentReturn", DataType="base64Binary")]
        public byte[] getWsdlDocument(int docID) {
            // The document id is the only argument.
            object[] results = this.Invoke("getWsdlDocument", new object[] {
                        docID});
            // The cast yields the decoded bytes; no text decoding is applied, so any character set
            // handling is left to the caller.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getWsdlDocument.
        /// </summary>
        public System.IAsyncResult BegingetWsdlDocument(int docID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlDocument", new object[] {
                        docID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getWsdlDocument and returns the decoded byte array.
        /// </summary>
        public byte[] EndgetWsdlDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Reads a document inside a library by three values: library id, WSDL name and document
        /// index, returned as base64-decoded bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlInLibraryDocumentReturn", DataType="base64Binary")]
        public byte[] getWsdlInLibraryDocument(int libraryID, string wsdlName, int documentIndex) {
            // The three values keep declared order, so libraryID, wsdlName and documentIndex land
            // on the matching parameters.
            object[] results = this.Invoke("getWsdlInLibraryDocument", new object[] {
                        libraryID,
                        wsdlName,
                        documentIndex});
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form with the same three arguments before callback and state.
        /// </summary>
        public System.IAsyncResult BegingetWsdlInLibraryDocument(int libraryID, string wsdlName, int documentIndex, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlInLibraryDocument", new object[] {
                        libraryID,
                        wsdlName,
                        documentIndex}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes getWsdlInLibraryDocument and returns the decoded bytes.
        /// </summary>
        public byte[] EndgetWsdlInLibraryDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Sends a policy id and a string array named acls; the reply element is base64Binary, so
        /// the result arrives as raw bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("exportWsdlReturn", DataType="base64Binary")]
        public byte[] exportWsdl(int policyID, string[] acls) {
            // The string array is serialized as one encoded array after the policy id.
            object[] results = this.Invoke("exportWsdl", new object[] {
                        policyID,
                        acls});
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of exportWsdl with the same arguments.
        /// </summary>
        public System.IAsyncResult BeginexportWsdl(int policyID, string[] acls, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exportWsdl", new object[] {
                        policyID,
                        acls}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends exportWsdl and returns the decoded byte array.
        /// </summary>
        public byte[] EndexportWsdl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Creates a rule under a parent id from an IsaIdpRule plus a bool flag named request,
        /// returning an IsaIDGrant.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createIdpRuleReturn")]
        public IsaIDGrant createIdpRule(int parentID, IsaIdpRule rule, bool request) {
            // Three arguments in declared order; the bool is boxed and written as a boolean
            // element.
            object[] results = this.Invoke("createIdpRule", new object[] {
                        parentID,
                        rule,
                        request});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of createIdpRule with parent id, rule and flag.
        /// </summary>
        public System.IAsyncResult BegincreateIdpRule(int parentID, IsaIdpRule rule, bool request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createIdpRule", new object[] {
                        parentID,
                        rule,
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends createIdpRule and returns its IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndcreateIdpRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Deletes an IDP rule by its int id and returns an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteIdpRuleReturn")]
        public IsaConfigError deleteIdpRule(int ruleID) {
            // The rule id is the only argument.
            object[] results = this.Invoke("deleteIdpRule", new object[] {
                        ruleID});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous delete of an IDP rule.
        /// </summary>
        public System.IAsyncResult BegindeleteIdpRule(int ruleID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteIdpRule", new object[] {
                        ruleID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes deleteIdpRule and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteIdpRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Replaces an IDP rule's settings, addressed by rule id; unlike createIdpRule it carries
        /// no request flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateIdpRuleReturn")]
        public IsaConfigError updateIdpRule(int ruleID, IsaIdpRuleSettings settings) {
            // ruleID first, then the IsaIdpRuleSettings object.
            object[] results = this.Invoke("updateIdpRule", new object[] {
                        ruleID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of updateIdpRule.
        /// </summary>
        public System.IAsyncResult BeginupdateIdpRule(int ruleID, IsaIdpRuleSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateIdpRule", new object[] {
                        ruleID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends updateIdpRule and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateIdpRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Creates an alert rule under a parent id; same pattern as createIdpRule minus the bool
        /// flag, returning an IsaIDGrant.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createAlertRuleReturn")]
        public IsaIDGrant createAlertRule(int parentID, IsaAlertRule rule) {
            // parentID then the IsaAlertRule object, serialized in that order.
            object[] results = this.Invoke("createAlertRule", new object[] {
                        parentID,
                        rule});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of createAlertRule.
        /// </summary>
        public System.IAsyncResult BegincreateAlertRule(int parentID, IsaAlertRule rule, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createAlertRule", new object[] {
                        parentID,
                        rule}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes createAlertRule and returns its IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndcreateAlertRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Deletes an alert rule by its int id, returning an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteAlertRuleReturn")]
        public IsaConfigError deleteAlertRule(int ruleID) {
            // Single boxed int argument.
            object[] results = this.Invoke("deleteAlertRule", new object[] {
                        ruleID});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of deleteAlertRule.
        /// </summary>
        public System.IAsyncResult BegindeleteAlertRule(int ruleID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteAlertRule", new object[] {
                        ruleID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteAlertRule and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteAlertRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Updates an alert rule by id with an IsaAlertRuleSettings object.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateAlertRuleReturn")]
        public IsaConfigError updateAlertRule(int ruleID, IsaAlertRuleSettings settings) {
            // ruleID first, settings second.
            object[] results = this.Invoke("updateAlertRule", new object[] {
                        ruleID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of updateAlertRule.
        /// </summary>
        public System.IAsyncResult BeginupdateAlertRule(int ruleID, IsaAlertRuleSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateAlertRule", new object[] {
                        ruleID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes updateAlertRule and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateAlertRule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Runs WS-I validation for one policy id and returns IsaWsiValidationResult entries, a
        /// type listed in SoapInclude.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("wsiValidateReturn")]
        public IsaWsiValidationResult[] wsiValidate(int policyID) {
            // The policy id is the only argument; the same id type is used by getWsdlPolicy.
            object[] results = this.Invoke("wsiValidate", new object[] {
                        policyID});
            // As with other array replies, a nil element becomes null and an empty result becomes
            // a zero-length array.
            return ((IsaWsiValidationResult[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of wsiValidate.
        /// </summary>
        public System.IAsyncResult BeginwsiValidate(int policyID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("wsiValidate", new object[] {
                        policyID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends wsiValidate and returns the result array.
        /// </summary>
        public IsaWsiValidationResult[] EndwsiValidate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsiValidationResult[])(results[0]));
        }
        
        /// <summary>
        /// Lists WSDL libraries as IsaWsdlLibraryItem entries.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlLibrariesReturn")]
        public IsaWsdlLibraryItem[] getWsdlLibraries() {
            // Parameterless call returning one encoded array.
            object[] results = this.Invoke("getWsdlLibraries", new object[0]);
            return ((IsaWsdlLibraryItem[])(results[0]));
        }
        
        /// <summary>
        /// Starts getWsdlLibraries asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetWsdlLibraries(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlLibraries", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes the library listing and returns the array.
        /// </summary>
        public IsaWsdlLibraryItem[] EndgetWsdlLibraries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlLibraryItem[])(results[0]));
        }
        
        /// <summary>
        /// Deletes a library by its int id and returns an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteWsdlLibraryReturn")]
        public IsaConfigError deleteWsdlLibrary(int libraryID) {
            // Single int argument, the same id taken by getWsdlLibrary and updateWsdlLibrary.
            object[] results = this.Invoke("deleteWsdlLibrary", new object[] {
                        libraryID});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous delete of a library.
        /// </summary>
        public System.IAsyncResult BegindeleteWsdlLibrary(int libraryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteWsdlLibrary", new object[] {
                        libraryID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends deleteWsdlLibrary and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EnddeleteWsdlLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Fetches one IsaWsdlLibrary by id; the same type is what createWsdlLibrary sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlLibraryReturn")]
        public IsaWsdlLibrary getWsdlLibrary(int libraryID) {
            // The library id is the only argument.
            object[] results = this.Invoke("getWsdlLibrary", new object[] {
                        libraryID});
            return ((IsaWsdlLibrary)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getWsdlLibrary.
        /// </summary>
        public System.IAsyncResult BegingetWsdlLibrary(int libraryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlLibrary", new object[] {
                        libraryID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes getWsdlLibrary and casts the reply to IsaWsdlLibrary.
        /// </summary>
        public IsaWsdlLibrary EndgetWsdlLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaWsdlLibrary)(results[0]));
        }
        
        /// <summary>
        /// Sends a whole IsaWsdlLibrary and returns an IsaIDGrant.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("createWsdlLibraryReturn")]
        public IsaIDGrant createWsdlLibrary(IsaWsdlLibrary library) {
            // The library object is serialized member by member as the only argument.
            object[] results = this.Invoke("createWsdlLibrary", new object[] {
                        library});
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of createWsdlLibrary.
        /// </summary>
        public System.IAsyncResult BegincreateWsdlLibrary(IsaWsdlLibrary library, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createWsdlLibrary", new object[] {
                        library}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends createWsdlLibrary and returns its IsaIDGrant.
        /// </summary>
        public IsaIDGrant EndcreateWsdlLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaIDGrant)(results[0]));
        }
        
        /// <summary>
        /// Updates a library by id with an IsaWsdlLibrarySettings object rather than a full
        /// IsaWsdlLibrary.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateWsdlLibraryReturn")]
        public IsaConfigError updateWsdlLibrary(int libraryID, IsaWsdlLibrarySettings settings) {
            // libraryID first, settings second.
            object[] results = this.Invoke("updateWsdlLibrary", new object[] {
                        libraryID,
                        settings});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of updateWsdlLibrary.
        /// </summary>
        public System.IAsyncResult BeginupdateWsdlLibrary(int libraryID, IsaWsdlLibrarySettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateWsdlLibrary", new object[] {
                        libraryID,
                        settings}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes updateWsdlLibrary and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndupdateWsdlLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Identifies the entry by library id and WSDL name string, the same pair
        /// getWsdlInLibraryDocument starts with.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("removeWsdlFromLibraryReturn")]
        public IsaConfigError removeWsdlFromLibrary(int libraryID, string wsdlName) {
            // Two arguments in declared order, the int then the string.
            object[] results = this.Invoke("removeWsdlFromLibrary", new object[] {
                        libraryID,
                        wsdlName});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of removeWsdlFromLibrary.
        /// </summary>
        public System.IAsyncResult BeginremoveWsdlFromLibrary(int libraryID, string wsdlName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("removeWsdlFromLibrary", new object[] {
                        libraryID,
                        wsdlName}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends removeWsdlFromLibrary and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndremoveWsdlFromLibrary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Takes one bool and returns an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("configureReportingReturn")]
        public IsaConfigError configureReporting(bool enable) {
            // The bool is boxed and sent as a boolean element; true and false are the only values
            // the proxy can send.
            object[] results = this.Invoke("configureReporting", new object[] {
                        enable});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of configureReporting.
        /// </summary>
        public System.IAsyncResult BeginconfigureReporting(bool enable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("configureReporting", new object[] {
                        enable}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes configureReporting and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndconfigureReporting(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Sends an IsaWsdlReport object and returns a plain string, not bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWsdlReportReturn")]
        public string getWsdlReport(IsaWsdlReport report) {
            // The report object is the sole argument.
            object[] results = this.Invoke("getWsdlReport", new object[] {
                        report});
            // The string is returned as the serializer read it; nil would give null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of getWsdlReport.
        /// </summary>
        public System.IAsyncResult BegingetWsdlReport(IsaWsdlReport report, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWsdlReport", new object[] {
                        report}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends getWsdlReport and returns the string.
        /// </summary>
        public string EndgetWsdlReport(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns IsaMonitoredPolicy entries; the monitored port, service, operation and detail
        /// types are all listed in SoapInclude so nested encoded objects can be read back.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMonitorsReturn")]
        public IsaMonitoredPolicy[] getMonitors() {
            // Parameterless call returning one encoded array.
            object[] results = this.Invoke("getMonitors", new object[0]);
            return ((IsaMonitoredPolicy[])(results[0]));
        }
        
        /// <summary>
        /// Starts getMonitors asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetMonitors(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMonitors", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes getMonitors and returns the array.
        /// </summary>
        public IsaMonitoredPolicy[] EndgetMonitors(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaMonitoredPolicy[])(results[0]));
        }
        
        /// <summary>
        /// Takes an operation id and returns IsaMonitoredOperationDetail entries for it.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMonitoredOperationDetailsReturn")]
        public IsaMonitoredOperationDetail[] getMonitoredOperationDetails(int opID) {
            // Single boxed int argument.
            object[] results = this.Invoke("getMonitoredOperationDetails", new object[] {
                        opID});
            return ((IsaMonitoredOperationDetail[])(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of getMonitoredOperationDetails.
        /// </summary>
        public System.IAsyncResult BegingetMonitoredOperationDetails(int opID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMonitoredOperationDetails", new object[] {
                        opID}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the detail request and returns the array.
        /// </summary>
        public IsaMonitoredOperationDetail[] EndgetMonitoredOperationDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaMonitoredOperationDetail[])(results[0]));
        }
        
        /// <summary>
        /// Returns a bool, the only value-type result among these operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("licensedReturn")]
        public bool licensed() {
            object[] results = this.Invoke("licensed", new object[0]);
            // The result is unboxed, so results[0] must hold a value: a nil reply would throw
            // NullReferenceException here instead of giving false.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of licensed.
        /// </summary>
        public System.IAsyncResult Beginlicensed(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("licensed", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Same unboxing rule as the blocking form; a fault is rethrown here before the cast is
        /// reached.
        /// </summary>
        public bool Endlicensed(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Parameterless call returning a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("systemIDForLicenseReturn")]
        public string systemIDForLicense() {
            // Nothing but the operation name is sent.
            object[] results = this.Invoke("systemIDForLicense", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of systemIDForLicense.
        /// </summary>
        public System.IAsyncResult BeginsystemIDForLicense(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("systemIDForLicense", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Ends systemIDForLicense and returns the string.
        /// </summary>
        public string EndsystemIDForLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The license bytes are marked base64Binary, so the serializer encodes them as base64 text
        /// in the request; the reply is an IsaConfigError.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://isa.partner.server.dorlaza.com", ResponseNamespace="http://isa.partner.server.dorlaza.com")]
        [return: System.Xml.Serialization.SoapElementAttribute("importLicenseReturn")]
        public IsaConfigError importLicense([System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] license) {
            // The byte array is passed as is; the proxy neither reads nor checks its contents
            // before sending.
            object[] results = this.Invoke("importLicense", new object[] {
                        license});
            return ((IsaConfigError)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form; the parameter's base64 mapping comes from the synchronous method's
        /// attribute, which BeginInvoke finds by the operation name.
        /// </summary>
        public System.IAsyncResult BeginimportLicense(byte[] license, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("importLicense", new object[] {
                        license}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes importLicense and returns its IsaConfigError.
        /// </summary>
        public IsaConfigError EndimportLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((IsaConfigError)(results[0]));
        }
    }
}
