// Replacement for the UDDI client library Microsoft.Uddi: the local registry file that stands in for a UDDI
// server, read anew by every request. Its form (stubs/uddi-sample/registry.xml is an example):
//   <uddiRegistry>
//     <businessEntity businessKey="..."> name*, description*, discoveryURL*, identifier*, category*,
//       <businessService serviceKey="..."> name*, description*, category*,
//         <bindingTemplate> <accessPoint URLType="http">...</accessPoint> <tModelInstanceInfo tModelKey="..."/>*
//     <tModel tModelKey="..."> name, identifier*, category*, <overviewDoc> description*, overviewURL? </overviewDoc>
//   name and description: text with an optional xml:lang; discoveryURL: text with useType;
//   identifier and category: tModelKey, keyName, keyValue attributes; a relative overviewURL counts from the file.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.Uddi.Businesses;
using Microsoft.Uddi.Services;
using Microsoft.Uddi.TModels;

namespace Microsoft.Uddi
{
    internal class UddiRegistry
    {
        internal BusinessEntityCollection Businesses = new BusinessEntityCollection();
        internal TModelCollection TModels = new TModelCollection();

        /// <summary>
        /// Reads the registry that InquireUrl names: a file path or a file:// URL. Anything else, or a file that
        /// can't be read as a registry, throws UddiException.
        /// </summary>
        internal static UddiRegistry Load(string inquireUrl)
        {
            string path = inquireUrl;
            Uri uri;
            if (path == null || path.Length == 0)
            {
                throw new UddiException("No UDDI registry was named.");
            }
            if (Uri.TryCreate(path, UriKind.Absolute, out uri))
            {
                // The UDDI library sends its inquiries over http or https to the server this URL
                // names. Here, any URL that isn't a file is refused.
                if (!uri.IsFile)
                {
                    throw new UddiException("The UDDI registry " + inquireUrl + " is not a local registry file.");
                }
                path = uri.LocalPath;
            }
            XmlDocument document = new XmlDocument();
            try
            {
                path = Path.GetFullPath(path);
                document.Load(path);
            }
            catch (Exception e)
            {
                throw new UddiException("The UDDI registry " + inquireUrl + " could not be read: " + e.Message, e);
            }
            if (document.DocumentElement.Name != "uddiRegistry")
            {
                throw new UddiException("The file " + inquireUrl + " is not a UDDI registry.");
            }
            return new UddiRegistry(document.DocumentElement, new Uri(path));
        }

        private UddiRegistry(XmlElement root, Uri fileUri)
        {
            foreach (XmlElement businessElement in root.SelectNodes("businessEntity"))
            {
                BusinessEntity entity = new BusinessEntity(businessElement.GetAttribute("businessKey"));
                ReadNames(businessElement, entity.Names);
                ReadDescriptions(businessElement, entity.Descriptions);
                foreach (XmlElement urlElement in businessElement.SelectNodes("discoveryURL"))
                {
                    entity.DiscoveryUrls.Add(urlElement.InnerText.Trim(), urlElement.GetAttribute("useType"));
                }
                ReadBag(businessElement, "identifier", entity.IdentifierBag);
                ReadBag(businessElement, "category", entity.CategoryBag);
                foreach (XmlElement serviceElement in businessElement.SelectNodes("businessService"))
                {
                    entity.BusinessServices.Put(ReadService(serviceElement));
                }
                Businesses.Put(entity);
            }
            foreach (XmlElement tModelElement in root.SelectNodes("tModel"))
            {
                XmlElement nameElement = (XmlElement) tModelElement.SelectSingleNode("name");
                Name name = (nameElement == null) ? new Name(null, null) :
                    new Name(nameElement.InnerText.Trim(), nameElement.GetAttribute("xml:lang"));
                XmlNode docElement = tModelElement.SelectSingleNode("overviewDoc");
                XmlNode urlElement = tModelElement.SelectSingleNode("overviewDoc/overviewURL");
                string overviewUrl = (urlElement == null || urlElement.InnerText.Trim().Length == 0) ? String.Empty :
                    new Uri(fileUri, urlElement.InnerText.Trim()).AbsoluteUri;
                OverviewDoc overviewDoc = new OverviewDoc(overviewUrl);
                if (docElement != null)
                {
                    ReadDescriptions(docElement, overviewDoc.Descriptions);
                }
                TModel tModel = new TModel(tModelElement.GetAttribute("tModelKey"), name, overviewDoc);
                ReadBag(tModelElement, "identifier", tModel.IdentifierBag);
                ReadBag(tModelElement, "category", tModel.CategoryBag);
                TModels.Put(tModel);
            }
        }

        private static BusinessService ReadService(XmlElement serviceElement)
        {
            BusinessService service = new BusinessService(serviceElement.GetAttribute("serviceKey"));
            ReadNames(serviceElement, service.Names);
            ReadDescriptions(serviceElement, service.Descriptions);
            ReadBag(serviceElement, "category", service.CategoryBag);
            foreach (XmlElement bindingElement in serviceElement.SelectNodes("bindingTemplate"))
            {
                // A missing URLType means http.
                XmlElement accessElement = (XmlElement) bindingElement.SelectSingleNode("accessPoint");
                string urlType = (accessElement == null) ? String.Empty : accessElement.GetAttribute("URLType");
                BindingTemplate binding = new BindingTemplate(new AccessPoint(
                    (urlType.Length == 0 || String.Equals(urlType, "http", StringComparison.OrdinalIgnoreCase)) ?
                    UrlType.Http : String.Equals(urlType, "https", StringComparison.OrdinalIgnoreCase) ?
                    UrlType.Https : UrlType.Other));
                foreach (XmlElement infoElement in bindingElement.SelectNodes("tModelInstanceInfo"))
                {
                    binding.TModelInstanceInfos.Put(new TModelInstanceInfo(infoElement.GetAttribute("tModelKey")));
                }
                service.BindingTemplates.Put(binding);
            }
            return service;
        }

        private static void ReadNames(XmlNode parent, NameCollection names)
        {
            foreach (XmlElement element in parent.SelectNodes("name"))
            {
                names.Add(element.InnerText.Trim(), element.GetAttribute("xml:lang"));
            }
        }

        private static void ReadDescriptions(XmlNode parent, DescriptionCollection descriptions)
        {
            foreach (XmlElement element in parent.SelectNodes("description"))
            {
                descriptions.Put(new Description(element.InnerText.Trim(), element.GetAttribute("xml:lang")));
            }
        }

        private static void ReadBag(XmlNode parent, string elementName, KeyedReferenceCollection bag)
        {
            foreach (XmlElement element in parent.SelectNodes(elementName))
            {
                bag.Add(element.GetAttribute("tModelKey"), element.GetAttribute("keyValue"),
                    element.GetAttribute("keyName"));
            }
        }

        /// <summary>
        /// UDDI keys compare without regard to case.
        /// </summary>
        internal static bool SameKey(string key, string wanted)
        {
            return String.Equals(key, (wanted == null) ? String.Empty : wanted,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when every wanted tModel key is referenced by a binding of one of the services.
        /// </summary>
        internal static bool References(ICollection services, TModelKeyCollection wanted)
        {
            foreach (string tModelKey in wanted)
            {
                bool found = false;
                foreach (BusinessService service in services)
                {
                    foreach (BindingTemplate binding in service.BindingTemplates)
                    {
                        foreach (TModelInstanceInfo info in binding.TModelInstanceInfos)
                        {
                            found |= SameKey(info.TModelKey, tModelKey);
                        }
                    }
                }
                if (!found) return false;
            }
            return true;
        }
    }
}
