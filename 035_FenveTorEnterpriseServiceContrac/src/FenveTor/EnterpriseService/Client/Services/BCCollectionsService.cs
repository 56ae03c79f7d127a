/*
 * Exposes the collection and package operations of the IBCCollectionsService contract as plain
 * client methods. Each method gets a fresh channel from the base class's CreateChannel, makes one
 * contract call, and disposes the wrapper when the using block exits. CreateChannel connects
 * either to a local BCES instance or to an HTTP endpoint built from the server address and service
 * name. No state is kept between calls apart from the base class's connection settings, so the
 * methods can be called in any order. Creating and updating a package both go through
 * CreateOrUpdateCollection and differ only in the data they fill in.
 */
namespace FenveTor.EnterpriseService.Client.Services
{
    public class BCCollectionsService : ServiceProxyBase<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService>
    {
        /// <summary>
        /// Passes the fixed service name BCCollectionsService, which the base class uses to build
        /// the HTTP endpoint path Services/BCCollectionsService.svc. The base constructor replaces
        /// a null localBces with LocalBces.Default, and the local channel is used only when those
        /// settings have a machine name.
        /// </summary>
        internal BCCollectionsService(System.Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "BCCollectionsService", userName, password, localBces)
        {
        }

        /// <summary>
        /// The default pageSize 2147483647 is Int32.MaxValue, so a call with only a repository name
        /// asks for page 0 at the largest possible page size.
        /// </summary>
        public System.Collections.ObjectModel.Collection<FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection> GetAllCollections(string repositoryName, int pageIndex = 0, int pageSize = 2147483647)
        {
            // The call result is evaluated before the wrapper is disposed, and disposal also runs
            // if the call throws.
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetAllCollections(repositoryName, pageIndex, pageSize);
            }
        }

        public System.Collections.ObjectModel.Collection<FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection> GetPackagesForDocument(string repositoryName, string meridianDocumentID, int pageIndex = 0, int pageSize = 2147483647)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetPackagesForDocument(repositoryName, meridianDocumentID, pageIndex, pageSize);
            }
        }

        /// <summary>
        /// All filter, ordering and paging arguments are forwarded unchanged, and this overload has
        /// no defaults, so callers must supply pageIndex and pageSize.
        /// </summary>
        public System.Collections.ObjectModel.Collection<FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection> GetCollections(string repositoryName, FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionType typeFilter, string containsFilter, string documentRevisionID, string tagRevisionID, System.Collections.Generic.List<FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionFilter> filters, FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionProperty orderBy, bool orderDesc, int pageIndex, int pageSize)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetCollections(repositoryName, typeFilter, containsFilter, documentRevisionID, tagRevisionID, filters, orderBy, orderDesc, pageIndex, pageSize);
            }
        }

        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection CreateOrUpdateCollection(string repositoryName, FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection collData, out bool nameAlreadyExist)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                var result = channel.Client.CreateOrUpdateCollection(repositoryName, collData);
                // A null result from the service is treated as a name clash: nameAlreadyExist is
                // true exactly when null comes back, and that null is still returned to the
                // caller.
                nameAlreadyExist = result == null;
                return result;
            }
        }

        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection CreateNewPackage(string repositoryName, string name, bool shared)
        {
            FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection coll = null;
            using (var channel = CreateChannel())
            {
                // Sends ID -1 with the Package type through CreateOrUpdateCollection. No flag is
                // derived here, so a null from the service reaches the caller unchanged and must
                // be checked there.
                var newData = new FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection
                {
                    ID = -1,
                    Name = name,
                    Type = FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionType.Package,
                    Shared = shared
                };
                coll = channel.Client.CreateOrUpdateCollection(repositoryName, newData);
            }
            return coll;
        }

        /// <summary>
        /// recipient must not be null, because Split is called on it before any channel is opened
        /// and would throw.
        /// </summary>
        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection UpdatePackage(string repositoryName, int packageID, string name, bool shared, string description, string recipient, int includeContent, string jobName)
        {
            FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection coll = null;
            var rec = recipient;
            var comp = string.Empty;
            // The recipient is split on '|': the first part becomes the recipient, the third part
            // (if present) becomes the company, and any second part is dropped. For example,
            // "r|x|c" gives recipient r and company c, "r|x" gives r and an empty company, and "r"
            // stays r.
            var recSplit = rec.Split('|');
            if (recSplit.Length > 1)
            {
                rec = recSplit[0];
                if (recSplit.Length > 2)
                {
                    comp = recSplit[2];
                }
            }

            using (var channel = CreateChannel())
            {
                // The package ID is sent negated, so packageID 42 goes out as ID -42, whereas
                // CreateNewPackage always sends -1.
                var newData = new FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection
                {
                    ID = -packageID,
                    Name = name,
                    Type = FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionType.Package,
                    Shared = shared,
                    Description = description,
                    Recipient = rec,
                    Company = comp,
                    IncludeContent = includeContent,
                    JobName = jobName
                };
                coll = channel.Client.CreateOrUpdateCollection(repositoryName, newData);
            }
            return coll;
        }


        /// <summary>
        /// GetCollectionByID, GetCollectionByName and GetPackageByName each forward to the contract
        /// method of the same name without checking their arguments.
        /// </summary>
        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection GetCollectionByID(string repositoryName, int collectionID)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetCollectionByID(repositoryName, collectionID);
            }
        }

        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection GetCollectionByName(string repositoryName, string name)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetCollectionByName(repositoryName, name);
            }
        }

        public FenveTor.EnterpriseService.Contracts.Dms.CydetorCollection GetPackageByName(string repositoryName, string name)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetPackageByName(repositoryName, name);
            }
        }
        public System.Collections.Generic.List<FenveTor.EnterpriseService.Contracts.Dms.CydetorCollectionEntry> GetCollectionDocuments(string repositoryName, int collectionID, System.Collections.Generic.List<string> propertyNames)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.GetCollectionDocuments(repositoryName, collectionID, propertyNames);
            }
        }

        /// <summary>
        /// The fourth contract argument is always sent as an empty string, so callers of this
        /// wrapper cannot set it, and the service's integer result is returned unchanged.
        /// </summary>
        public int AddDocumentToCollection(string repositoryName, int collectionID, string meridianDocumentID)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                return channel.Client.AddDocumentToCollection(repositoryName, collectionID, meridianDocumentID, "");
            }
        }

        /// <summary>
        /// Like every other method here it opens its own channel, so removing several documents
        /// costs one connection per document.
        /// </summary>
        public void RemoveDocumentFromCollection(string repositoryName, int collectionID, string meridianDocumentID)
        {
            using (FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Dms.IBCCollectionsService> channel = CreateChannel())
            {
                channel.Client.RemoveDocumentFromCollection(repositoryName, collectionID, meridianDocumentID);
            }
        }
    }
}
