/*
 * Serves object tag reads and writes by opening a data context or transaction from the base
 * manager and handing the work to ObjectTagDao. Read methods open a data context without a
 * transaction for one DAO call and return its result. Purge, revoke and bulk property saves run
 * inside a transaction whose commit is reached only after all their steps have run. GetObjectTag
 * builds an ID or revision filter and reuses GetObjectTags, and RevokeUnderChangeRevision reuses
 * GetUnderChangeRevisionID inside its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages.WorkItems;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Business.Areas;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.Afx.Extensions;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.ObjectTags
{
    public class ObjectTagManager : Business.Core.BusinessManagerBase, IObjectTagManager
    {
        private IAreaManager _areaManager;
        private ISecurityManager _securityManager;
        private IConfigurationManager _configManager;

        /// <summary>
        /// Internal, so instances are created within this assembly; the DAO facade and logger go to
        /// the base manager, and the three other managers are kept for the virtual properties
        /// below.
        /// </summary>
        internal ObjectTagManager(IConfigurationManager configurationManager, IAreaManager areaManager, ISecurityManager securityManager, IDaoFacade daoFacade, ILogger logger) : base(daoFacade, logger)
        {
            this._areaManager = areaManager;
            this._securityManager = securityManager;
            this._configManager = configurationManager;
        }

        public virtual IAreaManager AreaManager
        {
            get { return this._areaManager; }
        }

        public virtual ISecurityManager SecurityManager
        {
            get { return this._securityManager; }
        }

        public virtual IConfigurationManager ConfigurationManager
        {
            get { return this._configManager; }
        }

        public ObjectTagCollection GetObjectTags(Expression filter, bool includeHistory, string searchKey, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            // includeHistory is passed inverted, so the DAO's flag is true exactly when history is
            // not wanted.
            using (this.BeginDataContextWithoutTx())
            {
                return ObjectTagDao.SearchForObjectTagsByFilter(filter, searchKey, !includeHistory, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
            }
        }

        public ObjectTag GetObjectTag(Expression filter, string itemID, string revisionID, List<string> propertyNames )
        {
            Expression tagFilter = null; 

            // Without a revision ID, the tag is matched by item ID and limited to the revision
            // flagged as master; with one, the revision ID alone selects it and itemID is not
            // used.
            if (string.IsNullOrEmpty(revisionID))
            {
                tagFilter = Expression.Equal(Expression.Parameter(SystemProperty.ID), Expression.Constant(itemID));
                tagFilter = Expression.And(tagFilter, Expression.Equal(Expression.Parameter(SystemProperty.IsRevisionMaster), Expression.Constant(true)));
            }
            else
            {
                tagFilter = Expression.Equal(Expression.Parameter(SystemProperty.RevisionID), Expression.Constant(revisionID));
            }
            // A caller filter narrows the match further and is combined with AND.
            if (filter!= null)
            {
                tagFilter = Expression.And(tagFilter, filter);
            }
            // History is included so that non-master revisions can be found by revision ID; no
            // sort, page index 0, page size -1 and no row count are passed.
            ObjectTagCollection tags = this.GetObjectTags(tagFilter, true, string.Empty, propertyNames, null, 0, -1, false);
            // Anything other than exactly one match, none or several, yields null rather than an
            // arbitrary pick.
            if (tags != null && tags.Items.Count == 1)
            {
                return tags.Items[0];
            }
            return null;
        }

        
        public ObjectTag GetObjectTagMasterCopy(Expression filter, string revisionID, List<string> propertyNames)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return ObjectTagDao.GetMasterCopy(revisionID, filter, propertyNames);
            }
        }

        public ObjectTagCollection GetObjectTagProjectCopies(Expression filter, string revisionID, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return ObjectTagDao.GetProjectCopies(revisionID, filter, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
            }
        }

        public ObjectTagReferenceCollection GetObjectTagReferences(Expression filter, string objectTagID, string revisionID, List<ObjectTagReferenceType> referenceTypes, ReferenceDirection direction, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize)
        {
            using (this.BeginDataContextWithoutTx())
            {
                // Row counting is always requested here, whereas the other searches let the caller
                // choose it.
                return ObjectTagDao.GetReferencedObjectTagRevisions(objectTagID, revisionID, referenceTypes, direction, filter, propertyNames, sortDefinition, pageIndex, pageSize, true);
            }
        }

        public ObjectTag GetObjectTagRevision(Expression filter, string objectTagID, string revisionID, List<string> propertyNames)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return ObjectTagDao.GetObjectTagRevision(objectTagID, revisionID, filter, propertyNames);
            }
        }


        public void PurgeObjectTag(string tagID)
        {
            // The purge and its commit share one transaction, so the commit is reached only if the
            // DAO call returns.
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ObjectTagDao.PurgeObjectTag(tagID);
                trx.Commit();
            }
        }

        public PropertyValueCollection GetDistinctObjectTagPropertyValues(Expression filter, DbPropertyDefinition property, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return ObjectTagDao.GetDistinctPropertyValues(filter, property, false, sortOrder, pageIndex, pageSize, calculateRowCount);
            }
        }

        public void RevokeUnderChangeRevision(string objectTagId)
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                // The lookup opens its own data context while this transaction is active, and the
                // purge then runs in the same transaction; when no revision is under change, the
                // transaction is committed with nothing done.
                string underChangeRevisionId = this.GetUnderChangeRevisionID(objectTagId);
                if (!string.IsNullOrEmpty(underChangeRevisionId))
                {
                    // RevisionId of under change may not be Master Revision
                    ObjectTagDao.PurgeObjectTagRevision(objectTagId, underChangeRevisionId);
                }
                trx.Commit();
            }
        }

        public string GetUnderChangeRevisionID(string objectTagId)
        {
            using (this.BeginDataContextWithoutTx())
            {
                //Under change revision only exists in the Master Revision
                var objectTag = ObjectTagDao.GetObjectTagRevision(objectTagId, string.Empty, null, null);
                 
                // A missing tag, or any state other than UnderChange, gives an empty string, which
                // RevokeUnderChangeRevision tests with IsNullOrEmpty.
                if (objectTag != null && objectTag.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.WFState) == DocumentWorkflowState.UnderChange)
                {
                    return objectTag.RevisionID;
                }
                return string.Empty;
            }
        }

        public virtual void SavePropertyValues(List<int> documentIDs, List<Property> values, Action<string> onItemProcessed = null)
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                // All IDs share one transaction, and the audit trail and transaction are committed
                // once after the loop, so an exception part way through means neither commit is
                // reached for the batch; an empty list still commits both.
                foreach (int objectTagID in documentIDs)
                {
                    // Property definitions are loaded again for each ID before its values are
                    // saved.
                    DbPropertyDefinitionCollection propertyDefinitions = ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
                    ObjectTagDao.SavePropertyValues(objectTagID, values, propertyDefinitions);
                    // For each item the values are saved, then its full-text entry is refreshed
                    // and its security profile ID is updated, all before the callback receives the
                    // ID as a string.
                    ObjectTagDao.UpdatePropertyFTI(objectTagID.ToString());
                    this.SecurityManager.UpdateSecProfileIDForItem(BusinessObjectCategory.ObjectTag, objectTagID, false);

                    if (onItemProcessed != null)
                        onItemProcessed.Invoke(objectTagID.ToString());

                    // Audit entries are appended per item but written only by AuditTrailCommit,
                    // which runs before the transaction commit.
                    this.AuditTrailAppendObject(BusinessObjectCategory.ObjectTag, objectTagID, AuditActionType.ModifyItem);
                }
                this.AuditTrailCommit();
                trx.Commit();
            }
        }

    }
}
