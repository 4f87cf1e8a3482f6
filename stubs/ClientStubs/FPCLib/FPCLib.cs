// Stand-in for the firewall's COM administration API (FPCLib). The firewall is a host program these machines
// lack, so this keeps a plain in-memory model, written from the plug-in's callers: one model for the whole
// process, read from an XML file when first needed (the file named by the environment variable FPC_STORE, else
// FPCLib\fpc.xml in the user's application-data folder, else the seed FPCSeed.xml embedded in this assembly),
// and written back whole by any Save. Listeners and user sets come from the seed; the code never creates them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FPCLib
{
    public interface FPC
    {
        FPCArray GetContainingArray();
    }

    public class FPCClass : FPC
    {
        private static FPCArray model;

        private static string StoreFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("FPC_STORE");
                if (string.IsNullOrEmpty(file))
                {
                    file = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FPCLib"), "fpc.xml");
                }
                return Path.GetFullPath(file);
            }
        }

        public FPCArray GetContainingArray()
        {
            if (model == null)
            {
                using (Stream stream = File.Exists(StoreFile) ? File.OpenRead(StoreFile)
                    : typeof(FPCClass).Assembly.GetManifestResourceStream("FPCLib.FPCSeed.xml"))
                {
                    model = (FPCArray) new XmlSerializer(typeof(FPCArray)).Deserialize(stream);
                }
            }
            return model;
        }

        internal static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            Write(StoreFile, model);
        }

        internal static void Write(string fileName, object item)
        {
            using (Stream stream = File.Create(fileName))
            {
                new XmlSerializer(item.GetType()).Serialize(stream, item);
            }
        }
    }

    /// <summary>Items kept in order; enumeration runs on a snapshot, so callers may remove while enumerating.</summary>
    public class FPCList<T>
    {
        public List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToArray().GetEnumerator();
        }
    }

    /// <summary>Named items: a missing name throws FileNotFoundException, as the callers expect.</summary>
    public class FPCCollection<T> : FPCList<T> where T : FPCItem
    {
        private int IndexOf(string name)
        {
            return Items.FindIndex(delegate(T item) { return string.Compare(item.Name, name, true) == 0; });
        }

        public T Item(object index)
        {
            if (index is int)
            {
                return Items[(int) index - 1];
            }
            int found = IndexOf((string) index);
            if (found < 0)
            {
                throw new FileNotFoundException("The item was not found.", (string) index);
            }
            return Items[found];
        }

        [System.Runtime.CompilerServices.IndexerName("Default")]
        public T this[object index]
        {
            get { return Item(index); }
        }

        public void Remove(object index)
        {
            int found = IndexOf((string) index);
            if (found >= 0)
            {
                Items.RemoveAt(found);
            }
        }

        protected T Add(T item)
        {
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Both flags are ignored and the whole model is written. The firewall's Save restarts the
        /// services a change needs when fResetRequiredServices is true.
        /// </summary>
        public void Save(bool fResetRequiredServices, bool ReloadConfiguration)
        {
            FPCClass.Save();
        }

        /// <summary>Recreates or overwrites the item by name from a file written by ExportToFile, and commits it.</summary>
        public void ImportFromFile(string fileName, int optionalData, string encryptionPassword, bool fResetRequiredServices, bool ReloadConfiguration, bool reserved)
        {
            T item;
            using (Stream stream = File.OpenRead(fileName))
            {
                item = (T) new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            int found = IndexOf(item.Name);
            if (found >= 0)
            {
                Items[found] = item;
            }
            else
            {
                Items.Add(item);
            }
            FPCClass.Save();
        }
    }

    public class FPCItem
    {
        public string Name;

        public void Save(bool fResetRequiredServices, bool ReloadConfiguration)
        {
            FPCClass.Save();
        }

        /// <summary>
        /// encryptionPassword and comment are ignored, so the file is plain XML. The firewall's
        /// export encrypts confidential values with a given password.
        /// </summary>
        public void ExportToFile(string fileName, int optionalData, string encryptionPassword, string comment)
        {
            FPCClass.Write(fileName, this);
        }
    }

    public interface IFPCRef
    {
        string Name { get; }
    }

    public class FPCRef : IFPCRef
    {
        public string Name { get; set; }
    }

    /* Array and its parts */

    public class FPCArray
    {
        public FPCArrayPolicy ArrayPolicy = new FPCArrayPolicy();
        public FPCRuleElements RuleElements = new FPCRuleElements();
        public FPCAlerts Alerts = new FPCAlerts();

        public void Save(bool fResetRequiredServices, bool ReloadConfiguration)
        {
            FPCClass.Save();
        }

        /// <summary>Mutations are seen at once, so there is nothing to reload.</summary>
        public void Refresh()
        {
        }
    }

    public class FPCArrayPolicy
    {
        public FPCPolicyRules PolicyRules = new FPCPolicyRules();

        public void Save(bool fResetRequiredServices, bool ReloadConfiguration)
        {
            FPCClass.Save();
        }
    }

    public class FPCRuleElements
    {
        public FPCWebListeners WebListeners = new FPCWebListeners();
        public FPCEventDefinitions EventDefinitions = new FPCEventDefinitions();
        public FPCUserSets UserSets = new FPCUserSets();
    }

    /* Policy rules */

    public enum FpcPolicyRuleActions
    {
        FpcActionAllow = 0,
        fpcPolicyRuleActionAllow = 0,
        FpcActionDeny = 1
    }

    public enum FpcPublishedServerType
    {
        FpcPublishedServerTypeWebServer,
        FpcPublishedServerTypeSecureWebServer
    }

    public enum FpcSSLRequireSecureChannelMode
    {
        FpcSSLRequireSecureChannelModeOff,
        FpcSSLRequireSecureChannelModeOn
    }

    public interface IFPCPolicyRules
    {
        FPCPolicyRule Item(object index);
    }

    public class FPCPolicyRules : FPCCollection<FPCPolicyRule>, IFPCPolicyRules
    {
        public FPCPolicyRule AddWebPublishingRule(string name)
        {
            FPCPolicyRule rule = new FPCPolicyRule();
            rule.Name = name;
            // Lower case: the plug-in names Maps keys after it, and Mono's registry gives key names back in lower case.
            rule.PersistentName = Guid.NewGuid().ToString("B");
            return Add(rule);
        }

        public void Refresh()
        {
        }
    }

    public interface IFPCPolicyRule
    {
        FPCWebPublishingProperties WebPublishingProperties { get; }
        void ExportToFile(string fileName, int optionalData, string encryptionPassword, string comment);
    }

    public class FPCPolicyRule : FPCItem, IFPCPolicyRule
    {
        public string PersistentName;
        public string Description;
        public FpcPolicyRuleActions Action;
        public bool Enabled;
        public bool AppliesAlways;
        public FPCWebPublishingProperties WebPublishingProperties { get; set; } = new FPCWebPublishingProperties();

        public void SetAppliesAlways()
        {
            AppliesAlways = true;
        }
    }

    public class FPCWebPublishingProperties
    {
        public FPCPublicNames PublicNames = new FPCPublicNames();
        public bool AllPublicNames;
        public bool DelegateBasicCredentials;
        public FpcPublishedServerType PublishedServerType;
        public string WebSite;
        public FPCRef WebListenerUsed = new FPCRef();
        public FPCPathMappings PathMappings = new FPCPathMappings();
        public int HTTPRedirectPort;
        public int SSLRedirectPort;
        public FpcSSLRequireSecureChannelMode SSLRequireSecureChannel;

        public void SetWebListener(string webListenerName)
        {
            WebListenerUsed.Name = webListenerName;
        }
    }

    public class FPCPublicNames : FPCList<string>
    {
        public void Add(string name)
        {
            Items.Add(name);
        }

        public void Remove(string name)
        {
            Items.Remove(name);
        }
    }

    public class FPCPathMapping
    {
        public string InternalPath;
        public bool ExternalPathSame;
        public string ExternalPath;
    }

    public class FPCPathMappings : FPCList<FPCPathMapping>
    {
        public void Add(string internalPath, bool externalPathSame, string externalPath)
        {
            FPCPathMapping mapping = new FPCPathMapping();
            mapping.InternalPath = internalPath;
            mapping.ExternalPathSame = externalPathSame;
            mapping.ExternalPath = externalPath;
            Items.Add(mapping);
        }

        public void Remove(string internalPath)
        {
            Items.RemoveAll(delegate(FPCPathMapping mapping) { return mapping.InternalPath == internalPath; });
        }
    }

    /* Web listeners and user sets (seeded, only read) */

    public interface IFPCWebListeners
    {
        FPCWebListener Item(object index);
    }

    public class FPCWebListeners : FPCCollection<FPCWebListener>, IFPCWebListeners
    {
    }

    public interface IFPCWebListener
    {
        FPCWebListenerProperties Properties { get; }
        void ExportToFile(string fileName, int optionalData, string encryptionPassword, string comment);
    }

    public class FPCWebListener : FPCItem, IFPCWebListener
    {
        public string Description;
        public FPCIPsOnNetworks IPsOnNetworks = new FPCIPsOnNetworks();
        public FPCWebListenerProperties Properties { get; set; } = new FPCWebListenerProperties();
    }

    public class FPCIPOnNetwork
    {
        public FPCRef Network = new FPCRef();
    }

    public class FPCIPsOnNetworks : FPCList<FPCIPOnNetwork>
    {
    }

    public class FPCWebListenerProperties
    {
        public int TCPPort;
        public int SSLPort;
        public bool BasicAuthentication;
        public bool DigestAuthentication;
        public bool IntegratedWindowsAuthentication;
        public bool SSLCertificateAuthentication;
        public bool AlwaysAuthenticate;
        public string DomainForAuthentication;
        public FPCAppliedSSLCertificates AppliedSSLCertificates = new FPCAppliedSSLCertificates();
    }

    public class FPCAppliedSSLCertificates : FPCList<FPCAppliedSSLCertificate>
    {
    }

    public class FPCAppliedSSLCertificate
    {
        public FPCCertificate SSLCertificate;
    }

    public class FPCCertificate
    {
        public string FriendlyName;
        public string Subject;
    }

    public class FPCUserSets : FPCList<FPCUserSet>
    {
    }

    public class FPCUserSet
    {
        public string Name;
        public bool Predefined;
    }

    /* Alerts and event definitions */

    public enum FpcAlertCategory
    {
        fpcAlertCategoryOther
    }

    public enum FpcAlertSeverity
    {
        fpcAlertSeverityInformation
    }

    public class FPCAlerts : FPCCollection<FPCAlert>
    {
        public FPCAlert Add(string name, string eventGuid, string additionalKey, int serverRole)
        {
            FPCAlert alert = new FPCAlert();
            alert.Name = name;
            alert.EventGuid = eventGuid;
            return Add(alert);
        }
    }

    public interface IFPCAlert
    {
        void ExportToFile(string fileName, int optionalData, string encryptionPassword, string comment);
    }

    public class FPCAlert : FPCItem, IFPCAlert
    {
        public string EventGuid;
        public string Description;
        public int EventsBeforeRaise;
        public int MinEventsPerSecond;
        public int MinutesBeforeReRaise;
        public bool Enabled;
        public FpcAlertCategory Category;
        public FpcAlertSeverity Severity;
        public FPCAlertActions Actions = new FPCAlertActions();
    }

    public class FPCAlertActions : FPCList<FPCAlertAction>
    {
        /// <summary>Creates the named mail action, or overwrites its addresses.</summary>
        public FPCAlertAction SetSendMail(string name, string smtpServer, string from, string to, string cc)
        {
            FPCAlertAction action = Items.Find(delegate(FPCAlertAction item) { return item.Name == name; });
            if (action == null)
            {
                action = new FPCAlertAction();
                action.Name = name;
                Items.Add(action);
            }
            action.SmtpServer = smtpServer;
            action.From = from;
            action.To = to;
            action.Cc = cc;
            return action;
        }

        public void Save(bool fResetRequiredServices, bool ReloadConfiguration)
        {
            FPCClass.Save();
        }
    }

    public class FPCAlertAction
    {
        public string Name;
        public string SmtpServer;
        public string From;
        public string To;
        public string Cc;
        public bool Enabled;
    }

    public class FPCEventDefinitions : FPCCollection<FPCEventDefinition>
    {
        public FPCEventDefinition Add(string name, string guid, ref object additionalKeys)
        {
            FPCEventDefinition definition = new FPCEventDefinition();
            definition.Name = name;
            definition.Guid = guid;
            return Add(definition);
        }
    }

    public interface IFPCEventDefinition
    {
        void ExportToFile(string fileName, int optionalData, string encryptionPassword, string comment);
    }

    public class FPCEventDefinition : FPCItem, IFPCEventDefinition
    {
        public string Guid;
        public int EventsBeforeRaise;
        public int MinutesBeforeReRaise;
        public int MinEventsPerSecond;
    }
}
