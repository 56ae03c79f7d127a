// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the document repository, a session on an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Linq;

    /// <summary>
    /// A session on a vault of the in-memory server: opening it makes the vault on first use; its
    /// folders and documents stay for the life of the process. The licence it reports is refused.
    /// </summary>
    public partial class AMDocumentRepositoryClass
    {
        private VaultStore _store;
        private bool _userMode;
        private object _moment;
        private VaultEnvironment _environment;

        private VaultStore Store
        {
            get
            {
                if (_store == null)
                {
                    throw new System.Runtime.InteropServices.COMException("The repository is not open.", unchecked((int)0x8000FFFF));
                }
                return _store;
            }
        }

        public void OpenRepositoryEx(string dataStoreName, string vaultName, ref object moment, ref object workArea, bool userMode, object reserved, FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE transactionMode, object options)
        {
            if (string.IsNullOrEmpty(vaultName))
            {
                throw new ArgumentException("A vault name is required.", "vaultName");
            }
            _store = VaultStore.Open(dataStoreName, vaultName);
            _userMode = userMode;
            _moment = moment is System.Reflection.Missing ? null : moment;
        }

        public void CloseRepository(bool commit)
        {
            _store = null;
            _environment = null;
        }

        /// <summary>The in-memory server, with the data store and vault it holds.</summary>
        public object AMServer
        {
            get { return VaultServer.Create(); }
        }

        public bool IsOpen
        {
            get { return _store != null; }
        }

        public string Name
        {
            get { return Store.Name; }
        }

        public bool IsUserMode
        {
            get { return _userMode; }
        }

        public object Moment
        {
            get { return _moment; }
        }

        public DateTime CreationDate
        {
            get { return Store.Created; }
        }

        public DateTime ServerTime
        {
            get { return DateTime.Now; }
        }

        public string User
        {
            get { return _actingUser ?? System.Environment.UserName; }
        }

        /// <summary>The full name of a user; the in-memory server knows only the login names.</summary>
        public string GetFullUserName(string userName, bool reserved)
        {
            return userName;
        }

        public object Root
        {
            get { return Store.Root; }
        }

        public int DocumentCount
        {
            get { return Store.DocumentCount; }
        }

        public object Environment
        {
            get { return _environment ?? (_environment = new VaultEnvironment(Store)); }
        }

        /// <summary>The licence of the vault: there is no licence server, so it is refused.</summary>
        public object AMLicense
        {
            get { return new FenveTor.IxvoRa.Interop.AMLicense.AMLicenseRefused(); }
        }

        public IAMFolder NewFolder(IAMFolder parent)
        {
            VaultFolder folder = parent as VaultFolder ?? Store.Root;
            return (IAMFolder)folder.NewFolder();
        }

        public AMDocument NewDocument(IAMFolder folder, AMDocumentType documentType, AMDocumentTemplate template)
        {
            VaultFolder parent = folder as VaultFolder;
            if (parent == null)
            {
                throw new ArgumentException("The folder is not a folder of this vault.", "folder");
            }
            return parent.NewDocument(documentType, template);
        }

        public IAMFSObject GetFSObject(string id)
        {
            IAMFSObject item = Store.Find(id);
            if (item == null)
            {
                throw VaultStore.NotFound(id);
            }
            if (item is VaultDocument document) document.Session = this;
            return item;
        }

        public string IDToPath(string id)
        {
            return GetFSObject(id).Path;
        }

        public string PathToID(string path)
        {
            IAMFSObject item = Store.FindPath(path);
            if (item == null)
            {
                throw VaultStore.NotFound(path);
            }
            return item.ID;
        }

        /// <summary>A second session on the same vault.</summary>
        public object Clone()
        {
            AMDocumentRepositoryClass clone = new AMDocumentRepositoryClass();
            clone._store = Store;
            clone._userMode = _userMode;
            clone._moment = _moment;
            return clone;
        }

        /// <summary>Nothing is cached by the in-memory server, so there is nothing to drop.</summary>
        public void Invalidate()
        {
        }

        /// <summary>Nothing is cached by the in-memory server, so there is nothing to reload.</summary>
        public void Refresh()
        {
        }
            /// <summary>Saves property values of an object of the vault, by property name; a document's modification time moves while DetectChangedDocuments is on.</summary>
        public void SavePropertyValuesEx(object underlyingObject, ref object propDefs, int p3, ref object propValues)
        {
            object[] names = asArray(propDefs);
            object[] values = asArray(propValues);
            if (names.Length != values.Length)
            {
                throw new System.Runtime.InteropServices.COMException("The number of values does not match the number of properties.", unchecked((int)0x80070057));
            }
            var stored = Store.PropertyValues(((IAMFSObject)underlyingObject).ID);
            lock (stored)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    stored[Convert.ToString(names[i])] = values[i];
                }
            }
            var document = Store.Find(((IAMFSObject)underlyingObject).ID) as VaultDocument;
            if (document != null && DetectChangedDocuments) document.Modified = DateTime.Now;
        }

        /// <summary>
        /// Reads property values of an object of the vault (of a document, its own ones too); a
        /// property never saved reads as null.
        /// </summary>
        public object LoadPropertyValuesEx(object underlyingObject, ref object propIDsOrNames, int p3)
        {
            object[] names = asArray(propIDsOrNames);
            var document = Store.Find(((IAMFSObject)underlyingObject).ID) as VaultDocument;
            if (document != null)
            {
                return names.Select(n => document.Value(Convert.ToString(n))).ToArray();
            }
            var stored = Store.PropertyValues(((IAMFSObject)underlyingObject).ID);
            object[] values = new object[names.Length];
            lock (stored)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    object value;
                    stored.TryGetValue(Convert.ToString(names[i]), out value);
                    values[i] = value;
                }
            }
            return values;
        }

        /// <summary>A new search query of the open vault; it keeps the filters set on it.</summary>
        public object NewSearchQuery()
        {
            VaultStore openStore = Store;
            return VaultObjectHandler.Create(new VaultSearchQuery(), @"IAMSearchQuery\d*", "AMSearchQuery", "IAMFilterChangedDocuments", "IAMDocumentFilterEx", "IAMSearchArea");
        }

        /// <summary>The documents that match the query (see matchingDocuments), by name, each row AMID and class.</summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery(IAMSearchQuery searchQuery, object propertyDefs, int sortOn, object scope)
        {
            var documents = matchingDocuments(searchQuery);
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(documents, documents.Select(d => (object)new object[] { d.ID, "AMDocument" }).ToList(), 2);
        }

        /// <summary>
        /// The documents whose display name matches the query's wildcard (* and ?), that lie in the
        /// folder the query is limited to (with or without its subfolders), whose type is one of the
        /// query's document type filters and whose property values pass its property filters, by name.
        /// </summary>
        private System.Collections.Generic.List<IAMFSObject> matchingDocuments(IAMSearchQuery searchQuery)
        {
            string wildcard = searchQuery == null ? null : searchQuery.DisplayNameWildCard;
            var pattern = string.IsNullOrEmpty(wildcard) ? null : new System.Text.RegularExpressions.Regex(
                "^" + System.Text.RegularExpressions.Regex.Escape(wildcard).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var area = searchQuery as IAMSearchArea;
            int areaLimit = area == null ? 0 : area.SearchAreaLimit;
            string folder = areaLimit == 0 ? null : (area.SearchFolderPath ?? string.Empty).TrimEnd('\\') + "\\";
            bool logicalOR = searchQuery is IAMDocumentFilterEx filter && filter.LogicalOR;
            var found = Store.Documents().FindAll(d => (pattern == null || pattern.IsMatch(d.DisplayName ?? string.Empty))
                && (folder == null || (areaLimit == 1 ? d.Path.StartsWith(folder, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(d.Path.Substring(0, d.Path.LastIndexOf('\\') + 1), folder, StringComparison.OrdinalIgnoreCase)))
                && VaultSearchQuery.MatchesType(searchQuery == null ? null : searchQuery.DocumentTypeFilters, ((VaultDocument)d).DocumentType)
                && VaultSearchQuery.Matches(searchQuery == null ? null : searchQuery.PropertyFilters, logicalOR, ((VaultDocument)d).Value));
            found.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase));
            return found;
        }

        internal static object[] asArray(object value)
        {
            Array array = value as Array;
            if (array == null)
            {
                return new[] { value };
            }
            object[] result = new object[array.Length];
            Array.Copy(array, result, array.Length);
            return result;
        }
    }
}
