// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the simple document query and its table-view result, over the in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Linq;

    public partial class AMDocumentRepositoryClass
    {
        /// <summary>
        /// The documents whose display name matches the query's wildcard and that changed since the
        /// query's change date, each row AMID, class, then the requested properties (AMID and CLSID
        /// come without being asked).
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleQuery(IAMSearchQuery theSearchQuery, ref object attribNames, int sortOn, object scope)
        {
            DateTime since = theSearchQuery is IAMFilterChangedDocuments changed ? changed.OnlyIncludeDocumentsChangedSince : DateTime.MinValue;
            if (since.Kind == DateTimeKind.Utc) since = since.ToLocalTime();
            var documents = matchingDocuments(theSearchQuery).FindAll(d => d.Modified >= since);
            string[] names = asArray(attribNames).Select(Convert.ToString).Where(n => n != "AMID" && n != "CLSID").ToArray();
            var rows = documents.Select(d => (object)new object[] { d.ID, "AMDocument" }.Concat(names.Select(n => DocumentValue((VaultDocument)d, n))).ToArray()).ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(documents, rows, names.Length + 2);
        }

        private object DocumentValue(VaultDocument document, string name)
        {
            switch (name)
            {
                case "CommonPropertySet._INTERNALNAME": return document.Name;
                case "CommonPropertySet._DISPLAYNAME": return document.DisplayName;
                case "AMDocumentPropertySet._GLOBALID": return document.GlobalID;
                case "AMFSObjectPropertySet._MODIFIED": return document.Modified;
                case "AMFSObjectPropertySet._CREATED": return document.Created;
                case "AMFSObjectPropertySet._CREATEDBY": return document.CreatedBy;
                case "AMFSObjectPropertySet._SIZE": return document.Size;
            }
            var stored = Store.PropertyValues(document.ID);
            lock (stored)
            {
                object value;
                return stored.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
