// Stand-in for the vault server's COM objects (no COM here): the references between the documents of an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System.Collections.Generic;
    using System.Linq;

    internal sealed partial class VaultStore
    {
        /// <summary>The references of the vault, each with its ID, Source, Destination and DocRefType.</summary>
        private readonly List<VaultObjectHandler> _docRefs = new List<VaultObjectHandler>();

        public AMDocRef AddDocRef(VaultDocument source, VaultDocument destination, IAMDocRefType4 type)
        {
            var docRef = new VaultObjectHandler();
            docRef["ID"] = NewID();
            docRef["Source"] = source;
            docRef["Destination"] = destination;
            docRef["DocRefType"] = type;
            lock (_docRefs)
            {
                _docRefs.Add(docRef);
            }
            return (AMDocRef)VaultObjectHandler.Create(docRef, "IAMDocRef", "AMDocRef");
        }

        public List<VaultObjectHandler> DocRefs()
        {
            lock (_docRefs)
            {
                return _docRefs.ToList();
            }
        }
    }

    internal partial class VaultDocument
    {
        /// <summary>A reference from the document to the document with the ID, of the type (none: untyped).</summary>
        public AMDocRef NewDocRef(ref object oDestDocumentID, IAMDocRefType4 docRefType)
        {
            var destination = _store.Find(System.Convert.ToString(oDestDocumentID)) as VaultDocument;
            if (destination == null)
            {
                throw VaultStore.NotFound(System.Convert.ToString(oDestDocumentID));
            }
            return _store.AddDocRef(this, destination, docRefType);
        }

        /// <summary>
        /// The documents the document refers to (incoming: that refer to it), by the references the
        /// vault keeps (see References).
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetReferencedDocuments(IAMDocRefType4 docRefType, bool recursive, int flags, bool incoming)
        {
            var documents = References(docRefType, recursive, flags, incoming).Select(r => (IAMFSObject)r[incoming ? "Source" : "Destination"]).Distinct().ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultCollection.Create(documents);
        }

        /// <summary>The rows of the references from the document (incoming: to it), chosen as in References (see DocRefRows).</summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDocReferences(IAMDocRefType4 docRefType, bool recursive, int flags, bool incoming)
        {
            return DocRefRows(References(docRefType, recursive, flags, incoming), incoming, null);
        }

        /// <summary>The rows of the references to the document, of the type (none: every one), with the added attributes (see DocRefRows).</summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefsEx(IAMDocRefType4 docRefType, bool recursive, ref object varAddAttributeNames)
        {
            return DocRefRows(References(docRefType, recursive, 0, true), true, varAddAttributeNames);
        }

        /// <summary>The rows of the references from the document, of the type (none: every one), with the added attributes (see DocRefRows).</summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocRefsEx(IAMDocRefType4 docRefType, bool recursive, ref object varAddAttributeNames)
        {
            return DocRefRows(References(docRefType, recursive, 0, false), false, varAddAttributeNames);
        }

        /// <summary>
        /// The references the vault keeps from the document (incoming: to it): those of the type when
        /// one is given, else those whose type's kind (TypeOfRefType) has a bit of the flags (0: every
        /// reference; the custom bit 0x80000000: the types of no kind too).
        /// </summary>
        private List<VaultObjectHandler> References(IAMDocRefType4 type, bool recursive, int flags, bool incoming)
        {
            if (recursive)
            {
                throw State.NotKept("references (recursive)");
            }
            return _store.DocRefs()
                .Where(r => r[incoming ? "Destination" : "Source"] == this && (type != null ? r["DocRefType"] == type : OfKind((IAMDocRefType4)r["DocRefType"], flags)))
                .ToList();
        }

        /// <summary>
        /// A row of each reference: its ID, class, name, display name, type ID, the ID of the other
        /// document (the source of an incoming reference, else the destination), two columns that no
        /// caller reads (empty), this document's ID, then the added attributes. An added attribute
        /// "{end}.{property}" is a value of the source (an end ending in '%') or of the destination
        /// (ending in '*'): its version ID for %X14DD99E1520311D10000000000000000*, else its property
        /// of that full name.
        /// </summary>
        private FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection DocRefRows(List<VaultObjectHandler> references, bool incoming, object addAttributeNames)
        {
            string[] names = addAttributeNames is System.Array ? AMDocumentRepositoryClass.asArray(addAttributeNames).Select(System.Convert.ToString).ToArray() : new string[0];
            var rows = references.Select(r => (object)new object[] { r["ID"], "AMDocRef", r["Name"], r["DisplayName"], r["DocRefType"] == null ? null : ((IAMDocRefType4)r["DocRefType"]).ID,
                ((VaultDocument)r[incoming ? "Source" : "Destination"]).ID, null, null, _id }.Concat(names.Select(n => DocRefAttribute(r, n))).ToArray()).ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultFolderQueryResult.Create(
                references.Select(r => VaultObjectHandler.Create(r, "IAMDocRef", "AMDocRef")).ToList(), rows, 9 + names.Length);
        }

        private static object DocRefAttribute(VaultObjectHandler reference, string name)
        {
            int dot = name.IndexOf('.');
            var end = (VaultDocument)reference[dot > 0 && name[dot - 1] == '%' ? "Source" : "Destination"];
            string property = name.Substring(dot + 1);
            return property == "%X14DD99E1520311D10000000000000000*" ? end.VersionID : end.Value(property);
        }

        private static bool OfKind(IAMDocRefType4 type, int flags)
        {
            int kind = type == null ? 0 : (int)type.TypeOfRefType;
            return flags == 0 || (kind & flags) != 0 || (kind == 0 && (flags & int.MinValue) != 0);
        }
    }
}
