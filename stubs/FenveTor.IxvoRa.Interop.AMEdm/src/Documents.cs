// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): documents.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMBaselineClass.</summary>
    public partial interface AMBaseline : IAMBaseline
    {
    }

    /// <summary>Coclass interface of AMDocumentClass.</summary>
    public partial interface AMDocument : IAMDocument14
    {
    }

    /// <summary>Coclass interface of AMDocumentTemplateClass.</summary>
    public partial interface AMDocumentTemplate : IAMDocumentTemplate2
    {
    }

    /// <summary>Coclass interface of AMDocumentTypeClass.</summary>
    public partial interface AMDocumentType : IAMDocumentType6
    {
    }

    public partial interface IAMBFAManagement
    {
        string IgnoreDocumentLockID { get; set; }
        string ImportFilter { get; }
        bool UseAMFS { get; set; }
    }

    public partial interface IAMBaseline
    {
        string Comments { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        System.DateTime MomentDate { get; }
        string Name { get; }
    }

    public partial interface IAMDocument
    {
        string ID { get; }
        object DocumentType { get; }
        string ModifiedBy { get; set; }
    }

    public partial interface IAMDocument5 : IAMDocument
    {
    }

    public partial interface IAMDocument8 : IAMDocument5
    {
        object GetStream(object renditionStorage, int p2);
        object ContentStorage { get; }
    }

    public partial interface IAMDocument10 : IAMDocument8
    {
        void BeginNewRedlineVersion();
        void BeginNewThumbnailVersion();
        void ChangeDocumentType(IAMDocumentType6 p1);
        IAMDocument5 CopyEx(IAMFolder4 p1, int p2);
        string CreateGlobalID();
        void DeleteOutGoingDocRefWithID(string docRefID);
        IAMDocument5 DeriveEx(IAMFolder4 p1, int p2);
        void EndNewRedlineVersion(bool abort);
        void EndNewThumbnailVersion(bool abort);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDocReferences(IAMDocRefType4 docRefType, bool recursive, int flags, bool incoming);
        void GetDocumentInfo(int p1, out int theFlags, out System.DateTime modifiedDate, out string lockID, out string path);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetReferencedDocuments(IAMDocRefType4 docRefType, bool recursive, int flags, bool incoming);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefs(IAMDocRefType4 p1, bool recursive);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocuments(IAMDocRefType4 p1, bool recursive);
        object LoadProperties(string propertySetName);
        AMDocRef NewDocRef(ref object oDestDocumentID, IAMDocRefType4 docRefType);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection OutgoingDocRefs(IAMDocRefType4 p1, bool recursive);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocuments(IAMDocRefType4 p1, bool recursive);
        object ReplaceEx(IAMFolder4 p1, int p2);
        void SaveProperties(FenveTor.IxvoRa.Interop.AMOm.AMPropertyCollection theCollection);
        void SetFullTextReindex();
        bool get_HasRedlineData(bool updateHasRedlines);
        object get_NavigationPath(IAMNavigationView2 theNavigationView);
        object Repository { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        bool CanEditContent { get; }
        bool CanEditRedlines { get; }
        bool CanViewContent { get; }
        bool CanViewRedlines { get; }
        string DocumentTypeDisplayName { get; }
        string DocumentTypeName { get; }
        string GlobalID { get; set; }
        bool HasRedlines { get; }
        string LockID { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS RedlineAccessRights { get; }
        string Status { get; }
        System.DateTime ThumbnailUpdated { get; set; }
        string ViewerData { get; set; }
    }

    public partial interface IAMDocument12 : IAMDocument10
    {
        bool CanEditRenditionRedlines { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RedlineStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RenditionRedlinesStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RenditionStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage ThumbnailStorage { get; }
    }

    public partial interface IAMDocument14 : IAMDocument12
    {
        string GetStreamInfo(FenveTor.IxvoRa.Interop.AMOm.AMStorage storage, bool relativePath, bool p3, ref bool streamExists, bool p5, ref int streamSizeLSW, ref int streamSizeMSW);
        string GetStreamPath(FenveTor.IxvoRa.Interop.AMOm.AMStorage storage, bool relativePath);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefsEx(IAMDocRefType4 docRefType, bool recursive, ref object varAddAttributeNames);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocRefsEx(IAMDocRefType4 docRefType, bool recursive, ref object varAddAttributeNames);
    }

    public partial interface IAMDocumentTemplate
    {
    }

    public partial interface IAMDocumentTemplate2 : IAMDocumentTemplate
    {
        string DefaultExtension { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        System.DateTime Modified { get; set; }
        string Name { get; }
        int Size { get; set; }
    }

    public partial interface IAMDocumentTemplateContainer
    {
        object GetDocumentTemplate(string objectID);
        object NewDocumentTemplate(string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTemplates { get; }
    }

    public partial interface IAMDocumentType
    {
    }

    public partial interface IAMDocumentType6 : IAMDocumentType
    {
        object GetDocumentTemplate(string templateID);
        object NewDocumentTemplate(string name);
        bool get_BlankFirstVersion(int p1);
        int get_VersioningNumbering(int p1);
        void set_BlankFirstVersion(int p1, bool isBlank);
        void set_VersioningNumbering(int p1, int p2);
        object AMClass { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllPropertySets { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllUIExtensions { get; }
        int Availability { get; set; }
        string BlankCode { get; set; }
        string ChangeName { get; set; }
        int DefaultDuplicationRule { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTemplates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExtensionMappings { get; }
        string ID { get; }
        bool IncreaseRevisionOnQuickChange { get; set; }
        DWF_STATES InitialWFStateAfterDerive { get; set; }
        bool IsHybrid { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection LocalPropertySets { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMTableViewCollection LocalUIExtensions { get; }
        AMExtensionMapping MainPartExtension { get; set; }
        string Name { get; }
        bool ResetRevisionOnReplacement { get; set; }
        string Separator { get; set; }
        int TitleBlockUpdateFlags { get; set; }
        int VersioningNumberingMoment { get; set; }
        int VersioningNumberingSystem { get; set; }
        int WorkFlowControlFlags { get; set; }
    }

    public partial interface IAMHybridDocument
    {
    }

    public partial interface IAMHybridDocument3 : IAMHybridDocument
    {
        AMDocument AttachPart(string objectID);
        void ConvertToMainPart();
        AMDocument CreateHybridPart(string displayName);
        void DeletePart(string objectID);
        AMDocument DetachPart(string objectID, IAMDocumentType6 p2);
        string GetParentID();
        object get_HybridParts(object p1, int p2);
    }

    public partial interface IAMRetentionControl
    {
        System.DateTime ExpirationDate { get; set; }
        bool RemoveLocalCopy { get; set; }
        System.DateTime RestrictedAccessDate { get; set; }
        string RetentionModifiedBy { get; }
        System.DateTime RetentionModified { get; }
    }

    public partial interface IAMVersionable
    {
    }

    public partial interface IAMVersionable5 : IAMVersionable
    {
        void BeginDraftVersion(out string nextVersionNumber);
        void BeginDraftVersionWithComment(string message, out string nextVersionNumber);
        void EndDocumentDraftVersion(int p1, string message);
        void Freeze();
        void MoveDocumentToWorklist(AMWorkList p1, string message);
        void RestoreVersion(IAMVersionable p1);
        bool CanRevise { get; }
        string ContextPath { get; }
        AMWorkPackage CurrentWorkPackage { get; }
        System.DateTime EffectivityEnd { get; }
        System.DateTime EffectivityStart { get; }
        bool InAnyWorkPackage { get; }
        bool InCurrentWorkPackage { get; }
        bool InSubWorkPackage { get; }
        bool IsFrozen { get; }
        bool IsUnderRevisionByAnyone { get; }
        string NextSubmittedVersionNr { get; }
        string RepositoryContextPath { get; }
        System.DateTime SubmitDateTime { get; }
        string SubmitPerson { get; }
        string SubmitReleaseContext { get; }
        System.DateTime SubmitReleaseDateTime { get; }
        string SubmitReleasePerson { get; }
        string SubmittedFromWLOf { get; }
        bool UnderRevisionByMe { get; }
        string UnderRevisionBy { get; }
        int VersionCount { get; }
        string VersionID { get; }
        string VersionName { get; set; }
        string VersionNr { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection Versions { get; }
        string WCCreatedBy { get; }
        string WorkPackageName { get; }
        string WorkPackagePath { get; }
    }
}
