/*
 * Builds each business manager once, wires them all to a shared data access facade and logger, and
 * hands them out by interface type. The constructor stores its two dependencies and then drains
 * the GetAllManagerInstances iterator into a list. The iterator creates managers in dependency
 * order, so later managers receive the very same configuration, security, area, document, tag,
 * user and repository instances built before them. Resolve then scans that list in its stored
 * order and returns the first manager that implements the requested type.
 */
using System.Collections.Generic;
using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Comments;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Business.Extensions.WaterFallSearch;
using FenveTor.ExplorerServer.Business.Import;
using FenveTor.ExplorerServer.Business.MasterMgmt;
using FenveTor.ExplorerServer.Business.ObjectTags;
using FenveTor.ExplorerServer.Business.Personalization;
using FenveTor.ExplorerServer.Business.ProcessingLists;
using FenveTor.ExplorerServer.Business.Repositories;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Business
{
    /// <summary>
    /// It is the main facade for all the services exposed by the Business package.
    /// </summary>
    ///
    public sealed class BusinessFacade
    {
        private IDaoFacade _daoFacade;
        private ILogger _logger;

        /// <summary>
        /// Filled once in the constructor and never changed afterwards; its order decides which
        /// manager Resolve returns when several implement the same type.
        /// </summary>
        private List<BusinessManagerBase> _businessManagerCollection;


        public BusinessFacade(IDaoFacade daoFacade, ILogger logger)
        {
            _daoFacade = daoFacade;
            _logger = logger;
            // Must come after the two field assignments, because the iterator reads _daoFacade and
            // _logger as it runs and would otherwise pass null to every manager.
            PopulateManagers();
        }
        
        #region private functions

        private void PopulateManagers()
        {
            _businessManagerCollection = new List<BusinessManagerBase>();

            foreach (var manager in GetAllManagerInstances())
            {
                _businessManagerCollection.Add(manager);
            }
        }

        #endregion

        #region BusinessFacade members
      
        public TInterface Resolve<TInterface>() where TInterface:class 
        {
            // Linear scan in list order: a request for BusinessManagerBase, for instance, returns
            // the UserManagementManager, because it was added first.
            foreach (var item in _businessManagerCollection)
			{
			    if (item is TInterface)
			    {
			        return item as TInterface;
			    }
			}
            // Reached when no manager in the list implements the type; the message ends with the
            // type's short name only.
            throw new System.InvalidOperationException("The given Interface Type was not registered with the server. " + typeof (TInterface).Name);
        }

        #endregion

        /// <summary>
        /// Lazy iterator: each manager is built only when the loop in PopulateManagers asks for the
        /// next item, so creation order and list order both follow the yield sequence.
        /// </summary>
        private IEnumerable<BusinessManagerBase> GetAllManagerInstances()
        {
            var userManagementManager = new UserManagementManager(_daoFacade, _logger);
            yield return userManagementManager;

            var securityManager = new SecurityManager(_daoFacade, _logger);
            yield return securityManager;

            var systemManager = new SystemManager(_daoFacade, _logger);
            yield return systemManager;

            var configManager = new ConfigurationManager(_daoFacade, _logger);
            yield return configManager;

            // Created here because DocumentManager and ObjectTagManager need it, but yielded only
            // after CollectionsManager, so in the list it sits after those managers.
            var areaManager = new AreaManager(configManager, securityManager, _daoFacade, _logger);

            var documentManager = new DocumentManager(configManager, areaManager, securityManager, _daoFacade, _logger);
            yield return documentManager;

            var tagManager = new ObjectTagManager(configManager, areaManager, securityManager, _daoFacade, _logger);
            yield return tagManager;

            var repositoryManager = new RepositoryManager(userManagementManager, _daoFacade, _logger);
            yield return repositoryManager;

            var collectionsManager = new CollectionsManager(userManagementManager, documentManager, tagManager, configManager, _daoFacade, _logger);
            yield return collectionsManager;

            yield return areaManager;

            var waterfallSearchManager = new WaterfallSearchManager(configManager, documentManager, tagManager, _daoFacade, _logger);
            yield return waterfallSearchManager;

            var preferenceManager = new PreferenceManager(_daoFacade, _logger);
            yield return preferenceManager;

            var publishManager = new PublishManager(documentManager, tagManager, userManagementManager, securityManager, repositoryManager, areaManager, configManager, _daoFacade, _logger);
            yield return publishManager;

            var masterMgmtManager = new MasterMgmtManager(userManagementManager, _daoFacade, _logger);
            yield return masterMgmtManager;

            var commentManager = new CommentManager(documentManager, _daoFacade, _logger);
            yield return commentManager;
        }

      
    }

}
