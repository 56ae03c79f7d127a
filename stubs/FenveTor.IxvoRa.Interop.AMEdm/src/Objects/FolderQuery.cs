// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the folder search query and its table-view result, over the in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class AMDocumentRepositoryClass
    {
        /// <summary>A new folder search query of the open vault; it keeps the change date and the property filters set on it.</summary>
        public object NewFolderSearchQuery()
        {
            VaultStore openStore = Store;
            return VaultObjectHandler.Create(new VaultSearchQuery(), @"IAMFolderSearchQuery\d*", "IAMFilterChangedFolders");
        }

        /// <summary>
        /// The folders of the vault (not the root) created since the query's change date (the stand-in
        /// keeps no other change time of a folder) whose property values pass the query's property
        /// filters, each row AMID, class, then the requested properties.
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleFolderQuery(IAMFolderSearchQuery searchQuery, ref object attribNames, int sortOn, object scope)
        {
            var folders = matchingFolders(searchQuery);
            string[] names = asArray(attribNames).Select(Convert.ToString).ToArray();
            var rows = folders.Select(f => (object)new object[] { f.ID, "AMFolder" }.Concat(names.Select(n => FolderValue(f, n))).ToArray()).ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(folders.Cast<IAMFSObject>().ToList(), rows, names.Length + 2);
        }

        /// <summary>The folders that match the query (see ExecuteSimpleFolderQuery), each row AMID and class.</summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery(IAMFolderSearchQuery searchQuery, object propertyDefs, int sortOn, object scope)
        {
            var folders = matchingFolders(searchQuery);
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(folders.Cast<IAMFSObject>().ToList(), folders.Select(f => (object)new object[] { f.ID, "AMFolder" }).ToList(), 2);
        }

        private List<VaultFolder> matchingFolders(IAMFolderSearchQuery query)
        {
            DateTime since = query is IAMFilterChangedFolders changed ? changed.OnlyIncludeObjectsChangedSince : DateTime.MinValue;
            var folders = new List<VaultFolder>();
            var pending = new Queue<VaultFolder>(new[] { Store.Root });
            while (pending.Count > 0)
            {
                foreach (VaultFolder child in pending.Dequeue().Items().OfType<VaultFolder>())
                {
                    if (child.Created >= since && VaultSearchQuery.Matches(query.PropertyFilters, query.LogicalOR, n => FolderValue(child, n))) folders.Add(child);
                    pending.Enqueue(child);
                }
            }
            return folders;
        }

        private object FolderValue(VaultFolder folder, string name)
        {
            switch (name)
            {
                case "CommonPropertySet._INTERNALNAME": return folder.Name;
                case "CommonPropertySet._DISPLAYNAME": return folder.DisplayName;
                case "_GLOBALID": return folder.GlobalID;
                case "*XC4800880716f11d1b47b000000000000%": return ((VaultFolder)folder.ParentFolder).ID;
                case "_FTUPDATED":
                case "AMFSObjectPropertySet._CREATED": return folder.Created;
                case "AMFSObjectPropertySet._CREATEDBY": return folder.CreatedBy;
            }
            var stored = Store.PropertyValues(folder.ID);
            lock (stored)
            {
                object value;
                return stored.TryGetValue(name, out value) ? value : null;
            }
        }
    }

    /// <summary>The rows of a query result (IAMTableViewROCollection and IAMTableView of AMOm): its objects, each with a row led by its ID.</summary>
    internal sealed class VaultFolderQueryResult : VaultObjectHandler
    {
        private readonly System.Collections.IList _items;
        private readonly List<object> _rows;
        private int _columns;

        private VaultFolderQueryResult(System.Collections.IList items, List<object> rows, int columns)
        {
            _items = items;
            _rows = rows;
            _columns = columns;
        }

        public static object Create(System.Collections.IList items, List<object> rows, int columns)
        {
            return VaultObjectHandler.Create(new VaultFolderQueryResult(items, rows, columns), @"IAMTableViewROCollection\d*", "AMTableViewROCollection", @"IAMTableView");
        }

        /// <summary>A query (IAMObjectQuery) whose DoQuery puts these objects and rows into a table view.</summary>
        public static FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery Query(System.Collections.IList items, List<object> rows, int columns)
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery)VaultObjectHandler.Create(new VaultFolderQueryResult(items, rows, columns), "IAMObjectQuery");
        }

        /// <summary>The project definitions of a vault that has none (the stand-in makes none).</summary>
        public static FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection NoProjectDefinitions()
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultObjectHandler.Create(
                new VaultFolderQueryResult(new List<IAMFSObject>(), new List<object>(), 0), @"IAMTableViewCollection\d*");
        }

        public int Count() { return _items.Count; }
        public int get_RowCount() { return _rows.Count; }
        public int get_ColumnCount() { return _columns; }
        public object Item(ref object Key) { return _items[(int)Key]; }
        public string GetRowAMID(int row) { return Convert.ToString(((object[])_rows[row])[0]); }
        public object GetRowColumn(int row, int column) { return ((object[])_rows[row])[column]; }

        public object GetMultipleRowColumns(int startRow, int numberOfRows)
        {
            return _rows.Skip(startRow).Take(numberOfRows < 0 ? _rows.Count : numberOfRows).ToArray();
        }

        /// <summary>As a query (IAMObjectQuery) of these rows: adds its objects and rows to a table view made by Create.</summary>
        public void DoQuery(FenveTor.IxvoRa.Interop.AMOm.IAMTableView objectTable, object propertyNames, int sortOn, bool ascending)
        {
            var target = (VaultFolderQueryResult)Of(objectTable);
            foreach (object item in _items) target._items.Add(item);
            target._rows.AddRange(_rows);
            target._columns = _columns;
        }
    }
}
