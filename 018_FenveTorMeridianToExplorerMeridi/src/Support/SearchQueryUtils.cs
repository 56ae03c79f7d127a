/*
 * Builds and runs Meridian document and folder searches, and reads their result table views in
 * batches. Document searches either filter on the global ID property or reuse a named global
 * query, and can be limited to documents changed since a given time. Folder searches require a
 * fixed layout for their first four columns, and the public overloads both route through the
 * private ExecuteSimpleFolderQuery. The batch readers page through any BCTableView 10000 rows at a
 * time by default, either through a callback or as lazy sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    public static class SearchQueryUtils
    {
        /// <summary>
        /// Returns the AMID of every document whose _GLOBALID equals globalID, optionally limited
        /// to documents changed since modifiedSince; no match gives an empty list.
        /// </summary>
        public static IList<string> GetModifiedDocByGlobalID(BCRepository repository, DateTime? modifiedSince, string globalID)
        {
            // The property definition is found by comparing full names, ignoring case.
            var globalIDPropertyDefinition = repository.Environment.AllDocumentProperties.FirstOrDefault(pd => string.Equals(pd.FullName, "AMDocumentPropertySet._GLOBALID", StringComparison.OrdinalIgnoreCase));
            var searchQuery = repository.NewSearchQuery();
            var propertyFilter = searchQuery.NewPropertyFilter();
            propertyFilter.Property = globalIDPropertyDefinition;
            propertyFilter.Operator = OperatorKind.opEquals;
            propertyFilter.Value = globalID;
            searchQuery.PropertyFilters.Add(propertyFilter);
            if (modifiedSince.HasValue)
            {
                searchQuery.OnlyIncludeDocumentsChangedSince = modifiedSince.Value;
            }

            var readFields = new[] { "AMID" };
            var readerResult = repository.ExecuteSimpleQuery(searchQuery, readFields);
            var queryRowCount = readerResult.RowCount;
            IList<string> docIDs = new List<string>();
            for (var i = 0; i < queryRowCount; i++)
            {
                docIDs.Add(readerResult.GetRowAMID(i));
            }
            return docIDs;
        }
        
        public static BCTableView ExecuteSimpleQuery(BCRepository repository, string collectionName, DateTime? modifiedSince)
        {
            BCSearchQuery searchQuery = null;
            // A null or empty name skips the lookup, and a fresh query from NewSearchQuery is used
            // instead.
            if (!string.IsNullOrEmpty(collectionName))
                try
                {
                    // Changing OnlyIncludeDocumentsChangedSince below alters this shared named
                    // query object until the query has run.
                    searchQuery = repository.Environment.GlobalSearchQueries[collectionName];
                }
                catch
                {
                    // A failing lookup is reported as ArgumentException naming the collection.
                    throw new ArgumentException("The Meridian collection [" + collectionName + "] was not found.");
                }
            
            searchQuery = searchQuery ?? repository.NewSearchQuery();
            // The query's own date is saved so that the finally block can restore it even if
            // execution throws.
            var originalChangedSince = searchQuery.OnlyIncludeDocumentsChangedSince;
            
            if (modifiedSince.HasValue)
            {
                searchQuery.OnlyIncludeDocumentsChangedSince = modifiedSince.Value;
            }

            // Result columns are AMID then CLSID, so callers can read column 0 as the object ID.
            var readFields = new[] { "AMID", "CLSID" };

            try
            {
                return repository.ExecuteSimpleQuery(searchQuery, readFields).TableView;
            }
            finally
            {
                searchQuery.OnlyIncludeDocumentsChangedSince = originalChangedSince;
            }
        }

        public static BCTableView ExecuteSimpleFolderQuery(BCRepository repository, DateTime? since, IEnumerable<DColumn> columnArr)
        {
            var searchQuery = repository.NewFolderSearchQuery();
            if (since.HasValue) 
                searchQuery.OnlyIncludeObjectsChangedSince = since.Value;
            
            return ExecuteSimpleFolderQuery(repository, searchQuery, columnArr);
        }

        /// <summary>
        /// Looks up the folder's Name by folderId, then searches folders whose pdefInternalName
        /// equals that name; only the first matching row is returned, or null when there is none.
        /// </summary>
        public static object[] GetSingleFolderRow(BCRepository repository, BCPropertyDef pdefInternalName, string folderId, IEnumerable<DColumn> columnArr)
        {
            if (string.IsNullOrWhiteSpace(folderId)) throw new ArgumentException("folderId");

            var searchQuery = repository.NewFolderSearchQuery();
            var propertyFilter = searchQuery.NewPropertyFilter();
            propertyFilter.Property = pdefInternalName;
            propertyFilter.Operator = OperatorKind.opEquals;
            propertyFilter.Value = repository.GetFSObject(folderId).Name;
            searchQuery.PropertyFilters.Add(propertyFilter);

            var tableView = ExecuteSimpleFolderQuery(repository, searchQuery, columnArr);

            // Fetches just row 0 (count 1) and unwraps its column array.
            return tableView.RowCount > 0 ? (object[])tableView.GetMultipleRowColumns(0, 1).GetValue(0) : null;
        }

        private static BCTableView ExecuteSimpleFolderQuery(BCRepository repository, BCFolderSearchQuery searchQuery, IEnumerable<DColumn> columnArr)
        {
            if (columnArr == null) throw new ArgumentNullException("columnArr");

            var initList = columnArr.ToList();
            // The first four columns must be AMID, CLSID, _INTERNALNAME and _DISPLAYNAME, in that
            // order and with exact case, or the call throws.
            if (initList.Count < 4 || (!initList[0].ColumnName.Equals("AMID") || 
                                     !initList[1].ColumnName.Equals("CLSID") || 
                                     !initList[2].ColumnName.Equals("CommonPropertySet._INTERNALNAME") || 
                                     !initList[3].ColumnName.Equals("CommonPropertySet._DISPLAYNAME")))
            {
                throw new Exception("Missing required columnArr");
            }
            
            // The first two columns are not passed: [AMID, CLSID, _INTERNALNAME, _DISPLAYNAME, X]
            // reads [_INTERNALNAME, _DISPLAYNAME, X].
            var readFields = initList.Skip(2).Select(p => p.ColumnName).ToList();

            return repository.ExecuteSimpleFolderQuery(searchQuery, readFields).TableView;
        }

        /// <summary>
        /// Calls forEachRow for every row, eagerly; with 25000 rows and the default batch, it
        /// fetches 10000 at 0, 10000 at 10000, then 5000 at 20000.
        /// </summary>
        public static void GetMultipleRowColumns(BCTableView tableView, Action<object[]> forEachRow, int batchSize = 10000)
        {
            if (tableView == null) throw new ArgumentNullException("tableView");

            var rowCount = tableView.RowCount;
            var index = 0;
            while (index < rowCount)
            {
                var noRows = Math.Min(batchSize, rowCount - index);
                var curRows = tableView.GetMultipleRowColumns(index, noRows) as object[];
                // A batch that is not an object array stops the whole read with an exception.
                if (curRows == null) throw new Exception();
                foreach (object[] row in curRows)
                {
                    forEachRow(row);
                }
                index += noRows;
            }
        }
        /// <summary>
        /// Lazy counterpart of the callback version; as an iterator, even the null check runs only
        /// when enumeration starts, not at the call.
        /// </summary>
        public static IEnumerable<object[]> GetMultipleRowColumnsCollection(BCTableView tableView, int batchSize = 10000)
        {
            if (tableView == null) throw new ArgumentNullException("tableView");

            var rowCount = tableView.RowCount;
            var index = 0;
            while (index < rowCount)
            {
                var noRows = Math.Min(batchSize, rowCount - index);
                var curRows = tableView.GetMultipleRowColumns(index, noRows) as object[];
                if (curRows == null) throw new Exception();
                foreach (object[] row in curRows)
                {
                    yield return row;    
                }
                index += noRows;
            }
        }

        /// <summary>
        /// Lazily yields column 0 of each row as a string, in fixed batches of 10000; this relies
        /// on the object ID being the first column.
        /// </summary>
        public static IEnumerable<string> GetAllObjectIdsFromTableView(BCTableView tableView)
        {
            if (tableView == null) throw new ArgumentNullException("tableView");

            var rowCount = tableView.RowCount;
            var index = 0;
            while (index < rowCount)
            {
                var noRows = Math.Min(10000, rowCount - index);
                if (!(tableView.GetMultipleRowColumns(index, noRows) is object[] curRows)) throw new Exception();
                foreach (var row in curRows.Select(p => ((object[]) p)[0].ToString()))
                {
                    yield return row;
                }
                index += noRows;
            }
        }
    }
}
