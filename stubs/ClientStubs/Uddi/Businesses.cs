// Replacement for the UDDI client library Microsoft.Uddi: businesses, and the find and get-detail requests for them,
// answered from the local registry file (UddiRegistry.cs).
using System;
using Microsoft.Uddi.Services;

namespace Microsoft.Uddi.Businesses
{
    public class BusinessEntity
    {
        private string businessKey;
        private NameCollection names = new NameCollection();
        private DescriptionCollection descriptions = new DescriptionCollection();
        private BusinessServiceCollection businessServices = new BusinessServiceCollection();
        internal DiscoveryUrlCollection DiscoveryUrls = new DiscoveryUrlCollection();
        internal KeyedReferenceCollection IdentifierBag = new KeyedReferenceCollection();
        internal KeyedReferenceCollection CategoryBag = new KeyedReferenceCollection();

        internal BusinessEntity(string businessKey)
        {
            this.businessKey = businessKey;
        }

        public string BusinessKey
        {
            get { return businessKey; }
        }

        public NameCollection Names
        {
            get { return names; }
        }

        public DescriptionCollection Descriptions
        {
            get { return descriptions; }
        }

        public BusinessServiceCollection BusinessServices
        {
            get { return businessServices; }
        }
    }

    public class BusinessEntityCollection : UddiCollection
    {
    }

    public class BusinessDetail
    {
        private BusinessEntityCollection businessEntities = new BusinessEntityCollection();

        public BusinessEntityCollection BusinessEntities
        {
            get { return businessEntities; }
        }
    }

    /// <summary>
    /// The summary of a business that FindBusiness answers with.
    /// </summary>
    public class BusinessInfo
    {
        private BusinessEntity entity;

        internal BusinessInfo(BusinessEntity entity)
        {
            this.entity = entity;
        }

        public string BusinessKey
        {
            get { return entity.BusinessKey; }
        }

        public NameCollection Names
        {
            get { return entity.Names; }
        }

        public DescriptionCollection Descriptions
        {
            get { return entity.Descriptions; }
        }
    }

    public class BusinessInfoCollection : UddiCollection
    {
    }

    public class BusinessList
    {
        private BusinessInfoCollection businessInfos = new BusinessInfoCollection();

        public BusinessInfoCollection BusinessInfos
        {
            get { return businessInfos; }
        }
    }

    /// <summary>
    /// Finds the businesses that meet every criterion given: a name (any of Names), all tModel keys referenced by
    /// the bindings of its services, any of the identifiers, all of the categories, any of the discovery URLs. An
    /// empty request finds every business.
    /// </summary>
    public class FindBusiness
    {
        private NameCollection names = new NameCollection();
        private TModelKeyCollection tModelBag = new TModelKeyCollection();
        private KeyedReferenceCollection identifierBag = new KeyedReferenceCollection();
        private KeyedReferenceCollection categoryBag = new KeyedReferenceCollection();
        private DiscoveryUrlCollection discoveryUrls = new DiscoveryUrlCollection();

        public FindBusiness()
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

        public KeyedReferenceCollection IdentifierBag
        {
            get { return identifierBag; }
        }

        public KeyedReferenceCollection CategoryBag
        {
            get { return categoryBag; }
        }

        public DiscoveryUrlCollection DiscoveryUrls
        {
            get { return discoveryUrls; }
        }

        public BusinessList Send(UddiConnection conn)
        {
            BusinessList businessList = new BusinessList();
            // The registry file is read anew on each call. The UDDI library instead sends a
            // find_business inquiry to the server at the connection's URL.
            foreach (BusinessEntity entity in conn.Load().Businesses)
            {
                if (names.Matches(entity.Names) &&
                    UddiRegistry.References(entity.BusinessServices, tModelBag) &&
                    identifierBag.Matches(entity.IdentifierBag, false) &&
                    categoryBag.Matches(entity.CategoryBag, true) &&
                    discoveryUrls.Matches(entity.DiscoveryUrls))
                {
                    businessList.BusinessInfos.Put(new BusinessInfo(entity));
                }
            }
            return businessList;
        }
    }

    public class GetBusinessDetail
    {
        private string businessKey;

        public GetBusinessDetail(string businessKey)
        {
            this.businessKey = businessKey;
        }

        /// <summary>
        /// Throws InvalidKeyPassedException when no business has the key.
        /// </summary>
        public BusinessDetail Send(UddiConnection conn)
        {
            BusinessDetail businessDetail = new BusinessDetail();
            // This is also read from the file, rather than sent to a server as a
            // get_businessDetail inquiry.
            foreach (BusinessEntity entity in conn.Load().Businesses)
            {
                if (UddiRegistry.SameKey(entity.BusinessKey, businessKey))
                {
                    businessDetail.BusinessEntities.Put(entity);
                }
            }
            if (businessDetail.BusinessEntities.Count == 0)
            {
                throw new InvalidKeyPassedException(businessKey);
            }
            return businessDetail;
        }
    }
}
