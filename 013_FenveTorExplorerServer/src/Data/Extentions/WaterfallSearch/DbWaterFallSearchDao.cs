/*
 * Runs a waterfall search, a chain of filter stages over documents and object tags in which each
 * stage keeps only the items related to the previous stage's results, and returns one page of the
 * final stage. FindDocuments and FindObjectTags check the chain's first and last categories, then
 * GetIds builds the first stage as a plain ID subquery, wraps each middle stage around it with
 * BuildRelationCondition, and puts the last stage into a paged query with its own relation
 * condition. One parameter collection gathers the values of every stage, so both the paged query
 * and the row-count query bind all of them. The revision IDs read from the paged query go to the
 * document or object tag DAO, which loads the requested properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch
{
    /// <summary>
    /// Builds its SQL as text on top of RelationalBaseDao's command, parameter and scalar helpers;
    /// only a derived class can create it, since the constructor is protected.
    /// </summary>
    public class DbWaterFallSearchDao : RelationalBaseDao, IWaterfallSearchDAO
    {

        #region Private Fileds

        /// <summary>
        /// Supplies the document and object tag property definitions and the reference types that
        /// are looked up by name.
        /// </summary>
        private IApplicationConfigurationDao _configurationDao;
        private IDocumentDao _documentDao;
        private IObjectTagDao _objectTagDao;

        #endregion

        #region Constructors

        protected DbWaterFallSearchDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator,
           IApplicationConfigurationDao configurationDao, IDocumentDao docDao, IObjectTagDao tagDao) : base(facade, logger, cacheProvider, dbUtil, validator)
        {
            _configurationDao = configurationDao;
            _documentDao = docDao;
            _objectTagDao = tagDao;
        }

        #endregion

        #region Protected Properties

        protected  IApplicationConfigurationDao ConfigurationDao
        {
            get { return _configurationDao; }
        }

        protected  IDocumentDao DocumentDao
        {
            get { return _documentDao; }
        }

        protected IObjectTagDao ObjectTagDao
        {
            get { return _objectTagDao; }
        }

        #endregion

        #region Database Commands
        public DocumentCollection FindDocuments(Expression filter, List<WaterFallExpression> filterCollection, 
        List<string> requestedPropertyNames, SortDefinition sortDefinition, Paging paging)
        {
            // When a chain is given, its first stage must be a document filter or blank, and the
            // last must be in document mode so the paged query targets documents;
            // BuildRelationCondition yields nothing for these first categories, so a one-stage
            // chain never gets an empty subquery.
            if(filterCollection != null && filterCollection.Count > 0 && filterCollection.First().Category != ExpressionCategory.ByDocument 
                 && filterCollection.First().Category != ExpressionCategory.Blank)
                throw new NotSupportedException("Wrong expression category");

            if (filterCollection != null && filterCollection.Count > 0 && !filterCollection.Last().IsDocumentMode)
                throw new NotSupportedException("Wrong expression category");

            int actualRowCount = 0;
            // A null or empty chain leaves the inner query empty, and the paged document query
            // then applies only filter.
            var revisionIDs = GetIds(filter,filterCollection, 
                sortDefinition, paging, out actualRowCount);
            // The total count from GetIds is passed along with the IDs so the collection can
            // report it.
            return _documentDao.QDocumentCollectionFromRevisionIDs(revisionIDs, requestedPropertyNames,
                sortDefinition, actualRowCount);
        }

        public ObjectTagCollection FindObjectTags(Expression filter, List<WaterFallExpression> filterCollection, 
        List<string> requestedPropertyNames, SortDefinition sortDefinition, Paging paging)
        {
            // Same first-stage rule as FindDocuments, but the last stage must not be in document
            // mode, so GetIds pages over object tags.
            if (filterCollection.First().Category != ExpressionCategory.ByDocument && filterCollection.First().Category != ExpressionCategory.Blank)
                throw new NotSupportedException("Wrong expression category");

            if (filterCollection.Last().IsDocumentMode)
                throw new NotSupportedException("Wrong expression category");

            int actualRowCount = 0;
            var revisionIDs = GetIds(filter, filterCollection, 
                sortDefinition, paging, out actualRowCount);
            return _objectTagDao.QObjectTagCollectionFromRevisionIDs(revisionIDs, requestedPropertyNames, 
                sortDefinition, actualRowCount);
        }

        /// <summary>
        /// Builds and runs the chained SQL and returns the last stage's page of IDs; actualRowCount
        /// comes either from a count query or from the page itself.
        /// </summary>
        private List<int> GetIds(Expression filter,List<WaterFallExpression> filterCollection, SortDefinition sortDefinition,
        Paging paging, out int actualRowCount)
        {
            // Shared by every stage, so parameter values from the first, middle and last filters
            // are all bound to the one final command text.
            DbParameterCollection parameters = CreateDbParameters();
            string innerQuery = string.Empty;

            // A single stage needs no inner query, because the paged query handles it alone.
            if (filterCollection != null && filterCollection.Count > 1)
            {
                if (filterCollection[0].Category == ExpressionCategory.ByDocument)
                {
                    innerQuery = BuildSimpleDocumentQuery(filterCollection[0].Filter, parameters);
                }
                else
                {
                    innerQuery = BuildSimpleObjectTagQuery(filterCollection[0].Filter, parameters);
                }

                // Only the middle stages are built here, since the last one goes into the paged
                // query below. For a chain A, B, C the inner query becomes B's query plus a
                // condition tying B's IDs to A's, and C's paged query then ties to that.
                for (int i = 1; i < filterCollection.Count - 1; i++)
                {
                    string tmpquery;
                    if (filterCollection[i].IsDocumentMode)
                    {
                        tmpquery = BuildSimpleDocumentQuery(filterCollection[i].Filter, parameters);
                    }
                    else
                    {
                        tmpquery = BuildSimpleObjectTagQuery(filterCollection[i].Filter, parameters);
                    }
                    // Prepending the new stage's SELECT keeps its WHERE clause first, so the " and
                    // ..." relation fragment extends that WHERE.
                    innerQuery = tmpquery + BuildRelationCondition(filterCollection[i], innerQuery);
                }
            }


            string queryRowCount = string.Empty;
            string query;

            // A null or empty chain is treated as document mode.
            WaterFallExpression lastExpression = (filterCollection != null && filterCollection.Count > 0) ? filterCollection.Last() : null;
            if (lastExpression == null || lastExpression.IsDocumentMode)
            {
                query = BuildPagedDocumentQuery(filter, lastExpression,parameters, sortDefinition, paging,innerQuery,out queryRowCount);
            }
            else
            {
                query = BuildPagedObjectTagQuery(filter, lastExpression, parameters, sortDefinition, paging,innerQuery, out queryRowCount);
            }

            List<int> revisionIDs = new List<int>();
            // A page size of zero skips reading rows, but a count can still be produced below.
            if (paging.PageSize != 0)
            {
                try
                {
                    using (IDbCommand cmd = CreateCommand())
                    {
                        cmd.CommandText = query;
                        cmd.CommandType = CommandType.Text;
                        parameters.AssociateToCommand(cmd);
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The first column is the ID selected by the paging command; -1 is
                                // passed to Util.GetInt32 as its third argument.
                                revisionIDs.Add(Util.GetInt32(reader, 0, -1));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // The count query uses the same parameters and WHERE, so it counts every row matching
            // all stages, not just the page.
            if (paging.ReturnActualCount && paging.PageSize >= 0)
            {
                actualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, queryRowCount, parameters));
            }
            else
            {
                // Without a count, the total is the page index plus the rows read: PageIndex 3
                // with 10 IDs gives 13, and a negative index counts as 0.
                var index = (paging.PageIndex >= 0) ? paging.PageIndex : 0;
                actualRowCount = index + revisionIDs.Count;
            }

            return revisionIDs;  
        }       

        private string BuildSimpleDocumentQuery(Expression expression, DbParameterCollection parameters)
        {
            return BuildSimpleQuery( BusinessObjectCategory.Document , _configurationDao.GetDocumentPropertyDefinitions(), expression, parameters);
        }

        private string BuildSimpleObjectTagQuery(Expression expression, DbParameterCollection parameters)
        {
            return BuildSimpleQuery(BusinessObjectCategory.ObjectTag, _configurationDao.GetObjectTagPropertyDefinitions(), expression, parameters);
        }

        /// <summary>
        /// Produces an unpaged "SELECT DISTINCT &lt;owner&gt;.ID" subquery for one stage, which the
        /// relation conditions place inside "in (...)" lists.
        /// </summary>
        private string BuildSimpleQuery(BusinessObjectCategory category, DbPropertyDefinitionCollection allProperties, Expression expression,
            DbParameterCollection parameters)
        {
            // Filter properties are taken before the current-revision filter is appended, so only
            // the properties the stage names decide which tables are joined.
            var filterProperties = Util.GetAllPropertyDefinitionsFromExpression(allProperties, expression).ToList();
            // Matched case-insensitively; its owner table is the base of the join and the source
            // of the selected IDs.
            var idProperty = allProperties.FirstOrDefault(p => p.Name.Equals(DtoProperty.ID.ToString(),StringComparison.OrdinalIgnoreCase));
            expression = Utils.AppendIsCurrentRevisionFilter(expression);

            string filterString;
            if (expression != null)
            {
                filterString = Util.CreateWhereCommand(allProperties, expression, parameters);
            }
            else
            {
                // "1=1" keeps the WHERE valid, so the profile clause can still be appended.
                filterString = "1=1";
            }

            // Each call makes a fresh alias, "T" plus five hex digits from a new Guid, so nested
            // subqueries in one statement don't reuse a table alias.
            var tableAlias = string.Format("T{0}", Guid.NewGuid().ToString().Substring(1, 5));
            filterString += Util.GetWhereClauseForProfileList(category, tableAlias);
            var tables = Util.Tables.GetUsedTableCollection(null, null, filterProperties, null);
            var join = Util.CreateJoin(tables, null, idProperty.OwnerTable);
            StringBuilder command = new StringBuilder();
            command.AppendFormat(" Select DISTINCT {0}.ID ", idProperty.OwnerTable.UnderlyingName);
            command.AppendFormat(" FROM {0} {1}", idProperty.OwnerTable.UnderlyingName, join);
            // Joins the Document or ObjectTag table, named by the category, on its ID against the
            // owner table's DocumentID or ObjectTagID column, so the profile clause can use the
            // alias.
            command.AppendFormat(" LEFT OUTER JOIN {0} {2} ON {2}.ID={1}.{0}ID ", category.ToString(), idProperty.OwnerTable.UnderlyingName, tableAlias);
            command.AppendFormat(" WHERE {0} ", filterString);
            return command.ToString();
        }

        /// <summary>
        /// Document and DocumentRevision are always joined, because the relation conditions refer
        /// to documentrevision by name even when no filter or sort property needs it.
        /// </summary>
        private string BuildPagedDocumentQuery(Expression filter, WaterFallExpression wfExpression, DbParameterCollection parameters, SortDefinition sortDefinition,
        Paging paging, string query, out string rowCountCommandText)
        {
            List<DbTableDefinition> tables = new List<DbTableDefinition>();
            tables.Add(Util.Tables.Document);
            tables.Add(Util.Tables.DocumentRevision);
            return BuildPagedQuery(filter, BusinessObjectCategory.Document, _configurationDao.GetDocumentPropertyDefinitions(),
                tables, wfExpression, parameters, sortDefinition, paging,query, out rowCountCommandText);
        }

        /// <summary>
        /// ObjectTag and ObjectTagRevision are always joined, so the relation conditions can refer
        /// to objecttagrevision.
        /// </summary>
        private string BuildPagedObjectTagQuery(Expression filter, WaterFallExpression wfExpression, DbParameterCollection parameters, SortDefinition sortDefinition,
        Paging paging, string query, out string rowCountCommandText)
        {
            List<DbTableDefinition> tables = new List<DbTableDefinition>();
            tables.Add(Util.Tables.ObjectTag);
            tables.Add(Util.Tables.ObjectTagRevision);
            return BuildPagedQuery(filter, BusinessObjectCategory.ObjectTag, _configurationDao.GetObjectTagPropertyDefinitions(), tables, 
                wfExpression,
                parameters, sortDefinition, paging, query, out rowCountCommandText);
        }

        /// <summary>
        /// Builds the final stage's paged SELECT and, through rowCountCommandText, a count query
        /// that shares its WHERE and joins.
        /// </summary>
        private string BuildPagedQuery(Expression rawFilter, BusinessObjectCategory category, DbPropertyDefinitionCollection allProperties, 
        List<DbTableDefinition> includeTables, WaterFallExpression wfExpression, 
        DbParameterCollection parameters, SortDefinition sortDefinition, Paging paging,
        string query,  out string rowCountCommandText)
        {
            // The last stage's filter gets the current-revision filter and is then combined with
            // the caller's overall filter, so rawFilter narrows only the final result set.
            Expression filter = Utils.AppendIsCurrentRevisionFilter(wfExpression != null ? wfExpression.Filter : null);
            filter = Utils.AppendFilter(filter, rawFilter);
            var idProperty = allProperties.FirstOrDefault(p => p.Name.Equals(DtoProperty.ID.ToString(), StringComparison.OrdinalIgnoreCase));
            var filterProperties = Util.GetAllPropertyDefinitionsFromExpression(allProperties, filter).ToList();
            if (includeTables == null)
            {
                includeTables = new List<DbTableDefinition>();
            }

            // With no sort items the query falls back to ascending ID, so paging has a defined
            // order.
            if (sortDefinition == null || sortDefinition.SortItems == null || sortDefinition.SortItems.Count <= 0)
            {
                sortDefinition = FenveTor.Explorer.Common.BusinessObjects.SortDefinition.ByIdAsc;
            }

            Validator.ValidateSortDefinition(allProperties, sortDefinition);
            List<DbPropertyDefinition> sortProperties = new List<DbPropertyDefinition>();
            string orderBy = string.Empty;
            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
            {
                // Fills sortProperties, so the tables of the sort columns are added to the join
                // below.
                orderBy = Util.CreateOrderByCommand(sortDefinition, allProperties, sortProperties);
            }

            string where = (filter == null) ? "1=1" : Util.CreateWhereCommand(allProperties, filter, parameters);
            // The bare category name serves as the alias for the profile clause, unlike the Guid
            // aliases of the inner stages.
            string alias = category.ToString();
            where += Util.GetWhereClauseForProfileList(category, alias);
            if (wfExpression != null)
                where += BuildRelationCondition(wfExpression, query);
            var tables = Util.Tables.GetUsedTableCollection(null, sortProperties,
                filterProperties, includeTables);
            var join = Util.CreateJoin(tables, null, idProperty.OwnerTable);
            var commandText = Util.BuildPagingQueryCommand(sortProperties, idProperty, orderBy, where, 
                string.Empty, join, string.Empty, paging.PageIndex, paging.PageSize, false);
            // Shares where and join with the paged command, so the total counts the same rows that
            // paging picks from.
            rowCountCommandText = Util.BuildTotalCountQueryCommand(idProperty, where, string.Empty, join, string.Empty, -1);
            return commandText.ToString();
        }

        private DbDocumentReferenceType GetDocumentReferenceTypeByName(String name)
        {
            // The name match is case-sensitive, and an unknown name throws ArgumentException
            // rather than dropping the type restriction.
            var result = _configurationDao.GetAllDocumentReferenceTypes().Find(p => p.Name.Equals(name));
            if (result == null)
                throw new ArgumentException("Unknown document reference type: "+name);
            return result;
        }

        private DbObjectTagReferenceType GetObjectTagReferenceTypeByName(String name)
        {
            var result = _configurationDao.GetAllObjectTagReferenceTypes().Find(p => p.Name.Equals(name));
            if (result == null)
                throw new ArgumentException("Unknown object tag reference type: " + name);
            return result;
        }

        /// <summary>
        /// Returns an " and ..." fragment that keeps this stage's revision IDs related to
        /// innerquery's IDs; any other category, such as ByDocument or Blank, gives an empty
        /// string.
        /// </summary>
        private string BuildRelationCondition(WaterFallExpression waterFallExpression, string innerquery)
        {
            if (waterFallExpression.Category == ExpressionCategory.ByObjectTagCommon)
            {
                // Keeps object tag revisions linked through documentobjecttagrelation to any
                // document revision of the inner query; the document case below mirrors it.
                return " and objecttagrevision.id in ( select objecttagrevisionid from documentobjecttagrelation where documentrevisionid in (" + innerquery + "))";
            }
            else if (waterFallExpression.Category == ExpressionCategory.ByDocumentCommon)
            {
                return " and documentrevision.id in ( select documentrevisionid from documentobjecttagrelation where objecttagrevisionid in (" + innerquery + "))";
            }
            else if (waterFallExpression.Category == ExpressionCategory.ByDocumentOutgoingRef 
                || waterFallExpression.Category == ExpressionCategory.ByDocumentIncomingRef)
            {
                string subQueryReferenceType = string.Empty;
                if(!string.IsNullOrEmpty(waterFallExpression.ReferenceTypeName))
                {
                    var referenceType = GetDocumentReferenceTypeByName(waterFallExpression.ReferenceTypeName);
                    // A type resolving to ID 5 makes the subquery read "where ReferenceTypeID = 5
                    // and targetid in (...)"; with no name, every reference type counts.
                    subQueryReferenceType = string.Format("ReferenceTypeID = {0} and", referenceType.ID);
                }

                if (waterFallExpression.Category == ExpressionCategory.ByDocumentOutgoingRef)
                {
                    // Outgoing keeps documents that are the source of a reference whose target is
                    // in the inner results, while incoming swaps source and target.
                    return " and documentrevision.id in ( select sourceid from documentreference where "+subQueryReferenceType+" targetid in (" + innerquery + "))";
                }
                else if (waterFallExpression.Category == ExpressionCategory.ByDocumentIncomingRef)
                {
                    return " and documentrevision.id in ( select targetid from documentreference where "+subQueryReferenceType+ " sourceid in (" + innerquery + "))";
                }
            }
            else if (waterFallExpression.Category == ExpressionCategory.ByObjectTagOutgoingRef 
                || waterFallExpression.Category == ExpressionCategory.ByObjectTagIncomingRef)
            {
                string subQueryReferenceType = string.Empty;
                if (!string.IsNullOrEmpty(waterFallExpression.ReferenceTypeName))
                {
                    var referenceType = GetObjectTagReferenceTypeByName(waterFallExpression.ReferenceTypeName);
                    subQueryReferenceType = string.Format("ReferenceTypeID = {0} and", referenceType.ID);
                }

                if (waterFallExpression.Category == ExpressionCategory.ByObjectTagOutgoingRef)
                {
                    // Same scheme over objecttagreference for references between object tags.
                    return " and objecttagrevision.id in (  select sourceid from objecttagreference where " + subQueryReferenceType + " targetid in (" + innerquery + "))";
                }
                else if (waterFallExpression.Category == ExpressionCategory.ByObjectTagIncomingRef)
                {
                    return " and objecttagrevision.id in ( select targetid from objecttagreference where " + subQueryReferenceType + " sourceid in (" + innerquery + "))";
                }
            }
            return String.Empty;
        }
        #endregion
    }
}
