/*
 * Provides the base for services: shortcuts to business managers, null-tolerant logging,
 * permission checks and three IInvokeWrapper hooks. BeforeInvoke can set the current repository in
 * ExplorerContext from the call's first argument. DoInvoke runs the target method by reflection
 * and rethrows its inner exception. The permission helpers read the repository, user and groups
 * from that context, so the repository has to be set before they run. RequireContentAccess and
 * RequireListPermissionForItem both reduce to RequirePermissionForItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using FenveTor.Afx.Extensions;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Security;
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
using FenveTor.ExplorerServer.Business;

using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Services.Core
{
    public abstract class ServiceBase : IInvokeWrapper
    {
        #region Fields

        private ILogger _logger;
        private BusinessFacade _businessFacade;

        private Dictionary<string, object> _repositories = new Dictionary<string, object>();
        private bool _requiresRepository;
        private ServiceFacade _serviceFacade;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Only stores its arguments; no argument is checked for null.
        /// </summary>
        protected ServiceBase(ServiceFacade sf, BusinessFacade businessFacade, BusinessManagers bl, ILogger logger, bool requiresRepository)
        {
            _serviceFacade = sf;
            _businessFacade = businessFacade;
            _logger = logger;
            _requiresRepository = requiresRepository;
            this.BL = bl;
        }

        private BusinessManagers BL { get; set; }

        #endregion Constructor

        #region Checking services dependencies
        /// <summary>
        /// Fetches another service from the service facade given to the constructor.
        /// </summary>
        protected TServiceType ResolveService<TServiceType>() where TServiceType : class
        {
            return this._serviceFacade.Resolve<TServiceType>();
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// These properties return the matching member of the BusinessManagers object on every read
        /// rather than caching it.
        /// </summary>
        protected ISystemManager SystemManager { get { return BL.SystemManager; } }
        protected IConfigurationManager ConfigurationManager { get { return BL.ConfigurationManager; } }



        protected IDocumentManager DocumentManager { get { return BL.DocumentManager; } }
        protected IObjectTagManager ObjectTagManager { get { return BL.ObjectTagManager; } }
        protected ICollectionsManager CollectionsManager { get { return BL.CollectionsManager; } }
        protected IRepositoryManager RepositoryManager { get { return BL.RepositoryManager; } }
        protected IUserManagementManager UserManagementManager { get { return BL.UserManagementManager; } }
        protected ISecurityManager SecurityManager { get { return BL.SecurityManager; } }
        protected IAreaManager AreaManager { get { return BL.AreaManager; } }
        protected IWaterfallSearchManager WaterfallSearchManager { get { return BL.WaterfallSearchManager; } }
        protected IPreferenceManager PreferenceManager { get { return BL.PreferenceManager; } }

        protected IPublishManager PublishManager { get { return BL.PublishManager; } }

        protected IMasterMgmtManager MasterMgmtManager { get { return BL.MasterMgmtManager; } }
        protected ICommentManager CommentManager { get { return BL.CommentManager; } }

        protected IMeridian360Manager Meridian360Manager { get { return BL.Meridian360Manager; } }

        public ILogger Logger { get { return _logger; } }


        /// <summary>
        /// Reads ExplorerContext.Current on every access, so it reflects the context of the calling
        /// code at that moment.
        /// </summary>
        internal ExplorerContext Context
        {
            get { return ExplorerContext.Current; }
        }



        #endregion Protected Properties

        #region Logging

        /// <summary>
        /// Skips logging when no logger was supplied instead of throwing.
        /// </summary>
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            if (Logger != null)
            {
                Logger.WriteLog(message, category, priority);
            }
        }

        protected void WriteLog(object message, LogPriority priority)
        {
            WriteLog(message, LogCategory.General, priority);
        }

        protected void WriteInfo(object message)
        {
            WriteLog(message, LogCategory.General, LogPriority.Info);
        }

        protected void WriteWarning(object message)
        {
            WriteLog(message, LogCategory.General, LogPriority.Warning);
        }

        protected void WriteError(object message)
        {
            WriteLog(message, LogCategory.General, LogPriority.Error);
        }

        #endregion Logging

        #region Chain of responsibilities

        public void BeforeInvoke(InvocationInfo info)
        {
            // The first argument must be a non-empty string. Null, a non-string such as the int 5,
            // or an empty string all throw InvalidOperationException.
            if (_requiresRepository)
            {
                if (info.Arguments == null || info.Arguments.Length == 0 || string.IsNullOrEmpty(info.Arguments[0] as string))
                {
                    throw new InvalidOperationException();
                }

                // With arguments such as ("Main", comment), this calls
                // SetRepositoryContext("Main").
                SetRepositoryContext(info.Arguments[0].ToString());
            }
        }

        protected void SetRepositoryContext(string repositoryName)
        {
            // Throws for an unknown name, then for an offline repository. Only a found, online
            // repository becomes the current context.
            var repo = DaldeVik.Application.GetExplorerRepository(repositoryName);

            if (repo == null)
            {
                throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_RepositoryUnknown, repositoryName));
            }

            if (repo.IsInOffline)
            {
                throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_RepositoryOffline, repositoryName));
            }

            
            ExplorerContext.Current.Repository = repo;
        }

        public object DoInvoke(InvocationInfo info)
        {
            try
            {
                // Invokes the target method on this instance; reflection wraps any exception it
                // throws in TargetInvocationException.
                return info.TargetMethod.Invoke(this, info.Arguments);
            }
            catch (TargetInvocationException ex)
            {
                // http://stackoverflow.com/questions/867871/how-do-i-re-throw-an-exception-preserving-the-call-stack

                ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
            }

            // Only here so every code path returns a value; Throw above does not return.
            return null;
        }

        /// <summary>
        /// Does nothing after the call; the attribute makes the debugger step over it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void AfterInvoke(InvocationInfo info, object returnValue)
        {
        }

        #endregion Chain of responsibilities

        #region Protected Singles

        protected bool RequireListPermissionForItem(BusinessObjectCategory category, string itemID, bool throwIfError = true)
        {
            // int.Parse throws FormatException for a non-numeric itemID before any permission is
            // checked.
            return RequireListPermissionForItem(category, int.Parse(itemID), throwIfError);
        }

        protected bool RequireListPermissionForItem(BusinessObjectCategory category, int itemID, bool throwIfError = true)
        {
            // Documents map to ListDocuments and folders to ListFolders; every other category uses
            // ListItems.
            var requiredPermission = ItemPermission.ListItems;

            if (category == BusinessObjectCategory.Document)
            {
                requiredPermission = ItemPermission.ListDocuments; 
            }
            else if(category == BusinessObjectCategory.Folder)
            {
                requiredPermission = ItemPermission.ListFolders;
            }

            return RequirePermissionForItem(requiredPermission, category, itemID, throwIfError);
        }

        protected bool RequirePermissionForItem(ItemPermission requiredPermission, BusinessObjectCategory category, int itemID, bool throwIfError = true)
        {
            bool granted = false;

            // Dereferences the current repository, so this throws when no repository context has
            // been set.
            var repo = Context.Repository.Name;

            int userId = Context.ExplorerUserID;
            List<int> groups = Context.Groups.Select(g => g.ID).ToList();

            //Check wether has admin permission, in case has it skips all other checks
            if (SecurityManager.GetGlobalPermissions( groups, userId ).Contains(requiredPermission))
            {
                granted = true;
            }
            else
            {
                granted = SecurityManager.CheckItemPermission(category, itemID, groups, userId, requiredPermission);
            }

            // With throwIfError false, a denial returns false instead of throwing.
            if (throwIfError && !granted)
            {
                throw new UnauthorizedAccessException(string.Format(Properties.ExplorerServer.MSG_PermisionRequired, requiredPermission.ToString()));
            }

            return granted;
        }

        protected void RequireServiceProcess()
        {
            // Throws in a web application; otherwise it grants the three list permissions as
            // extended permissions on the current context.
            if (FenveTor.Afx.Extensions.AppConfiguration.ExecutionEnvironment.IsWebApplication)
            {
                throw new UnauthorizedAccessException("The operation is only available to the Enterprise Service. ");
            }

            var ectx = ExplorerContext.Current;

            ectx.GrantExtendedPermissionsOnCurrentContext(ItemPermission.ListItems);
            ectx.GrantExtendedPermissionsOnCurrentContext(ItemPermission.ListDocuments);
            ectx.GrantExtendedPermissionsOnCurrentContext(ItemPermission.ListFolders);
        }

        /// <summary>
        /// Require content access.
        /// </summary>
        /// <param name="contentType">Content type.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="contentDataType">Content data type. Used to indicate if the access is only for STANDARD|RENDITION or both</param>        
        protected bool RequireContentAccess(ContentType contentType, int itemId, ContentDataType contentDataType)
        {
            // Both checks below pass BusinessObjectCategory.None as the category.
            var category = BusinessObjectCategory.None;

            if (contentDataType == ContentDataType.Rendition)
            {                
                // For renditions, either ViewRenditions or ViewContent is enough; both checks run
                // without throwing. A user holding only ViewContent gets true here.
                if (RequirePermissionForItem(ItemPermission.ViewRenditions, category, itemId, false) == true || RequirePermissionForItem(ItemPermission.ViewContent, category, itemId, false) == true)
                {
                    return true;
                }
            }

            // Otherwise access is decided by contentType: an electronic file needs ViewContent,
            // anything else ViewRenditions, and a denial throws.
            var requiredPermission = contentType == ContentType.ElectronicFile ? ItemPermission.ViewContent : ItemPermission.ViewRenditions;
            
            return RequirePermissionForItem( requiredPermission, category, itemId, true);
        }
        
        #endregion

        #region SecureService

        private static object _syncObject = new object();

        #endregion
    }
}
