using System;
using System.Reflection;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Provides access to versionable documents.
    /// </summary>
    public class BCVersionable
    {
        /// <summary>
        /// The versionable interface is queried once in the constructor and cached, unlike the
        /// workflow wrapper.
        /// </summary>
        private readonly IAMVersionable5 _theVersionable;
        private BCRepository _repository;
        private readonly BCDocument _document;

        /// <summary>
        /// Access fails once the owning document is disposed, since the cached interface would then
        /// be stale.
        /// </summary>
        internal IAMVersionable5 TheVersionable
        {
            get
            {
                if (_document.IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                return _theVersionable;
            }
        }

        internal BCVersionable(BCDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            _document = document;
            _theVersionable = Utils.QueryInterface<IAMVersionable5>(_document.TheDocument);
        }

        /// <summary>
        /// Gets the AMDocumentRepository object that represents the repository in which this version of the document resides.
        /// </summary>
        public BCRepository Repository
        {
            get
            {
                if (_repository == null)
                {
                    // A separate repository wrapper is created lazily around the document's own
                    // repository, with its own tracer and the false flag passed as given.
                    _repository = new BCRepository((IAMDocumentRepository) _document.TheDocument.Repository, new ComTracer(), false);
                    // Registered with the document repository's tracer so its lifetime is tracked
                    // along with that repository.
                    _document.Repository.ObjectTracer.Add(_repository);
                }
                return _repository;
            }
        }

        /// <summary>
        /// The document.
        /// </summary>
        public BCDocument Document
        {
            get { return _document; }
        }

        /// <summary>
        /// Begins a draft version.
        /// </summary>
        /// <returns>A string containing the version number of the new draft.</returns>
        public string BeginDraftVersion()
        {
            // The server hands back the number of the new draft through an out parameter.
            string nextVersionNumber;
            TheVersionable.BeginDraftVersion(out nextVersionNumber);
            return nextVersionNumber;
        }

        /// <summary>
        /// Begins a draft version with the specified comment.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>A string containing the version number of the new draft.</returns>
        /// <remarks ERef="Foundation-2604">A workflow transition occurs if this call succeeds.</remarks>
        public string BeginDraftVersion(string message)
        {
            string nextVersionNumber;
            TheVersionable.BeginDraftVersionWithComment(message, out nextVersionNumber);
            return nextVersionNumber;
        }

        /// <summary>
        /// Returns <c>true</c> if the document can be revised, <c>false</c> otherwise.
        /// </summary>
        public bool CanRevise
        {
            get { return TheVersionable.CanRevise; }
        }

        /// <summary>
        /// Gets the current context path (repository name and database name) of the document's location.
        /// </summary>
        public string ContextPath
        {
            get { return TheVersionable.ContextPath; }
        }

        /// <summary>
        /// Gets the workpackage in which the document version currently resides or null if the document is not in a workpackage.
        /// </summary>
        public BCWorkPackage CurrentWorkPackage
        {
            get
            {
                AMWorkPackage cwp = TheVersionable.CurrentWorkPackage;
                if (cwp == null)
                {
                    return null;
                }
                return Document.Repository.GetWrapper<BCWorkPackage>(cwp);
            }
        }

        /// <summary>
        /// Gets the ending date and time of the current version's effectivity period.
        /// </summary>
        public DateTime EffectivityEnd
        {
            get { return TheVersionable.EffectivityEnd; }
        }

        /// <summary>
        /// Gets the starting date and time of the current version's effectivity period.
        /// </summary>
        public DateTime EffectivityStart
        {
            get { return TheVersionable.EffectivityStart; }
        }

        /// <summary>
        /// Ends a draft version.
        /// </summary>
        public void EndDraftVersion()
        {
            // The plain overload ends the draft with the standard end-draft flag and no message.
            EndDraftVersion(EndDraftVersionFlags.eEndDraft, null);
        }

        /// <summary>
        /// Ends a draft version using the specified flags.
        /// </summary>
        /// <param name="flags">The flags.</param>
        public void EndDraftVersion(EndDraftVersionFlags flags)
        {
            EndDraftVersion(flags, null);
        }

        /// <summary>
        /// Ends a draft version using the specified flags with the specified comment.
        /// </summary>
        /// <param name="flags">The flags.</param>
        /// <param name="message">The message.</param>
        /// <remarks ERef="Foundation-2604">A workflow transition occurs if this call succeeds.</remarks>
        public void EndDraftVersion(EndDraftVersionFlags flags, string message)
        {
            // The flags are passed to the server as their integer value.
            TheVersionable.EndDocumentDraftVersion((int) flags, message);
        }

        /// <summary>
        /// Freezes the document version.
        /// </summary>
        public void Freeze()
        {
            TheVersionable.Freeze();
        }

        /// <summary>
        /// Returns <c>true</c> if the document is in any workpackage (extracted), <c>false</c> otherwise.
        /// </summary>
        public bool InAnyWorkPackage
        {
            get { return TheVersionable.InAnyWorkPackage; }
        }

        /// <summary>
        /// Returns <c>true</c> if the document version is under revision by the current user, <c>false</c> otherwise.
        /// </summary>
        public bool InCurrentWorkPackage
        {
            get { return TheVersionable.InCurrentWorkPackage; }
        }

        /// <summary>
        /// Returns <c>true</c> if the document is in a subpackage of the current workpackage, <c>false</c> otherwise.
        /// </summary>
        public bool InSubWorkPackage
        {
            get { return TheVersionable.InSubWorkPackage; }
        }

        /// <summary>
        /// Returns <c>true</c> if the document is frozen, <c>false</c> otherwise.
        /// </summary>
        public bool IsFrozen
        {
            get { return TheVersionable.IsFrozen; }
        }

        /// <summary>
        /// Returns <c>true</c> if this version of the document is under revision by anyone, <c>false</c> otherwise.
        /// </summary>
        public bool IsUnderRevisionByAnyone
        {
            get { return TheVersionable.IsUnderRevisionByAnyone; }
        }

        /// <summary>
        /// Moves the document version to the specified worklist.
        /// </summary>
        /// <param name="destWorklist">The destination worklist.</param>
        /// <param name="message">The optional message.</param>
        public void MoveDocumentToWorklist(BCWorkList destWorklist, string message)
        {
            if (destWorklist == null)
            {
                throw new ArgumentNullException("destWorklist");
            }
            TheVersionable.MoveDocumentToWorklist((AMWorkList) destWorklist.TheWorkList, message);
        }

        /// <summary>
        /// Gets the version number that will assigned to the next submitted version of this document if submitted locally (in connected mode).
        /// </summary>
        /// <remarks>
        /// This property is applicable only if auto numbering is enabled for the version number property definition.
        /// </remarks>
        public string NextSubmittedVersionNr
        {
            get { return TheVersionable.NextSubmittedVersionNr; }
        }

        /// <summary>
        /// Gets the user's repository context path or an empty string if none was specified.
        /// </summary>
        public string RepositoryContextPath
        {
            get { return TheVersionable.RepositoryContextPath; }
        }

        /// <summary>
        /// Restores a document version.
        /// </summary>
        /// <param name="revision">The version of the document to be restored.</param>
        public void RestoreVersion(BCVersionable revision)
        {
            if (revision == null)
            {
                throw new ArgumentNullException("revision");
            }
            // The other version's interface is used as the restore source; the argument itself is
            // checked for disposal through its accessor.
            TheVersionable.RestoreVersion((IAMVersionable) revision.TheVersionable);
        }

        /// <summary>
        /// Gets the day and time that the document version was submitted.
        /// </summary>
        public DateTime SubmitDateTime
        {
            get { return TheVersionable.SubmitDateTime; }
        }

        /// <summary>
        /// Gets the user name of the person who submitted the document version.
        /// </summary>
        public string SubmitPerson
        {
            get { return TheVersionable.SubmitPerson; }
        }

        /// <summary>
        /// Gets the repository context path of the repository to which the document was submitted.
        /// </summary>
        public string SubmitReleaseContext
        {
            get { return TheVersionable.SubmitReleaseContext; }
        }

        /// <summary>
        /// Gets the day and time that the document version was released.
        /// </summary>
        public DateTime SubmitReleaseDateTime
        {
            get { return TheVersionable.SubmitReleaseDateTime; }
        }

        /// <summary>
        /// Gets the name of the user who released this version of the document.
        /// </summary>
        public string SubmitReleasePerson
        {
            get { return TheVersionable.SubmitReleasePerson; }
        }

        /// <summary>
        /// Gets the user name of the user under whose work list the document version was submitted.
        /// </summary>
        public string SubmittedFromWLOf
        {
            get { return TheVersionable.SubmittedFromWLOf; }
        }

        /// <summary>
        /// Gets the user name of the user who has the version of the document under revision.
        /// </summary>
        public string UnderRevisionBy
        {
            get { return TheVersionable.UnderRevisionBy; }
        }

        /// <summary>
        /// Returns <c>true</c> if the version of the document is under revision by the logged-on user, <c>false</c> otherwise.
        /// </summary>
        public bool UnderRevisionByMe
        {
            get { return TheVersionable.UnderRevisionByMe; }
        }

        /// <summary>
        /// Gets the number of versions of this document.
        /// </summary>
        public int VersionCount
        {
            get { return TheVersionable.VersionCount; }
        }

        /// <summary>
        /// Gets the unique ID of the document version.
        /// </summary>
        public string VersionID
        {
            get { return TheVersionable.VersionID; }
        }

        /// <summary>
        /// Gets or sets the name of the document's version.
        /// </summary>
        /// <value>The name of the document's version.</value>
        /// <remarks>
        /// To make a document modifiable, you must call <tt>IAMDocumentWorkFlow2/Document.EditObject</tt>.
        /// </remarks>
        public string VersionName
        {
            get { return TheVersionable.VersionName; }
            set { TheVersionable.VersionName = value; }
        }

        /// <summary>
        /// Gets or sets the version number.
        /// </summary>
        /// <value>The version number.</value>
        /// <remarks>
        /// To make a document modifiable, you must call <tt>IAMDocumentWorkFlow2/Document.EditObject</tt>.
        /// </remarks>
        public string VersionNr
        {
            get { return TheVersionable.VersionNr; }
            set { TheVersionable.VersionNr = value; }
        }

        /// <summary>
        /// Gets a collection of all versions of the document.
        /// </summary>
        public BCReadOnlyCollection<BCDocument> Versions
        {
            get
            {
                // Using v6, if available.
                IAMVersionable6 v6 = Utils.QueryInterface<IAMVersionable6>(TheVersionable, false);
                // The newer interface is optional; the query passes false, so a null result
                // selects the fallback instead of throwing.
                if (v6 != null)
                {
                    try
                    {
                        // Any failure of the newer call is swallowed and falls back to the older
                        // Versions property.
                        return new BCReadOnlyCollection<BCDocument>(v6.VersionsEx, Document.Repository.GetWrapperFactory<BCDocument>());
                    }
                    catch (Exception)
                    {
                        // Do nothing.
                    }
                }

                // Get the default version of the result.
                return new BCReadOnlyCollection<BCDocument>(TheVersionable.Versions, Document.Repository.GetWrapperFactory<BCDocument>());
            }
        }

        /// <summary>
        /// Gets a collection of all versions of the document.
        /// </summary>
        /// <param name="propertyDefIDsOrFullNames">The fully qualified string IDs or full names of the property definitions or <c>Missing.Value</c>, the default value, if you don’t want to specify any property definitions.</param>
        /// <param name="flags">The flags.</param>
        /// <remarks>
        /// Before the document is actually returned, the property definitions specified in the PropertyDefArray parameter are retrieved for each document version. Specifying these property definitions improves performance when accessing the properties of a document version collection because subsequent property accesses do not trigger an SQL query each.
        /// </remarks>
        public BCReadOnlyCollection<BCDocument> VersionsEx(System.Collections.Generic.IEnumerable<string> propertyDefIDsOrFullNames = null, PropertyDefFlags flags = PropertyDefFlags.eFailIfPDNotFound)
        {
            // Missing.Value tells the COM call the optional property list was omitted, which
            // differs from passing null.
            object missingValue = Missing.Value;
            // With no names given, no property definitions are preloaded.
            object propertyDefs = (propertyDefIDsOrFullNames != null) ? Utils.ConvertCollectionToArray(propertyDefIDsOrFullNames) : missingValue;
            // Requires the ninth versionable interface; the flags are passed as their integer
            // value.
            return new BCReadOnlyCollection<BCDocument>(Utils.QueryInterface<IAMVersionable9>(TheVersionable).get_VersionsEx2(ref propertyDefs, (int) flags), Document.Repository.GetWrapperFactory<BCDocument>());
        }

        /// <summary>
        /// Gets a collection of all versions of the document.
        /// </summary>
        /// <param name="propertyDefs">The property defs.</param>
        /// <remarks>
        /// Before the document is actually returned, the property definitions specified in the PropertyDefArray parameter are retrieved for each document version. Specifying these property definitions improves performance when accessing the properties of a document version collection because subsequent property accesses do not trigger an SQL query each.
        /// </remarks>
        public BCReadOnlyCollection<BCDocument> VersionsEx(BCCollectionBase<BCPropertyDef> propertyDefs)
        {
            object missingValue = Missing.Value;
            // The wrapped COM collection is passed as is, instead of an array of names.
            object propertyDefsArray = (propertyDefs != null) ? propertyDefs.TheCollectionBase : missingValue; 
            // The flag is fixed at 1 here, unlike the other overload which takes the flags from
            // the caller.
            return new BCReadOnlyCollection<BCDocument>(Utils.QueryInterface<IAMVersionable9>(TheVersionable).get_VersionsEx2(ref propertyDefsArray, 1), Document.Repository.GetWrapperFactory<BCDocument>());
        }

        /// <summary>
        /// Gets the user name of the user who created the working version of this object in the workgroup database.
        /// </summary>
        public string WCCreatedBy
        {
            get { return TheVersionable.WCCreatedBy; }
        }

        /// <summary>
        /// Gets the name, if any, of the workpackage in which the document version is currently being revised.
        /// </summary>
        public string WorkPackageName
        {
            get { return TheVersionable.WorkPackageName; }
        }

        /// <summary>
        /// Gets the context path in which a document version resides or empty string if not relevant.
        /// </summary>
        public string WorkPackagePath
        {
            get { return TheVersionable.WorkPackagePath; }
        }
    }
}
