// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): documents.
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
        object GetStream(object p1, int p2);
        object ContentStorage { get; }
    }

    public partial interface IAMDocument10 : IAMDocument8
    {
        void BeginNewRedlineVersion();
        void BeginNewThumbnailVersion();
        void ChangeDocumentType(IAMDocumentType6 p1);
        IAMDocument5 CopyEx(IAMFolder4 p1, int p2);
        string CreateGlobalID();
        void DeleteOutGoingDocRefWithID(string p1);
        IAMDocument5 DeriveEx(IAMFolder4 p1, int p2);
        void EndNewRedlineVersion(bool p1);
        void EndNewThumbnailVersion(bool p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDocReferences(IAMDocRefType4 p1, bool p2, int p3, bool p4);
        void GetDocumentInfo(int p1, out int p2, out System.DateTime p3, out string p4, out string p5);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetReferencedDocuments(IAMDocRefType4 p1, bool p2, int p3, bool p4);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefs(IAMDocRefType4 p1, bool p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocuments(IAMDocRefType4 p1, bool p2);
        object LoadProperties(string p1);
        AMDocRef NewDocRef(ref object p1, IAMDocRefType4 p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection OutgoingDocRefs(IAMDocRefType4 p1, bool p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocuments(IAMDocRefType4 p1, bool p2);
        object ReplaceEx(IAMFolder4 p1, int p2);
        void SaveProperties(FenveTor.IxvoRa.Interop.AMOm.AMPropertyCollection p1);
        void SetFullTextReindex();
        bool get_HasRedlineData(bool p1);
        object get_NavigationPath(IAMNavigationView2 p1);
        object Repository { get; }
        object AccessRights { get; }
        bool CanEditContent { get; }
        bool CanEditRedlines { get; }
        bool CanViewContent { get; }
        bool CanViewRedlines { get; }
        string DocumentTypeDisplayName { get; }
        string DocumentTypeName { get; }
        string GlobalID { get; set; }
        bool HasRedlines { get; }
        string LockID { get; set; }
        object RedlineAccessRights { get; }
        string Status { get; }
        System.DateTime ThumbnailUpdated { get; set; }
        string ViewerData { get; set; }
    }

    public partial interface IAMDocument12 : IAMDocument10
    {
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RenditionStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RedlineStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage RenditionRedlinesStorage { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMStorage ThumbnailStorage { get; }
        bool CanEditRenditionRedlines { get; }
    }

    public partial interface IAMDocument14 : IAMDocument12
    {
        string GetStreamInfo(FenveTor.IxvoRa.Interop.AMOm.AMStorage p1, bool p2, bool p3, ref bool p4, bool p5, ref int p6, ref int p7);
        string GetStreamPath(FenveTor.IxvoRa.Interop.AMOm.AMStorage p1, bool p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefsEx(IAMDocRefType4 p1, bool p2, ref object p3);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocRefsEx(IAMDocRefType4 p1, bool p2, ref object p3);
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
        object GetDocumentTemplate(string p1);
        object NewDocumentTemplate(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTemplates { get; }
    }

    public partial interface IAMDocumentType
    {
    }

    public partial interface IAMDocumentType6 : IAMDocumentType
    {
        object GetDocumentTemplate(string p1);
        object NewDocumentTemplate(string p1);
        bool get_BlankFirstVersion(int p1);
        int get_VersioningNumbering(int p1);
        void set_BlankFirstVersion(int p1, bool p2);
        void set_VersioningNumbering(int p1, int p2);
        object AMClass { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllPropertySets { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllUIExtensions { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection LocalUIExtensions { get; }
        int Availability { get; set; }
        string BlankCode { get; set; }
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
        AMExtensionMapping MainPartExtension { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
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
        AMDocument AttachPart(string p1);
        void ConvertToMainPart();
        AMDocument CreateHybridPart(string p1);
        void DeletePart(string p1);
        AMDocument DetachPart(string p1, IAMDocumentType6 p2);
        string GetParentID();
        object get_HybridParts(object p1, int p2);
    }

    public partial interface IAMRetentionControl
    {
        System.DateTime ExpirationDate { get; set; }
        bool RemoveLocalCopy { get; set; }
        System.DateTime RestrictedAccessDate { get; set; }
        System.DateTime RetentionModified { get; }
        string RetentionModifiedBy { get; }
    }

    public partial interface IAMVersionable
    {
    }

    public partial interface IAMVersionable5 : IAMVersionable
    {
        void BeginDraftVersion(out string p1);
        void BeginDraftVersionWithComment(string p1, out string p2);
        void EndDocumentDraftVersion(int p1, string p2);
        void Freeze();
        void MoveDocumentToWorklist(AMWorkList p1, string p2);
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
        string UnderRevisionBy { get; }
        bool UnderRevisionByMe { get; }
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
