using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Comments;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Business.Extensions.WaterFallSearch;
using FenveTor.ExplorerServer.Business.Import;
using FenveTor.ExplorerServer.Business.IXMEFEN;
using FenveTor.ExplorerServer.Business.MasterMgmt;
using FenveTor.ExplorerServer.Business.ObjectTags;
using FenveTor.ExplorerServer.Business.Personalization;
using FenveTor.ExplorerServer.Business.ProcessingLists;
using FenveTor.ExplorerServer.Business.Repositories;
using FenveTor.ExplorerServer.Business.Security;

namespace FenveTor.ExplorerServer.Services
{
    /// <summary>
    /// Container managers for business
    /// </summary>
    public class BusinessManagers
    {
        /// <summary>
        /// Gets or sets the system management.
        /// </summary>
        internal ISystemManager SystemManager { get; set; }
        /// <summary>
        /// Gets or sets the configuration management.
        /// </summary>
        internal IConfigurationManager ConfigurationManager { get; set; }

        /// <summary>
        /// Gets or sets the document management.
        /// </summary>
        internal IDocumentManager DocumentManager { get; set; }

        /// <summary>
        /// Gets or sets the tag management.
        /// </summary>
        internal IObjectTagManager ObjectTagManager { get; set; }

        /// <summary>
        /// Gets or sets the collections management.
        /// </summary>
        internal ICollectionsManager CollectionsManager { get; set; }

        /// <summary>
        /// Gets or sets the repository management.
        /// </summary>
        internal IRepositoryManager RepositoryManager { get; set; }

        /// <summary>
        /// Gets or sets the user management.
        /// </summary>
        internal IUserManagementManager UserManagementManager { get; set; }

        /// <summary>
        /// Gets or sets the security management.
        /// </summary>
        internal ISecurityManager SecurityManager { get; set; }

        /// <summary>
        /// Gets or sets the area management.
        /// </summary>
        internal IAreaManager AreaManager { get; set; }

        /// <summary>
        /// Gets or sets the water fall search management.
        /// </summary>
        internal IWaterfallSearchManager WaterfallSearchManager { get; set; }

        /// <summary>
        /// Gets or sets preference manager
        /// </summary>
        internal IPreferenceManager PreferenceManager { get; set; }

        /// <summary>
        /// Gets or sets publish manager
        /// </summary>
        internal IPublishManager PublishManager { get; set; }

        /// <summary>
        /// Gets or sets managers for MasterMgmt tables
        /// </summary>
        internal IMasterMgmtManager MasterMgmtManager { get; set; }
        /// <summary>
        /// Gets or sets comments manager
        /// </summary>
        internal ICommentManager CommentManager { get; set; }

        /// <summary>
        /// Gets or sets the Meridian360 manager
        /// </summary>
        internal IMeridian360Manager Meridian360Manager { get; set; }

    }
}
