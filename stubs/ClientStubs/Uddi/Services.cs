// Replacement for the UDDI client library Microsoft.Uddi: services with their bindings, and the find and get-detail
// requests for them, answered from the local registry file (UddiRegistry.cs).
using System;
using Microsoft.Uddi.Businesses;

namespace Microsoft.Uddi.Services
{
    /// <summary>
    /// The kind of address a binding's access point holds; the registry file's URLType other than http and https
    /// (mailto, ftp, ...) reads as Other.
    /// </summary>
    public enum UrlType
    {
        Http,
        Https,
        Other
    }

    public class AccessPoint
    {
        private UrlType urlType;

        internal AccessPoint(UrlType urlType)
        {
            this.urlType = urlType;
        }

        public UrlType UrlType
        {
            get { return urlType; }
        }
    }

    public class TModelInstanceInfo
    {
        private string tModelKey;

        internal TModelInstanceInfo(string tModelKey)
        {
            this.tModelKey = tModelKey;
        }

        public string TModelKey
        {
            get { return tModelKey; }
        }
    }

    public class TModelInstanceInfoCollection : UddiCollection
    {
    }

    public class BindingTemplate
    {
        private AccessPoint accessPoint;
        private TModelInstanceInfoCollection tModelInstanceInfos = new TModelInstanceInfoCollection();

        internal BindingTemplate(AccessPoint accessPoint)
        {
            this.accessPoint = accessPoint;
        }

        public AccessPoint AccessPoint
        {
            get { return accessPoint; }
        }

        public TModelInstanceInfoCollection TModelInstanceInfos
        {
            get { return tModelInstanceInfos; }
        }
    }

    public class BindingTemplateCollection : UddiCollection
    {
    }

    public class BusinessService
    {
        private string serviceKey;
        private NameCollection names = new NameCollection();
        private DescriptionCollection descriptions = new DescriptionCollection();
        private BindingTemplateCollection bindingTemplates = new BindingTemplateCollection();
        internal KeyedReferenceCollection CategoryBag = new KeyedReferenceCollection();

        internal BusinessService(string serviceKey)
        {
            this.serviceKey = serviceKey;
        }

        public string ServiceKey
        {
            get { return serviceKey; }
        }

        public NameCollection Names
        {
            get { return names; }
        }

        public DescriptionCollection Descriptions
        {
            get { return descriptions; }
        }

        public BindingTemplateCollection BindingTemplates
        {
            get { return bindingTemplates; }
        }
    }

    public class BusinessServiceCollection : UddiCollection
    {
    }

    public class ServiceDetail
    {
        private BusinessServiceCollection businessServices = new BusinessServiceCollection();

        public BusinessServiceCollection BusinessServices
        {
            get { return businessServices; }
        }
    }

    /// <summary>
    /// The summary of a service that FindService answers with.
    /// </summary>
    public class ServiceInfo
    {
        private BusinessService service;

        internal ServiceInfo(BusinessService service)
        {
            this.service = service;
        }

        public string ServiceKey
        {
            get { return service.ServiceKey; }
        }

        public NameCollection Names
        {
            get { return service.Names; }
        }
    }

    public class ServiceInfoCollection : UddiCollection
    {
    }

    public class ServiceList
    {
        private ServiceInfoCollection serviceInfos = new ServiceInfoCollection();

        public ServiceInfoCollection ServiceInfos
        {
            get { return serviceInfos; }
        }
    }

    /// <summary>
    /// Finds, among the services of every business, those that meet every criterion given: a name (any of Names),
    /// all tModel keys referenced by its bindings, all of the categories. An empty request finds every service.
    /// </summary>
    public class FindService
    {
        private NameCollection names = new NameCollection();
        private TModelKeyCollection tModelBag = new TModelKeyCollection();
        private KeyedReferenceCollection categoryBag = new KeyedReferenceCollection();

        public FindService()
        {
        }

        public NameCollection Names
        {
            get { return names; }
        }

        public TModelKeyCollection TModelBag
        {
            get { return tModelBag; }
        }

        public KeyedReferenceCollection CategoryBag
        {
            get { return categoryBag; }
        }

        public ServiceList Send(UddiConnection conn)
        {
            ServiceList serviceList = new ServiceList();
            // Each call reads the registry file. The UDDI library instead sends a find_service
            // inquiry to the server at the connection's URL.
            foreach (BusinessEntity entity in conn.Load().Businesses)
            {
                foreach (BusinessService service in entity.BusinessServices)
                {
                    if (names.Matches(service.Names) &&
                        UddiRegistry.References(new BusinessService[] { service }, tModelBag) &&
                        categoryBag.Matches(service.CategoryBag, true))
                    {
                        serviceList.ServiceInfos.Put(new ServiceInfo(service));
                    }
                }
            }
            return serviceList;
        }
    }

    public class GetServiceDetail
    {
        private string serviceKey;

        public GetServiceDetail(string serviceKey)
        {
            this.serviceKey = serviceKey;
        }

        /// <summary>
        /// Throws InvalidKeyPassedException when no service has the key.
        /// </summary>
        public ServiceDetail Send(UddiConnection conn)
        {
            ServiceDetail serviceDetail = new ServiceDetail();
            // This is read from the file, rather than sent to a server as a get_serviceDetail
            // inquiry.
            foreach (BusinessEntity entity in conn.Load().Businesses)
            {
                foreach (BusinessService service in entity.BusinessServices)
                {
                    if (UddiRegistry.SameKey(service.ServiceKey, serviceKey))
                    {
                        serviceDetail.BusinessServices.Put(service);
                    }
                }
            }
            if (serviceDetail.BusinessServices.Count == 0)
            {
                throw new InvalidKeyPassedException(serviceKey);
            }
            return serviceDetail;
        }
    }
}
