/*
 * Defines the data shapes exchanged with an administrative SOAP service. They are plain classes
 * with public fields and no behaviour, which XmlSerializer maps to SOAP-encoded XML using the type
 * name and namespace in each SoapTypeAttribute. Most classes nest into trees, such as policy,
 * service, port and operation, in both a configured form (IsaWsdlPolicy) and a monitored form
 * (IsaMonitoredPolicy). Fields typed as a base class can carry derived objects only because
 * IsaIDGrant, IsaIDNameItem, IsaListItem and IsaWsdlValidateSettings list those subtypes in
 * SoapIncludeAttribute. No field is validated, and the int codes get their meaning only from the
 * code that fills or reads them.
 */
using System;
using System.Xml.Serialization;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService {
    /// <summary>
    /// The XML is matched by the SoapType name and namespace, not the C# class name, so a class can
    /// be renamed without changing the wire format as long as this attribute stays the same. Both
    /// ports are plain ints, and nothing here limits them to 0–65535.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaFilterSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaFilterSettings {
        
        public int configPort;
        
        public int listenerPort;
    }
    
    /// <summary>
    /// Holds per-client counters for one monitored operation. It has the same successes, failures
    /// and lastInvocation fields as IsaMonitoredOperation, but they are tied to clientIP instead of
    /// opID and name.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaMonitoredOperationDetail", "http://isa.partner.server.dorlaza.com")]
    public class IsaMonitoredOperationDetail {
        
        public string clientIP;
        
        public int failures;
        
        /// <summary>
        /// DateTime fields travel as xsd:dateTime. If an element is missing from incoming XML, the
        /// field keeps its default: DateTime.MinValue here, 0 for ints, false for bools, and null
        /// for strings and arrays.
        /// </summary>
        public System.DateTime lastInvocation;
        
        public int successes;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaMonitoredOperation", "http://isa.partner.server.dorlaza.com")]
    public class IsaMonitoredOperation {
        
        public int failures;
        
        public System.DateTime lastInvocation;
        
        public string name;
        
        public int opID;
        
        public int successes;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaMonitoredPort", "http://isa.partner.server.dorlaza.com")]
    public class IsaMonitoredPort {
        
        public string name;
        
        public IsaMonitoredOperation[] operations;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaMonitoredService", "http://isa.partner.server.dorlaza.com")]
    public class IsaMonitoredService {
        
        public string name;
        
        public IsaMonitoredPort[] ports;
    }
    
    /// <summary>
    /// Monitoring statistics nest four levels deep: a policy holds services, each service holds
    /// ports, and each port holds operations. Serializing one IsaMonitoredPolicy therefore writes
    /// the whole snapshot, and any level without entries may come back as a null array.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaMonitoredPolicy", "http://isa.partner.server.dorlaza.com")]
    public class IsaMonitoredPolicy {
        
        public string name;
        
        public IsaMonitoredService[] services;
    }
    
    /// <summary>
    /// Carries report query parameters. start and end are two independent DateTimes with no check
    /// that one precedes the other. Each groupBy flag is set on its own, so any combination can be
    /// sent. frequencyType, reportType and samplingPeriod are bare ints whose allowed values are
    /// not defined in this file.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlReport", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlReport {
        
        public System.DateTime end;
        
        public int filterItemID;
        
        public string filterSourceIp;
        
        public int frequencyType;
        
        public bool groupByOperation;
        
        public bool groupByPolicy;
        
        public bool groupByPort;
        
        public bool groupByResponseStatus;
        
        public bool groupBySourceIp;
        
        public int reportType;
        
        public int samplingPeriod;
        
        public string serviceName;
        
        public System.DateTime start;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsiResultDetail", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsiResultDetail {
        
        public string description;
        
        public string filename;
        
        public int line;
        
        public string message;
    }
    
    /// <summary>
    /// Each result carries at most one IsaWsiResultDetail rather than an array of them, and result
    /// is an int code with no values defined here.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsiValidationResult", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsiValidationResult {
        
        public string assertionDesc;
        
        public string assertionName;
        
        public IsaWsiResultDetail detail;
        
        public int result;
    }
    
    /// <summary>
    /// operationIDs refers to operations by number only, so no IsaWsdlOperation objects travel
    /// inside this message.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlLibraryEgg", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlLibraryEgg {
        
        public string description;
        
        public int libraryID;
        
        public string name;
        
        /// <summary>
        /// The @ escapes the C# keyword; XmlSerializer writes the element as plain namespace,
        /// because the @ is not part of the identifier.
        /// </summary>
        public string @namespace;
        
        public int[] operationIDs;
    }
    
    /// <summary>
    /// Recursive type: each node's children are further IsaWsdlLibraryTree nodes. Depth is limited
    /// only by the data, and serialization walks the whole tree.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlLibraryTree", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlLibraryTree {
        
        public int ID;
        
        public IsaWsdlLibraryTree[] children;
        
        public string name;
    }
    
    /// <summary>
    /// The SoapInclude lets a value declared as IsaIDGrant be sent as an IsaWsdlReturn. The
    /// serializer then writes an xsi:type so the receiver rebuilds the derived class. Without the
    /// attribute, XmlSerializer throws when it meets the unexpected subtype.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaIDGrant", "http://isa.partner.server.dorlaza.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlReturn))]
    public class IsaIDGrant {
        
        public int ID;
        
        /// <summary>
        /// The error is sent as a data object rather than an exception, so one reply can hold both
        /// an ID and an IsaConfigError. The field is null when the element is absent.
        /// </summary>
        public IsaConfigError error;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaConfigError", "http://isa.partner.server.dorlaza.com")]
    public class IsaConfigError {
        
        public int errorCode;
        
        public string reason;
    }
    
    /// <summary>
    /// Inherits ID and error from IsaIDGrant and adds three fields, so a reader that treats the
    /// reply as IsaIDGrant still sees the first two.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlReturn", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlReturn : IsaIDGrant {
        public bool more;

        public int ongoingID;

        public string requiredName;        
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlEgg", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlEgg {
        
        public int ID;
        
        public string description;
        
        public string name;
        
        public int ongoingImportID;

        /// <summary>
        /// The raw document bytes travel base64-encoded inside the message, which grows them by a
        /// third. For example, 300 bytes of source become 400 characters of XML text.
        /// </summary>
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] source;

		public string sourceName;        
        public int targetLibraryID;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlLibrarySettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlLibrarySettings {
        
        public string description;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlPortSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlPortSettings {
        
        /// <summary>
        /// useHttps and port are independent fields; nothing here ties a port number to the scheme.
        /// The acl and expression fields are free-form strings and are not parsed by this class.
        /// </summary>
        public string acl;
        
        public bool enabled;
        
        public string errorTemplateName;
        
        public string filterExpression;
        
        public int port;
        
        public string publishLocation;
        
        public string replaceExpression;
        
        public bool useHttps;
        
        public string virtualPath;
        
        public bool wsdlAccess;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlOperationSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlOperationSettings {
        
        public string acl;
        
        public bool enabled;
    }
    
    /// <summary>
    /// Both IsaWsdlPolicySettings and IsaWsdlMessageSettings inherit these five validation flags,
    /// so policies and messages share the same switches and add their own fields. Both subtypes are
    /// listed so that a field typed as this base can carry either one.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlValidateSettings", "http://isa.partner.server.dorlaza.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlPolicySettings))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlMessageSettings))]
    public class IsaWsdlValidateSettings {
        
        public bool allowOtherSoapHeaders;
        
        public bool validateSoap;
        
        public bool validateSoapBody;
        
        public bool validateSoapHeaders;
        
        public bool wsiValidate;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlPolicySettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlPolicySettings : IsaWsdlValidateSettings {
        
        public string description;
        
        /// <summary>
        /// Each IsaWsiAssertion carries its own enabled flag, so a policy can list an assertion and
        /// still turn it off.
        /// </summary>
        public IsaWsiAssertion[] messageAssertions;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsiAssertion", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsiAssertion {
        
        public string description;
        
        public bool enabled;
        
        public string name;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlMessageSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlMessageSettings : IsaWsdlValidateSettings {
        
        public bool useDefault;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaHttpRequestFilterSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaHttpRequestFilterSettings {
        
        public string description;
        
        public bool enabled;
        
        public string expression;
        
        public int format;
        
        public string parameter;
    }
    
    /// <summary>
    /// index is stored with each filter. It and the filter's position in IsaWsdlPort.filters are
    /// separate values, and nothing here keeps them in step.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaHttpRequestFilter", "http://isa.partner.server.dorlaza.com")]
    public class IsaHttpRequestFilter {
        
        public int index;
        
        public string name;
        
        public IsaHttpRequestFilterSettings settings;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlService", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlService {
        
        public string name;
        
        public IsaWsdlPort[] ports;
    }
    
    /// <summary>
    /// Lists all twelve classes in this file that derive from IsaIDNameItem, directly or through
    /// IsaListItem. A new subclass must be added here as well, or XmlSerializer fails when it
    /// appears in a slot declared as IsaIDNameItem.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaIDNameItem", "http://isa.partner.server.dorlaza.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlDocumentItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlPolicyItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaIdpRule))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlLibraryItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlLibrary))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlMessage))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlOperation))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlPort))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaAlertRule))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlPolicy))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaListItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlInLibraryItem))]
    public class IsaIDNameItem {
        
        public int ID;
        
        public string name;
    }
    
    /// <summary>
    /// Holds the operations reached through this port and the HTTP request filters applied to it.
    /// ID and name come from IsaIDNameItem.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlPort", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlPort : IsaIDNameItem {
        public IsaHttpRequestFilter[] filters;

        public IsaWsdlOperation[] operations;

        public string physicalUri;        
        public IsaWsdlPortSettings settings;
    }
    
    /// <summary>
    /// The input and output messages are separate IsaWsdlMessage objects, each with its own
    /// idpRules and settings.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlOperation", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlOperation : IsaIDNameItem {
        public IsaWsdlMessage inputMessage;

        public IsaWsdlMessage outputMessage;
        
        public string physicalUri;
        
        public IsaWsdlOperationSettings settings;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlMessage", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlMessage : IsaIDNameItem {
        public IsaIdpRule[] idpRules;

        public IsaWsdlMessageSettings settings;        
    }
    
    /// <summary>
    /// The rule's ID and name are inherited; everything configurable sits in the nested
    /// IsaIdpRuleSettings, which is null if the element is absent.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaIdpRule", "http://isa.partner.server.dorlaza.com")]
    public class IsaIdpRule : IsaIDNameItem {
        public IsaIdpRuleSettings settings;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaIdpRuleSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaIdpRuleSettings {
        
        public bool abort;
        
        public string alertName;
        
        public int alertWait;
        
        public int criteria;
        
        public bool enabled;
        
        public bool logAlert;
        
        /// <summary>
        /// multiplier and value are long, unlike the other numbers here. They can therefore exceed
        /// int's 2,147,483,647 limit without overflowing on either side.
        /// </summary>
        public long multiplier;
        
        public int period;
        
        public bool saveDoc;
        
        public string schedule;
        
        public string scheduleDesc;
        
        public bool stealth;
        
        public bool useAlert;
        
        public long value;
    }
    
    /// <summary>
    /// A library lists its WSDL entries as IsaWsdlInLibraryItem. Each entry carries its docNames
    /// strings instead of full document objects.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlLibrary", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlLibrary : IsaIDNameItem {
        public IsaWsdlLibrarySettings settings;        

        public IsaWsdlInLibraryItem[] wsdls;
    }
    
    /// <summary>
    /// Adds only a description to IsaIDNameItem. It repeats SoapInclude for its own three
    /// subclasses so they can also be sent where IsaListItem is declared.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaListItem", "http://isa.partner.server.dorlaza.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlLibraryItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlInLibraryItem))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IsaWsdlPolicyItem))]
    public class IsaListItem : IsaIDNameItem {
        public string description;        
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlInLibraryItem", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlInLibraryItem : IsaListItem {        
        public string[] docNames;
    }
    
    /// <summary>
    /// Adds no fields; only its SOAP type name tells it apart from IsaListItem on the wire.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlLibraryItem", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlLibraryItem : IsaListItem {
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlPolicyItem", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlPolicyItem : IsaListItem {
    }
    
    /// <summary>
    /// Adds no fields. IsaWsdlPolicy.docs uses this type to reference documents by inherited ID and
    /// name.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlDocumentItem", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlDocumentItem : IsaIDNameItem {
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaAlertRule", "http://isa.partner.server.dorlaza.com")]
    public class IsaAlertRule : IsaIDNameItem {
        
        public IsaAlertRuleSettings settings;
    }
    
    /// <summary>
    /// wait is an int with no unit stated here. alertEmail is a plain string and is not checked for
    /// format.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaAlertRuleSettings", "http://isa.partner.server.dorlaza.com")]
    public class IsaAlertRuleSettings {
        
        public string alertEmail;
        
        public bool enabled;
        
        public int wait;
    }
    
    /// <summary>
    /// Sits at the top of the configuration graph. Services nest ports, operations and messages,
    /// while request and response rules, alert rules and documents hang directly off the policy.
    /// Serializing one policy writes that whole graph.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsdlPolicy", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsdlPolicy : IsaIDNameItem {
        public IsaAlertRule[] alertRules;

        public IsaWsdlDocumentItem[] docs;

        public string @namespace;

        public IsaIdpRule[] requestIdpRules;

        public IsaIdpRule[] responseIdpRules;

        public IsaWsdlService[] services;        
        public IsaWsdlPolicySettings settings;
    }
    
    /// <summary>
    /// prereqs reuses IsaWsiAssertion, so each prerequisite carries a name, a description and an
    /// enabled flag.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaWsiAssertionDetail", "http://isa.partner.server.dorlaza.com")]
    public class IsaWsiAssertionDetail {
        
        public string fullDesc;
        
        public string name;
        
        public IsaWsiAssertion[] prereqs;
    }
    
    [System.Xml.Serialization.SoapTypeAttribute("IsaErrorTemplate", "http://isa.partner.server.dorlaza.com")]
    public class IsaErrorTemplate {
        
        public int errorCode;
        
        public string errorFormat;
        
        public string name;
    }
    
    /// <summary>
    /// value is a string even for numeric statistics, so callers must parse it themselves.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaStatistic", "http://isa.partner.server.dorlaza.com")]
    public class IsaStatistic {
        
        public string name;
        
        public string value;
    }
    
    /// <summary>
    /// licenseExp is a string rather than a DateTime, so it is neither parsed nor checked during
    /// serialization. availableFeatures and supportedFeatures are separate lists that nothing here
    /// compares.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("IsaGeneralInfo", "http://isa.partner.server.dorlaza.com")]
    public class IsaGeneralInfo {
        
        public string[] availableFeatures;
        
        public string fsModel;
        
        public string licenseExp;
        
        public string licensee;
        
        public string serialNum;
        
        public string[] supportedFeatures;
        
        public string version;
    }
}
