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
            var rows = documents.Select(d => (object)new object[] { d.ID, "AMDocument" }.Concat(names.Select(n => ((VaultDocument)d).Value(n))).ToArray()).ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(documents, rows, names.Length + 2);
        }
    }

    internal partial class VaultDocument : IAMVersionable9
    {
        /// <summary>The value of a property of the document, by full name; a property never saved is null.</summary>
        internal object Value(string name)
        {
            switch (name)
            {
                case "CommonPropertySet._INTERNALNAME": return Name;
                case "CommonPropertySet._DISPLAYNAME": return DisplayName;
                case "AMDocumentPropertySet._GLOBALID": return GlobalID;
                case "AMFSObjectPropertySet._MODIFIED": return Modified;
                case "AMFSObjectPropertySet._CREATED": return Created;
                case "AMFSObjectPropertySet._CREATEDBY": return CreatedBy;
                case "AMFSObjectPropertySet._MODIFIEDBY": return ModifiedBy;
                case "AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME": return ((IAMDocumentType6)_documentType).Name;
                case "AMFSObjectPropertySet._SIZE": return Size;
            }
            var stored = _store.PropertyValues(_id);
            lock (stored)
            {
                object value;
                return stored.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// The versions of the document (the in-memory vault keeps one), each row ID, class,
        /// internal name, display name, then the values of the given definitions.
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_VersionsEx2(ref object PropertyDefs, int Flags)
        {
            var names = PropertyDefs is FenveTor.IxvoRa.Interop.AMOm.IAMTableView definitions
                ? ((object[])definitions.GetMultipleRowColumns(0, -1)).Cast<object[]>().Select(d => d[7] + "." + d[2])
                : AMDocumentRepositoryClass.asArray(PropertyDefs).Select(Convert.ToString);
            object[] row = new object[] { _id, "AMDocument", Name, DisplayName }.Concat(names.Select(Value)).ToArray();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(
                new System.Collections.Generic.List<IAMFSObject> { this }, new System.Collections.Generic.List<object> { row }, row.Length);
        }
    }
}
