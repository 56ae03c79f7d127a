// Completion delegates and event-args of the generated ICWebAccessService client (the generated file lacked them); one pair per operation, as wsdl.exe writes them.
namespace IXMEFEN.MeridianEdm.Domain.WebAccessService {
    /// <summary>
    /// Subscribers get the sender and these args. The error and cancel flag given to the
    /// constructor are kept by the base AsyncCompletedEventArgs, so Error, Cancelled and UserState
    /// can be read without touching the results.
    /// </summary>
    public delegate void PublishedLocationsCompletedEventHandler(object sender, PublishedLocationsCompletedEventArgs e);
    public partial class PublishedLocationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// The operation's outputs by position. The constructor stores the array it is given, not a
        /// copy, so a later change to that array by its creator shows through the properties.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Internal, so only code in this assembly builds the args. Exception, cancelled and
        /// userState go straight to the base class, and the results array is kept as it is.
        /// </summary>
        internal PublishedLocationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Each read first calls RaiseExceptionIfNecessary, which throws a
        /// TargetInvocationException wrapping Error when the call failed and an
        /// InvalidOperationException when it was cancelled; only after that is slot 0 cast to
        /// PublishedLocation[]. A null slot reads as null, and a slot holding another type throws
        /// InvalidCastException.
        /// </summary>
        public PublishedLocation[] Result { get { this.RaiseExceptionIfNecessary(); return ((PublishedLocation[])(this.results[0])); } }
    }
    /// <summary>
    /// LocationInfo has a single output, so its args expose one property over slot 0.
    /// </summary>
    public delegate void LocationInfoCompletedEventHandler(object sender, LocationInfoCompletedEventArgs e);
    public partial class LocationInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal LocationInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to one PublishedLocationInfo, not an array. Like every property in these
        /// args, it checks error and cancellation again on each read, not once.
        /// </summary>
        public PublishedLocationInfo Result { get { this.RaiseExceptionIfNecessary(); return ((PublishedLocationInfo)(this.results[0])); } }
    }
    /// <summary>
    /// RedlineLayerDefinitionsURL gives one string output.
    /// </summary>
    public delegate void RedlineLayerDefinitionsURLCompletedEventHandler(object sender, RedlineLayerDefinitionsURLCompletedEventArgs e);
    public partial class RedlineLayerDefinitionsURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal RedlineLayerDefinitionsURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Casting null to string succeeds, so an empty slot 0 reads as null instead of throwing.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// Search puts four outputs in the results array, and QuickSearch, YourWorklist,
    /// BrowseFolderContents and CollectionDocuments use the same types in the same four slots.
    /// </summary>
    public delegate void SearchCompletedEventHandler(object sender, SearchCompletedEventArgs e);
    public partial class SearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The array must hold at least four entries for all four properties to read. With only two
        /// entries, Result and SessionID still work but TotalCount throws IndexOutOfRangeException.
        /// </summary>
        internal SearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result reads slot 0, SessionID slot 1, TotalCount slot 2 and pPropertyDefs slot 3. No
        /// property depends on another, so any one can be read alone.
        /// </summary>
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// This is an unboxing, so slot 2 must hold a boxed uint. A boxed int, even 5, throws
        /// InvalidCastException, and null throws NullReferenceException, where the reference-typed
        /// slots read null as null.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// QuickSearch has the same four-slot layout as Search: browse infos, session id, total count,
    /// property definitions.
    /// </summary>
    public delegate void QuickSearchCompletedEventHandler(object sender, QuickSearchCompletedEventArgs e);
    public partial class QuickSearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal QuickSearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// Slot 2 must be a boxed uint here too. Null or another numeric type throws instead of
        /// converting.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// YourWorklist uses the four-slot layout of Search as well.
    /// </summary>
    public delegate void YourWorklistCompletedEventHandler(object sender, YourWorklistCompletedEventArgs e);
    public partial class YourWorklistCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal YourWorklistCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is the FSObjectBrowseInfo array. Reading it after a failed or cancelled call
        /// throws before any cast is tried.
        /// </summary>
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// FolderContents keeps the four-slot layout, but its first output has a different element type
    /// from Search's.
    /// </summary>
    public delegate void FolderContentsCompletedEventHandler(object sender, FolderContentsCompletedEventArgs e);
    public partial class FolderContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal FolderContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to FSObject[] where Search uses FSObjectBrowseInfo[]. Slots 1 to 3 carry
        /// the same types as Search.
        /// </summary>
        public FSObject[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObject[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// TotalCount unboxes slot 2 as uint, as in the other four-slot args.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// BrowseFolderContents matches Search slot for slot.
    /// </summary>
    public delegate void BrowseFolderContentsCompletedEventHandler(object sender, BrowseFolderContentsCompletedEventArgs e);
    public partial class BrowseFolderContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal BrowseFolderContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 must be an FSObjectBrowseInfo array, and the other three properties read slots 1
        /// to 3 with the Search types.
        /// </summary>
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// UpdateFSObjectBrowseInfo returns a single item.
    /// </summary>
    public delegate void UpdateFSObjectBrowseInfoCompletedEventHandler(object sender, UpdateFSObjectBrowseInfoCompletedEventArgs e);
    public partial class UpdateFSObjectBrowseInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateFSObjectBrowseInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to one FSObjectBrowseInfo, not an array like the browse operations.
        /// </summary>
        public FSObjectBrowseInfo Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo)(this.results[0])); } }
    }
    /// <summary>
    /// HybridParts has two outputs and no session id or count.
    /// </summary>
    public delegate void HybridPartsCompletedEventHandler(object sender, HybridPartsCompletedEventArgs e);
    public partial class HybridPartsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal HybridPartsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result reads slot 0 as an FSObjectBrowseInfo array.
        /// </summary>
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        /// <summary>
        /// pPropertyDefs sits in slot 1 here, not slot 3 as in Search, because HybridParts has no
        /// SessionID or TotalCount. A two-entry array is enough.
        /// </summary>
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[1])); } }
    }
    /// <summary>
    /// IncomingDocuments has four outputs, but in a different order from Search.
    /// </summary>
    public delegate void IncomingDocumentsCompletedEventHandler(object sender, IncomingDocumentsCompletedEventArgs e);
    public partial class IncomingDocumentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal IncomingDocumentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 holds Document[], slot 1 the session id and slot 2 a DocumentInfo.
        /// </summary>
        public Document[] Result { get { this.RaiseExceptionIfNecessary(); return ((Document[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// DocumentInformation takes slot 2, so TotalCount is read from slot 3.
        /// </summary>
        public DocumentInfo DocumentInformation { get { this.RaiseExceptionIfNecessary(); return ((DocumentInfo)(this.results[2])); } }
        /// <summary>
        /// Unboxes slot 3 as uint. A null or differently typed slot throws, and the array needs
        /// four entries for this property.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[3])); } }
    }
    /// <summary>
    /// OutgoingDocuments has the same layout as IncomingDocuments.
    /// </summary>
    public delegate void OutgoingDocumentsCompletedEventHandler(object sender, OutgoingDocumentsCompletedEventArgs e);
    public partial class OutgoingDocumentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal OutgoingDocumentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 holds the Document array, with SessionID, DocumentInformation and TotalCount in
        /// slots 1 to 3 as in IncomingDocuments.
        /// </summary>
        public Document[] Result { get { this.RaiseExceptionIfNecessary(); return ((Document[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public DocumentInfo DocumentInformation { get { this.RaiseExceptionIfNecessary(); return ((DocumentInfo)(this.results[2])); } }
        /// <summary>
        /// TotalCount is in slot 3 here too, behind DocumentInformation.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[3])); } }
    }
    /// <summary>
    /// PropertiesURL is one of the operations whose only output is a string in slot 0, along with
    /// ThumbnailURL, RedlinesURL, AMViewXURL and AMViewXDocumentInfoURL.
    /// </summary>
    public delegate void PropertiesURLCompletedEventHandler(object sender, PropertiesURLCompletedEventArgs e);
    public partial class PropertiesURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal PropertiesURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Throws first if the call failed or was cancelled, then reads slot 0 as a string.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// ThumbnailURL has one string output.
    /// </summary>
    public delegate void ThumbnailURLCompletedEventHandler(object sender, ThumbnailURLCompletedEventArgs e);
    public partial class ThumbnailURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal ThumbnailURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is read as a string; null passes through as null.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// RedlinesURL has one string output.
    /// </summary>
    public delegate void RedlinesURLCompletedEventHandler(object sender, RedlinesURLCompletedEventArgs e);
    public partial class RedlinesURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal RedlinesURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to string after the error and cancel check.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// AMViewXURL has one string output.
    /// </summary>
    public delegate void AMViewXURLCompletedEventHandler(object sender, AMViewXURLCompletedEventArgs e);
    public partial class AMViewXURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AMViewXURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Reads slot 0 as a string.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// AMViewXDocumentInfoURL has one string output.
    /// </summary>
    public delegate void AMViewXDocumentInfoURLCompletedEventHandler(object sender, AMViewXDocumentInfoURLCompletedEventArgs e);
    public partial class AMViewXDocumentInfoURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AMViewXDocumentInfoURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to string, and reading it throws if the operation failed or was
        /// cancelled.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// DocumentProperties has two outputs.
    /// </summary>
    public delegate void DocumentPropertiesCompletedEventHandler(object sender, DocumentPropertiesCompletedEventArgs e);
    public partial class DocumentPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result is a string array in slot 0.
        /// </summary>
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
        /// <summary>
        /// A DocumentInfo is read from slot 1, so the array needs two entries before this property
        /// can be read.
        /// </summary>
        public DocumentInfo DocumentInformation { get { this.RaiseExceptionIfNecessary(); return ((DocumentInfo)(this.results[1])); } }
    }
    /// <summary>
    /// DocumentPropertiesByPropertySet has the same two-slot layout as DocumentProperties.
    /// </summary>
    public delegate void DocumentPropertiesByPropertySetCompletedEventHandler(object sender, DocumentPropertiesByPropertySetCompletedEventArgs e);
    public partial class DocumentPropertiesByPropertySetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentPropertiesByPropertySetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 holds a string array and slot 1 a DocumentInfo.
        /// </summary>
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
        public DocumentInfo DocumentInformation { get { this.RaiseExceptionIfNecessary(); return ((DocumentInfo)(this.results[1])); } }
    }
    /// <summary>
    /// SaveDocumentProperties returns only the document information.
    /// </summary>
    public delegate void SaveDocumentPropertiesCompletedEventHandler(object sender, SaveDocumentPropertiesCompletedEventArgs e);
    public partial class SaveDocumentPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SaveDocumentPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocumentInfo. This DocumentInfo is in slot 0, where DocumentProperties
        /// puts it in slot 1.
        /// </summary>
        public DocumentInfo Result { get { this.RaiseExceptionIfNecessary(); return ((DocumentInfo)(this.results[0])); } }
    }
    /// <summary>
    /// PropertySetInfo returns a string and property definitions.
    /// </summary>
    public delegate void PropertySetInfoCompletedEventHandler(object sender, PropertySetInfoCompletedEventArgs e);
    public partial class PropertySetInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal PropertySetInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result is the string in slot 0.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        /// <summary>
        /// pPropertyDefs is read from slot 1 as a PropertyDef array, so a two-entry results array
        /// is required.
        /// </summary>
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[1])); } }
    }
    /// <summary>
    /// PropertiesInfo returns only property definitions.
    /// </summary>
    public delegate void PropertiesInfoCompletedEventHandler(object sender, PropertiesInfoCompletedEventArgs e);
    public partial class PropertiesInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal PropertiesInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// The PropertyDef array is in slot 0 here, not in a trailing slot as in the browse and
        /// set-info args.
        /// </summary>
        public PropertyDef[] Result { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[0])); } }
    }
    /// <summary>
    /// DocumentPrivileges returns a bool array.
    /// </summary>
    public delegate void DocumentPrivilegesCompletedEventHandler(object sender, DocumentPrivilegesCompletedEventArgs e);
    public partial class DocumentPrivilegesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentPrivilegesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to bool[]. A null slot reads as null, so a caller must check for null
        /// before reading the array's length or entries.
        /// </summary>
        public bool[] Result { get { this.RaiseExceptionIfNecessary(); return ((bool[])(this.results[0])); } }
    }
    /// <summary>
    /// DocumentPrivilegesForUser has the same one-slot bool array output as DocumentPrivileges.
    /// </summary>
    public delegate void DocumentPrivilegesForUserCompletedEventHandler(object sender, DocumentPrivilegesForUserCompletedEventArgs e);
    public partial class DocumentPrivilegesForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentPrivilegesForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Reads slot 0 as bool[] after the error and cancel check.
        /// </summary>
        public bool[] Result { get { this.RaiseExceptionIfNecessary(); return ((bool[])(this.results[0])); } }
    }
    /// <summary>
    /// ObjectPropertiesByPropertySet returns only a string array, without the DocumentInfo that
    /// DocumentPropertiesByPropertySet adds.
    /// </summary>
    public delegate void ObjectPropertiesByPropertySetCompletedEventHandler(object sender, ObjectPropertiesByPropertySetCompletedEventArgs e);
    public partial class ObjectPropertiesByPropertySetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal ObjectPropertiesByPropertySetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to string[].
        /// </summary>
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
    }
    /// <summary>
    /// ObjectRoutedProperty returns a string and one property definition.
    /// </summary>
    public delegate void ObjectRoutedPropertyCompletedEventHandler(object sender, ObjectRoutedPropertyCompletedEventArgs e);
    public partial class ObjectRoutedPropertyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal ObjectRoutedPropertyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result is the string in slot 0.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        /// <summary>
        /// pPropertyDef reads slot 1 as a single PropertyDef, not an array like the pPropertyDefs
        /// properties.
        /// </summary>
        public PropertyDef pPropertyDef { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef)(this.results[1])); } }
    }
    /// <summary>
    /// SaveObjectProperties has no outputs, so its handler takes the plain AsyncCompletedEventArgs
    /// and it has no args class or results array. A subscriber has to check Error and Cancelled
    /// itself, since no property read will throw for it.
    /// </summary>
    public delegate void SaveObjectPropertiesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// AllUsers returns a user list and an index.
    /// </summary>
    public delegate void AllUsersCompletedEventHandler(object sender, AllUsersCompletedEventArgs e);
    public partial class AllUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AllUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result reads slot 0 as a UserInfo array.
        /// </summary>
        public UserInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((UserInfo[])(this.results[0])); } }
        /// <summary>
        /// nIndexOfYou unboxes slot 1 as int. Null throws NullReferenceException and a boxed long
        /// or uint throws InvalidCastException.
        /// </summary>
        public int nIndexOfYou { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }
    /// <summary>
    /// CurrentUser returns a single user.
    /// </summary>
    public delegate void CurrentUserCompletedEventHandler(object sender, CurrentUserCompletedEventArgs e);
    public partial class CurrentUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CurrentUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to one UserInfo, not an array like AllUsers.
        /// </summary>
        public UserInfo Result { get { this.RaiseExceptionIfNecessary(); return ((UserInfo)(this.results[0])); } }
    }
    /// <summary>
    /// WFStateTodoPersons has the same two-slot layout as AllUsers.
    /// </summary>
    public delegate void WFStateTodoPersonsCompletedEventHandler(object sender, WFStateTodoPersonsCompletedEventArgs e);
    public partial class WFStateTodoPersonsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal WFStateTodoPersonsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 holds the UserInfo array.
        /// </summary>
        public UserInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((UserInfo[])(this.results[0])); } }
        /// <summary>
        /// Slot 1 must be a boxed int for nIndexOfYou to read.
        /// </summary>
        public int nIndexOfYou { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }
    /// <summary>
    /// AvailableWFStates returns an int.
    /// </summary>
    public delegate void AvailableWFStatesCompletedEventHandler(object sender, AvailableWFStatesCompletedEventArgs e);
    public partial class AvailableWFStatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AvailableWFStatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Unboxes slot 0 as int, so an empty slot throws NullReferenceException instead of reading
        /// as zero.
        /// </summary>
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    /// <summary>
    /// ChangeWFState returns a string.
    /// </summary>
    public delegate void ChangeWFStateCompletedEventHandler(object sender, ChangeWFStateCompletedEventArgs e);
    public partial class ChangeWFStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal ChangeWFStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to string after the error and cancel check.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// SetWFTodoPerson and the four delegates below it have no outputs, so they use the base
    /// AsyncCompletedEventArgs and carry no results array.
    /// </summary>
    public delegate void SetWFTodoPersonCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetWorkflowTodoPersonsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetWorkflowTodoPersonsForStateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// As with the other no-output handlers, only Error, Cancelled and UserState report the
    /// outcome.
    /// </summary>
    public delegate void SetWFManagerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetWorkflowManagersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// WorkflowManagers returns one DocWFStateInfo.
    /// </summary>
    public delegate void WorkflowManagersCompletedEventHandler(object sender, WorkflowManagersCompletedEventArgs e);
    public partial class WorkflowManagersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal WorkflowManagersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWFStateInfo.
        /// </summary>
        public DocWFStateInfo Result { get { this.RaiseExceptionIfNecessary(); return ((DocWFStateInfo)(this.results[0])); } }
    }
    /// <summary>
    /// WorkflowTodoPersons also returns one DocWFStateInfo.
    /// </summary>
    public delegate void WorkflowTodoPersonsCompletedEventHandler(object sender, WorkflowTodoPersonsCompletedEventArgs e);
    public partial class WorkflowTodoPersonsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal WorkflowTodoPersonsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Reads slot 0 as DocWFStateInfo. The value type is the same as WorkflowManagers, but the
        /// results come from a different operation.
        /// </summary>
        public DocWFStateInfo Result { get { this.RaiseExceptionIfNecessary(); return ((DocWFStateInfo)(this.results[0])); } }
    }
    /// <summary>
    /// WFStateInfo returns a user list and an index.
    /// </summary>
    public delegate void WFStateInfoCompletedEventHandler(object sender, WFStateInfoCompletedEventArgs e);
    public partial class WFStateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal WFStateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is read as a UserInfo array.
        /// </summary>
        public UserInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((UserInfo[])(this.results[0])); } }
        /// <summary>
        /// nIndexOfCurrentToDoPerson unboxes slot 1 as int, so it throws when that slot is null.
        /// </summary>
        public int nIndexOfCurrentToDoPerson { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }
    /// <summary>
    /// DocumentWorkflowStateInfo returns one DocWFStateInfo.
    /// </summary>
    public delegate void DocumentWorkflowStateInfoCompletedEventHandler(object sender, DocumentWorkflowStateInfoCompletedEventArgs e);
    public partial class DocumentWorkflowStateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentWorkflowStateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWFStateInfo.
        /// </summary>
        public DocWFStateInfo Result { get { this.RaiseExceptionIfNecessary(); return ((DocWFStateInfo)(this.results[0])); } }
    }
    /// <summary>
    /// DocumentWorkflowTransitionInfo returns one DocWFTransitionInfo.
    /// </summary>
    public delegate void DocumentWorkflowTransitionInfoCompletedEventHandler(object sender, DocumentWorkflowTransitionInfoCompletedEventArgs e);
    public partial class DocumentWorkflowTransitionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentWorkflowTransitionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWFTransitionInfo after the error and cancel check.
        /// </summary>
        public DocWFTransitionInfo Result { get { this.RaiseExceptionIfNecessary(); return ((DocWFTransitionInfo)(this.results[0])); } }
    }
    /// <summary>
    /// ExecuteWorkflowTransition returns a string.
    /// </summary>
    public delegate void ExecuteWorkflowTransitionCompletedEventHandler(object sender, ExecuteWorkflowTransitionCompletedEventArgs e);
    public partial class ExecuteWorkflowTransitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal ExecuteWorkflowTransitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is read as a string.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// AvailableWorkflowStates returns WorkflowState entries.
    /// </summary>
    public delegate void AvailableWorkflowStatesCompletedEventHandler(object sender, AvailableWorkflowStatesCompletedEventArgs e);
    public partial class AvailableWorkflowStatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AvailableWorkflowStatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to WorkflowState[], a different type from the DocWorkflowState used by
        /// the document workflow args below.
        /// </summary>
        public WorkflowState[] Result { get { this.RaiseExceptionIfNecessary(); return ((WorkflowState[])(this.results[0])); } }
    }
    /// <summary>
    /// Reroute has no outputs and uses the base AsyncCompletedEventArgs.
    /// </summary>
    public delegate void RerouteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// DocumentWorkflowDefinitions returns a list of definitions.
    /// </summary>
    public delegate void DocumentWorkflowDefinitionsCompletedEventHandler(object sender, DocumentWorkflowDefinitionsCompletedEventArgs e);
    public partial class DocumentWorkflowDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentWorkflowDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWorkflowDefinition[].
        /// </summary>
        public DocWorkflowDefinition[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowDefinition[])(this.results[0])); } }
    }
    /// <summary>
    /// DocumentWorkflowStates returns a list of states.
    /// </summary>
    public delegate void DocumentWorkflowStatesCompletedEventHandler(object sender, DocumentWorkflowStatesCompletedEventArgs e);
    public partial class DocumentWorkflowStatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentWorkflowStatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWorkflowState[].
        /// </summary>
        public DocWorkflowState[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowState[])(this.results[0])); } }
    }
    /// <summary>
    /// WorkflowOfDocument returns one definition and one state.
    /// </summary>
    public delegate void WorkflowOfDocumentCompletedEventHandler(object sender, WorkflowOfDocumentCompletedEventArgs e);
    public partial class WorkflowOfDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal WorkflowOfDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result is a single DocWorkflowDefinition from slot 0.
        /// </summary>
        public DocWorkflowDefinition Result { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowDefinition)(this.results[0])); } }
        /// <summary>
        /// The property named WorkflowState is of type DocWorkflowState, read from slot 1, not the
        /// WorkflowState type that AvailableWorkflowStates returns.
        /// </summary>
        public DocWorkflowState WorkflowState { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowState)(this.results[1])); } }
    }
    /// <summary>
    /// DocumentWorkflowPathInfo returns a state and a transition.
    /// </summary>
    public delegate void DocumentWorkflowPathInfoCompletedEventHandler(object sender, DocumentWorkflowPathInfoCompletedEventArgs e);
    public partial class DocumentWorkflowPathInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentWorkflowPathInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result is the DocWorkflowState in slot 0.
        /// </summary>
        public DocWorkflowState Result { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowState)(this.results[0])); } }
        /// <summary>
        /// TransitionInfo reads slot 1 as one DocWorkflowTransition, so a two-entry results array
        /// is needed.
        /// </summary>
        public DocWorkflowTransition TransitionInfo { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowTransition)(this.results[1])); } }
    }
    /// <summary>
    /// AvailableDocumentWorkflowTransitions returns a list of transitions.
    /// </summary>
    public delegate void AvailableDocumentWorkflowTransitionsCompletedEventHandler(object sender, AvailableDocumentWorkflowTransitionsCompletedEventArgs e);
    public partial class AvailableDocumentWorkflowTransitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AvailableDocumentWorkflowTransitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocWorkflowTransition[].
        /// </summary>
        public DocWorkflowTransition[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocWorkflowTransition[])(this.results[0])); } }
    }
    /// <summary>
    /// AttachHybridPart returns a string.
    /// </summary>
    public delegate void AttachHybridPartCompletedEventHandler(object sender, AttachHybridPartCompletedEventArgs e);
    public partial class AttachHybridPartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AttachHybridPartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is read as a string.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    /// <summary>
    /// DocumentCommands returns a list of commands.
    /// </summary>
    public delegate void DocumentCommandsCompletedEventHandler(object sender, DocumentCommandsCompletedEventArgs e);
    public partial class DocumentCommandsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentCommandsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to Command[].
        /// </summary>
        public Command[] Result { get { this.RaiseExceptionIfNecessary(); return ((Command[])(this.results[0])); } }
    }
    /// <summary>
    /// DocTypes returns a DocType array.
    /// </summary>
    public delegate void DocTypesCompletedEventHandler(object sender, DocTypesCompletedEventArgs e);
    public partial class DocTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocType[].
        /// </summary>
        public DocType[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocType[])(this.results[0])); } }
    }
    /// <summary>
    /// AllDocTypes has the same output type as DocTypes but its own handler and args class.
    /// </summary>
    public delegate void AllDocTypesCompletedEventHandler(object sender, AllDocTypesCompletedEventArgs e);
    public partial class AllDocTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AllDocTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocType[].
        /// </summary>
        public DocType[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocType[])(this.results[0])); } }
    }
    /// <summary>
    /// DocumentTemplates returns a list of templates.
    /// </summary>
    public delegate void DocumentTemplatesCompletedEventHandler(object sender, DocumentTemplatesCompletedEventArgs e);
    public partial class DocumentTemplatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DocumentTemplatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to DocumentTemplate[].
        /// </summary>
        public DocumentTemplate[] Result { get { this.RaiseExceptionIfNecessary(); return ((DocumentTemplate[])(this.results[0])); } }
    }
    /// <summary>
    /// Collections returns a Collection array.
    /// </summary>
    public delegate void CollectionsCompletedEventHandler(object sender, CollectionsCompletedEventArgs e);
    public partial class CollectionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CollectionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to Collection[].
        /// </summary>
        public Collection[] Result { get { this.RaiseExceptionIfNecessary(); return ((Collection[])(this.results[0])); } }
    }
    /// <summary>
    /// CollectionDocuments uses the four-slot layout of Search.
    /// </summary>
    public delegate void CollectionDocumentsCompletedEventHandler(object sender, CollectionDocumentsCompletedEventArgs e);
    public partial class CollectionDocumentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CollectionDocumentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Result, SessionID, TotalCount and pPropertyDefs read slots 0 to 3, so the array needs
        /// four entries.
        /// </summary>
        public FSObjectBrowseInfo[] Result { get { this.RaiseExceptionIfNecessary(); return ((FSObjectBrowseInfo[])(this.results[0])); } }
        public string SessionID { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// TotalCount unboxes slot 2 as uint and throws on null or another numeric type.
        /// </summary>
        public uint TotalCount { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[2])); } }
        public PropertyDef[] pPropertyDefs { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[3])); } }
    }
    /// <summary>
    /// RegisteredSiteCacheServers returns a server list.
    /// </summary>
    public delegate void RegisteredSiteCacheServersCompletedEventHandler(object sender, RegisteredSiteCacheServersCompletedEventArgs e);
    public partial class RegisteredSiteCacheServersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal RegisteredSiteCacheServersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to SiteCacheServer[].
        /// </summary>
        public SiteCacheServer[] Result { get { this.RaiseExceptionIfNecessary(); return ((SiteCacheServer[])(this.results[0])); } }
    }
    /// <summary>
    /// GetStoredPropDefCollection returns only property definitions, as PropertiesInfo does.
    /// </summary>
    public delegate void GetStoredPropDefCollectionCompletedEventHandler(object sender, GetStoredPropDefCollectionCompletedEventArgs e);
    public partial class GetStoredPropDefCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetStoredPropDefCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 is cast to PropertyDef[] after the error and cancel check.
        /// </summary>
        public PropertyDef[] Result { get { this.RaiseExceptionIfNecessary(); return ((PropertyDef[])(this.results[0])); } }
    }
}
