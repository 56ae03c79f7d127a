/*
 * Declares a data-access contract for searching documents and object tags with a base filter plus
 * a list of waterfall expressions, returning only the requested properties, sorted and paged.
 */
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;

namespace FenveTor.ExplorerServer.Data.Extentions.WaterfallSearch
{
    public interface IWaterfallSearchDAO
    {
        DocumentCollection FindDocuments(Expression filter,  List<WaterFallExpression> filterCollection,List<string> requestedPropertyNames, SortDefinition sortDefinition, Paging paging);
        /// <summary>
        /// Takes the same parameters as FindDocuments but returns object tags instead of documents.
        /// </summary>
        ObjectTagCollection FindObjectTags(Expression filter,  List<WaterFallExpression> filterCollection,List<string> requestedPropertyNames, SortDefinition sortDefinition, Paging paging);
    }
}
