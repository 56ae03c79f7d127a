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
        public AMDocRef NewDocRef(ref object oDestDocumentID, IAMDocRefType4 p2)
        {
            var destination = _store.Find(System.Convert.ToString(oDestDocumentID)) as VaultDocument;
            if (destination == null)
            {
                throw VaultStore.NotFound(System.Convert.ToString(oDestDocumentID));
            }
            return _store.AddDocRef(this, destination, p2);
        }

        /// <summary>
        /// The documents the document refers to (incoming: that refer to it), by the references the
        /// vault keeps: those of the type when one is given, else those whose type's kind
        /// (TypeOfRefType) has a bit of the flags (0: every reference; the custom bit 0x80000000:
        /// the types of no kind too).
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetReferencedDocuments(IAMDocRefType4 p1, bool recursive, int p3, bool incoming)
        {
            if (recursive)
            {
                throw State.NotKept("GetReferencedDocuments (recursive)");
            }
            var documents = _store.DocRefs()
                .Where(r => r[incoming ? "Destination" : "Source"] == this && (p1 != null ? r["DocRefType"] == p1 : OfKind((IAMDocRefType4)r["DocRefType"], p3)))
                .Select(r => (IAMFSObject)r[incoming ? "Source" : "Destination"]).Distinct().ToList();
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultCollection.Create(documents);
        }

        private static bool OfKind(IAMDocRefType4 type, int flags)
        {
            int kind = type == null ? 0 : (int)type.TypeOfRefType;
            return flags == 0 || (kind & flags) != 0 || (kind == 0 && (flags & int.MinValue) != 0);
        }
    }
}
