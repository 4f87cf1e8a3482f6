// Replacement for the UDDI client library Microsoft.Uddi: tModels (a WSDL's overview URL), and the find and
// get-detail requests for them, answered from the local registry file (UddiRegistry.cs).
using System;

namespace Microsoft.Uddi.TModels
{
    /// <summary>
    /// OverviewUrl is absolute (a relative one in the registry file is resolved against that file), or empty.
    /// </summary>
    public class OverviewDoc
    {
        private string overviewUrl;
        private DescriptionCollection descriptions = new DescriptionCollection();

        internal OverviewDoc(string overviewUrl)
        {
            this.overviewUrl = overviewUrl;
        }

        public string OverviewUrl
        {
            get { return overviewUrl; }
        }

        public DescriptionCollection Descriptions
        {
            get { return descriptions; }
        }
    }

    public class TModel
    {
        private string tModelKey;
        private Name name;
        private OverviewDoc overviewDoc;
        internal KeyedReferenceCollection IdentifierBag = new KeyedReferenceCollection();
        internal KeyedReferenceCollection CategoryBag = new KeyedReferenceCollection();

        internal TModel(string tModelKey, Name name, OverviewDoc overviewDoc)
        {
            this.tModelKey = tModelKey;
            this.name = name;
            this.overviewDoc = overviewDoc;
        }

        public string TModelKey
        {
            get { return tModelKey; }
        }

        public Name Name
        {
            get { return name; }
        }

        public OverviewDoc OverviewDoc
        {
            get { return overviewDoc; }
        }
    }

    public class TModelCollection : UddiCollection
    {
    }

    public class TModelDetail
    {
        private TModelCollection tModels = new TModelCollection();

        public TModelCollection TModels
        {
            get { return tModels; }
        }
    }

    /// <summary>
    /// The summary of a tModel that FindTModel answers with.
    /// </summary>
    public class TModelInfo
    {
        private string tModelKey;

        internal TModelInfo(string tModelKey)
        {
            this.tModelKey = tModelKey;
        }

        public string TModelKey
        {
            get { return tModelKey; }
        }
    }

    public class TModelInfoCollection : UddiCollection
    {
    }

    public class TModelList
    {
        private TModelInfoCollection tModelInfos = new TModelInfoCollection();

        public TModelInfoCollection TModelInfos
        {
            get { return tModelInfos; }
        }
    }

    /// <summary>
    /// Finds the tModels that meet every criterion given: the name (with its language when set), any of the
    /// identifiers, all of the categories. An empty request finds every tModel.
    /// </summary>
    public class FindTModel
    {
        private Name name;
        private KeyedReferenceCollection identifierBag = new KeyedReferenceCollection();
        private KeyedReferenceCollection categoryBag = new KeyedReferenceCollection();

        public FindTModel() : this(null)
        {
        }

        public FindTModel(string name)
        {
            this.name = new Name(name, null);
        }

        public Name Name
        {
            get { return name; }
        }

        public KeyedReferenceCollection IdentifierBag
        {
            get { return identifierBag; }
        }

        public KeyedReferenceCollection CategoryBag
        {
            get { return categoryBag; }
        }

        public TModelList Send(UddiConnection conn)
        {
            TModelList tModelList = new TModelList();
            foreach (TModel tModel in conn.Load().TModels)
            {
                if (name.Matches(tModel.Name) &&
                    identifierBag.Matches(tModel.IdentifierBag, false) &&
                    categoryBag.Matches(tModel.CategoryBag, true))
                {
                    tModelList.TModelInfos.Put(new TModelInfo(tModel.TModelKey));
                }
            }
            return tModelList;
        }
    }

    public class GetTModelDetail
    {
        private string tModelKey;

        public GetTModelDetail(string tModelKey)
        {
            this.tModelKey = tModelKey;
        }

        /// <summary>
        /// Throws InvalidKeyPassedException when no tModel has the key.
        /// </summary>
        public TModelDetail Send(UddiConnection conn)
        {
            TModelDetail tModelDetail = new TModelDetail();
            foreach (TModel tModel in conn.Load().TModels)
            {
                if (UddiRegistry.SameKey(tModel.TModelKey, tModelKey))
                {
                    tModelDetail.TModels.Put(tModel);
                }
            }
            if (tModelDetail.TModels.Count == 0)
            {
                throw new InvalidKeyPassedException(tModelKey);
            }
            return tModelDetail;
        }
    }
}
