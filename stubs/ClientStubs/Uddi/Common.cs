// Replacement for the UDDI client library Microsoft.Uddi: names, descriptions, keyed references and the
// collections that requests and answers share.
using System;
using System.Collections;

namespace Microsoft.Uddi
{
    /// <summary>
    /// Base of the typed collections: the registry reader fills them through Put.
    /// </summary>
    public abstract class UddiCollection : CollectionBase
    {
        internal int Put(object item)
        {
            return InnerList.Add(item);
        }
    }

    public class Name
    {
        private string text;
        private string isoLanguageCode;

        internal Name(string text, string isoLanguageCode)
        {
            this.text = (text == null) ? String.Empty : text;
            this.isoLanguageCode = (isoLanguageCode == null) ? String.Empty : isoLanguageCode;
        }

        public string Text
        {
            get { return text; }
        }

        public string IsoLanguageCode
        {
            get { return isoLanguageCode; }
            set { isoLanguageCode = (value == null) ? String.Empty : value; }
        }

        /// <summary>
        /// A wanted name matches a name that starts with its text, whatever the case, and, when the wanted name
        /// has a language, is in that language.
        /// </summary>
        internal bool Matches(Name name)
        {
            return name.text.StartsWith(text, StringComparison.OrdinalIgnoreCase) &&
                (isoLanguageCode.Length == 0 ||
                String.Equals(isoLanguageCode, name.isoLanguageCode, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class NameCollection : UddiCollection
    {
        public Name this[int index]
        {
            get { return (Name) InnerList[index]; }
        }

        public int Add(string name)
        {
            return Put(new Name(name, null));
        }

        public int Add(string name, string isoLanguageCode)
        {
            return Put(new Name(name, isoLanguageCode));
        }

        /// <summary>
        /// True when nothing is wanted, or when any wanted name matches any of the names.
        /// </summary>
        internal bool Matches(NameCollection names)
        {
            if (Count == 0) return true;
            foreach (Name wanted in InnerList)
            {
                foreach (Name name in names)
                {
                    if (wanted.Matches(name)) return true;
                }
            }
            return false;
        }
    }

    public class Description
    {
        private string text;
        private string isoLanguageCode;

        internal Description(string text, string isoLanguageCode)
        {
            this.text = text;
            this.isoLanguageCode = isoLanguageCode;
        }

        public string Text
        {
            get { return text; }
        }

        public string IsoLanguageCode
        {
            get { return isoLanguageCode; }
        }
    }

    public class DescriptionCollection : UddiCollection
    {
        public Description this[int index]
        {
            get { return (Description) InnerList[index]; }
        }
    }

    internal class KeyedReference
    {
        internal string TModelKey;
        internal string KeyValue;
        internal string KeyName;
    }

    /// <summary>
    /// An identifier or category bag. A wanted reference matches one with the same tModel key and value, and the
    /// same key name unless the wanted one is empty.
    /// </summary>
    public class KeyedReferenceCollection : UddiCollection
    {
        public int Add(string tModelKey, string keyValue, string keyName)
        {
            KeyedReference reference = new KeyedReference();
            reference.TModelKey = (tModelKey == null) ? String.Empty : tModelKey;
            reference.KeyValue = (keyValue == null) ? String.Empty : keyValue;
            reference.KeyName = (keyName == null) ? String.Empty : keyName;
            return Put(reference);
        }

        /// <summary>
        /// True when nothing is wanted; else when every wanted reference is in the bag (all) or any is (not all).
        /// </summary>
        internal bool Matches(KeyedReferenceCollection bag, bool all)
        {
            if (Count == 0) return true;
            foreach (KeyedReference wanted in InnerList)
            {
                bool found = false;
                foreach (KeyedReference reference in bag)
                {
                    found |= String.Equals(wanted.TModelKey, reference.TModelKey, StringComparison.OrdinalIgnoreCase) &&
                        wanted.KeyValue == reference.KeyValue &&
                        (wanted.KeyName.Length == 0 || wanted.KeyName == reference.KeyName);
                }
                if (found != all) return found;
            }
            return all;
        }
    }

    /// <summary>
    /// The tModel keys that the bindings of a business or a service must all reference.
    /// </summary>
    public class TModelKeyCollection : UddiCollection
    {
        public int Add(string tModelKey)
        {
            return Put(tModelKey);
        }
    }

    internal class DiscoveryUrl
    {
        internal string Url;
        internal string UseType;
    }

    /// <summary>
    /// A wanted discovery URL matches one with the same URL, and the same use type unless the wanted one is empty.
    /// </summary>
    public class DiscoveryUrlCollection : UddiCollection
    {
        public int Add(string url, string useType)
        {
            DiscoveryUrl discoveryUrl = new DiscoveryUrl();
            discoveryUrl.Url = (url == null) ? String.Empty : url;
            discoveryUrl.UseType = (useType == null) ? String.Empty : useType;
            return Put(discoveryUrl);
        }

        internal bool Matches(DiscoveryUrlCollection urls)
        {
            if (Count == 0) return true;
            foreach (DiscoveryUrl wanted in InnerList)
            {
                foreach (DiscoveryUrl url in urls)
                {
                    if (String.Equals(wanted.Url, url.Url, StringComparison.OrdinalIgnoreCase) &&
                        (wanted.UseType.Length == 0 || wanted.UseType == url.UseType))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
