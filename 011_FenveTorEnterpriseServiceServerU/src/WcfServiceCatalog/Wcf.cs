using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;

using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

using FenveTor.EnterpriseService.Data.Settings;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog
{
    /// <summary>
    /// Central object for querying wcf services for all EnterpriseApplication
    /// </summary>
    public sealed class Wcf
    {
        #region [ Singleton Instance ]
        /// <summary>
        /// Lazy gives thread-safe one-time construction, so the cache provider is created once per
        /// app domain.
        /// </summary>
        private static readonly Lazy<Wcf> _singletonInstance = new Lazy<Wcf>(() => new Wcf());
        private static object _locker = new object();

        /// <summary>
        /// Gets instance of singleton enterprise service wcf catalog
        /// </summary>
        public static Wcf Catalog
        {
            get { return _singletonInstance.Value; }
        }
        #endregion

        /// <summary>
        /// Gets or sets Service URL 
        /// </summary>
        public string ServiceBaseURL { get; set; }

        /// <summary>
        /// Marks the current domain as hosting ES services
        /// </summary>
        public void MarkDomainHostingWCFServices()
        {
            // Must be called before IsCurrentAppDomainIsWCFHostAndPrimaryEnterpriseServer is first
            // read, or that property returns false without caching anything.
            _currentDomainHostingWCFServices = true;
        }

        /// <summary>
        /// Gets value if the current domain host ES services
        /// </summary>
        public bool IsDomainHostingWCFServices { get { return _currentDomainHostingWCFServices; } }

        private Wcf()
        {
            this._cacheProvider = new CacheProvider(false);
        }


        private CacheProvider _cacheProvider;
        public CacheProvider CacheProvider { get { return _cacheProvider; } }

        /// <summary>
        /// Return true if current application is WCF Server and HostID is set to Primary Enterprise Server
        /// This property use by data classes to perform executions related to primary database location 
        /// </summary>
        public bool IsCurrentAppDomainIsWCFHostAndPrimaryEnterpriseServer
        {
            // The answer is cached once it is known; later changes to registered locations are not
            // picked up.
            get
            {
                if (_currentDomainHostingWCFServices)
                {
                    if (!_isPrimaryES.HasValue)
                    {
                        lock (_locker)
                        {
                            //he ensure WCF client instance is loaded in ones
                            //avoiding thread to re-qurry wcf client while wcf_client instance is retrived by other thread
                            if (!_isPrimaryES.HasValue)
                            {
                                // Without persistence the local host is treated as primary, and
                                // that answer is cached for the life of the domain.
                                if (Persistance.PersistanceHelper.IsReady)
                                {
                                    var regLocs = Persistance.PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredAppLocation();

                                    // When no location list or no server entry exists,
                                    // _isPrimaryES stays null, so every later read repeats the
                                    // lookup and returns false meanwhile.
                                    if (regLocs != null)
                                    {
                                        // The first registered server entry counts as the primary.
                                        var primaryServer = regLocs.FirstOrDefault(loc => loc.AppType == ApplicationType.EnterpriseWcfServer);
                                        if (primaryServer != null)
                                        {
                                            _isPrimaryES = MachineName.IsLocalMachine(primaryServer.Server);
                                        }
                                    }
                                }
                                else
                                {
                                    _isPrimaryES = true;
                                }
                            }
                        }
                    }

                    // A still-unknown value reads as false.
                    return _isPrimaryES.GetValueOrDefault();
                }
                else
                {
                    return false;
                }
            }
        }
        private bool? _isPrimaryES = null;

        /// <summary>
        /// Gets or sets value if current domain is app domain host WCF services
        /// </summary>
        private bool _currentDomainHostingWCFServices = false;

        /// <summary>
        /// Holds one instance per enlisted type; order of enlistment decides which instance
        /// GetService returns when several implement a contract.
        /// </summary>
        private readonly List<object> _allServices = new List<object>();

        private readonly IDictionary<DmsCategory, IGenericDmsService> _instanceCatalog = new Dictionary<DmsCategory, IGenericDmsService>();

        /// <summary>
        /// Server name, port and URL of the primary server; stays null until a lookup succeeds.
        /// </summary>
        private Tuple<string, int, string> _location;

        #region To enlist services

        /// <summary>
        /// Gets list of enlisted enterprise service contract type
        /// </summary>
        public Type[] EnlistedServices
        {
            get
            {
                var types = new List<Type>();
                foreach (var svc in _allServices)
                {
                    // These are the implementation types of the instances, not the contract
                    // interfaces.
                    types.Add(svc.GetType());
                }

                return types.ToArray();
            }
        }


        /// <summary>
        /// Enlists the service type
        /// </summary>
        /// <param name="serviceType">Service type to enlist</param>
        public void EnlistService(Type serviceType)
        {
            // Requires a public parameterless constructor; the instance is shared by all callers
            // of the catalog.
            object instance = Activator.CreateInstance(serviceType);
            _allServices.Add(instance);

            // The instance is enlisted generally before any DMS registration, so it is reachable
            // through GetService even if it is not a DMS host.
            EnlistServiceIfDms(serviceType, instance);
        }

        /// <summary>
        /// Call during WCF hosting starting
        /// </summary>
        public void OnHostingStarted()
        {
            foreach (var svc in _allServices)
            {
                EnterpriseServiceBase wcfSvc = svc as EnterpriseServiceBase;
                if (wcfSvc != null)
                {
                    // Each service gets the same primary flag, computed once by the first call.
                    wcfSvc.OnHostingStarted(IsCurrentAppDomainIsWCFHostAndPrimaryEnterpriseServer);
                }
            }
        }

        /// <summary>
        /// Enlists service types to dictionary that need to be hosted into surrogate process
        /// </summary>
        public void EnlistedServicesInSurrogateProcess()
        {
            var services = Discovery.ServiceDiscovery.Helper.DiscoverServices();
            foreach (var service in services)
                EnlistService(service);
        }

        /// <summary>
        /// Enlists service instance as known dms to catalog
        /// That's mean is has [DmsAttribute((DmsCategory.Image, DmsCategory.Document))]and IGenericDmsService
        /// </summary>
        /// <param name="serviceType">Service type</param>
        /// <param name="serviceInstance">Actual instance of the service</param>
        private void EnlistServiceIfDms(Type serviceType, object serviceInstance)
        {
            if (DmsServiceAttribute.CheckIfDmsHostService(serviceType))
            {
                DmsCategory dmsType = DmsServiceAttribute.GetDmsCategory(serviceType);

                IGenericDmsService dmsService = serviceInstance as IGenericDmsService;
                // A later service with the same category replaces the earlier one.
                _instanceCatalog[dmsType] = dmsService;
            }
        }

        /// <summary>
        /// Gets instance of IConfigurationService
        /// </summary>
        public IConfigurationService ConfigService { get { return GetService<IConfigurationService>(); } }

        

        /// <summary>
        /// Gets dms service contract instance
        /// </summary>
        /// <param name="category">Dms category</param>
        /// <returns>Returns instance of IGenericDmsService</returns>
        public IGenericDmsService GetDmsService(DmsCategory category)
        {
            try
            {
                return _instanceCatalog[category];
            }
            catch (Exception ex)
            {
            }

            // A missing category surfaces as this generic exception rather than
            // KeyNotFoundException.
            throw new Exception("Service not available (" + category.ToString() + ")");
        }

        /// <summary>
        /// Gets service instance of given service type
        /// Service type must be among the enlisted services
        /// </summary>
        /// <typeparam name="TServiceType">Type of service to return</typeparam>
        public TServiceType GetService<TServiceType>() where TServiceType : class
        {
            // First throws InvalidOperationException when no enlisted service implements the
            // contract.
            return _allServices.First(service => service as TServiceType != null) as TServiceType;
        }
        #endregion

        #region To load third party wcf
        /// <summary>
        /// Gets list of client account that trusted to use wcf service
        /// </summary>
        internal static List<string> TrustedClientAccounts
        {
            get
            {
                var accounts = new List<string>();
                String s = ConfigurationManager.AppSettings["TrustedClientAccounts"];
                if (!String.IsNullOrEmpty(s))
                {
                    // Any of ';', ',' or ':' separates accounts, and empty entries are dropped;
                    // for "a;b,,c" the list is a, b, c.
                    string[] acc = s.Split(new char[] { ';', ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (acc != null)
                    {
                        accounts.AddRange(acc);
                    }
                }

                return accounts;
            }
        }

        private static object _locationReadLock = new object();

        /// <summary>
        /// Gets service contract client instance with already opened channel to Wcf Server set in Primary Enterprise Server
        /// </summary>
        /// <typeparam name="TServiceType">Service contract</typeparam>
        /// <returns>Service contract wrapper instance</returns>
        public ServiceClientWrapper<TServiceType> GetServiceClientInPrimaryES<TServiceType>() where TServiceType : class
        {
            // Double-checked load so only one thread queries the database; a failed load leaves
            // null and is retried on the next call.
            if (_location == null)
            {
                //he ensure WCF client instance is loaded in ones
                //avoiding thread to re-qurry wcf client while wcf_client instance is retrived by other thread
                lock (_locationReadLock)
                {
                    if (_location == null)
                    {
                        _location = LoadWcfLocation();
                    }
                }
            }

            if (_location == null)
                return null;

            // A new channel is created on every call; the location is reused.
            return DiscoveryFactory.CreateChannel<TServiceType>(_location.Item1, _location.Item2, _location.Item3);
        }

        /// <summary>
        /// Loads WCF Server name, wcf port and wcf url
        /// </summary>
        /// <returns>First item is server name, second item port number, and third is url</returns>
        private Tuple<string, int, string> LoadWcfLocation()
        {
            Tuple<string, int, string> location = null;
            if (PersistanceHelper.IsReady)
            {
                var regLocs = PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredAppLocation();

                if (regLocs != null && regLocs.Count > 0)
                {
                    //we use first WCF server entry as WCF server location
                    var primaryLoc = regLocs.FirstOrDefault(p => p.AppType == ApplicationType.EnterpriseWcfServer);
                    if (primaryLoc != null)
                    {
                        location = new Tuple<string, int, string>(primaryLoc.Server, primaryLoc.Port, primaryLoc.URL);
                    }
                }
            }

            return location;
        }

        /// <summary>
        /// Gets server name of primary wcf server
        /// </summary>
        public string GetPrimayWcfServerName()
        {
            // Bypasses the cached location and reads the database each time.
            var location = LoadWcfLocation();
            if (location != null)
            {
                return location.Item1;
            }

            // An empty name means no primary server is registered or persistence is not ready.
            return string.Empty;
        }

        #endregion
    } //--- end of class Wcf
}
