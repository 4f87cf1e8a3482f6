/*
 * Static helpers for a Windows Forms admin tool that manages WSDL policies in a web-service filter
 * and the firewall rules published for them. Three lazily created statics are shared by every
 * caller: the config-service proxy behind XWConfig, the FPC root object and its containing array.
 * XWConfig is cleared by SaveFilterSettings when the config port changes, so the next use
 * reconnects on the port just written to the registry. A Maps registry key holds one subkey per
 * firewall-rule GUID; SavePolicySettings writes these entries, the lookup methods scan them, and
 * DeleteWsdlPolicy uses them to remove each port's firewall rule before deleting the policy in the
 * service. The remaining members convert codes to display strings and back, store settings, URL
 * history and report choices in the registry, compute report time ranges and show message boxes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Net;
using System.ServiceProcess;
using Microsoft.Win32;
using FPCLib;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
    /// <summary>
    /// Has only static members and a private constructor, so every caller shares the same cached
    /// proxy and firewall objects.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Cached proxy for the configuration service. Null means XWConfig builds a new one on its
        /// next read; SaveFilterSettings sets it back to null after a config-port change.
        /// </summary>
        private static XWallConfigService.XWallConfig xWallConfig = null;
        /// <summary>
        /// Root firewall administration object, created on the first Fpc read and then reused.
        /// </summary>
        private static FPC fpc = null;
        /// <summary>
        /// Array that contains the local firewall. It is fetched once and refreshed on every
        /// FpcArray read.
        /// </summary>
        private static FPCArray fpcArray = null;

        private Utility() { }

        /// <summary>
        /// Steps back one day at a time until Monday, so it loops at most six times, then drops the
        /// time of day. A Thursday afternoon gives the Monday three days earlier at 00:00. A Monday
        /// gives that same day at 00:00.
        /// </summary>
        public static DateTime GetStartOfWeek(DateTime dateTime)
        {
            while ( dateTime.DayOfWeek != DayOfWeek.Monday )
                dateTime = dateTime.AddDays(-1);
            // The time is removed after the loop because the loop compares only DayOfWeek, and
            // AddDays keeps the original time of day.
            return dateTime.Date;
        }

        /*************************************************************************************
         * XWall Serivce Properties
         *************************************************************************************/
        public static int ServiceRunning 
        {
            // Returns 0 for any status other than Running, including pending states. Returns 1
            // when the service is running and a licensed() call on the proxy returns, whatever its
            // result. Returns 2 when the service is running but that call throws. ServiceAlert
            // maps these codes to messages. If no service by that name exists, reading Status
            // throws, and that exception is not caught here.
            get
            {
                // Shows a wait cursor while the service status and the remote call block the UI
                // thread.
                Cursor.Current = Cursors.WaitCursor;
                int retVal = 1;
                ServiceController svc = new ServiceController("Forum XWall");

                if (svc.Status == ServiceControllerStatus.Running)
                {
                    retVal = 1;
                }
                else
                {
                    retVal = 0;
                }

                if (retVal == 1)
                {
                    try
                    {
                        // Reading XWConfig may create the proxy at this point, which reads the
                        // config port from the registry first.
                        XWallConfigService.XWallConfig cfg = XWConfig;
                        // The boolean result is ignored. Only whether the remote call succeeds
                        // decides between 1 and 2.
                        cfg.licensed();
                    }
                    catch (Exception)
                    {
                        // Code 2 means the service reports Running but its configuration endpoint
                        // does not answer cleanly.
                        retVal = 2;
                    }
                }

                Cursor.Current = Cursors.Default;
                return retVal;
            }
        }

        public static bool LicenseEnabled
        {
            // Returns the licensed() result of the configuration service. Unlike ServiceRunning,
            // this getter does not catch errors from the proxy or the remote call, so they reach
            // the caller.
            get
            {
                Cursor.Current = Cursors.WaitCursor;
                bool retVal = true;
                XWallConfigService.XWallConfig cfg = XWConfig;
                bool licensed = cfg.licensed();
                if (licensed)
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                Cursor.Current = Cursors.Default;
                return retVal;
            }
        }

        public static XWallConfigService.XWallConfig XWConfig
        {
            // Creates the proxy on first use, with the port from GetConfigPort. That method shows
            // an error and falls back to its default port if the registry read fails, so a proxy
            // is still built in that case.
            get
            {
                if ( xWallConfig == null )
                {
                    xWallConfig = new XWallConfigService.XWallConfig(GetConfigPort());
                }
                return xWallConfig;
            }
            set
            {
                // Assigning null discards the cached proxy, so the next read reconnects using
                // whatever port the registry holds by then.
                xWallConfig = value;
            }
        }

        /*************************************************************************************
         * Firewall Service Helper Methods
         *************************************************************************************/
        public static FPC Fpc
        {
            // Creates the FPCLib root object once. FpcArray and ACLs reach the firewall
            // configuration through it.
            get
            {
                if ( fpc == null )
                {
                    fpc = new FPCClass();
                }
                return fpc;
            }
        }

        public static FPCArray FpcArray
        {
            get
            {
                // GetContainingArray is called only once. Later reads reuse the same array object.
                if ( fpcArray == null )
                {
                    fpcArray = (FPCArray) Fpc.GetContainingArray();
                }
                // Refresh runs on every read, so callers see the current firewall state. Code that
                // reads FpcArray inside a loop, such as DeleteWsdlPolicy, refreshes once per pass.
                fpcArray.Refresh();
                return fpcArray;
            }
        }

        public static string IsaImagePath
        {
            // Builds the image folder path under the firewall install directory, ending in a
            // separator. An install directory of "C:\Fpc" or "C:\Fpc\" both give
            // "C:\Fpc\UI_HTMLs\_image\xwall\".
            get
            {
                RegistryKey isaKey = null;
                try
                {
                    // OpenSubKey returns null when the key is absent. The GetValue call then
                    // throws, and that exception reaches the caller through the catch block below.
                    isaKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Fpc");
                    string isaPath = (string) isaKey.GetValue("InstallDirectory");
                    // Adds a separator only when the stored directory does not already end with
                    // one. An empty stored value would make the index -1 and throw.
                    isaPath = isaPath + ((isaPath[isaPath.Length -1] != Path.DirectorySeparatorChar) ? "" + Path.DirectorySeparatorChar + "" : String.Empty); 
                    isaPath += Path.Combine("UI_HTMLs", "_image", "xwall");
                    // The same trailing-separator rule is applied to the combined path, so callers
                    // can append a file name directly.
                    isaPath += (isaPath[isaPath.Length -1] != Path.DirectorySeparatorChar) ? "" + Path.DirectorySeparatorChar + "" : String.Empty;
                    return isaPath;
                }
                catch ( Exception ex )
                {
                    throw ex;
                }
                finally
                {
                    // The registry handle is closed on both the success path and the exception
                    // path.
                    if ( isaKey != null )
                        isaKey.Close();
                }
            }
        }

        /// <summary>
        /// Deletes a WSDL policy in two stages. First, for each port of each service in the policy,
        /// it looks up the firewall-rule GUID mapped to that policy and port, removes the rule with
        /// that GUID, saves the firewall configuration and deletes the Maps entry. Then it asks the
        /// configuration service to delete the policy itself. Returns false and shows the service's
        /// error when that last call reports a nonzero code.
        /// </summary>
        public static bool DeleteWsdlPolicy(int policyId)
        {
            XWallConfigService.XWallConfig cfg = Utility.XWConfig;
            XWallConfigService.IsaWsdlPolicy policy = cfg.getWsdlPolicy(policyId);
            foreach ( XWallConfigService.IsaWsdlService service in policy.services )
            {
                foreach ( XWallConfigService.IsaWsdlPort port in service.ports )
                {
                    try
                    {
                        // Throws FileNotFoundException when no Maps entry matches this policy and
                        // port. The empty catch blocks below then skip to the next port.
                        string guid = Utility.GetFirewallPolicyGuid(policyId, port.ID);
                        // Throws FileNotFoundException when no rule carries this GUID.
                        // DeletePolicySettings is then not reached, so the Maps entry for this
                        // port stays in the registry.
                        string name = Utility.GetFirewallPolicyName(guid);
                        FPCArray fpcArray = Utility.FpcArray;
                        // Rules are removed by display name, which is why the GUID from the Maps
                        // key is first translated through GetFirewallPolicyName.
                        fpcArray.ArrayPolicy.PolicyRules.Remove(name);	
                        // Each level is saved in turn, from the rule collection up through the
                        // array policy to the array.
                        fpcArray.ArrayPolicy.PolicyRules.Save(true, true);
                        fpcArray.ArrayPolicy.Save(true, true);
                        fpcArray.Save(true, true);
                        // The Maps entry is deleted only after all three saves return without an
                        // exception.
                        Utility.DeletePolicySettings(guid);
                    }
                    catch ( FileNotFoundException )
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The service-side delete runs even when some ports failed above, because those
            // failures were swallowed.
            XWallConfigService.IsaConfigError error = cfg.deleteWsdlPolicy(policyId);
            if ( error.errorCode != 0 )
            {
                // The error code indexes the message table, and the service's reason text is added
                // as the detail line.
                Utility.Error(null, Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true after showing a message when the service cannot be used, that is for status
        /// 0 or 2. Returns false, with no message, when ServiceRunning reports 1.
        /// </summary>
        public static bool ServiceAlert()
        {
            int serviceRunning = Utility.ServiceRunning;
            
            if ( serviceRunning == 0 )
            {
                Utility.Alert(null, "The XWall Service is stopped.");
                return true;
            }
            else if ( serviceRunning == 2 )
            {
                Utility.Alert(null, "The XWall Service is starting. Please Wait.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only FormatException is turned into false. A null string throws ArgumentNullException,
        /// and a value outside the int range throws OverflowException to the caller. For example,
        /// "99999999999" throws here, while IsLong accepts it.
        /// </summary>
        public static bool IsInteger(string text)
        {
            try
            {
                // The parsed value is discarded. Parsing uses the current culture's rules.
                int.Parse(text);
            }
            catch ( FormatException )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as IsInteger but for the long range. Null and overflow exceptions also reach
        /// the caller here.
        /// </summary>
        public static bool IsLong(string text)
        {
            try
            {
                long.Parse(text);
            }
            catch ( FormatException )
            {
                return false;
            }
            return true;
        }

        /*************************************************
         * Operation Helper Methods
         *************************************************/
        public static string GetFormatString(int format)
        {
            // Maps the codes 0 to 3 to their display names; GetFormatInt is the reverse. Any other
            // code is returned as its digits, for example 7 gives "7", which GetFormatInt turns
            // into -1.
            if ( format == 0 )
                return "Simple";
            else if ( format == 1 )
                return "Web Form";
            else if ( format == 2 )
                return "SWA";
            else if ( format == 3 )
                return "DIME";
            return format.ToString();
        }

        public static int GetFormatInt(string format)
        {
            // Returns -1 for null or any unknown text. The match trims surrounding spaces but is
            // case-sensitive, so " SWA " gives 2 and "swa" gives -1.
            if (format == null)
                return -1;

            if ( format.Trim().Equals("Simple") )
                return 0;
            else if ( format.Trim().Equals("Web Form") )
                return 1;
            else if ( format.Trim().Equals("SWA") )
                return 2;
            else if ( format.Trim().Equals("DIME") )
                return 3;
            return -1;
        }

        public static string GetDetectionCriteriaString(int detectionCriteria)
        {
            // Codes 0 to 15 map in order to these labels. GetDetectionCriteriaInt must keep
            // exactly the same pairs for the round trip to work. Other codes come back as their
            // digits.
            if ( detectionCriteria == 0 )
                return "Minimum Document Size";
            else if ( detectionCriteria == 1 )
                return "Maximum Document Size";
            else if ( detectionCriteria == 2 )
                return "Maximum Element Depth";
            else if ( detectionCriteria == 3 )
                return "Maximum Element Children";
            else if ( detectionCriteria == 4 )
                return "Maximum Element Count";
            else if ( detectionCriteria == 5 )
                return "Maximum Document Count";
            else if ( detectionCriteria == 6 )
                return "Maximum Byte Count";
            else if ( detectionCriteria == 7 )
                return "No Match";
            else if ( detectionCriteria == 8 )
                return "Process Error";
            else if ( detectionCriteria == 9 )
                return "External Reference";
            else if ( detectionCriteria == 10 )
                return "Authentication Error";
            else if ( detectionCriteria == 11 )
                return "New User";
            else if ( detectionCriteria == 12 )
                return "New Source";
            else if ( detectionCriteria == 13 )
                return "New Operation";
            else if ( detectionCriteria == 14 )
                return "No WSDL Match";
            else if ( detectionCriteria == 15 )
                return "No Document Query Match";
            return detectionCriteria.ToString();
        }

        public static int GetDetectionCriteriaInt(string detectionCriteria)
        {
            // Reverse of GetDetectionCriteriaString. The input is trimmed and matched
            // case-sensitively. Null or an unknown label gives -1.
            if (detectionCriteria == null)
                return -1;

            if ( detectionCriteria.Trim().Equals("Minimum Document Size") )
                return 0;
            else if ( detectionCriteria.Trim().Equals("Maximum Document Size") )
                return 1;
            else if ( detectionCriteria.Trim().Equals("Maximum Element Depth") )
                return 2;
            else if ( detectionCriteria.Trim().Equals("Maximum Element Children") )
                return 3;
            else if ( detectionCriteria.Trim().Equals("Maximum Element Count") )
                return 4;
            else if ( detectionCriteria.Trim().Equals("Maximum Document Count") )
                return 5;
            else if ( detectionCriteria.Trim().Equals("Maximum Byte Count") )
                return 6;
            else if ( detectionCriteria.Trim().Equals("No Match") )
                return 7;
            else if ( detectionCriteria.Trim().Equals("Process Error") )
                return 8;
            else if ( detectionCriteria.Trim().Equals("External Reference") )
                return 9;
            else if ( detectionCriteria.Trim().Equals("Authentication Error") )
                return 10;
            else if ( detectionCriteria.Trim().Equals("New User") )
                return 11;
            else if ( detectionCriteria.Trim().Equals("New Source") )
                return 12;
            else if ( detectionCriteria.Trim().Equals("New Operation") )
                return 13;
            else if ( detectionCriteria.Trim().Equals("No WSDL Match") )
                return 14;
            else if ( detectionCriteria.Trim().Equals("No Document Query Match") )
                return 15;
            return -1;
        }

        public static int GetIdpPeriodInt(string period)
        {
            // Converts a period label to seconds: "Minute" gives 60, "Hour" gives 3600 and "Day"
            // gives 86400. Null or any other text gives -1.
            if (period == null)
                return -1;

            if ( period.Trim().Equals("Minute") )
                return 60;
            else if ( period.Trim().Equals("Hour") )
                return 3600;
            else if ( period.Trim().Equals("Day") )
                return 86400;
            return -1;
        }

        public static string GetIdpPeriodString(int period)
        {
            // Reverse of GetIdpPeriodInt. A value with no label comes back as its digits, for
            // example 7200 gives "7200".
            if ( period == 60 )
                return "Minute";
            else if ( period == 3600 )
                return "Hour";
            else if ( period == 86400 )
                return "Day";
            return period.ToString();
        }

        public static string GetMultiplierString(long multiplier)
        {
            // Converts a byte multiplier to its unit label, with KB, MB and GB as powers of 1024
            // (1024, 1024 squared and 1024 cubed). Any other value is returned as its digits.
            if  ( multiplier == 1L )
                return "bytes";
            else if ( multiplier == 1024L )
                return "KB";
            else if ( multiplier == 1048576L )
                return "MB";
            else if ( multiplier == 1073741824L )
                return "GB";
            return multiplier.ToString();
        }

        public static long GetMultiplierInt(string multiplier)
        {
            // Reverse of GetMultiplierString. The input is trimmed and matched case-sensitively.
            // Null or unknown text gives -1.
            if (multiplier == null)
                return -1;

            if ( multiplier.Trim().Equals("bytes") )
                return 1L;
            else if ( multiplier.Trim().Equals("KB") )
                return 1024L;
            else if ( multiplier.Trim().Equals("MB") )
                return 1048576L;
            else if ( multiplier.Trim().Equals("GB") )
                return 1073741824L;
            return -1;
        }

        public static void HideContextMenu(ContextMenu cMenu)
        {
            // Hides only the top-level items. The menu itself stays enabled, and nested items keep
            // their own Visible setting.
            foreach ( MenuItem mnuItem in cMenu.MenuItems )
            {
                mnuItem.Visible = false;
            }
        }

        /// <summary>
        /// Carries the settings edited in the UI. SaveFilterSettings sends only listenerPort and
        /// configPort to the service and writes every field to the registry. GetFilterSettings
        /// fills all fields from the registry, then replaces the two ports with the values the
        /// service reports.
        /// </summary>
        public struct FilterSettings
        {
            public int listenerPort;
            public int configPort;
            public bool passThrough;
            public bool blockAll;
            public bool logDebugMessages;
            public int logLevel;
            public string smtpServer;
            public string fromAddress;
            public string toAddress;
            public bool reporting;
        }
 
        /// <summary>
        /// Reads the current service settings first, so it can tell afterwards whether the config
        /// port changed. It then pushes the new ports to the service, drops the cached proxy if the
        /// port changed, and finally writes all fields to the registry. Any failure shows one error
        /// dialog and returns without rethrowing, so callers cannot tell whether the save worked.
        /// </summary>
        public static void SaveFilterSettings(FilterSettings filterSettings)
        {
            try
            {
                XWallConfigService.IsaFilterSettings oldSettings = XWConfig.getFilterSettings();
                // Only the two port fields are copied into the object sent to the service.
                XWallConfigService.IsaFilterSettings newSettings = new XWallConfigService.IsaFilterSettings();
                newSettings.listenerPort = filterSettings.listenerPort;
                newSettings.configPort = filterSettings.configPort;
                XWallConfigService.IsaConfigError error = Utility.XWConfig.updateFilterSettings(newSettings);
                if ( error.errorCode != 0 )
                {
                    // Thrown so the catch below shows the service's reason. The registry is not
                    // written in this case.
                    throw new Exception(error.reason);
                }

                if ( oldSettings.configPort != newSettings.configPort )
                {
                    // Clearing the proxy here works only because the registry write below stores
                    // the new Config Port before the next XWConfig read rebuilds the proxy from
                    // it.
                    XWConfig = null;
                }

                /****************************************************
                 * Save User Preferences in the Registry
                 ****************************************************/
                RegistryKey settingsKey =  Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config");
                // CreateSubKey opens the key if it exists and creates it otherwise.
                if ( settingsKey == null )
                {
                    Utility.Error(null, "Cannot Access System Settings.");
                    return;
                }

                // Int values are stored as DWORD, so GetFilterSettings can cast them back with
                // (int). Bool values are stored as "True" or "False" strings, which is why the
                // reader uses Boolean.Parse on them.
                settingsKey.SetValue("Listener Port", filterSettings.listenerPort);
                settingsKey.SetValue("Config Port", filterSettings.configPort);
                settingsKey.SetValue("Pass Through", filterSettings.passThrough);
                settingsKey.SetValue("Block All", filterSettings.blockAll);
                settingsKey.SetValue("Log Debug Messages", filterSettings.logDebugMessages);
                settingsKey.SetValue("Log Level", filterSettings.logLevel);
                settingsKey.SetValue("SMTP Server", filterSettings.smtpServer);
                settingsKey.SetValue("From Address", filterSettings.fromAddress);
                settingsKey.SetValue("To Address", filterSettings.toAddress);
                settingsKey.SetValue("Reporting", filterSettings.reporting);
                settingsKey.Close();

            }
            catch ( Exception ex )
            {
                // Covers failures from both the service calls and the registry writes.
                Utility.Error(null, "Cannot Access System Settings.", ex);
                return;
            }
        }

        /// <summary>
        /// Starts from a default port and replaces it with the registry's Config Port when that can
        /// be read. If the key is missing, the error shown here is followed by a second one from
        /// the catch block, because the thrown exception is caught below; the default port is then
        /// returned.
        /// </summary>
        public static int GetConfigPort()
        {
            int configPort = 5080;
            try
            {
                /****************************************************
                 * Retrieve From the Registry
                 ****************************************************/
                RegistryKey settingsKey =  Registry.LocalMachine.OpenSubKey("SOFTWARE\\Forum Systems\\XWall Config");
                if ( settingsKey == null )
                {
                    Utility.Error(null, "Cannot Access System Settings.");
                    throw new NullReferenceException("Cannot Access System Settings.");
                }

                // The default applies when the value is absent. A value stored as anything other
                // than a DWORD fails the int cast, and the catch then keeps the default.
                configPort = (int) settingsKey.GetValue("Config Port", 5080);
            }
            catch ( Exception ex )
            {
                Utility.Error(null, "Cannot Access System Settings.", ex);
            }
            return configPort;
        }

        public static FilterSettings GetFilterSettings()
        {
            // If the key cannot be opened, the struct is returned with its zero values: ports 0,
            // flags false and null strings.
            FilterSettings retVal = new FilterSettings();
            try
            {
                /****************************************************
                 * Retrieve User Preferences From the Registry
                 ****************************************************/
                RegistryKey settingsKey =  Registry.LocalMachine.OpenSubKey("SOFTWARE\\Forum Systems\\XWall Config");
                if ( settingsKey == null )
                {
                    Utility.Error(null, "Cannot Access System Settings.");
                    throw new NullReferenceException("Cannot Access System Settings.");
                }

                // The fallback ports used here are the same defaults that GetConfigPort uses for
                // Config Port.
                retVal.listenerPort = (int) settingsKey.GetValue("Listener Port", 5090);
                retVal.configPort = (int) settingsKey.GetValue("Config Port", 5080);
                // The defaults are written as "True" and "False" strings so that Boolean.Parse
                // also works when the value has never been stored.
                retVal.passThrough = Boolean.Parse((string) settingsKey.GetValue("Pass Through", true.ToString()));
                retVal.blockAll = Boolean.Parse((string) settingsKey.GetValue("Block All", false.ToString()));
                retVal.logDebugMessages = Boolean.Parse((string) settingsKey.GetValue("Log Debug Messages", true.ToString()));
                retVal.logLevel = (int) settingsKey.GetValue("Log Level", 2);
                retVal.smtpServer = (string) settingsKey.GetValue("SMTP Server", String.Empty);
                retVal.fromAddress = (string) settingsKey.GetValue("From Address", String.Empty);
                retVal.toAddress = (string) settingsKey.GetValue("To Address", String.Empty);
                retVal.reporting = Boolean.Parse((string) settingsKey.GetValue("Reporting", false.ToString()));
                settingsKey.Close();

                // The live service values override the registry ports. If this call fails, the
                // registry values read above are kept and an error is shown.
                XWallConfigService.IsaFilterSettings filterSettings = Utility.XWConfig.getFilterSettings();
                retVal.listenerPort = filterSettings.listenerPort;
                retVal.configPort = filterSettings.configPort;
            }
            catch ( Exception ex )
            {
                Utility.Error(null, "Cannot Access System Settings.", ex);
            }
            return retVal;
        }

        public static string GetTemporaryFolder()
        {
            string tempFolder = null;
            try
            {
                // Returns null when TEMP is not defined in the process environment.
                tempFolder = Environment.GetEnvironmentVariable("TEMP");
            }
            catch ( Exception ex )
            {
                Utility.Error(null, "Cannot Access System Settings.", ex);
                return null;
            }
            return tempFolder;
        }

        public static void Alert(IWin32Window owner, string msg)
        {
            // With an owner the dialog is modal to that window; without one it has no owner
            // window. The four single-message overloads differ only in caption and icon.
            if ( owner != null )
                MessageBox.Show(owner, msg, "XWall Configuration Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(msg, "XWall Configuration Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Error(IWin32Window owner, string msg)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg, "XWall Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(msg, "XWall Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Warn(IWin32Window owner, string msg)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg, "XWall Configuration Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                MessageBox.Show(msg, "XWall Configuration Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Uses the same error icon as Error; only the caption distinguishes a fatal error.
        /// </summary>
        public static void Fatal(IWin32Window owner, string msg)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg, "XWall Configuration Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(msg, "XWall Configuration Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Alert(IWin32Window owner, string msg, string reasonOrDetail)
        {
            // The detail is placed on its own line after "Reason: ". For example, msg "Cannot
            // save" and detail "port in use" show "Cannot save", then "Reason: port in use".
            if ( owner != null )
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Used by DeleteWsdlPolicy, ReadFileBytes and DownloadFileBytes to show a failure together
        /// with its cause.
        /// </summary>
        public static void Error(IWin32Window owner, string msg, string reasonOrDetail)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Warn(IWin32Window owner, string msg, string reasonOrDetail)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                MessageBox.Show(msg + "\nReason: " + reasonOrDetail, "XWall Configuration Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void Fatal(IWin32Window owner, string msg, string reasonOrDetail)
        {
            if ( owner != null )
                MessageBox.Show(owner, msg + "\nReason: " + reasonOrDetail, "XWall Configuration Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(msg + "\nReason: " + reasonOrDetail, "XWall Configuration Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Error(IWin32Window owner, string msg, Exception ex)
        {
            // Shows only ex.Message. Inner exceptions and the stack trace are not displayed, and a
            // null ex throws here.
            string message = msg + "\nReason: " + ex.Message;
            string caption = "XWall Configuration Error";
            if ( owner != null )
                MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);                
        }

        public static void Fatal(IWin32Window owner, string msg, Exception ex)
        {
            // Same formatting as the Exception overload of Error, with the fatal caption.
            string message = msg + "\nReason: " + ex.Message;
            string caption = "XWall Configuration Fatal Error";
            if ( owner != null )
                MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Initializes the datagrid to be used with the WSDL List Creator.
        /// </summary>
        public static void InitializeOperationDataGrid(System.Windows.Forms.DataGrid grid, out WsdlOperationDataSet operationDataSet, int preferredHeight)
        {
            // Create and return a WSDL Operation DataSet
            operationDataSet = new WsdlOperationDataSet();

            // The data set is created on every call and handed back to the caller, so the grid and
            // the caller work with the same tables. AllowNew false removes the blank row where
            // users could add a row.
            grid.DataSource = operationDataSet.GridDataSet.Tables["Op"].DefaultView;
            ((DataView)grid.DataSource).AllowNew = false;
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // The style applies only because its MappingName matches the name of the bound table,
            // "Op".
            tableStyle.MappingName = "Op";
            tableStyle.PreferredRowHeight = preferredHeight;
            tableStyle.RowHeadersVisible = false;
            tableStyle.AllowSorting = false;
            tableStyle.RowHeaderWidth = 0;

            // Adding the style to the bound grid is what creates GridColumnStyles from the table's
            // columns, so the lookups by column name below must come after this line.
            grid.TableStyles.Add(tableStyle);
            
            // The grid's DataSource is a DataView here, not a DataSet, so CopyCaptionToHeader
            // returns at once. The headers are therefore set explicitly below.
            CopyCaptionToHeader(grid);
            
            tableStyle.GridColumnStyles["OpIndex"].HeaderText = "#";
            tableStyle.GridColumnStyles["OpIndex"].ReadOnly = true;
            tableStyle.GridColumnStyles["OpIndex"].Alignment = HorizontalAlignment.Center;
            // Width 0 keeps the index column in the style but hides it from view.
            tableStyle.GridColumnStyles["OpIndex"].Width = 0;

            tableStyle.GridColumnStyles["OpName"].HeaderText = "Operation";
            tableStyle.GridColumnStyles["OpName"].ReadOnly = true;
            tableStyle.GridColumnStyles["OpName"].Width = 200;
            // These casts hold only while the generated style for OpName is a text-box column and
            // the one for OpEnabled is a bool column, which depends on those columns' data types.
            DataGridTextBoxColumn opNameColumn =   (DataGridTextBoxColumn) tableStyle.GridColumnStyles["OpName"];
            opNameColumn.TextBox.BackColor = System.Drawing.SystemColors.Window;

            tableStyle.GridColumnStyles["OpAclId"].HeaderText = "Group";
            tableStyle.GridColumnStyles["OpAclId"].ReadOnly = false;
            // This style is temporary; it is removed and replaced by the combo column further
            // down.
            tableStyle.GridColumnStyles["OpAclId"].Width = 10;

            tableStyle.GridColumnStyles["OpEnabled"].HeaderText = "Enabled";
            tableStyle.GridColumnStyles["OpEnabled"].ReadOnly = false;
            tableStyle.GridColumnStyles["OpEnabled"].Width = 50;
            DataGridBoolColumn opEnabledColumn =   (DataGridBoolColumn) tableStyle.GridColumnStyles["OpEnabled"];
            // Turning off AllowNull makes the check box two-state, with no indeterminate value.
            opEnabledColumn.AllowNull = false;

            bool allowAddingNewOptionToCombo = true;
            // Built over the data set's Group table using its AclName and AclId columns. Setting
            // MappingName to OpAclId binds it to the same column as the style it replaces.
            DataGridComboColumn groupColumn = new DataGridComboColumn(operationDataSet.GridDataSet.Tables["Group"], "AclName", "AclId", allowAddingNewOptionToCombo);
			groupColumn.Width = 138;
            groupColumn.MappingName =  "OpAclId"; 
            groupColumn.HeaderText = "Group";
            // replace the group column at index 2 with the combo column
            grid.TableStyles["Op"].GridColumnStyles.RemoveAt(2);
            
			// Index 2 assumes the generated order starts OpIndex, OpName, OpAclId. Putting the
			// combo column back at index 2 keeps the visible column order. GridColumnStyles has no
			// insert method, which is why InsertColumnAt is needed.
			InsertColumnAt(grid.TableStyles["Op"],groupColumn,2);
        }
        
        /// <summary>
        /// Rebuilds the column collection with newColumn placed just before the column that was at
        /// index. With columns A, B, C and index 1 the result is A, new, B, C. If index is not less
        /// than the column count, newColumn is not added.
        /// </summary>
        private static void InsertColumnAt(DataGridTableStyle gridStyle,DataGridColumnStyle newColumn, int index)
        {
			 int numStyles = gridStyle.GridColumnStyles.Count; 
			 Object[] itsNotACollection = new Object[numStyles];
			 // The current columns are copied out first because the collection is cleared before
			 // being refilled.
			 gridStyle.GridColumnStyles.CopyTo(itsNotACollection ,0);
			 gridStyle.GridColumnStyles.Clear();
			 Int32 runThroughCounter = 0;
			 foreach(Object column in itsNotACollection)
			 {
				 if(runThroughCounter == index)
				 {
					 // Added before the old column at this position, so that old column moves one
					 // place to the right.
					 gridStyle.GridColumnStyles.Add(newColumn);
				 }   
				 gridStyle.GridColumnStyles.Add((DataGridColumnStyle)column);
				 runThroughCounter++;
			 }
        }
        /// <summary>
        /// Copies the captions in an XML schema file to the grid headers.
        /// </summary>
        public static void CopyCaptionToHeader(DataGrid grdSrc)
        {
            // Compares exact types, so a DataView, or a typed data set derived from DataSet,
            // returns here without changes. A null DataSource throws on GetType.
            if ( (grdSrc.DataSource.GetType()) != typeof(DataSet) )
                return;

            DataSet dsWork = (DataSet) grdSrc.DataSource;
            
            // DataMember names both the source table and the table style, so a matching table
            // style must exist under that name.
            string strTable = grdSrc.DataMember;
            DataTable tblWork = dsWork.Tables[strTable];

            DataGridTableStyle tsType = grdSrc.TableStyles[strTable];
            
            foreach(DataGridColumnStyle cs in tsType.GridColumnStyles)
            {
                try
                {
                    // An unknown MappingName leaves Columns returning null; the empty catch then
                    // skips that column and keeps its current header.
                    cs.HeaderText = tblWork.Columns[cs.MappingName].Caption;
                }
                catch {}
            }
        }

        /// <summary>
        /// Reads the whole file in one call, with the length taken from FileInfo. On success
        /// sourceName is the file name without its directory, for example "a.wsdl" for
        /// "C:\in\a.wsdl". A missing file shows an error, sets sourceName to "" and returns null.
        /// Other I/O exceptions reach the caller after the reader is closed.
        /// </summary>
        public static byte[] ReadFileBytes(string path, out string sourceName)
        {
            FileInfo file = new FileInfo(path);
            byte[] fileBytes = null;
            BinaryReader readStream = null;
            try
            {
                readStream = new BinaryReader(file.OpenRead());
                fileBytes = readStream.ReadBytes((int) file.Length);
            }
            catch(FileNotFoundException fnfEx)
            {
                Utility.Error(null, "Specified file does not exist.",fnfEx.Message);
                sourceName = "";
                return null;
            }
            finally
            {
                // Closing the BinaryReader also closes the file stream it wraps.
                if (readStream != null)
                    readStream.Close();
            }
            //set the out param to the file name.
            sourceName = file.Name;
            //return the file
            return fileBytes;
        }

        /// <summary>
        /// Downloads the URL byte by byte into a boxed list and converts it to an array at the end.
        /// A WebException shows an error, sets sourceName to "" and returns null. On success
        /// sourceName is the full URL, not a file name.
        /// </summary>
        public static byte[] DownloadFileBytes(string url, out string sourceName)
        {
            WebClient fileAccess = new WebClient();
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            System.IO.Stream downloadStream = null;
            BinaryReader readStream = null;
            try
            {
                downloadStream = fileAccess.OpenRead(url);
                readStream = new BinaryReader(downloadStream);
               // This loop ends only through an exception; EndOfStreamException is the normal way
               // out and is caught below.
               while(true)
                    list.Add(readStream.ReadByte());
            }
            catch(WebException webEx)
            {
                Utility.Error(null,"File does not exist at the specified URL.", webEx.Message );
                sourceName = "";
                return null;
            }
            catch(EndOfStreamException)
            {
            }
            finally
            {
                if ( readStream != null )
                    readStream.Close();
            }
            sourceName = url;
            // ToArray with typeof(byte) unboxes each list element into a byte[].
            return (byte[]) list.ToArray(typeof(byte));
        }

        /// <summary>
        /// Scans the array's rules for one whose PersistentName equals the GUID, using a
        /// case-sensitive comparison, and returns that rule's display name. FileNotFoundException,
        /// carrying the GUID as its file name, is the not-found signal that DeleteWsdlPolicy
        /// catches.
        /// </summary>
        public static string GetFirewallPolicyName(string guid)
        {
            FPCPolicyRules rules = Utility.FpcArray.ArrayPolicy.PolicyRules;
            foreach ( FPCPolicyRule rule in rules )
            {
                if ( rule.PersistentName.Equals(guid) )
                    return rule.Name;
            }
            throw new FileNotFoundException("The firewall policy name from its GUID was not found.", guid);
        }

        /// <summary>
        /// Returns the first Maps subkey name, in registry enumeration order, whose Wsdl Policy ID
        /// equals the argument; the port is ignored. CreateSubKey makes an empty Maps key if none
        /// exists, and then the not-found exception is thrown. A subkey without that value makes
        /// the int cast of null throw, which ends the scan.
        /// </summary>
        public static string GetFirewallPolicyGuid(int wsdlPolicyId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();
                int id = -1;
                foreach ( string guidKey in guidKeys )
                {
                    // Each subkey is opened read-only.
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    if ( id == wsdlPolicyId )
                        return guidKey;
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", wsdlPolicyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }
        
        /// <summary>
        /// Makes two passes over the same subkey names: one counts the matches so the array can be
        /// sized, the other fills it. With subkeys g1 (ID 3), g2 (ID 5) and g3 (ID 3), asking for 3
        /// gives [g1, g3]. No match returns an empty array instead of throwing.
        /// </summary>
        public static string[] GetFirewallPolicyGuidArray(int wsdlPolicyId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();

                int count = 0;
                int id = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    if ( id == wsdlPolicyId )
                        count++;
                }
                string[] retVal = new string[count];
                // The counter is reset and reused as the write index for the second pass.
                count = 0;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    if ( id == wsdlPolicyId )
                        retVal[count++] = guidKey;
                }
                return retVal;
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        /// <summary>
        /// Matches both the policy ID and the port ID. An entry without Wsdl Port Id counts as port
        /// 0, so asking for port 0 also matches entries saved without a port. Returns null when the
        /// matching entry has no listener value.
        /// </summary>
        public static string GetWebListenerName(int policyId, int portId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();

                int id = -1;
                int pid = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    pid = (int) policyKey.GetValue("Wsdl Port Id", 0);
                    if ( id == policyId && pid == portId )
                    {
                        return (string) policyKey.GetValue("Firewall Policy Web Listener");
                    }
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", policyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        /// <summary>
        /// The allow flag was saved as a "True"/"False" string, hence the parse. If the matching
        /// entry has no such value, Boolean.Parse receives null and throws.
        /// </summary>
        public static bool GetAllowDenyStatus(int policyId, int portId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();

                int id = -1;
                int pid = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    pid = (int) policyKey.GetValue("Wsdl Port Id", 0);
                    if ( id == policyId && pid == portId )
                    {
                        return Boolean.Parse((string) policyKey.GetValue("Firewall Policy Allow"));
                    }
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", policyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }



        /// <summary>
        /// Matches on the policy ID alone, so when a policy has several port entries, the first one
        /// enumerated decides the result.
        /// </summary>
        public static bool IsWsdlPolicySecure(int policyId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();

                int id = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    if ( id == policyId )
                    {
                        return Boolean.Parse((string) policyKey.GetValue("Firewall Policy Secure"));
                    }
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", policyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        /// <summary>
        /// SavePolicySettings writes the secure option only when secure is true and the option
        /// differs from Default. A matching entry without it makes the int cast of null throw.
        /// </summary>
        public static int GetWsdlPolicySecureOption(int policyId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();

                int id = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    if ( id == policyId )
                    {
                        return (int) policyKey.GetValue("Firewall Policy Secure Option");
                    }
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", policyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        /// <summary>
        /// Like the single-argument overload, but also matches the port ID, which counts as 0 when
        /// the value is absent. If reading the port throws, portId keeps the value from the
        /// previous subkey, or -1 on the first one.
        /// </summary>
        public static string GetFirewallPolicyGuid(int wsdlPolicyId, int wsdlPortId)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();
                int id = -1;
                int portId = -1;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    id = (int) policyKey.GetValue("Wsdl Policy ID");
                    try
                    {
                        portId = (int) policyKey.GetValue("Wsdl Port Id", 0);
                    }
                    catch (Exception)
                    {
                    }
                    if ( id == wsdlPolicyId && portId == wsdlPortId )
                        return guidKey;
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", wsdlPolicyId.ToString());
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        /// <summary>
        /// Matches on the stored policy name with a case-sensitive comparison. An entry without
        /// Wsdl Policy Name makes name null, and the Equals call then throws.
        /// </summary>
        public static string GetFirewallPolicyGuid(string wsdlPolicyName)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();
                string name = String.Empty;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    name = (string) policyKey.GetValue("Wsdl Policy Name");
                    if ( name.Equals(wsdlPolicyName) )
                        return guidKey;
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", wsdlPolicyName);
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }
        
        /// <summary>
        /// The static String.Equals accepts nulls, so an entry without a port name matches only
        /// when wsdlPortName is also null. If reading the port name throws, portName keeps the
        /// previous subkey's value.
        /// </summary>
        public static string GetFirewallPolicyGuid(string wsdlPolicyName, string wsdlPortName)
        {
            RegistryKey mapsKey = null;
            RegistryKey policyKey = null;
            try
            {
                mapsKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps");

                string[] guidKeys = mapsKey.GetSubKeyNames();
                string name = String.Empty;
                string portName = String.Empty;
                foreach ( string guidKey in guidKeys )
                {
                    policyKey = mapsKey.OpenSubKey(guidKey, false);
                    name = (string) policyKey.GetValue("Wsdl Policy Name");
                    try
                    {
                        portName = (string) policyKey.GetValue("Wsdl Port Name");
                    }
                    catch (Exception)
                    {
                    }
                    if ( name.Equals(wsdlPolicyName) && String.Equals(portName, wsdlPortName) )
                        return guidKey;
                }
                throw new FileNotFoundException("The GUID of the firewall policy from Wsdl Policy was not found.", wsdlPolicyName);
            }
            finally
            {
                if ( mapsKey != null )
                    mapsKey.Close();
                if ( policyKey != null )
                    policyKey.Close();
            }
        }

        public static int CrackUrl(string url, out string site, out int port, out bool secure)
        {
            int pathIndex = -1;
            site = "";
            port = 0;
            secure = false;
            if(url.Length <= "http://".Length)
                throw new Exception("The physical URI is too short.");

            int protocolLoc = url.IndexOf("https://" ,0,"https://".Length);
            //it starts with http
            if ( protocolLoc == -1 || protocolLoc > 0)
            {
                protocolLoc = url.IndexOf("http://" ,0,"http://".Length);
                if ( protocolLoc == -1 || protocolLoc > 0)
                    throw new Exception("The physical URI is invalid.");                       
                secure = false;
            }
            else
                secure = true;
            // The search for '/' starts just after the scheme, so the slashes of "://" are not
            // found.
            if ( secure )
                protocolLoc = url.IndexOf("/", "https://".Length);
            else
                protocolLoc = url.IndexOf("/","http://".Length);
            pathIndex = protocolLoc;
            // With no path, the host and port run to the end of the string, while pathIndex stays
            // -1 for the return value.
            if(protocolLoc == -1)
                protocolLoc = url.Length;
            //we ignore the "HTTPS://" - well "HTTP://" bit and get what is left.
            string hostAndPort = "";
            if ( secure )
                hostAndPort = url.Substring("https://".Length, protocolLoc - "https://".Length);
            else
                hostAndPort = url.Substring("http://".Length, protocolLoc - "http://".Length);

            if ( hostAndPort.Length == 0)
                throw new Exception("The physical URI is too short. 2");
            // The first colon separates host from port. int.Parse throws on a non-numeric port,
            // and "host:" with nothing after it throws FormatException.
            protocolLoc = hostAndPort.IndexOf(":");
            if ( protocolLoc == -1 )
            {
                //no port, just get the site
                if ( secure )
                    port = 443;
                else
                    port = 80;
                site = hostAndPort;
            }
            else
            {
                string portNumber = hostAndPort.Substring(protocolLoc+1);
                port = int.Parse(portNumber);                
                site = hostAndPort.Substring(0,protocolLoc);
            }
            return pathIndex;
        }

        public static void GetPolicySettings(string guid, out string wsdlPolicyName, out int wsdlPolicyId, out string name, out string description, out bool allow, out bool allPublicNames, out string publicName, out int port, out string site, out string listener, out bool secure, out int secureOption)
        {
            // Reads one Maps entry back into out parameters. A missing subkey makes OpenSubKey
            // return null, and the first GetValue call then throws. Bool values are parsed from
            // the strings SavePolicySettings stored.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps\\" + guid);
            wsdlPolicyName = (string) key.GetValue("Wsdl Policy Name");
            wsdlPolicyId = (int) key.GetValue("Wsdl Policy ID");
            name = (string) key.GetValue("Firewall Policy Name");
            allow = Boolean.Parse((string) key.GetValue("Firewall Policy Allow"));
            description = (string) key.GetValue("Firewall Policy Description");
            allPublicNames = Boolean.Parse((string) key.GetValue("Firewall Policy All Public Names"));
            publicName = String.Empty;
            // The public name is read only when allPublicNames is false, matching
            // SavePolicySettings, which writes it only in that case.
            if (!allPublicNames)
                publicName = (string) key.GetValue("Firewall Policy Public Name");
            port = (int) key.GetValue("Firewall Policy Port");
            site = (string) key.GetValue("Firewall Policy Site");
            listener = (string) key.GetValue("Firewall Policy Web Listener");
            secure = Boolean.Parse((string) key.GetValue("Firewall Policy Secure"));
            // Starts at InSecure and is replaced from the registry only when the entry is marked
            // secure.
            secureOption = Constant.PublishSecureOption.InSecure;
            if ( secure )
                secureOption = (int) key.GetValue("Firewall Policy Secure Option");
            key.Close();
        }        
        public static void DeletePolicySettings(string guid)
        {
            // Passing false means no exception when the subkey is already gone. DeleteSubKey still
            // throws if the entry has child keys.
            Registry.LocalMachine.DeleteSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps\\" + guid, false);
        }

        /// <summary>
        /// Saves Direct URL History
        /// </summary>
        /// <param name="history">StringCollection containing a list of URLs to save</param>
        public static void SaveUrlHistory(StringCollection history)
        {
            // Null saves nothing and leaves any earlier history in place.
            if ( history == null )
                return;

            try
            {
                RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\UDDI");
                // Writes at most UDDI_MAX_HISTORY entries, named "url 0", "url 1" and so on.
                // Values with higher numbers from an earlier, longer save are not removed.
                for ( int i = 0; i < history.Count && i < Constant.UDDI_MAX_HISTORY; i++ )
                {
                    key.SetValue("url " + i.ToString(), history[i]);
                }
                key.Close();
            }
            catch ( Exception ex )
            {
                Utility.Error(null, ex.Message);
            }
        }

        /// <summary>
        /// Retrieves Direct URL History
        /// </summary>
        /// <returns>StringCollection containting a list of URLs</returns>
        public static StringCollection RetrieveUrlHistory()
        {
            // Creating the key on read means the first call finds no values and returns an empty
            // collection. The order follows the registry's value-name enumeration.
            StringCollection retVal = new StringCollection();
            try
            {
                RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\UDDI");
                string[] keys = key.GetValueNames();
                // The limit counts every value name examined, whether or not it starts with "url
                // ".
                for ( int i = 0; i < keys.Length && i < Constant.UDDI_MAX_HISTORY; i++ )
                {
                    if ( keys[i].StartsWith("url ") )
                        retVal.Add((string)key.GetValue(keys[i]));
                }
                key.Close();
            }
            catch ( Exception ex )
            {
                Utility.Error(null, ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Reads back what SaveReportSettings wrote; null when no report settings were saved.
        /// </summary>
        public static ReportConfig GetReportSettings()
        {
            // Each read uses the new ReportConfig's own field as the fallback, so values that are
            // absent keep their constructor defaults. If a read fails, the error is shown and the
            // partly filled object is still returned.
            ReportConfig retVal = null;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(Constant.REG_REPORT_PATH);
                if ( key == null )
                    return null;
                retVal = new ReportConfig();
                retVal.reportType = (int) key.GetValue("Report Type", retVal.reportType);
                retVal.viewType = (int) key.GetValue("View", retVal.viewType);
                retVal.timePeriod = (int) key.GetValue("Time Period", retVal.timePeriod);
                // The ticks were written as long, which the registry keeps as a string.
                if ( retVal.timePeriod == Constant.TimePeriod.CUSTOM )
                {
                    retVal.interval = new ReportInterval();
                    // Convert.ToInt64 parses the stored string. An absent value gives 0, which
                    // becomes DateTime.MinValue.
                    retVal.interval.start = new DateTime(Convert.ToInt64(key.GetValue("Start Time")));
                    retVal.interval.end = new DateTime(Convert.ToInt64(key.GetValue("End Time")));
                }
                retVal.policyId = (int) key.GetValue("Policy ID", retVal.policyId);
                retVal.serviceId = (int) key.GetValue("Service ID", retVal.serviceId);
                retVal.service = (string) key.GetValue("Service Name", retVal.service);
                retVal.portId = (int) key.GetValue("Port ID", retVal.portId);
                retVal.operationId = (int) key.GetValue("Operation", retVal.operationId);
                retVal.filterOption = (int) key.GetValue("Config Option", retVal.filterOption);
                retVal.sourceIp = (string) key.GetValue("Source IP", retVal.sourceIp);
                retVal.dataSeries = (int) key.GetValue("Data Series", retVal.dataSeries);
                key.Close();
            }
            catch ( Exception ex )
            {
                Utility.Error(null, ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Start and end of a report period (a Constant.TimePeriod value other than CUSTOM), up
        /// to now; weeks start on Monday. Null for any other value.
        /// </summary>
        public static ReportInterval GetReportInterval(int timePeriod)
        {
            // All boundaries come from a single DateTime.Now read, so they agree with each other.
            // The "last" periods end one second before the current day, week, month or year
            // begins; for example LAST_MONTH runs from the first day of the previous month at
            // 00:00 to its last day at 23:59:59. Rolling periods end at now.
            DateTime now = DateTime.Now;
            DateTime today = now.Date;
            DateTime weekStart = GetStartOfWeek(now);
            DateTime monthStart = new DateTime(now.Year, now.Month, 1);
            DateTime yearStart = new DateTime(now.Year, 1, 1);
            ReportInterval interval = new ReportInterval();
            interval.end = now;
            switch ( timePeriod )
            {
                case Constant.TimePeriod.TODAY:
                    interval.start = today;
                    break;
                case Constant.TimePeriod.YESTERDAY:
                    interval.start = today.AddDays(-1);
                    // The end is one second before today's midnight, which is 23:59:59 yesterday.
                    interval.end = today.AddSeconds(-1);
                    break;
                case Constant.TimePeriod.LAST_24_HRS:
                    interval.start = now.AddHours(-24);
                    break;
                case Constant.TimePeriod.WEEK_TODATE:
                    interval.start = weekStart;
                    break;
                case Constant.TimePeriod.LAST_WEEK:
                    // Seven days back from this week's Monday gives the previous Monday. The
                    // period ends one second before this week's Monday.
                    interval.start = weekStart.AddDays(-7);
                    interval.end = weekStart.AddSeconds(-1);
                    break;
                case Constant.TimePeriod.LAST_7_DAYS:
                    interval.start = now.AddDays(-7);
                    break;
                case Constant.TimePeriod.MONTH_TODATE:
                    interval.start = monthStart;
                    break;
                case Constant.TimePeriod.LAST_MONTH:
                    // Counting back from the 1st of the month cannot hit a day missing from a
                    // shorter month, so AddMonths lands exactly on the previous month's 1st.
                    interval.start = monthStart.AddMonths(-1);
                    interval.end = monthStart.AddSeconds(-1);
                    break;
                case Constant.TimePeriod.YEAR_TODATE:
                    interval.start = yearStart;
                    break;
                case Constant.TimePeriod.LAST_YEAR:
                    interval.start = yearStart.AddYears(-1);
                    interval.end = yearStart.AddSeconds(-1);
                    break;
                default:
                    return null;
            }
            return interval;
        }

        public static void SaveReportSettings(ReportConfig wsdlReport)
        {
            try
            {
                // Ints are stored as DWORD. The long tick counts go through SetValue's default
                // handling, and GetReportSettings parses them back. A null service or source IP
                // makes SetValue throw; the catch then shows the error, and values after that
                // point are not written.
                RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Report");
                key.SetValue("Report Type", wsdlReport.reportType);
                key.SetValue("View", wsdlReport.viewType);
                key.SetValue("Time Period", wsdlReport.timePeriod);
                // Start and end ticks are stored only for a custom period.
                if ( wsdlReport.timePeriod == Constant.TimePeriod.CUSTOM )
                {
                    // For a custom period the interval must be set; otherwise this line throws and
                    // the catch reports it.
                    key.SetValue("Start Time", wsdlReport.interval.start.Ticks);
                    key.SetValue("End Time", wsdlReport.interval.end.Ticks);
                }
                key.SetValue("Policy ID", wsdlReport.policyId);
                key.SetValue("Service ID", wsdlReport.serviceId);
                key.SetValue("Service Name", wsdlReport.service);
                key.SetValue("Port ID", wsdlReport.portId);
                key.SetValue("Operation", wsdlReport.operationId);
                key.SetValue("Config Option", wsdlReport.filterOption);
                key.SetValue("Source IP", wsdlReport.sourceIp);
                key.SetValue("Data Series", wsdlReport.dataSeries);
                key.Close();
            }
            catch ( Exception ex )
            {
                Utility.Error(null, ex.Message);
            }
        }

        public static void SavePolicySettings(string oldGuid, string newGuid, string wsdlPolicyName, int wsdlPolicyId, string name, string description, bool allow, bool allPublicNames, string publicName, int port, string site, string listener, bool secure, int secureOption)
        {
            // The old entry is deleted before the new one is created, even when both GUIDs are the
            // same, so stale values from an earlier save do not survive. If the writes below fail,
            // the old entry is already gone.
            if (oldGuid != null && oldGuid.Length > 0)
            {
                DeletePolicySettings(oldGuid);
            }

            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps\\" + newGuid);
            // Empty strings and -1 act as "not set" markers and leave the value out. Bools are
            // always written, as "True"/"False" strings. A null string argument throws at its
            // Length check.
            if ( wsdlPolicyName.Length > 0 )
                key.SetValue("Wsdl Policy Name", wsdlPolicyName);
            if ( wsdlPolicyId != -1 )
                key.SetValue("Wsdl Policy ID", wsdlPolicyId);
            if ( name.Length > 0 )
                key.SetValue("Firewall Policy Name", name);
            if ( description.Length > 0 )
                key.SetValue("Firewall Policy Description", description);
            key.SetValue("Firewall Policy Allow", allow);
            key.SetValue("Firewall Policy All Public Names", allPublicNames);
            if (!allPublicNames)
                key.SetValue("Firewall Policy Public Name", publicName);
            if ( port != -1 )
                key.SetValue("Firewall Policy Port", port);
            if ( site.Length > 0 )
                key.SetValue("Firewall Policy Site", site);
            if ( listener.Length > 0 )
                key.SetValue("Firewall Policy Web Listener", listener);
            key.SetValue("Firewall Policy Secure", secure);
            // The option is stored only for a secure entry whose option differs from Default.
            if ( secure && secureOption != Constant.PublishSecureOption.Default )
                key.SetValue("Firewall Policy Secure Option", secureOption);
            key.Close();
        }
      
        public static void SavePolicySettings(string oldGuid, string newGuid, string wsdlPolicyName, int wsdlPolicyId, string name, string description, bool allow, bool allPublicNames, string publicName, int port, string site, string listener, bool secure, int secureOption, int wsdlPortId, string wsdlPortName)
        {
            // Same as the other overload, plus the WSDL port ID and port name that the port-aware
            // lookups read.
            if (oldGuid != null && oldGuid.Length > 0)
            {
                DeletePolicySettings(oldGuid);
            }

            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Forum Systems\\XWall Config\\Maps\\" + newGuid);
            if ( wsdlPolicyName.Length > 0 )
                key.SetValue("Wsdl Policy Name", wsdlPolicyName);
            if ( wsdlPolicyId != -1 )
                key.SetValue("Wsdl Policy ID", wsdlPolicyId);
            if ( name.Length > 0 )
                key.SetValue("Firewall Policy Name", name);
            if ( description.Length > 0 )
                key.SetValue("Firewall Policy Description", description);
            key.SetValue("Firewall Policy Allow", allow);
            key.SetValue("Firewall Policy All Public Names", allPublicNames);
            if (!allPublicNames)
                key.SetValue("Firewall Policy Public Name", publicName);
            if ( port != -1 )
                key.SetValue("Firewall Policy Port", port);
            if ( site.Length > 0 )
                key.SetValue("Firewall Policy Site", site);
            if ( listener.Length > 0 )
                key.SetValue("Firewall Policy Web Listener", listener);
            key.SetValue("Firewall Policy Secure", secure);
            if ( secure && secureOption != Constant.PublishSecureOption.Default )
                key.SetValue("Firewall Policy Secure Option", secureOption);
            // A port ID of 0 or less is not written. The lookups treat a missing port ID as 0, so
            // an ID of 0 still reads back as 0.
            if ( wsdlPortId > 0)
                key.SetValue("Wsdl Port Id", wsdlPortId);
            if ( wsdlPortName.Length > 0 )
                key.SetValue("Wsdl Port Name", wsdlPortName);

            key.Close();
        }

        /// <summary>
        /// Validates user defined Name, Group, and password fields.  Test to ensure
        /// user specifed fields are all less than 33 characters and at least
        /// 5 characters.  Prohibits User defined Strings containing a space, as well
        /// as, empty Strings.
        /// </summary>
        public static bool ValidName(Control fieldName)
        {
            // Uses min 5 and max 33. Because max is exclusive, accepted lengths are 5 to 32
            // characters.
            return Utility.ValidName(fieldName, 5, 33);
        }

        public static bool ValidName(Control field, int min, int max)
        {
            // Checks run in this order: empty text or a space character, then too short, then
            // length at or above max. Only the space character is rejected; tabs pass. With min 5
            // and max 33, "abcd" fails the second check and a 33-character value fails the third.
            // Each failure shows an error, focuses the field and selects its text; the TextBox
            // cast throws if the control is not a TextBox.
            if ( field.Text.Length == 0 || field.Text.IndexOf(' ') >= 0 )
            {
                Utility.Error(null, "Empty or invalid field. Please provide a valid value.");
                field.Focus();
                ((TextBox)field).Select(0, field.Text.Length);
                return false;
            }
            if ( field.Text.Length < min )
            {
                Utility.Error(null, "This field should be at least " + min.ToString() + " characters in length.");
                field.Focus();
                ((TextBox)field).Select(0, field.Text.Length);
                return false;
            }
            if ( field.Text.Length >= max )
            {
                Utility.Error(null, "This field should be less than " + max.ToString() + " characters in length.");
                field.Focus();
                ((TextBox)field).Select(0, field.Text.Length);
                return false;
            }
            return true;
        }

        public static void ValidId(int id)
        {
            // Zero is accepted; only negative IDs throw.
            if ( id < 0 )
                throw new InvalidOperationException("An invalid id was returned by the API.");
        }

        /// <summary>
        /// Returns current list of ACLs on an ISA Server
        /// </summary>
        public static System.Collections.ArrayList ACLs
        {
            // Builds a new list on every read with the names of the array's user sets that are not
            // predefined. Reading FpcArray here refreshes the array first.
            get
            {
                System.Collections.ArrayList acls = new System.Collections.ArrayList();
                foreach ( FPCUserSet userSet in Utility.FpcArray.RuleElements.UserSets )
                {
                    if (!userSet.Predefined)
                        acls.Add(userSet.Name);
                }
                return acls;
            }
        }
    }        
}
