/*
 * Runs waterfall searches for documents and for object tags. Each method opens a data context
 * without a transaction and passes the base filter and the list of waterfall expressions to the
 * waterfall DAO. Both methods pack pageIndex, pageSize and calculateRowCount into one page
 * definition with Paging.OnePage before the call.
 */
using System.Collections.Generic;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Business.Configurations;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Business.ObjectTags;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;

namespace FenveTor.ExplorerServer.Business.Extensions.WaterFallSearch
{
    /// <summary>
    /// Implements the waterfall search manager
    /// </summary>
    public class WaterfallSearchManager : BusinessManagerBase, IWaterfallSearchManager
    {
        #region Constructors

        public WaterfallSearchManager(
            IConfigurationManager configManager,
            IDocumentManager documentManager,
            IObjectTagManager objectTagManager,
            IDaoFacade daoFacade,
            ILogger logger)
            : base(daoFacade, logger)
        {

        }

        #endregion

        #region IWaterfallSearchManager Members

        /// <summary>
        /// The DAO's collection is returned unchanged, and the data context is closed when the
        /// method returns, whether it succeeds or throws.
        /// </summary>
        public DocumentCollection FindDocuments(Expression filter, List<WaterFallExpression> filterCollection, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                return WaterfallSearchDAO.FindDocuments(filter, filterCollection, requestedPropertyNames, sortDefinition, Paging.OnePage(pageIndex, pageSize, calculateRowCount));
            }
        }

        /// <summary>
        /// Follows the same flow as FindDocuments but asks the DAO for object tags instead of
        /// documents. It uses the same single-page paging and the same context handling.
        /// </summary>
        public ObjectTagCollection FindObjectTags(Expression filter, List<WaterFallExpression> filterCollection, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            using (BeginDataContextWithoutTx())
            {
                return WaterfallSearchDAO.FindObjectTags(filter, filterCollection, requestedPropertyNames, sortDefinition, Paging.OnePage(pageIndex, pageSize, calculateRowCount));
            }
        }

        #endregion
    }
}
