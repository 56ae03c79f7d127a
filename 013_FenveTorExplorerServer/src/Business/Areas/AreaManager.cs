/*
 * Reads and updates areas through AreaDao, telling projects apart from security areas by an
 * IsProject condition added to the caller's filter. Each read opens a data context with no
 * transaction and disposes it before returning. Single-item lookups reuse the list searches with
 * an item-ID filter. SavePropertyValues writes values for several areas under one transaction,
 * refreshing the full-text index and adding an audit entry for each area, and commits the audit
 * trail before the transaction.
 */
namespace FenveTor.ExplorerServer.Business.Areas
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
    using FenveTor.ExplorerServer.Business.Configurations;
    using FenveTor.ExplorerServer.Business.Core;
    using FenveTor.ExplorerServer.Business.Security;
    using FenveTor.ExplorerServer.Data;
    using FenveTor.ExplorerServer.Data.DataTransferObjects;
    using FenveTor.ExplorerServer.Data.Transactions;
    using FenveTor.Logging;

    using Supports = FenveTor.Supports;

    public class AreaManager : BusinessManagerBase, IAreaManager
    {
        private ISecurityManager _securityManager;
        private IConfigurationManager _configurationManager;

        public AreaManager(IConfigurationManager configurationManager, ISecurityManager securityManager, IDaoFacade daoFacade, ILogger logger) : base(daoFacade, logger)
        {
            this._securityManager = securityManager;
            this._configurationManager = configurationManager;
        }

        public virtual ISecurityManager SecurityManager
        {
            get { return _securityManager; }
        }

        public virtual IConfigurationManager ConfigurationManager
        {
            get { return _configurationManager; }
        }

        public AreaCollection GetProjects(Expression rawFilter, string searchKey, List<string> propertyNames, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                // The IsProject = true condition is combined with whatever filter the caller
                // passes, so this search returns projects only.
                var projectFilter = FenveTor.Supports.Utils.AppendFilter(rawFilter,
                                             Expression.Equal(DtoProperty.IsProject, true));

                // The last argument is true here and false in GetSecurityAreas, matching the
                // IsProject value in the filter.
                return this.AreaDao.SearchForAreas(projectFilter, searchKey, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount, true);
            }
        }

        public AreaCollection GetSecurityAreas(Expression rawFilter, string searchKey, List<string> propertyNames, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                var securityFilter = FenveTor.Supports.Utils.AppendFilter(rawFilter,
                                                                 Expression.Equal(DtoProperty.IsProject, false));

                return this.AreaDao.SearchForAreas(securityFilter, searchKey, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount, false);
            }
        }

        public Area GetSecurityArea(Expression rawFilter, int itemID, List<string> propertyNames)
        {
            Expression filterToUse = FenveTor.Supports.Utils.AppendItemIDFilter(rawFilter, itemID.ToString());
            // Runs the list search with no search key, no sort and page 0 of size -1. A result
            // counts only when exactly one area matches, so both zero and several matches give
            // null.
            AreaCollection projects = GetSecurityAreas(filterToUse, String.Empty, propertyNames, null, 0, -1, false);

            if (projects != null && projects.Items.Count == 1)
            {
                return projects.Items[0];
            }

            return null;
        }

        public Area GetProject(Expression rawFilter, int itemID, List<string> propertyNames)
        {
            Expression filterToUse = FenveTor.Supports.Utils.AppendItemIDFilter(rawFilter, itemID.ToString());
            // Same pattern as GetSecurityArea, but through the project search, so a security-area
            // ID gives null.
            AreaCollection projects = GetProjects(filterToUse, String.Empty, propertyNames, null, 0, -1, false);

            if (projects != null && projects.Items.Count == 1)
            {
                return projects.Items[0];
            }

            return null;
        }

        public PropertyValueCollection GetDistinctAreaPropertyValues(Expression rawFilter, PropertyDefinition property, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount)
        {
            // Distinct values come from projects only. Unlike the list queries, the filter is
            // built before the data context opens.
            Expression filterToUse = FenveTor.Supports.Utils.AppendFilter(rawFilter, Expression.Equal(DtoProperty.IsProject, true));

            using (BeginDataContextWithoutTx())
            {
                return this.AreaDao.GetDistinctPropertyValues(filterToUse, property, sortOrder, pageIndex, pageSize, calculateRowCount);                
            }
        }

        public bool TryFindAreaIDFromGlobalID(string globalID, out int areaID)
        {
            using (BeginDataContextWithoutTx())
            {
                // The out value comes straight from the DAO, and the context is disposed as the
                // using block exits, whether the lookup succeeds or not.
                return this.AreaDao.TryFindAreaIDFromGlobalID(globalID, out areaID);
            }
        }

        public void SavePropertyValues(List<int> areaIDs, List<Property> values, Action<string> onItemProcessed = null)
        {
            // Every area is written under this one transaction, which is committed only after the
            // loop. An exception in any pass skips both commits.
            using (DbWrappedTransactionBase tx = BeginTransaction())
            {
                foreach (int areaID in areaIDs)
                {
                    // The area property definitions are fetched again on every pass and handed to
                    // the DAO together with the values.
                    DbPropertyDefinitionCollection areaPropertyDefinitions = this.ApplicationConfigurationDao.GetAreaPropertyDefinitions();
                    this.AreaDao.SavePropertyValues(areaID, values, areaPropertyDefinitions);

                    // Refreshes the full-text index for this area right after its values are
                    // saved, passing the ID as a string.
                    this.AreaDao.UpdatePropertyFTI(areaID.ToString());
                    // The optional callback gets each area ID as text once that area is saved (for
                    // example, 42 becomes "42"). With an empty areaIDs list it never runs.
                    if (onItemProcessed!=null) onItemProcessed(areaID.ToString());
                    AuditTrailAppendObject(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area, areaID, AuditActionType.SubUpdateProjectProperty);                    
                }

                // The audit entries gathered in the loop are committed before the database
                // transaction. An empty areaIDs list still reaches both commits.
                this.AuditTrailCommit();
                tx.Commit();
            }        
        }
    }
}
