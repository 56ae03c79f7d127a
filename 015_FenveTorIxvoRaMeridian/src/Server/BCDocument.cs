/*
 * Wraps a document object that arrives as an IAMFSObject and exposes its members as .NET
 * properties and methods. Nearly every member forwards through TheDocument, which calls
 * ThrowIfDisposed before handing out the interface. Returned documents, references and types are
 * turned into wrappers through Repository, one object at a time or through a wrapper factory
 * inside a collection. Members added in later interface versions (11, 14, 16) query the same
 * object for that interface on each call. Stream members first turn a StreamKind into a storage
 * object, then ask the document for that stream's path or info.
 */
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// CA1062 is suppressed for the whole class. Most public members do not null-check their
    /// arguments, and several turn a null wrapper argument into a null interface argument instead.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public class BCDocument : BCFSObject
    {
        /// <summary>
        /// Set once in the constructor and never replaced. Members should read it through
        /// TheDocument, not directly, so that the disposal check runs.
        /// </summary>
        readonly IAMDocument10 _theDocument;

        /// <summary>
        /// Every forwarding member goes through this accessor, so a call on a disposed wrapper
        /// stops at ThrowIfDisposed before it reaches the underlying object.
        /// </summary>
        internal IAMDocument10 TheDocument { get { ThrowIfDisposed(); return _theDocument; } }

        /// <summary>
        /// The base class receives the original object. This class keeps its own IAMDocument10 view
        /// of the same object, queried once here.
        /// </summary>
        [CLSCompliant(false)]
        protected internal BCDocument(IAMFSObject objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theDocument = Utils.QueryInterface<IAMDocument10>(objectToWrap);
        }

        public override AccessRightFlags AccessRights
        {
            // The raw integer from the document is cast straight to AccessRightFlags with no
            // mapping, so any bit the enum does not name passes through unchanged.
            get { return (AccessRightFlags)TheDocument.AccessRights; }
        }

        /// <summary>
        /// This wrapper keeps no state between this call and EndNewRedlineVersion. Any pairing of
        /// the two is left to the caller and the underlying document.
        /// </summary>
        public void BeginNewRedlineVersion()
        {
            TheDocument.BeginNewRedlineVersion();
        }

        public void BeginNewThumbnailVersion()
        {
            TheDocument.BeginNewThumbnailVersion();
        }

        public bool CanEditContent
        {
            get { return TheDocument.CanEditContent; }
        }

        public bool CanEditRedlines
        {
            get { return TheDocument.CanEditRedlines; }
        }

        public bool CanViewContent
        {
            get { return TheDocument.CanViewContent; }
        }

        public bool CanViewRedlines
        {
            get { return TheDocument.CanViewRedlines; }
        }

        public BCDocument Copy(BCFolder destFolder, DocumentCopyFlags flags)
        {
            // A null destFolder is passed on as null rather than rejected. The flags enum is cast
            // to Int32 for the interop call, and the IAMDocument5 result is wrapped through the
            // repository.
            IAMDocument5 doc = TheDocument.CopyEx(destFolder != null ? destFolder.TheFolder : null, (Int32)flags);
            return Repository.GetWrapper<BCDocument>(doc);
        }

        public override string CreateGlobalID()
        {
            return TheDocument.CreateGlobalID();
        }

        public void DeleteOutGoingDocRefWithID(string docRefID)
        {
            TheDocument.DeleteOutGoingDocRefWithID(docRefID);
        }

        public BCDocument Derive(BCFolder destFolder)
        {
            // Uses DocumentCopyFlags.eDefault, so Derive(folder) behaves the same as
            // Derive(folder, DocumentCopyFlags.eDefault).
            return Derive(destFolder, DocumentCopyFlags.eDefault);
        }

        public BCDocument Derive(BCFolder destFolder, DocumentCopyFlags flags)
        {
            IAMDocument5 doc = TheDocument.DeriveEx(destFolder != null ? destFolder.TheFolder : null, (Int32)flags);
            return Repository.GetWrapper<BCDocument>(doc);
        }

        public BCDocumentType DocumentType
        {
            get { return Repository.GetWrapper<BCDocumentType>(TheDocument.DocumentType); }
            // A null value is passed on as a null document type rather than rejected, so whatever
            // ChangeDocumentType does with null applies.
            set { TheDocument.ChangeDocumentType(value == null ? null : value.TheDocumentType); }
        }

        public string DocumentTypeDisplayName
        {
            get { return TheDocument.DocumentTypeDisplayName; }
        }

        public string DocumentTypeName
        {
            get { return TheDocument.DocumentTypeName; }
        }

        public void EndNewRedlineVersion(bool abort)
        {
            TheDocument.EndNewRedlineVersion(abort);
        }

        public void EndNewThumbnailVersion(bool abort)
        {
            TheDocument.EndNewThumbnailVersion(abort);
        }

        /// <summary>
        /// Every GetDocReferences overload funnels into doGetDocReferences. Overloads that take a
        /// BCDocRefType send DRT_UNDEFINED as flags, overloads that take flags send a null type,
        /// and any omitted recursive or incoming argument is false.
        /// </summary>
        public BCReadOnlyCollection<BCDocRef> GetDocReferences()
        {
            return doGetDocReferences(null, false, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(BCDocRefType docRefType)
        {
            return doGetDocReferences(docRefType, false, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(BCDocRefType docRefType, bool recursive)
        {
            return doGetDocReferences(docRefType, recursive, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(BCDocRefType docRefType, bool recursive, bool incoming)
        {
            return doGetDocReferences(docRefType, recursive, DocRefTypeFlags.DRT_UNDEFINED, incoming);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(DocRefTypeFlags flags)
        {
            return doGetDocReferences(null, false, flags, false);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(DocRefTypeFlags flags, bool recursive)
        {
            return doGetDocReferences(null, recursive, flags, false);
        }

        public BCReadOnlyCollection<BCDocRef> GetDocReferences(DocRefTypeFlags flags, bool recursive, bool incoming)
        {
            return doGetDocReferences(null, recursive, flags, incoming);
        }

        /// <summary>
        /// Unwraps the optional type, casts the flags to int and hands the raw result to a
        /// read-only collection. The collection's BCDocRef factory builds a wrapper for each item.
        /// </summary>
        private BCReadOnlyCollection<BCDocRef> doGetDocReferences(BCDocRefType docRefType, bool recursive, DocRefTypeFlags flags, bool incoming)
        {
            return new BCReadOnlyCollection<BCDocRef>(
                TheDocument.GetDocReferences(docRefType != null ? docRefType.TheDocRefType : null, recursive, (int)flags, incoming),
                Repository.GetWrapperFactory<BCDocRef>());
        }

        /// <summary>
        /// The underlying call returns its flags as an int. They are cast back to DocumentInfoFlags
        /// after the call, while the other out values pass straight through.
        /// </summary>
        public void GetDocumentInfo(DocumentInfoFlags mode, out DocumentInfoFlags flags, out DateTime modifiedDate, out string lockID, out string path)
        {
            int theFlags;
            TheDocument.GetDocumentInfo((int)mode, out theFlags, out modifiedDate, out lockID, out path);
            flags = (DocumentInfoFlags)theFlags;
        }

        /// <summary>
        /// Same overload pattern as GetDocReferences, but the raw result holds documents and is
        /// wrapped with the BCDocument factory.
        /// </summary>
        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments()
        {
            return doGetReferencedDocuments(null, false, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(BCDocRefType docRefType)
        {
            return doGetReferencedDocuments(docRefType, false, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(BCDocRefType docRefType, bool recursive)
        {
            return doGetReferencedDocuments(docRefType, recursive, DocRefTypeFlags.DRT_UNDEFINED, false);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(BCDocRefType docRefType, bool recursive, bool incoming)
        {
            return doGetReferencedDocuments(docRefType, recursive, DocRefTypeFlags.DRT_UNDEFINED, incoming);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(DocRefTypeFlags flags)
        {
            return doGetReferencedDocuments(null, false, flags, false);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(DocRefTypeFlags flags, bool recursive)
        {
            return doGetReferencedDocuments(null, recursive, flags, false);
        }

        public BCReadOnlyCollection<BCDocument> GetReferencedDocuments(DocRefTypeFlags flags, bool recursive, bool incoming)
        {
            return doGetReferencedDocuments(null, recursive, flags, incoming);
        }

        /// <summary>
        /// Same unwrapping and casting as doGetDocReferences. Only the underlying call and the
        /// element wrapper differ.
        /// </summary>
        private BCReadOnlyCollection<BCDocument> doGetReferencedDocuments(BCDocRefType docRefType, bool recursive, DocRefTypeFlags flags, bool incoming)
        {
            return new BCReadOnlyCollection<BCDocument>(
                TheDocument.GetReferencedDocuments(docRefType != null ? docRefType.TheDocRefType : null, recursive, (int)flags, incoming),
                Repository.GetWrapperFactory<BCDocument>());
        }

        public override string GlobalID
        {
            get { return TheDocument.GlobalID; }
            set { TheDocument.GlobalID = value; }
        }

        public bool HasRedlines
        {
            get { return TheDocument.HasRedlines; }
        }

        public bool HasRedlineData(bool updateHasRedlines)
        {
            // The argument is forwarded to the parameterized HasRedlineData property through its
            // get_ accessor. HasRedlines above takes no argument.
            return TheDocument.get_HasRedlineData(updateHasRedlines);
        }

        public BCReadOnlyCollection<BCDocRef> IncomingDocRefs()
        {
            // The cast to BCDocRefType picks the type-based overload, since a bare null would also
            // fit other parameter types. These defaults mean all types, non-recursive.
            return IncomingDocRefs((BCDocRefType)null, false);
        }

        public BCReadOnlyCollection<BCDocRef> IncomingDocRefs(BCDocRefType docRefType)
        {
            return IncomingDocRefs(docRefType, false);
        }

        public BCReadOnlyCollection<BCDocRef> IncomingDocRefs(BCDocRefType docRefType, bool recursive)
        {
            return new BCReadOnlyCollection<BCDocRef>(
                TheDocument.IncomingDocRefs(docRefType != null ? docRefType.TheDocRefType : null, recursive),
                Repository.GetWrapperFactory<BCDocRef>());
        }

        /// <summary>
        /// Unlike IncomingDocRefs, this lets the caller name extra attributes, which are converted
        /// to an array for the interop call. The IAMDocument14 interface is queried each time the
        /// method runs.
        /// </summary>
        public BCReadOnlyCollection<BCDocRef> IncomingDocRefsEx(BCDocRefType docRefType = null, bool recursive = false, IEnumerable<string> addAttributeNames = null)
        {
            object varAddAttributeNames;
            // Missing.Value marks the optional interop argument as omitted. It is used when
            // addAttributeNames is null, so null and "not given" are sent the same way.
            object tempVarAddAttributeNames = Missing.Value;
            if (addAttributeNames != null)
                varAddAttributeNames = Utils.ConvertCollectionToArray(addAttributeNames);
            else
                varAddAttributeNames = tempVarAddAttributeNames;
            var doc = Utils.QueryInterface<IAMDocument14>(TheDocument);
            // The array is passed by ref because the interop signature requires it. Whatever the
            // callee writes back into varAddAttributeNames is not returned to the caller.
            return new BCReadOnlyCollection<BCDocRef>(doc.IncomingDocRefsEx(docRefType != null ? docRefType.TheDocRefType : null, recursive, ref varAddAttributeNames), Repository.GetWrapperFactory<BCDocRef>());
        }

        public BCReadOnlyCollection<BCDocRef> IncomingDocRefsEx(IEnumerable<string> addAttributeNames = null)
        {
            // Shortcut for all reference types, non-recursive, with only the attribute list
            // chosen.
            return IncomingDocRefsEx(null, false, addAttributeNames);
        }

        public BCReadOnlyCollection<BCDocument> IncomingDocuments()
        {
            return IncomingDocuments((BCDocRefType)null, false);
        }

        public BCReadOnlyCollection<BCDocument> IncomingDocuments(BCDocRefType docRefType)
        {
            return IncomingDocuments(docRefType, false);
        }

        public BCReadOnlyCollection<BCDocument> IncomingDocuments(BCDocRefType docRefType, bool recursive)
        {
            // Returns the documents on the other end of incoming references, wrapped with the
            // BCDocument factory, rather than the reference objects.
            return new BCReadOnlyCollection<BCDocument>(
                TheDocument.IncomingDocuments(docRefType != null ? docRefType.TheDocRefType : null, recursive),
                Repository.GetWrapperFactory<BCDocument>());
        }

        public override BCPropertyCollection LoadProperties(string propertySetName)
        {
            // Wrapped with GetHoldeeWrapper, not GetWrapper as used for documents and references
            // elsewhere in this class.
            return Repository.GetHoldeeWrapper<BCPropertyCollection>(TheDocument.LoadProperties(propertySetName));
        }

        public string LockID
        {
            get { return TheDocument.LockID; }
            set { TheDocument.LockID = value; }
        }

        public BCDocument MasterCopy
        {
            get
            {
                // Queries IAMDocument11 on every read and wraps the returned AMDocument through
                // the repository.
                AMDocument doc = Utils.QueryInterface<IAMDocument11>(TheDocument).MasterCopy;
                return Repository.GetWrapper<BCDocument>(doc);
            }
        }

        public string MasterCopyID
        {
            get { return Utils.QueryInterface<IAMDocument11>(TheDocument).MasterCopyID; }
        }

        public BCDocRef NewDocRef(string destDocumentID, BCDocRefType docRefType)
        {
            // The string is boxed into a local object because the interop call takes the
            // destination ID by ref. Changes the callee makes to it are not copied back into
            // destDocumentID.
            object oDestDocumentID = destDocumentID;
            AMDocRef docRef = TheDocument.NewDocRef(ref oDestDocumentID, docRefType != null ? docRefType.TheDocRefType : null);
            return Repository.GetWrapper<BCDocRef>(docRef);
        }

        /// <summary>
        /// The OutgoingDocRefs overloads return BCCollection, while the incoming and Ex variants
        /// return BCReadOnlyCollection. Changing the return type would affect callers that rely on
        /// the collection type.
        /// </summary>
        public BCCollection<BCDocRef> OutgoingDocRefs()
        {
            return OutgoingDocRefs((BCDocRefType)null, false);
        }

        public BCCollection<BCDocRef> OutgoingDocRefs(BCDocRefType docRefType)
        {
            return OutgoingDocRefs(docRefType, false);
        }

        public BCCollection<BCDocRef> OutgoingDocRefs(BCDocRefType docRefType, bool recursive)
        {
            return new BCCollection<BCDocRef>(
                    TheDocument.OutgoingDocRefs(docRefType != null ? docRefType.TheDocRefType : null, recursive),
                    Repository.GetWrapperFactory<BCDocRef>());
        }

        /// <summary>
        /// Mirrors IncomingDocRefsEx: a null attribute list becomes Missing.Value, otherwise it
        /// becomes an array passed by ref, and IAMDocument14 is queried per call.
        /// </summary>
        public BCReadOnlyCollection<BCDocRef> OutgoingDocRefsEx(BCDocRefType docRefType = null, bool recursive = false, IEnumerable<string> addAttributeNames = null)
        {
            object varAddAttributeNames;
            object tempVarAddAttributeNames = Missing.Value;
            if (addAttributeNames != null)
                varAddAttributeNames = Utils.ConvertCollectionToArray(addAttributeNames);
            else
                varAddAttributeNames = tempVarAddAttributeNames;
            var doc = Utils.QueryInterface<IAMDocument14>(TheDocument);
            return new BCReadOnlyCollection<BCDocRef>(doc.OutgoingDocRefsEx(docRefType != null ? docRefType.TheDocRefType : null, recursive, ref varAddAttributeNames), Repository.GetWrapperFactory<BCDocRef>());
        }

        public BCReadOnlyCollection<BCDocRef> OutgoingDocRefsEx(IEnumerable<string> addAttributeNames = null)
        {
            return OutgoingDocRefsEx(null, false, addAttributeNames);
        }

        public BCReadOnlyCollection<BCDocument> OutgoingDocuments()
        {
            return OutgoingDocuments((BCDocRefType)null, false);
        }

        public BCReadOnlyCollection<BCDocument> OutgoingDocuments(BCDocRefType docRefType)
        {
            return OutgoingDocuments(docRefType, false);
        }

        public BCReadOnlyCollection<BCDocument> OutgoingDocuments(BCDocRefType docRefType, bool recursive)
        {
            // Returns the target documents of outgoing references, wrapped with the BCDocument
            // factory.
            return new BCReadOnlyCollection<BCDocument>(
                TheDocument.OutgoingDocuments(docRefType != null ? docRefType.TheDocRefType : null, recursive),
                Repository.GetWrapperFactory<BCDocument>());
        }

        public string ProjectScopeID
        {
            // Read through a fresh IAMDocument11 query on each access, the same way as MasterCopy
            // and MasterCopyID.
            get { return Utils.QueryInterface<IAMDocument11>(TheDocument).ProjectScopeID; }
        }

        public AccessRightFlags RedlineAccessRights
        {
            // Cast from the raw integer like AccessRights, so bits the enum does not name are
            // kept.
            get { return (AccessRightFlags)TheDocument.RedlineAccessRights; }
        }

        public BCDocument Replace(BCFolder destFolder)
        {
            return Replace(destFolder, DocumentCopyFlags.eDefault);
        }

        public BCDocument Replace(BCFolder destFolder, DocumentCopyFlags flags)
        {
            // Same pattern as Copy and Derive: a null destFolder is passed as null, flags are cast
            // to Int32, and the result is wrapped through the repository.
            var doc = TheDocument.ReplaceEx(destFolder != null ? destFolder.TheFolder : null, (Int32)flags);
            return Repository.GetWrapper<BCDocument>(doc);
        }

        public override void SaveProperties(BCPropertyCollection collection)
        {
            // This method and GetNavigationPath are the only ones in the class that reject a null
            // argument explicitly. The check stops collection.TheCollection from being
            // dereferenced on null.
            if (collection == null)
                throw new ArgumentNullException("collection");
            TheDocument.SaveProperties(collection.TheCollection);
        }

        public void SetFullTextReindex()
        {
            TheDocument.SetFullTextReindex();
        }

        public string Status
        {
            get { return TheDocument.Status; }
        }

        public DateTime ThumbnailUpdated
        {
            get { return TheDocument.ThumbnailUpdated; }
            set { TheDocument.ThumbnailUpdated = value; }
        }

        public string ViewerData
        {
            get { return TheDocument.ViewerData; }
            set { TheDocument.ViewerData = value; }
        }

        public object[] GetNavigationPath(BCNavigationView view)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            // The raw navigation path from the document goes through Utils.ConvertStringArray
            // before it is returned as an object array.
            return Utils.ConvertStringArray(TheDocument.get_NavigationPath(view.TheNavigationView));
        }

        /// <summary>
        /// The workflow, versionable and retention helpers are each created on first access with
        /// this document. The same instance is then reused for the life of this wrapper.
        /// </summary>
        private BCDocumentWorkflow _workflow;
        public BCDocumentWorkflow Workflow
        {
            get
            {
                if (_workflow == null)
                    _workflow = new BCDocumentWorkflow(this);
                return _workflow;
            }
        }

        private BCVersionable _versionable;
        public BCVersionable Versionable
        {
            get
            {
                if (_versionable == null)
                    _versionable = new BCVersionable(this);
                return _versionable;
            }
        }

        private BCRetentionControl _retention;
        public BCRetentionControl Retention
        {
            get
            {
                if (_retention == null)
                    _retention = new BCRetentionControl(this);
                return _retention;
            }
        }

        /// <summary>
        /// Selects which stream of the document the stream methods work on. AMStorageFromStreamKind
        /// maps each named value to a storage object.
        /// </summary>
        public enum StreamKind
        {
            Default,
            Content,
            Redlines,
            Thumbnail,
            WorkflowLog,
            Rendition,
            RenditionRedlines,
            HotSpots,
            PDFTronXOD,
            DrawingLayout,
            OrgRendition,
            // Names the vault module (009) uses.
            XOD = PDFTronXOD,
            cdstrContent = Content
        }

        /// <summary>
        /// Default and Content give a null storage. Redlines, Thumbnail, Rendition and
        /// RenditionRedlines come from dedicated IAMDocument14 properties. The remaining kinds are
        /// looked up by fixed storage names on the class of the persisted object.
        /// </summary>
        private AMStorage AMStorageFromStreamKind(IAMDocument14 doc14, StreamKind WhichStream)
        {
            switch (WhichStream)
            {
                case StreamKind.Default:
                case StreamKind.Content:
                    return null;
                case StreamKind.Redlines:
                    return doc14.RedlineStorage;
                case StreamKind.Thumbnail:
                    return doc14.ThumbnailStorage;
                case StreamKind.Rendition:
                    return doc14.RenditionStorage;
                case StreamKind.RenditionRedlines:
                    return doc14.RenditionRedlinesStorage;
                default:
                    {
                        // The holder and its class are disposed by the using blocks once the named
                        // storage has been fetched, so only the returned storage reaches the
                        // caller.
                        IAMObject holder = Utils.QueryInterface<IPersistAMObject>(doc14).AMObject;
                        using ((IDisposable)holder)
                        {
                            AMClass amc = holder.Class;
                            using ((IDisposable)amc)
                            {
                                switch (WhichStream)
                                {
                                    case StreamKind.WorkflowLog:
                                        return amc.GetStorageWithName("LOG");
                                    case StreamKind.HotSpots:
                                        return amc.GetStorageWithName("AsTag");
                                    case StreamKind.PDFTronXOD:
                                        return amc.GetStorageWithName("PDFTRONXOD");
                                    case StreamKind.DrawingLayout:
                                        return amc.GetStorageWithName("MultiTB");
                                    case StreamKind.OrgRendition:
                                        return amc.GetStorageWithName("REND");
                                }
                            }
                        }
                        // Every named StreamKind is handled by one of the two switches, so this
                        // throw is reached only for a value outside the enum, such as
                        // (StreamKind)42. It runs after the holder and class have been fetched and
                        // disposed.
                        throw new ArgumentException("Invalid stream kind", "WhichStream");
                    }
            }
        }

        /// <summary>
        /// With the defaults, this asks for the relative path of the Default stream, which maps to
        /// a null storage.
        /// </summary>
        public string GetStreamPath(StreamKind WhichStream = StreamKind.Default, bool RelativePath = true)
        {
            var doc14 = Utils.QueryInterface<IAMDocument14>(TheDocument);
            return doc14.GetStreamPath(
                AMStorageFromStreamKind(doc14, WhichStream),
                RelativePath
                );
        }

        /// <summary>
        /// The size flag is false here and the two size words are thrown away. Use the overload
        /// with StreamSize when the size is needed.
        /// </summary>
        public string GetStreamInfo(out bool StreamExists, StreamKind WhichStream = StreamKind.Default, bool RelativePath = true)
        {
            // Must be assigned before the call because it is passed by ref to the interop method,
            // which may overwrite it.
            StreamExists = false;
            var doc14 = Utils.QueryInterface<IAMDocument14>(TheDocument);
            int StreamSizeLSW = 0;
            int StreamSizeMSW = 0;
            return doc14.GetStreamInfo(
                AMStorageFromStreamKind(doc14, WhichStream),
                RelativePath,
                true,
                ref StreamExists,
                false,
                ref StreamSizeLSW,
                ref StreamSizeMSW
                );
        }

        /// <summary>
        /// Same call as the overload above, except that the size flag is true and the two 32-bit
        /// halves the callee returns are combined into StreamSize.
        /// </summary>
        public string GetStreamInfo(out bool StreamExists, out long StreamSize, StreamKind WhichStream = StreamKind.Default, bool RelativePath = true)
        {
            StreamExists = false;
            var doc14 = Utils.QueryInterface<IAMDocument14>(TheDocument);
            int StreamSizeLSW = 0;
            int StreamSizeMSW = 0;
            string retval = doc14.GetStreamInfo(
                 AMStorageFromStreamKind(doc14, WhichStream),
                 RelativePath,
                 true,
                 ref StreamExists,
                 true,
                 ref StreamSizeLSW,
                 ref StreamSizeMSW
                 );
            // The low word is cast to UInt32 so it is not sign-extended. For example, MSW 1 and
            // LSW -1 (0xFFFFFFFF) give 0x1FFFFFFFF = 8589934591, whereas an Int64 widening of -1
            // would fill the high half and yield -1.
            StreamSize = ((Int64)StreamSizeMSW << 32) | ((UInt32)StreamSizeLSW);
            return retval;
        }

        public string ForgeID
        {
            get
            {
                // The getter and the setter each query IAMDocument16 separately, so nothing from
                // that interface is cached on the wrapper.
                IAMDocument16 doc = Utils.QueryInterface<IAMDocument16>(TheDocument);
                return doc.ForgeID;
            }
            set
            {
                IAMDocument16 doc = Utils.QueryInterface<IAMDocument16>(TheDocument);
                doc.ForgeID = value;
            }
        }
    }
}
