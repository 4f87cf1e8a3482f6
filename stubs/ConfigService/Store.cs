// Stand-in for the configuration web service: its state, kept in memory (one lock, one ID counter for every
// object kind, starting at 1), seeded from the data files beside the exe, and written to / read from a
// password-protected file by exportConfig / importConfig.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace ConfigService
{
    public class Doc
    {
        public int ID;
        public string Name;
        public byte[] Data;
    }

    public class Policy
    {
        public IsaWsdlPolicy Model;
        public List<Doc> Docs = new List<Doc>();
        public int LibraryID = -1;
    }

    public class LibraryWsdl
    {
        public IsaWsdlInLibraryItem Item;
        public List<Doc> Docs = new List<Doc>();
        public string Namespace;
        public IsaWsdlService[] Services;
    }

    public class Library
    {
        public IsaWsdlLibraryItem Item;
        public List<LibraryWsdl> Wsdls = new List<LibraryWsdl>();
    }

    /// <summary>One SOAP request seen on the listener port.</summary>
    public class Hit
    {
        public DateTime Time;
        public string ClientIP;
        public int PolicyID, ServiceIndex, PortID, OperationID, Status, RequestSize, ResponseSize, Delay;
        public bool Success;
    }

    public class State
    {
        public int NextID = 1;
        public IsaFilterSettings Filter = new IsaFilterSettings();
        public bool Reporting;
        public List<IsaErrorTemplate> Templates = new List<IsaErrorTemplate>();
        public List<IsaWsiAssertion> WsdlAssertions = new List<IsaWsiAssertion>();
        public List<Policy> Policies = new List<Policy>();
        public List<Library> Libraries = new List<Library>();
        public List<Hit> Hits = new List<Hit>();
    }

    public static class Store
    {
        public static readonly object Lock = new object();
        public static State S = new State();
        public static XElement Assertions;   // wsi-assertions.xml
        static XElement defaults;            // defaults.xml

        public const int NO_ERROR = 0, NO_SUCH_ID = 1, EXCEPTION = 2, ARGS_ERROR = 3, DUPLICATE_NAME = 4, UNLICENSED = 5;

        public static void Load(int configPort, int listenerPort)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Assertions = XElement.Load(Path.Combine(dir, "wsi-assertions.xml"));
            defaults = XElement.Load(Path.Combine(dir, "defaults.xml"));
            S.Filter.configPort = configPort;
            S.Filter.listenerPort = listenerPort;
            S.Templates = DefaultTemplates();
            S.WsdlAssertions = AssertionList("wsdl");
        }

        public static int NewID() { return S.NextID++; }

        public static IsaConfigError Error(int code, string reason)
        {
            IsaConfigError e = new IsaConfigError();
            e.errorCode = code;
            e.reason = reason ?? "";
            return e;
        }

        public static IsaConfigError Ok() { return Error(NO_ERROR, ""); }

        public static List<IsaErrorTemplate> DefaultTemplates()
        {
            return defaults.Elements("errorTemplate").Select(t => new IsaErrorTemplate
            {
                name = (string)t.Attribute("name"),
                errorCode = (int)t.Attribute("errorCode"),
                errorFormat = t.Value.Trim()
            }).ToList();
        }

        /// <summary>The WSDL-level ("wsdl") or message-level ("message") assertions of the data file, as shipped.</summary>
        public static List<IsaWsiAssertion> AssertionList(string level)
        {
            return Assertions.Elements("assertion").Where(a => (string)a.Attribute("level") == level).Select(a => new IsaWsiAssertion
            {
                name = (string)a.Attribute("name"),
                description = (string)a.Attribute("description"),
                enabled = (bool)a.Attribute("enabled")
            }).ToList();
        }

        public static Policy FindPolicy(int id) { return S.Policies.FirstOrDefault(p => p.Model.ID == id); }
        public static Library FindLibrary(int id) { return S.Libraries.FirstOrDefault(l => l.Item.ID == id); }

        public static IEnumerable<IsaWsdlPort> Ports(IsaWsdlService[] services)
        {
            return services.SelectMany(s => s.ports);
        }

        public static IEnumerable<IsaWsdlOperation> Operations(IsaWsdlService[] services)
        {
            return Ports(services).SelectMany(p => p.operations);
        }

        /// <summary>The policy that holds the port, or null.</summary>
        public static Policy PolicyOfPort(int portID, out IsaWsdlPort port)
        {
            foreach (Policy p in S.Policies)
                foreach (IsaWsdlPort candidate in Ports(p.Model.services))
                    if (candidate.ID == portID) { port = candidate; return p; }
            port = null;
            return null;
        }

        public static string Text(string s) { return s ?? ""; }

        // The whole state, serialised, encrypted with a key made from the password.
        static readonly byte[] magic = Encoding.ASCII.GetBytes("ISACONFIG1");

        public static void Export(string filename, string password)
        {
            MemoryStream plain = new MemoryStream();
            new XmlSerializer(typeof(State)).Serialize(plain, S);
            byte[] salt = new byte[16];
            RandomNumberGenerator.Create().GetBytes(salt);
            using (Aes aes = Aes.Create())
            using (FileStream file = File.Create(filename))
            {
                aes.Key = new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(32);
                file.Write(magic, 0, magic.Length);
                file.Write(salt, 0, salt.Length);
                file.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(magic, 0, magic.Length);
                    plain.WriteTo(crypto);
                }
            }
        }

        /// <summary>The state in the file, or null when the password does not open it.</summary>
        public static State Import(string filename, string password)
        {
            byte[] data = File.ReadAllBytes(filename);
            if (data.Length < magic.Length + 32 || !data.Take(magic.Length).SequenceEqual(magic))
                throw new InvalidDataException("Not a configuration file: " + filename);
            byte[] salt = data.Skip(magic.Length).Take(16).ToArray();
            byte[] iv = data.Skip(magic.Length + 16).Take(16).ToArray();
            using (Aes aes = Aes.Create())
            {
                aes.Key = new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(32);
                aes.IV = iv;
                byte[] plain;
                try
                {
                    plain = aes.CreateDecryptor().TransformFinalBlock(data, magic.Length + 32, data.Length - magic.Length - 32);
                }
                catch (CryptographicException) { return null; }
                if (plain.Length < magic.Length || !plain.Take(magic.Length).SequenceEqual(magic)) return null;
                return (State)new XmlSerializer(typeof(State)).Deserialize(new MemoryStream(plain, magic.Length, plain.Length - magic.Length));
            }
        }
    }
}
