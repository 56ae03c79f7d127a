/*
 * Builds a fixed list of service objects wired to the business layer and looks them up by type.
 * The constructor resolves all business managers from BusinessFacade, creates each service with
 * them, and stores the list. Resolve then returns the first stored service that implements the
 * requested type. DaldeVik.Resolve falls back to this lookup when its container cannot supply a
 * type.
 */
using FenveTor.ExplorerServer.Services;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.ExplorerServer.Services.Collections;
using FenveTor.ExplorerServer.Services.Comments;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Extensions.WaterFallSearch;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.ExplorerServer.Services.MasterManagement;
using FenveTor.ExplorerServer.Services.Security;
using System;
using System.Collections.Generic;
using FenveTor.ExplorerServer.Services.IXMEFEN;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Services.Personalization;
using FenveTor.ExplorerServer.Business.Import;
using FenveTor.ExplorerServer.Business.Repositories;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Extensions.WaterFallSearch;
using FenveTor.ExplorerServer.Business.Personalization;
using FenveTor.ExplorerServer.Business.MasterMgmt;
using FenveTor.ExplorerServer.Business.ProcessingLists;
using FenveTor.ExplorerServer.Business.Comments;

namespace FenveTor.ExplorerServer.Services
{
    public sealed class ServiceFacade
    {
        private ILogger _logger;
        private BusinessFacade _facade;
        /// <summary>
        /// Filled once in the constructor, in the order GetAllServices yields, and that order
        /// decides which service Resolve returns when several match.
        /// </summary>
        private List<ServiceBase> _services;

        public ServiceFacade(BusinessFacade businessFacade, ILogger logger)
        {
            _facade = businessFacade;
            _logger = logger;
            PopulateObjects();
        }

        private void PopulateObjects()
        {
            _services = new List<ServiceBase>();
            foreach (ServiceBase service in GetAllServices())
            {
                _services.Add(service);
            }
        }

        /// <summary>
        /// A linear scan where the first match wins: if two stored services implement the requested
        /// type, the one yielded earlier is returned. When none matches, it throws
        /// InvalidOperationException naming the type.
        /// </summary>
        public TInterface Resolve<TInterface>() where TInterface : class
        {
            foreach (ServiceBase service in _services)
            {
                if (service is TInterface)
                    return service as TInterface;
            }

            throw new InvalidOperationException("The given Interface Type was not registered into Service Factory. " + typeof(TInterface).Name);
        }

        #region Service Instantiation
        private IEnumerable<ServiceBase> GetAllServices()
        {
            // Every manager is resolved once, before any service is created, and the single
            // BusinessManagers object is shared by all services.
            BusinessManagers bl = new BusinessManagers() {   SystemManager= _facade.Resolve<Business.Core.ISystemManager>(),
                ConfigurationManager= _facade.Resolve<Business.Configurations.IConfigurationManager>(),
                DocumentManager= _facade.Resolve<Business.Documents.IDocumentManager>(),
                ObjectTagManager= _facade.Resolve<Business.ObjectTags.IObjectTagManager>(),
                CollectionsManager= _facade.Resolve<CollectionsManager>(),
                RepositoryManager = _facade.Resolve<IRepositoryManager>(),
                UserManagementManager = _facade.Resolve<IUserManagementManager>(),
                SecurityManager=_facade.Resolve<ISecurityManager>(),
                AreaManager=_facade.Resolve<IAreaManager>(),
                WaterfallSearchManager=_facade.Resolve<IWaterfallSearchManager>(),
                PreferenceManager=_facade.Resolve<IPreferenceManager>(),
                PublishManager=_facade.Resolve<IPublishManager>(),
                MasterMgmtManager=_facade.Resolve<IMasterMgmtManager>(),
                CommentManager=_facade.Resolve<ICommentManager>()
            };

            // Each service receives this facade, the business facade, the shared managers and the
            // logger. Every service except PreferenceService is wrapped by ToSecureService. The
            // final flag is false for ServerAdministrationService and PreferenceService and true
            // for all the others.
            yield return new ExplorerClientService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new CollectionsService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new ExplorerConfigurationService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new WaterfallSearchService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new MasterManagementService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new PublishService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new RepositoryAdministrationService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new ServerAdministrationService(this, _facade, bl, _logger, false).ToSecureService();
            yield return new SecurityService(this, _facade, bl, _logger, true).ToSecureService();
            yield return new PreferenceService(this, _facade, bl, _logger,false);
            yield return new CommentService(this, _facade, bl, _logger, true).ToSecureService(); 
            yield return new Meridian360Service(this, _facade, bl, _logger, true).ToSecureService();
        }
        #endregion
    }
}
