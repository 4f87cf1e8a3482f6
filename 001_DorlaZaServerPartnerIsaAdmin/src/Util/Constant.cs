/*
 * Holds the fixed strings and numbers that the rest of the program reads by name: export names,
 * registry key paths and value names, file and folder names, message texts, GUID strings, and
 * numeric codes for reports, time periods, errors and options. Everything is a const or a static
 * field on Constant or one of its nested classes, read through the type name. Apart from field
 * initializers, only two members run code: WsiValidationResult.Initialize fills a shared lookup
 * table that starts empty, and MonitoringScreenConfig.MonitoringListHeight adds four layout
 * constants. Some groups line up by value, such as ConfigError codes and the positions in
 * Message.ConfigErrorMessages.
 */
using System;
using System.Collections;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
    /// <summary>
    /// Summary description for Constant.
    /// </summary>
    public class Constant
    {

        #region Constants
        /// <summary>
        /// These export names are short lowercase tokens. Because they are const, each text is
        /// copied into every assembly that uses it when that assembly is compiled, so a change here
        /// reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const string XWALL_EXPORT_NAME = "xwall";
        public const string ISA_EXPORT_NAME = "isa";
        public const string ISA_WL_EXPORT_NAME = "wl";
        public const string ISA_ALERT_EXPORT_NAME = "alert";
        public const string ISA_EVENT_EXPORT_NAME = "event";
        public const string REG_EXPORT_NAME = "reg";
        // Constant Messages
        public const string WSI_VALIDATION_FAILED = "WSI Basic Profile validation failed for WSDL Policy ";
        /// <summary>
        /// Both validation texts end in a space so that a policy name can be appended directly, as
        /// in WSI_VALIDATION_PASSED + name. Trimming the space would run the sentence and the name
        /// together.
        /// </summary>
        public const string WSI_VALIDATION_PASSED = "WSI Basic Profile validation passed for WSDL Policy ";

        // Log Stuff
        public const long MILLIS_IN_DAY = 24 * 60 * 60 * 1000;
        /// <summary>
        /// MILLIS_IN_DAY is 24 * 60 * 60 * 1000 = 86,400,000, worked out in int, which it fits, and
        /// then widened to long. MILLIS_IN_MONTH multiplies that long, so 30 * 86,400,000 =
        /// 2,592,000,000 is computed as long. That is above int.MaxValue (2,147,483,647), so it
        /// cannot be assigned to an int as a constant. A month here is always exactly 30 days.
        /// </summary>
        public const long MILLIS_IN_MONTH = 30 * MILLIS_IN_DAY;
        /// <summary>
        /// SPACE is a char and SPACE_STRING holds the same text as a string, so methods such as
        /// String.Split or Trim can take either form without a conversion.
        /// </summary>
        public const char SPACE = ' ';
        public const string SPACE_STRING = " ";
        /// <summary>
        /// LogLevel is static rather than const because C# has no array constants. The array is
        /// built once, when the class's static fields are initialized, and holds three display
        /// texts at positions 0 to 2.
        /// </summary>
        public static string[] LogLevel = new string[] { "Don't Log Any Message", "Log Error Messages", "Log Warning Messages" };

        // A URL begins with a protocol prefix, such as http  
        public const string URL_HTTP = "http://";
        public const string URL_HTTPS = "https://";
        public const string URL_LOCALHOST = "localhost";
        public const string URL_FOLDER_SEPARATOR = "/";
        /// <summary>
        /// The folder separator exists as a string for concatenation and as a char for calls such
        /// as Split or TrimEnd that take chars.
        /// </summary>
        public const char URL_FOLDER_SEPARATOR_CHAR = '/';
        public const string URL_PORT_SEPARATOR = ":";

        /// <summary>
        /// NONE is display text that includes its parentheses, so a test for it must compare
        /// against this exact string.
        /// </summary>
        public const string NONE = "(none)";

        //Registry Path
        public const string REG_CONFIG_PATH = @"SOFTWARE\Forum Systems\XWall Config";
        /// <summary>
        /// The registry paths are verbatim strings, so each backslash is a literal separator.
        /// REG_MAPPING_PATH, REG_REPORT_PATH and REG_UDDI_PATH repeat REG_CONFIG_PATH as their
        /// parent, so moving the parent key means editing all four strings.
        /// </summary>
        public const string REG_MAPPING_PATH = @"SOFTWARE\Forum Systems\XWall Config\Maps";
        public const string REG_REPORT_PATH = @"SOFTWARE\Forum Systems\XWall Config\Report";
        public const string REG_UDDI_PATH = @"SOFTWARE\Forum Systems\XWall Config\UDDI";

        // ISA keys
        public const string REG_XWALL_PATH = @"SOFTWARE\Forum Systems\xmlserver";

        //path to ISA folder
        public const string REG_ISA_PATH = @"SOFTWARE\Microsoft\Fpc";
        /// <summary>
        /// ISA_PATH is a single name with no separators. The folder strings after it use
        /// backslashes and have no drive or leading separator, so they are relative and need a base
        /// directory joined in front, for example with Path.Combine.
        /// </summary>
        public const string ISA_PATH = "InstallDirectory";
        public const string ISA_COMMONS_FOLDER = @"UI_HTMLs\_common";

        //Image related
        public const string ISA_IMAGE_FOLDER = @"UI_HTMLs\_image\xwall";
        /// <summary>
        /// The three image names are bare file names containing spaces and differing only in the
        /// digit. A folder must be put in front of each before the file can be opened.
        /// </summary>
        public const string ISA_SSL_OPTION_1_IMAGE = "Secure Option 1.bmp";
        public const string ISA_SSL_OPTION_2_IMAGE = "Secure Option 2.bmp";
        public const string ISA_SSL_OPTION_3_IMAGE = "Secure Option 3.bmp";

        // log xsl file
        public const string XWALL_LOG_XSL = "log2html.xsl";

        //path to log-files folders
        public const string XWALL_PATH = "Path";
        /// <summary>
        /// The audit and system log folders are relative paths two levels deep. Like the image
        /// folder, they need a base directory in front.
        /// </summary>
        public const string XWALL_AUDIT_LOG_FOLDER = @"xmlserver\logging\audit";
        public const string XWALL_SYSTEM_LOG_FOLDER = @"xmlserver\logging\system";
        /// <summary>
        /// Each extension includes its leading dot, so name + XWALL_XML_EXT gives name.xml. The
        /// values also compare directly with the result of Path.GetExtension, which returns the dot
        /// too.
        /// </summary>
        public const string XWALL_XML_EXT = ".xml";
        public const string XWALL_GZ_EXT = ".gz";
        public const string XWALL_HTML_EXT = ".htm";

        /// <summary>
        /// TODAY here is display text, while TimePeriod.TODAY is the number 0x1. Both share a name,
        /// so the class prefix decides which one is read.
        /// </summary>
        public const string TODAY = "Today";
        /// <summary>
        /// COMMA carries a trailing space, so joining "a" and "b" with it gives "a, b".
        /// </summary>
        public const string COMMA = ", ";
        /// <summary>
        /// The two file name separators are chars so they can go straight into String.Split or
        /// IndexOf when a name is taken apart at '_' and '.'.
        /// </summary>
        public const char LOG_FILENAME_UNDERSCORE_SEPARATOR = '_';
        public const char LOG_FILENAME_DOT_SEPARATOR = '.';

        // Reg Field values
        public const string LISTENER_PORT = "Listener Port";
        /// <summary>
        /// These field names contain spaces and mixed case and are matched as whole strings.
        /// REPORTING_ENABLED is just the text "Reporting", so look entries up by the string value,
        /// not by the identifier.
        /// </summary>
        public const string CONFIG_PORT = "Config Port";
        public const string PASS_THROUGH = "Pass Through";
        public const string BLOCK_ALL = "Block All";
        public const string LOG_DEBUG_MESSAGES = "Log Debug Messages";
        public const string LOG_LEVEL = "Log Level";
        public const string SMTP_SERVER = "SMTP Server";
        /// <summary>
        /// FROM_ADDRESS and TO_ADDRESS hold field names, not addresses.
        /// </summary>
        public const string FROM_ADDRESS = "From Address";
        public const string TO_ADDRESS = "To Address";
        public const string REPORTING_ENABLED = "Reporting";

        /// <summary>
        /// SERVICE_NAME contains a space, so any lookup by name has to pass it exactly as written.
        /// </summary>
        public const string SERVICE_NAME = "Forum XWall";

        /// <summary>
        /// These three state words are upper case. Message.SERVICE_STOPPED and
        /// Message.SERVICE_PENDING use the same identifiers for full sentences, so the class prefix
        /// decides which text is read.
        /// </summary>
        public const string SERVICE_STARTED = "STARTED";
        public const string SERVICE_STOPPED = "STOPPED";
        public const string SERVICE_PENDING = "PENDING";

        // Report List
        public const string OPERATION_DATASET_TABLENAME = "Op";

        //Enable Disable Keywords
        public const string ENABLED_KEYWORD = "Enabled";
        /// <summary>
        /// ENABLED_KEYWORD and DISABLED_KEYWORD are capitalized, so a case-sensitive comparison
        /// against "enabled" or "DISABLED" does not match.
        /// </summary>
        public const string DISABLED_KEYWORD = "Disabled";

        //Event Keys
        public const string EVENT_NAME = "Forum XWall Event";
        //Alert Keys
        public const string ALERT_NAME = "Forum XWall Alert";
        /// <summary>
        /// ALERT_NAME and ALERT_ACTION_NAME differ only by the trailing word "Action". A prefix or
        /// contains test on ALERT_NAME would also hit the action name, so compare whole strings.
        /// </summary>
        public const string ALERT_ACTION_NAME = "Forum XWall Alert Action";
        public const string ALERT_DESCRIPTION = "This Alert sends e-mails to recipients when Forum XWall returns an alert";

        /// <summary>
        /// WSDL_POLICIES_LIST is a key text. WSDL_POLICIES_LIST_ALTERNATE_COLOR is an HTML hex
        /// color with its leading '#', the form that ColorTranslator.FromHtml accepts.
        /// </summary>
        public const string WSDL_POLICIES_LIST = "WSDL_POLICIES";
        public const string WSDL_POLICIES_LIST_ALTERNATE_COLOR = "#EAEAEA";

        /// <summary>
        /// The private constructor stops code outside Constant from creating an instance. Every
        /// member is const or static and is read through the type name.
        /// </summary>
        private Constant()
        {
        }

        /// <summary>
        /// PublishSecureOption uses plain int constants rather than an enum, so any int can be
        /// passed where one is expected. SecureBoth is 3, which equals SecureClients |
        /// SecureWebServer (1 | 2), and InSecure is 0, so the non-negative values also work as two
        /// bit tests: (value &amp; SecureClients) != 0 holds for 1 and 3. Default is -1, which has
        /// every bit set, so it also passes every bit test and must be checked first.
        /// </summary>
        public class PublishSecureOption
        {
            public const int Default = -1;
            public const int InSecure = 0;
            public const int SecureClients = 1;
            public const int SecureWebServer = 2;
            public const int SecureBoth = 3;
        }

        #region GUID

        /// <summary>
        /// Description of GUID
        /// </summary>
        public class GUID
        {
            /// <summary>
            /// The private constructor keeps GUID from being instantiated. Its members are consts,
            /// so they can serve as attribute arguments, which C# requires to be constant
            /// expressions. Event is written inside braces while the other values are bare. Code
            /// that compares them as text must use the form each one has, but System.Guid parsing
            /// accepts both.
            /// </summary>
            private GUID()
            {
            }

            // ISA SDK Constants
            public const string Event = "{F27F2B31-E770-47f8-96E5-13B3D52D2F0E}";

            /// <summary>Monitoring Screen Control 
            /// </summary>	
            public const string MonitoringScreenInterface = "860B9EFF-AF6D-4952-9E8A-C41635541DAF";
            /// <summary>Monitoring Screen Control Events
            /// </summary>	
            public const string MonitoringScreenEvents = "FE14CDF9-8774-4297-9C0E-7A6219400AC7";
            /// <summary>Monitoring Screen Control Class
            /// </summary>	
            public const string MonitoringScreen = "EDF467F4-DF0A-4e20-95C4-4B7A67283FA7";

            /// <summary>Report View Screen Control 
            /// </summary>	
            public const string ReportViewInterface = "F120A7BA-A978-4b9c-ACCF-8DE503963C1C";
            /// <summary>Report View Screen Control Events
            /// </summary>	
            public const string ReportViewEvents = "23C27480-BF16-4c71-AD99-1C622D438ED9";
            /// <summary>Report View Screen Control Class
            /// </summary>	
            public const string ReportView = "93E9A903-A38D-4228-8FE7-609F5D516D82";
            /// <summary>Interface Controller Screen Control 
            /// </summary>	
            public const string InterfaceControllerInterface = "1722756E-9B50-46ef-AA10-8AA1B6B1D3B2";
            /// <summary>Interface Controller Screen Control Events
            /// </summary>	
            public const string InterfaceControllerEvents = "A4610171-5FCE-43e5-930A-31902BE0AD16";
            /// <summary>Interface Controller Screen Control Class
            /// </summary>	
            public const string InterfaceController = "E3373109-65AC-4c65-BDF2-BE9B73B8DFCE";
            /// <summary>Xwall Configuration Screen Control 
            /// </summary>	
            public const string XWallConfigInterface = "1FFA1E1E-7783-434a-BB20-14219E254EFB";
            /// <summary>Xwall Configuration Screen Control Events
            /// </summary>	
            public const string XWallConfigEvents = "33034E2E-7387-433e-A5CF-68F788C1F14C";
            /// <summary>Xwall Configuration Screen Control Class
            /// </summary>	
            public const string XWallConfig = "79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2";
            /// <summary>Generic List Control Screen Control 
            /// </summary>	
            public const string ListControlInterface = "AC85E35D-2B91-4106-8AD9-DDF8496F8C08";
            /// <summary>Generic List Control Screen Control Events
            /// </summary>	
            public const string ListControlEvents = "3A64DDBA-5C33-4fbe-88CB-3E3322D58EBB";
            /// <summary>Generic List Control Screen Control Class
            /// </summary>	
            public const string ListControl = "DE30AC0F-968A-442f-B749-C931904C995D";

        }
        #endregion


        #region Message

        /// <summary>
        /// Description of Message
        /// </summary>
        public class Message
        {
            /// <summary>
            /// Message holds only texts, and its private constructor blocks instances.
            /// ConfigErrorMessages, declared next, has six entries at positions 0 to 5 that line up
            /// with the ConfigError codes NO_ERROR to UNLICENSED. So
            /// ConfigErrorMessages[ConfigError.DUPLICATE_NAME] is "Name already exists". An index
            /// below 0 or above 5 throws IndexOutOfRangeException, and inserting an entry would
            /// shift every later text off its code.
            /// </summary>
            private Message()
            {
            }

            // Message Box Constant Messages
            public static string[] ConfigErrorMessages = new string[] { "No error encountered",
                                                                        "No object id exists that matched your request", 
																        "An error occurred while processing this request", 
                                                                        "Invalid arguments to the service",
                                                                        "Name already exists",
                                                                        "Unlicensed Version" };

            /// <summary>
            /// These message texts are used as written. Several embed '\n' to split the text over
            /// two lines. Because the members are consts, their order within the class carries no
            /// meaning.
            /// </summary>
            public const string ENABLE_REPORTING_FIRST = "Reporting is currently disabled. Use 'Enable Reporting' task to enable reporting.";
            public const string ERR_SYSTEM = "There is some error in the application.";
            public const string LIB_CREATED = "WSDL library created successfully.";
            public const string ERR_TO_DATE_PRECEDE = "'To' date can not precede 'From' date.";
            public const string NO_ROW_SELECTED = "Select a row first.";
            public const string NO_ITEM = "No item to display.";
            public const string ERR_INCONSISTENT_STATE = "There is some error in the sytem.";
            /// <summary>
            /// Inside Message, SERVICE_STOPPED and SERVICE_PENDING hide the outer Constant members
            /// with the same names. Code written within Message that uses the bare names gets these
            /// sentences, not the state words.
            /// </summary>
            public const string SERVICE_STOPPED = "The XWall Service is stopped.";
            public const string SERVICE_PENDING = "The XWall Service is starting. Please Wait.";
            public const string LICENSE_DISABLED = "Please load the license" ;
            public const string ERR_UNABLE_TO_DOWNLOAD = @"Unable to download source.";
            /// <summary>
            /// Both listener texts contain '\n', so the instruction to use the Toolbox starts on a
            /// second line when the text is displayed.
            /// </summary>
            public const string ERR_NO_WEB_LISTENER_EXISTS = "No Web Listsener exists that can be used to create a Web Service publishing rule.\nUse the Toolbox in Firewall Policy page to create Web Listener";
            public const string ERR_NO_SSL_WEB_LISTENER_EXISTS = "No SSL Enabled Web Listsener exists that can be used to create a Secure Web Service publishing rule.\nUse the Toolbox in Firewall Policy page to create SSL Enabled Web Listener";
            public const string ERR_NO_PHYSICAL_URI = @"No Physical URI present in the WSDL Policy.";
            public const string ERR_GUID_NOT_FOUND = @"The GUID of the firewall policy from Wsdl Policy was not found.";
            public const string ERR_POLICY_NAME_NOT_FOUND = @"The firewall policy name from its GUID was not found.";
            public const string ERR_REG_ACCESS = "Cannot Access System Settings.";
            public const string ERR_BAD_FILE_NAME = "Specified file does not exist.";
            public const string ERR_BAD_URL = "File does not exist at the specified URL.";
            public const string INFO_WSDL_UPDATED = "WSDL UPDATED successfully. Press OK to return.";
            public const string INFO_WSDL_ADDED = "New WSDL added successfully. Press OK to return.";
            public const string ERR_CANNOT_COMPLETE = "You have not provided the required information. This process cannot complete.";
            public const string ERR_COULD_NOT_ADD_WSDL = "WSDL could not be added.";
            public const string LIB_NAME_MANDATORY = "Library name is mandatory field.";
            public const string ERR_COULD_NOT_CREATE = "Create operation could not be completed.";
            public const string ERR_COULD_NOT_UPDATE = "Update operation could not be completed.";
            public const string ERR_COULD_NOT_REMOVE_ITEM = "Selected item could not be removed.";
            public const string NOT_IMPLEMENTED = "This feature is not implemented.";
            public const string UNKNOWN_WIZARD_PAGE = "The wizard has encountered an unkown page.";
            /// <summary>
            /// NO_RULE_NAME, RULE_NAME_ATLEAST_5 and RULE_NAME_LESS_THAN_33 together describe a
            /// rule name of 5 to 32 characters. These are only wording, so any change to that range
            /// has to be matched here.
            /// </summary>
            public const string NO_RULE_NAME = "The rule name is empty or invalid. Please provide a valid rule name.";
            public const string RULE_NAME_ATLEAST_5 = "The rule name should be at least 5 characters in length.";
            public const string RULE_NAME_LESS_THAN_33 = "The rule name should be less than 33 characters in length.";
            public const string NO_LOCAL_FILE_LOCATION = "The local file location is empty or invalid. Please provide a valid local file location.";
            public const string NO_DOMAIN_NAME = "The public domain name or IP is empty or invalid. Please provide a valid public domain name or IP.";
            public const string NO_FOLDER = "The fo;der is empty or invalid. Please provide a valid folder.";
            public const string NO_FILTER_EXPRESSION = "The filter expression is empty or invalid. Please provide a valid filter expression.";
            public const string NO_REPLACE_EXPRESSION = "The replace expression is empty or invalid. Please provide a valid replace expression.";
            public const string NO_POLICY_FOUND = "The requested policy was not found.";
            /// <summary>
            /// NO_LISTENER_SELECTED ends in "port " with a trailing space, so appending 8080 gives
            /// "...with port 8080".
            /// </summary>
            public const string NO_LISTENER_SELECTED = "Select a web listener to associate with port ";
            public const string NO_LIBRARY_SELECTED = "Select a WSDL Library to associate with this policy.";
            public const string NO_URL_LOCATION = "The URL location is empty or invalid. Please provide a valid URL location.";
            public const string NO_UDDI_URL = "The UDDI Server URL is empty or invalid. Please provide a valid UDDI Server URL.";
            public const string NO_OPERATION_SELECTED = "Select some operations to associate with this policy.";
            public const string NO_NAMESPACE_PROVIDED = "The namespace is empty or invalid. Please provide a valid namespace.";
            public const string WIZARD_CANNOT_COMPLETE = "You have not provided the required information. The wizard cannot continue.";
            /// <summary>
            /// The three PHYSICAL_URI texts describe separate failures: the host and port could not
            /// be split out, the URI is too short, or it is invalid.
            /// </summary>
            public const string PHYSICAL_URI_CRACK_ERROR = "Could not get the host and port components from physical URI.";
            public const string PHYSICAL_URI_INSUFFICIENT_LENGTH_ERROR = "The physical URI is too short.";
            public const string PHYSICAL_URI_INVALID_ERROR = "The physical URI is invalid.";
            public const string INVALID_COMPARER_USED = "The comparer being used in not valid.";
            public const string FILE_DOWNLOAD_ERROR = "The file from requested URL cannot be downloaded.";
            public const string ERR_FIREWALL_POLICY_CREATE_FAILED = "The firewall policy creation has failed.";
            public const string ERR_WIZARD_FAILED = "The publish web service wizard has failed.";
            public const string ERR_INVALID_ID = "An invalid id was returned by the API.";
            public const string NO_NAME = "The Name is empty or invalid. Please provide a valid Name.";
            public const string NO_VALUE = "The Value is empty or invalid. Please provide a valid Value.";
            public const string NO_LANGUAGE = "The Language is empty or invalid. Please provide a valid Language.";
            public const string NO_TMODEL_KEY = "The tModel Key is empty or invalid. Please provide a valid tModel Key.";
            public const string NO_SERVICE_KEY = "The Service Key is empty or invalid. Please provide a valid Service Key.";
            public const string NO_BUSINESS_KEY = "The Business Key is empty or invalid. Please provide a valid Business Key.";
            public const string NO_DISCOVERY_URL = "The Discovery URL is empty or invalid. Please provide a valid Discovery URL.";
            public const string NO_URL_TYPE = "The URL Type is empty or invalid. Please provide a valid URL Type.";
            public const string NO_SEARCH_RESULT_FOUND = "No results were found matching the given criteria.";
            public const string ERR_SEARCH_FAIL = "UDDI Search Failed";
            /// <summary>
            /// ESSENTIAL_FIELDS_AND_CHECK_FORMAT_MESSAGE breaks onto a second line at its '\n'.
            /// </summary>
            public const string ESSENTIAL_FIELDS_AND_CHECK_FORMAT_MESSAGE = "Please enter all the essential fields and\nmake sure that all the values are entered in correct format";
            public const string WARNING_CAPTION = "Warning";
            /// <summary>
            /// The delete texts come in pairs of a confirmation question and a caption. A separate
            /// warning covers pressing a button with nothing selected, so a dialog needs both the
            /// message and its matching caption.
            /// </summary>
            public const string HTTP_REQUEST_FILTER_DELETE_CONFIRMATION_MESSAGE = "Are you sure you want to delete the selected Http Request Filter(s) ?";
            public const string HTTP_REQUEST_FILTER_DELETE_MESSAGE_CAPTION = "Delete Http Request Filter(s)";
            public const string HTTP_REQUEST_FILTER_DELETE_WARNING = "Please select at-least one Http Request Filter before pressing delete";
            public const string WSDL_POLICY_DELETE_CONFIRMATION_MESSAGE = "Are you sure you want to delete the selected WSDL Policies ?";
            public const string WSDL_POLICY_DELETE_MESSAGE_CAPTION = "Delete WSDL Policies";
            public const string IDP_RULE_DELETE_CONFIRMATION_MESSAGE = "Are you sure you want to delete the selected IDP Rule(s) ?";
            public const string IDP_RULE_DELETE_MESSAGE_CAPTION = "Delete IDP Rule(s)";
            public const string IDP_RULE_ENABLE_WARNING = "Please select at-least one IDP Rule before pressing enable";
            public const string IDP_RULE_DISABLE_WARNING = "Please select at-least one IDP Rule before pressing disable";
            public const string IDP_RULE_DELETE_WARNING = "Please select at-least one IDP Rule before pressing delete";
            public const string ALERT_RULE_DELETE_CONFIRMATION_MESSAGE = "Are you sure you want to delete the selected Alert Rule(s) ?";
            public const string ALERT_RULE_DELETE_MESSAGE_CAPTION = "Delete Alert Rule(s)";
            public const string ALERT_RULE_DISABLE_WARNING = "Please select at-least one Alert Rule before pressing disable";
            public const string ALERT_RULE_ENABLE_WARNING = "Please select at-least one Alert Rule before pressing enable";
            public const string ALERT_RULE_DELETE_WARNING = "Please select at-least one Alert Rule before pressing delete";
            public const string WSDL_DOCUMENT_OPEN_WARNING = "Please select the WSDL Document before pressing open";
            public const string ERROR_TEMPLATE_DELETE_CONFIRMATION_MESSAGE = "Are you sure you want to delete the selected Error Template(s) ?";
            public const string ERROR_TEMPLATE_DELETE_MESSAGE_CAPTION = "Delete Error Template(s)";
            public const string ERROR_TEMPLATE_DELETE_WARNING = "Please select at-least one Error Template before pressing delete";
            public const string MESSAGE_SETTINGS_WARNING = "Please click on an operation row before pressing this button";
            /// <summary>
            /// EXPORT_PASSWORD_CONFIRM_NOT_MATCH and EXPORT_CONFIG_PASSWORD_LENGTH_MSG are only
            /// texts. The second states a minimum of 6 characters.
            /// </summary>
            public const string EXPORT_PASSWORD_CONFIRM_NOT_MATCH = "Passwords do not match";
            public const string WSDL_FILE_EXPORTED_SUCCESSFULLY = "Wsdl File Exported Successfully";
            public const string WSDL_FILE_EXPORT_CAPTION = "WSDL File Export";
            public const string EXPORT_CONFIG_PASSWORD_LENGTH_MSG = "Password should be of at-least 6 characters";
        }
        #endregion

        #region Wsdl Validation Result

        /// <summary>
        /// Description of WsiValidationResult
        /// </summary>
        public class WsiValidationResult
        {
            /// <summary>
            /// WsiValidationResult cannot be instantiated. Its table and Initialize are static, so
            /// one table is shared by all code in the application domain.
            /// </summary>
            private WsiValidationResult()
            {
            }

            /// <summary>
            /// wsiValidationResultStrings starts empty and stays empty until Initialize runs, so a
            /// lookup before then returns null, as a Hashtable indexer does for a missing key. Keys
            /// are boxed ints, so a lookup must use an int:
            /// wsiValidationResultStrings[RESULT_PASSED] gives "Passed", while 15 as a long or a
            /// string finds nothing.
            /// </summary>
            public static System.Collections.Hashtable wsiValidationResultStrings = new System.Collections.Hashtable();

            /// <summary>
            /// The result codes are spaced 1, 5, 10, 15 and 20 rather than consecutive, so they
            /// cannot serve as positions in a five-entry array. The table maps each code to its
            /// text instead.
            /// </summary>
            public const int RESULT_FAILED = 1;
            public const int RESULT_WARNING = 5;
            public const int RESULT_MISSING_INPUT = 10;
            public const int RESULT_PASSED = 15;
            public const int RESULT_NOT_APPLICABLE = 20;

            /// <summary>
            /// Initialize rebuilds the table from scratch. Clear comes first because Hashtable.Add
            /// throws ArgumentException for a key already present, so without it a second call
            /// would fail on RESULT_FAILED. A reader running during Initialize can see an empty or
            /// partly filled table.
            /// </summary>
            public static void Initialize()
            {
                wsiValidationResultStrings.Clear();
                wsiValidationResultStrings.Add(RESULT_FAILED, "Failed");
                wsiValidationResultStrings.Add(RESULT_WARNING, "Warning");
                wsiValidationResultStrings.Add(RESULT_MISSING_INPUT, "Missing Input");
                wsiValidationResultStrings.Add(RESULT_PASSED, "Passed");
                wsiValidationResultStrings.Add(RESULT_NOT_APPLICABLE, "N/A");
            }
        }
        #endregion

        #region Selected Filter Option

        /// <summary>
        /// Description of SelectedFilterOption
        /// </summary>
        public class SelectedFilterOption
        {
            /// <summary>
            /// SelectedFilterOption values run 101 to 104 in order and are plain codes, not bits.
            /// None of them equals any other numeric constant in Constant.
            /// </summary>
            public const int Policy = 101;
            public const int Service = 102;
            public const int Port = 103;
            public const int Operation = 104;
        }
        # endregion

        /// <summary>
        /// Description of WsdlReport
        /// </summary>
        public class WsdlReport
        {
            /// <summary>
            /// RegConfig holds setting names as text. The identifiers do not always repeat the
            /// text: FILTER_OPTION is "Config Option" and SERVICE is "Service Name", so search by
            /// the string value.
            /// </summary>
            public class RegConfig
            {
                public const string DATA_SERIES = "Data Series";
                public const string SOURCE_IP = "Source IP";
                public const string FILTER_OPTION = "Config Option";
                public const string OPERATION = "Operation";
                public const string PORT_ID = "Port ID";
                public const string SERVICE_ID = "Service ID";
                public const string SERVICE = "Service Name";
                public const string POLICY_ID = "Policy ID";
                public const string TIME_PERIOD = "Time Period";
                public const string SAMPLING_PERIOD = "Sampling Period";
                public const string REPORT_VIEW = "View";
                public const string REPORT_TYPE = "Report Type";
                public const string START_TIME = "Start Time";
                public const string END_TIME = "End Time";

            }

            public class ReportType
            {
                /// <summary>
                /// Each ReportType value is a single bit from 1 to 32, so several can be ORed into
                /// one int and tested with &amp;. For example, NUMBER_OF_HITS_REPORT_TYPE |
                /// THROUGHPUT_REPORT_TYPE = 33, and 33 &amp; 32 != 0.
                /// </summary>
                public const int NUMBER_OF_HITS_REPORT_TYPE = 1;
                public const int REQUEST_SIZE_REPORT_TYPE = 2;
                public const int RESPONSE_SIZE_REPORT_TYPE = 4;
                public const int RESPONSE_PROCTIME_REPORT_TYPE = 8;
                public const int NUMBER_OF_HITS_BY_STATUS_REPORT_TYPE = 16;
                public const int THROUGHPUT_REPORT_TYPE = 32;
            }

            public class FrequencyType
            {
                /// <summary>
                /// FrequencyType uses the same single-bit layout with 1, 2 and 4, so FREQ_AVERAGE |
                /// FREQ_TOTAL = 6 keeps both choices distinguishable.
                /// </summary>
                public const int FREQ_CONTINUOUS = 1;
                public const int FREQ_AVERAGE = 2;
                public const int FREQ_TOTAL = 4;
            }

            public class SamplingPeriod
            {
                /// <summary>
                /// SamplingPeriod also uses single bits, 1, 2, 4 and 8. The number only says which
                /// period is chosen, not its length.
                /// </summary>
                public const int SAMPLING_HOURS = 1;
                public const int SAMPLING_DAYS = 2;
                public const int SAMPLING_WEEKSINYEAR = 4;
                public const int SAMPLING_MONTHSINYEAR = 8;
            }

            public class DataSeries
            {
                /// <summary>
                /// DataSeries cannot be instantiated, and its values are not all single bits.
                /// GROUP_BY_OPERATION is 5, equal to GROUP_BY_PORT | GROUP_BY_POLICY (4 | 1), and
                /// GROUP_BY_RESPONSE_STATUS is 6, equal to 4 | 2. Compare these codes with ==
                /// rather than testing bits.
                /// </summary>
                private DataSeries()
                {
                }

                public const int GROUP_BY_POLICY = 1;
                public const int GROUP_BY_IP = 2;
                public const int GROUP_BY_PORT = 4;
                public const int GROUP_BY_OPERATION = 5;
                public const int GROUP_BY_RESPONSE_STATUS = 6;
            }

        }

        #region UDDI

        /// <summary>
        /// UDDI_URL ends with a space so text can follow it directly. UDDI_MAX_HISTORY is the int
        /// 10, fixed at compile time wherever it is read.
        /// </summary>
        public const string UDDI_URL = "url ";
        public const int UDDI_MAX_HISTORY = 10;
        #endregion

        /// <summary>
        /// Description of TimePeriod
        /// </summary>
        public class TimePeriod
        {

            /// <summary>
            /// TimePeriod values are single bits from 0x1 to 0x400. LAST_7_DAYS is written in
            /// decimal as 32 but equals 0x20, so it still fits between LAST_WEEK (0x10) and
            /// MONTH_TODATE (0x40). All eleven values ORed together give 0x7FF, which is 2047.
            /// </summary>
            public const int TODAY = 0x1;
            public const int YESTERDAY = 0x2;
            public const int LAST_24_HRS = 0x4;
            public const int WEEK_TODATE = 0x8;
            public const int LAST_WEEK = 0x10;
            public const int LAST_7_DAYS = 32;
            public const int MONTH_TODATE = 0x40;
            public const int LAST_MONTH = 0x80;
            public const int YEAR_TODATE = 0x100;
            public const int LAST_YEAR = 0x200;
            public const int CUSTOM = 0x400;
        }

        /// <summary>
        /// Description of ConfigError
        /// </summary>
        public class ConfigError
        {
            /// <summary>
            /// ConfigError cannot be instantiated. Its codes run 0 to 5 without gaps, and they are
            /// not bit flags even though they are written in hex: ARGS_ERROR, 3, equals NO_SUCH_ID
            /// | EXCEPTION. The gap-free range is what lets a code serve as a position in
            /// Message.ConfigErrorMessages.
            /// </summary>
            private ConfigError()
            {
            }

            public const int NO_ERROR = 0x0;
            public const int NO_SUCH_ID = 0x1;
            public const int EXCEPTION = 0x2;
            public const int ARGS_ERROR = 0x3;
            public const int DUPLICATE_NAME = 0x4;
            public const int UNLICENSED = 0x5;
        }

        /// <summary>
        /// The four format names are display words. SWA and DIME are upper case and "Web Form"
        /// contains a space, so they must be matched exactly.
        /// </summary>
        public const string HTTP_REQUEST_FILTER_FORMAT_SIMPLE = "Simple";
        public const string HTTP_REQUEST_FILTER_FORMAT_WEBFORM = "Web Form";
        public const string HTTP_REQUEST_FILTER_FORMAT_SWA = "SWA";
        public const string HTTP_REQUEST_FILTER_FORMAT_DIME = "DIME";

        #endregion

        #region WSDL_POLICY_MAP
        /// <summary>
        /// The policy map names are title-case field names with spaces. As consts, each text is
        /// fixed in every assembly that reads it, so renaming one changes which entry is found.
        /// </summary>
        public const string WSDL_POLICY_MAP_NAME = "Wsdl Policy Name";
        public const string WSDL_POLICY_MAP_ID = "Wsdl Policy ID";
        public const string FIREWALL_POLICY_MAP_NAME = "Firewall Policy Name";
        public const string FIREWALL_POLICY_MAP_ALLOW = "Firewall Policy Allow";
        public const string FIREWALL_POLICY_MAP_DESC = "Firewall Policy Description";
        /// <summary>
        /// FIREWALL_POLICY_MAP_ALL_PUBLIC_NAMES begins with the same words as
        /// FIREWALL_POLICY_MAP_PUBLIC_NAME, so a prefix match on the shorter name would also hit
        /// the longer one.
        /// </summary>
        public const string FIREWALL_POLICY_MAP_ALL_PUBLIC_NAMES = "Firewall Policy All Public Names";
        public const string FIREWALL_POLICY_MAP_PUBLIC_NAME = "Firewall Policy Public Name";
        public const string FIREWALL_POLICY_MAP_PORT = "Firewall Policy Port";
        public const string FIREWALL_POLICY_MAP_SITE = "Firewall Policy Site";
        public const string FIREWALL_POLICY_MAP_LISTENER = "Firewall Policy Web Listener";
        public const string FIREWALL_POLICY_MAP_SECURE = "Firewall Policy Secure";
        public const string FIREWALL_POLICY_MAP_SECURE_OPTION = "Firewall Policy Secure Option";
        #endregion

        #region WSDL_PORT_MAP
        public const string WSDL_PORT_MAP_NAME = "Wsdl Port Name";
        /// <summary>
        /// WSDL_PORT_MAP_ID is spelled with "Id" while WSDL_POLICY_MAP_ID uses "ID", so a
        /// case-sensitive lookup must follow each spelling exactly.
        /// </summary>
        public const string WSDL_PORT_MAP_ID = "Wsdl Port Id";
        #endregion

        /// <summary>
        /// MULTIPLE_PHYSICAL_URI_MESSAGE is display text in place of a URI and will not parse as
        /// one.
        /// </summary>
        public const string MULTIPLE_PHYSICAL_URI_MESSAGE = "Multiple Remote URIs";

        #region IDP Criteria Messages

        // Create IDP Rule Messages
        public const string CREATE_IDP_RULE_DEFAULT_VALUE = "0";
        /// <summary>
        /// The IDP rule defaults are strings, not numbers, so a caller that needs a number must
        /// parse them: "12" gives 12 and "0" gives 0. The start and end times have the same
        /// defaults.
        /// </summary>
        public const string CREATE_IDP_RULE_DEFAULT_START_HOUR = "12";
        public const string CREATE_IDP_RULE_DEFAULT_START_MIN = "0";
        public const string CREATE_IDP_RULE_DEFAULT_END_HOUR = "12";
        public const string CREATE_IDP_RULE_DEFAULT_END_MIN = "0";

        /// <summary>
        /// The default description is the word "Anytime", which goes with the equal default start
        /// and end times above.
        /// </summary>
        public const string CREATE_IDP_RULE_DEFAULT_DESCRIPTION = "Anytime";

        #endregion IDP Criteria Messages

        #region IDP Rule Period Messages
        /// <summary>
        /// The IDP criteria names are distinct display texts with spaces, so a whole-string
        /// comparison picks out exactly one criterion.
        /// </summary>
        public const string IDP_CRITERIA_MIN_DOC_SIZE = "Minimum Document Size";
        public const string IDP_CRITERIA_MAX_DOC_SIZE = "Maximum Document Size";
        public const string IDP_CRITERIA_MAX_ELEMENT_DEPTH = "Maximum Element Depth";
        public const string IDP_CRITERIA_MAX_ELEMENT_CHILDREN = "Maximum Element Children";
        public const string IDP_CRITERIA_MAX_ELEMENT_COUNT = "Maximum Element Count";
        public const string IDP_CRITERIA_MAX_DOC_COUNT = "Maximum Document Count";
        public const string IDP_CRITERIA_MAX_BYTE_COUNT = "Maximum Byte Count";
        public const string IDP_CRITERIA_NO_MATCH = "No Match";
        public const string IDP_CRITERIA_PROCESS_ERROR = "Process Error";
        public const string IDP_CRITERIA_EXTERNAL_REFERENCE = "External Reference";
        public const string IDP_CRITERIA_AUTHENTICATION_ERROR = "Authentication Error";
        public const string IDP_CRITERIA_NEW_USER = "New User";
        public const string IDP_CRITERIA_NEW_SOURCE = "New Source";
        public const string IDP_CRITERIA_NEW_OPERATION = "New Operation";
        public const string IDP_CRITERIA_NO_WSDL_MATCH = "No WSDL Match";
        public const string IDP_CRITERIA_NO_DOC_QUERY_MATCH = "No Document Query Match";

        /// <summary>
        /// The period and multiplier words are plain labels. IDP_MULTIPLIER_BYTE is lower-case
        /// "bytes" while KB, MB and GB are upper case, so a case-sensitive comparison must match
        /// each spelling.
        /// </summary>
        public const string IDP_PERIOD_MINUTE = "Minute";
        public const string IDP_PERIOD_HOUR = "Hour";
        public const string IDP_PERIOD_DAY = "Day";

        public const string IDP_MULTIPLIER_BYTE = "bytes";
        public const string IDP_MULTIPLIER_KB = "KB";
        public const string IDP_MULTIPLIER_MB = "MB";
        public const string IDP_MULTIPLIER_GB = "GB";
        #endregion IDP Rule Period Messages

        #region Create Virtual URI Messages

        public const string VIRTUAL_URI_DEFAULT_FOLDER = "";
        /// <summary>
        /// VIRTUAL_URI_DEFAULT_PUBLIC_DOMAIN_TYPE and PUBLIC_NAME_ALL_OPTION hold the same text,
        /// "All domain names". Matching the default against the option texts by value therefore
        /// picks the all-names option, and changing one string without the other breaks that match.
        /// </summary>
        public const string VIRTUAL_URI_DEFAULT_PUBLIC_DOMAIN_TYPE = "All domain names";
        public const string VIRTUAL_URI_DEFAULT_PUBLIC_NAME_OR_IP = "";
        public const string VIRTUAL_URI_DEFAULT_SITE = "";
        public const string PUBLIC_NAME_SPECIFIC_OPTION = "This domain name (Type below):";
        public const string PUBLIC_NAME_ALL_OPTION = "All domain names";

        #endregion Create Virtual URI Messages


        #region  Log Level
        /// <summary>
        /// The log level codes run 0 to 3 without gaps. They are plain ints, so nothing stops a
        /// value outside that range from being passed where a level is expected.
        /// </summary>
        public const int LOG_LEVEL_NO_MESSAGE = 0;
        public const int LOG_LEVEL_FATAL_MESSAGES = 1;
        public const int LOG_LEVEL_ERROR_MESSAGES = 2;
        public const int LOG_LEVEL_ALL_MESSAGES = 3;
        #endregion Log Level

        #region Monitoring Screen Constants

        /// <summary>Monitoring Screen Config
        /// </summary>	
        public class MonitoringScreenConfig
        {
            /// <summary>
            /// MonitoringScreenConfig cannot be instantiated. Its sizes are int consts, and only
            /// MonitoringListHeight is computed from them.
            /// </summary>
            private MonitoringScreenConfig()
            {
            }

            public const int HEADER_LABEL_HEIGHT = 16;
            public const int HEADER_LABEL_WIDTH = 400;
            public const int MONITORING_LIST_HEIGHT = 400;
            public const int MONITORING_LIST_WIDTH = 520;
            public const int LABEL_LIST_SEPARATOR = 4;
            public const int MARGIN = 16;

            /// <summary>
            /// MonitoringListHeight adds the header label height, the separator, the list height
            /// and one margin: 16 + 4 + 400 + 16 = 436. It is recomputed on every read, but every
            /// part is a const, so it always returns 436.
            /// </summary>
            public static int MonitoringListHeight { get { return HEADER_LABEL_HEIGHT + LABEL_LIST_SEPARATOR + MONITORING_LIST_HEIGHT + MARGIN; } }

        }

        #endregion

    }
}
