/*
 * Gives business managers one shared base for opening database transactions, reaching data access
 * objects, writing audit records and logging, all driven by the per-call ExplorerContext. The DAO
 * facade and logger come in through the constructor. Transaction overloads and DAO properties all
 * go through the virtual DaoFacade property, and logging goes through the virtual Logger property.
 * Audit helpers take the repository and user from the current context and append records to
 * Context.Audits. Those records are passed on only when AuditTrailCommit hands them to the
 * application's audit trail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Logging;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.Core
{
    /// <summary>
    /// Applied to the whole class, so the debugger steps over every member of it and of the methods
    /// it declares here.
    /// </summary>
    [DebuggerStepThrough]
    public abstract class BusinessManagerBase
    {
        /// <summary>
        /// Assigned only in the constructor; every transaction and DAO call reads it through the
        /// DaoFacade property rather than directly.
        /// </summary>
        private IDaoFacade _daoFacade;
        private ILogger _logger;

        /// <summary>
        /// Constructs a BusinessManagerBase with access to the DaoFacade.
        /// </summary>
        protected BusinessManagerBase(IDaoFacade daoFacade, ILogger logger)
        {
            // Not checked for null; a null logger is allowed because WriteLog tests Logger before
            // use and then drops the message.
            _logger = logger;

            _daoFacade = daoFacade;
        }

        /// <summary>
        /// Virtual, and the transaction overloads and ResolveDao read this property instead of the
        /// field, so a subclass override redirects all of them.
        /// </summary>
        public virtual IDaoFacade DaoFacade
        {
            get { return _daoFacade; }
        }

        #region Context Access 

        /// <summary>
        /// Reads ExplorerContext.Current on every access with no caching, so each call sees
        /// whatever context is current at that moment.
        /// </summary>
        internal ExplorerContext Context
        {
            get { return ExplorerContext.Current; }
        }
        #endregion

        #region DbConnection & DbTransaction 

        /// <summary>
        /// Begin a new database transaction or retrieve existing transaction using the serviceContext settings:
        ///  Database connection name is equal to the repositoryName from the serviceContext object
        ///  Database isolation is ReadCommitted
        ///  Transaction specifications is Required ( reuse existing transaction )
        /// </summary>
        /// <returns>DbWrappedTransaction object</returns>
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction()
        {
            // Dereferences Context.Repository, so a current repository is required; with none, the
            // property access throws.
            return BeginTransaction(Context.Repository.Name, IsolationLevel.ReadCommitted, TransactionSpecifications.Required);
        }

        /// <summary>
        /// Begin a new database transaction or retrieve exising transaction using passed repositoryName and isolationLevel and default specification over serviceContext:
        /// Transaction specifications is Required ( reuse existing transaction )
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="isolationLevel"></param>
        /// <returns>DbWrappedTransaction object</returns>
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction(string repositoryName, IsolationLevel isolationLevel)
        {
            return BeginTransaction(repositoryName, isolationLevel, TransactionSpecifications.Required);
        }

        /// <summary>
        /// Begin a new database transaction or retrieve existing transaction using database repositoryName over serviceContext and passed transaction specification:
        /// Database connection name is equal to the repositoryName from the serviceContext object
        /// Database isolation is ReadCommitted
        /// </summary>
        /// <param name="transactionSpecifications"></param>
        /// <returns>DbWrappedTransaction object</returns>
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction(TransactionSpecifications transactionSpecifications)
        {
            return BeginTransaction(Context.Repository.Name, IsolationLevel.ReadCommitted, transactionSpecifications);
        }

        /// <summary>
        /// Keeps the context's repository and the Required specification but lets the caller choose
        /// isolation, e.g. Serializable instead of ReadCommitted.
        /// </summary>
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(Context.Repository.Name, isolationLevel, TransactionSpecifications.Required);
        }

        /// <summary>
        /// Every BeginTransaction overload ends here, passing its three values unchanged to the
        /// facade, which decides how the specification is applied.
        /// </summary>
        [DebuggerStepThrough]
        public DbWrappedTransactionBase BeginTransaction(string repositoryName, IsolationLevel isolationLevel, TransactionSpecifications txSpecification)
        {
            return DaoFacade.BeginTransaction(repositoryName, isolationLevel, txSpecification);
        }

        /// <summary>
        /// Method is used to get the data context of the current repository
        /// </summary>
        /// <returns></returns>
        [DebuggerStepThrough]
        public DbWrappedConnectionBase BeginDataContextWithoutTx()
        {
            return BeginDataContextWithoutTx(Context.Repository.Name);
        }

        /// <summary>
        /// Makes the same facade call as the default transaction path (ReadCommitted, Required) and
        /// returns the result typed as its connection base, so callers see only the connection
        /// surface.
        /// </summary>
        [DebuggerStepThrough]
        public DbWrappedConnectionBase BeginDataContextWithoutTx(string repositoryName)
        {
            return DaoFacade.BeginTransaction(repositoryName, IsolationLevel.ReadCommitted, TransactionSpecifications.Required);
        }

        #endregion

        #region Data Utilities

        /// <summary>
        /// Builds a new DbValidator on each access, so nothing is shared between uses.
        /// </summary>
        protected DbValidator Validator
        {
            [DebuggerStepThrough]
            get { return new DbValidator(); }
        }

        #endregion

        #region Audit
        /// <summary>
        /// Fills only the gaps left by the caller: an empty UserName sets both name and full name
        /// from the context user, overwriting any full name already present. The repository is
        /// filled only when the context has one, unlike the other overloads, which require it.
        /// </summary>
        protected void AuditTrailAppend(AuditRecord record)
        {
            if (string.IsNullOrEmpty(record.UserName))
            {
                record.UserName = Context.User.Name;
                record.UserFullName = Context.User.DisplayName;
            }
            if (string.IsNullOrEmpty(record.RepositoryName) && Context.Repository != null)
            {
                record.RepositoryName = Context.Repository.Name;
            }

            Context.Audits.AppendRecord(record);
        }

        /// <summary>
        /// Stamps the record with the current UTC time, an empty Action text, and the context's
        /// repository and user, appends it at once and returns it to the caller.
        /// </summary>
        protected AuditRecord AuditTrailAppend(AuditActionType actionType, string objectID = null,
            string objectName = null, string objectPath = null, string objectRevision = null,
            string actionArg1 = null, string actionArg2 = null, string actionArg3 = null,
            string context = null)
        {
            AuditRecord record = new AuditRecord(
                actionType,
                Context.Repository.Name,
                Context.User,
                actionArg1,
                actionArg2,
                actionArg3)
            {
                Action = string.Empty,
                ActionDate = DateTime.UtcNow,
                Context = context,
                ObjectID = objectID,
                ObjectName = objectName,
                ObjectPath = objectPath,
                ObjectRevision = objectRevision
            };

            Context.Audits.AppendRecord(record);
            return record;
        }

        /// <summary>
        /// Same as the typed overload, except the action type is left at its default value and the
        /// caller's free-text action is stored instead.
        /// </summary>
        protected AuditRecord AuditTrailAppendCustomAction(string action, string objectID = null,
            string objectName = null, string objectPath = null, string objectRevision = null,
            string actionArg1 = null, string actionArg2 = null, string actionArg3 = null,
            string context = null)
        {
            AuditRecord record = new AuditRecord(
                default(AuditActionType),
                Context.Repository.Name,
                Context.User,
                actionArg1,
                actionArg2,
                actionArg3)
            {
                Action = action,
                ActionDate = DateTime.UtcNow,
                Context = context,
                ObjectID = objectID,
                ObjectName = objectName,
                ObjectPath = objectPath,
                ObjectRevision = objectRevision
            };

            Context.Audits.AppendRecord(record);
            return record;
        }

        /// <summary>
        /// Until this runs, appended records only sit in Context.Audits; this passes them to the
        /// audit trail obtained from the application.
        /// </summary>
        protected void AuditTrailCommit()
        {
            Context.Audits.Commit(DaldeVik.Application.GetAuditTrail());
        }

        /// <summary>
        /// Appends a record carrying only the action type, then sets its ID and name from
        /// ResolveObjectByItemID. For an area the ObjectID stays empty; for a category the switch
        /// does not handle, both stay empty.
        /// </summary>
        protected AuditRecord AuditTrailAppendObject(BusinessObjectCategory category, int itemID, AuditActionType type)
        {
            AuditRecord record = AuditTrailAppend(type);
            string name = string.Empty;
            string globalID = string.Empty;
            ResolveObjectByItemID(category, itemID, out globalID, out name);
            record.ObjectID = globalID;
            record.ObjectName = name;
            return record;
        }

        #endregion

        #region Data Access Objects

        /// <summary>
        /// Resolved again on every property access, since no field caches the result, so each DAO
        /// property reflects the facade's current transaction.
        /// </summary>
        [DebuggerStepThrough]
        private TInterface ResolveDao<TInterface>() where TInterface : class
        {
            return DaoFacade.ResolveDaoFromTransaction<TInterface>();
        }

        protected FenveTor.ExplorerServer.Data.ProcessingLists.IProcessingListDao ProcessingListDao
        {
            get { return this.ResolveDao<FenveTor.ExplorerServer.Data.ProcessingLists.IProcessingListDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Areas.IAreaDao AreaDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Areas.IAreaDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Documents.IDocumentDao DocumentDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Documents.IDocumentDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.ObjectTags.IObjectTagDao ObjectTagDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.ObjectTags.IObjectTagDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.UserManagement.IUserManagementDao UserManagementDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.UserManagement.IUserManagementDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.UserManagement.ISecurityDao SecurityDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.UserManagement.ISecurityDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch.IWaterfallSearchDAO WaterfallSearchDAO
        {
            get { return this.ResolveDao<FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch.IWaterfallSearchDAO>(); }
        }

        protected FenveTor.ExplorerServer.Data.Import.IImportDao ImportDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Import.IImportDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Content.IContentDao ContentDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Content.IContentDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Configurations.IApplicationConfigurationDao ApplicationConfigurationDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Configurations.IApplicationConfigurationDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Statistics.IStatisticsDao StatisticsDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Statistics.IStatisticsDao>(); }
        }

        protected FenveTor.ExplorerServer.Data.Comments.ICommentDao CommentDao
        {
            get { return ResolveDao<FenveTor.ExplorerServer.Data.Comments.ICommentDao>(); }
        }

        /// <summary>
        /// Looks up an item's global ID and display name by category. For example, Documents with
        /// itemID 42 calls GetDocumentRevision("42", "", null, [ecGlobalID]), requesting only the
        /// ecGlobalID property.
        /// </summary>
        protected void ResolveObjectByItemID(BusinessObjectCategory category, int itemID, out string globalID, out string name)
        {
            // Pre-set so both out values are assigned even when the category matches no case.
            globalID = string.Empty;
            name = string.Empty;

            switch (category)
            {
                case BusinessObjectCategory.Documents:
                    Document document = DocumentDao.GetDocumentRevision(itemID.ToString(), string.Empty, null,
                        new List<string>() { SystemProperty.ecGlobalID.ToString() });
                    globalID = document.GetPropertyValueString(SystemProperty.ecGlobalID);
                    name = document.Name;
                    break;

                case BusinessObjectCategory.Objects:
                    ObjectTag objectTag = ObjectTagDao.GetObjectTagRevision(itemID.ToString(), string.Empty, null,
                        new List<string>() { SystemProperty.ecGlobalID.ToString() });
                    globalID = objectTag.GetPropertyValueString(SystemProperty.ecGlobalID);
                    name = objectTag.Name;
                    break;

                // Areas have no global ID here, so only the name is returned.
                case BusinessObjectCategory.Areas:
                    Area area = AreaDao.GetProjectAreaByID(itemID);
                    globalID = string.Empty;
                    name = area.Name;
                    break;
            }
        }
        #endregion

        #region Log
        /// <summary>
        /// Every public-facing log helper routes here with the Business category.
        /// </summary>
        [DebuggerStepThrough]
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            if (this.Logger != null)
            {
                this.Logger.WriteLog(message, category, priority);
            }
        }

        /// <summary>
        /// Lets the caller choose the priority while the category stays fixed.
        /// </summary>
        [DebuggerStepThrough]
        protected void WriteLog(object message, LogPriority priority)
        {
            WriteLog(message, LogCategory.Business, priority);
        }

        [DebuggerStepThrough]
        protected void WriteInfo(object message)
        {
            WriteLog(message, LogCategory.Business, LogPriority.Information);
        }

        [DebuggerStepThrough]
        protected void WriteWarning(object message)
        {
            WriteLog(message, LogCategory.Business, LogPriority.Warning);
        }

        [DebuggerStepThrough]
        protected void WriteError(object message)
        {
            WriteLog(message, LogCategory.Business, LogPriority.Error);
        }
        #endregion

        /// <summary>
        /// Virtual, and WriteLog reads this property rather than the field, so an override supplies
        /// the logger used for all messages.
        /// </summary>
        public virtual ILogger Logger
        {
            get { return this._logger; }
        }
    }
}
