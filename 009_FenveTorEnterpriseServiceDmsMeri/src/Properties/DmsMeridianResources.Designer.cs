namespace FenveTor.EnterpriseService.Dms.Meridian.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DmsMeridianResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DmsMeridianResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FenveTor.EnterpriseService.Dms.Meridian.Properties.DmsMeridianResources", typeof(DmsMeridianResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddCommentIfPublished_SourceMessage {
            get {
                return ResourceManager.GetString("AddCommentIfPublished_SourceMessage", resourceCulture);
            }
        }
        
        internal static string AddCommentIfPublished_TargetMessage {
            get {
                return ResourceManager.GetString("AddCommentIfPublished_TargetMessage", resourceCulture);
            }
        }
        
        internal static string Argument_InvalidEnumType {
            get {
                return ResourceManager.GetString("Argument_InvalidEnumType", resourceCulture);
            }
        }
        
        internal static string Argument_InvalidOptions {
            get {
                return ResourceManager.GetString("Argument_InvalidOptions", resourceCulture);
            }
        }
        
        internal static string Argument_MeridianGroupNotFound {
            get {
                return ResourceManager.GetString("Argument_MeridianGroupNotFound", resourceCulture);
            }
        }
        
        internal static string Argument_WatermarkingModuleNotFound {
            get {
                return ResourceManager.GetString("Argument_WatermarkingModuleNotFound", resourceCulture);
            }
        }
        
        internal static string AuditResult_ActionFailed {
            get {
                return ResourceManager.GetString("AuditResult_ActionFailed", resourceCulture);
            }
        }
        
        internal static string AuditResult_ActionSucceeded {
            get {
                return ResourceManager.GetString("AuditResult_ActionSucceeded", resourceCulture);
            }
        }
        
        internal static string Error_DocumentWFLogReadFailed {
            get {
                return ResourceManager.GetString("Error_DocumentWFLogReadFailed", resourceCulture);
            }
        }
        
        internal static string Error_SavePropertyFailed {
            get {
                return ResourceManager.GetString("Error_SavePropertyFailed", resourceCulture);
            }
        }
        
        internal static string Error_UpdatePropertiesFailed {
            get {
                return ResourceManager.GetString("Error_UpdatePropertiesFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_CreateProjectCopyFailed {
            get {
                return ResourceManager.GetString("InvalidOperation_CreateProjectCopyFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_CreateReferenceFailed {
            get {
                return ResourceManager.GetString("InvalidOperation_CreateReferenceFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_DocumentId {
            get {
                return ResourceManager.GetString("InvalidOperation_DocumentId", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_DocumentRetired {
            get {
                return ResourceManager.GetString("InvalidOperation_DocumentRetired", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_GetVersionItemFailed {
            get {
                return ResourceManager.GetString("InvalidOperation_GetVersionItemFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_GrantOwnershipFailed {
            get {
                return ResourceManager.GetString("InvalidOperation_GrantOwnershipFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_LinkPropertyNotFound {
            get {
                return ResourceManager.GetString("InvalidOperation_LinkPropertyNotFound", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_MasterRepositoryIsUndefined {
            get {
                return ResourceManager.GetString("InvalidOperation_MasterRepositoryIsUndefined", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_Module_NotInitialized {
            get {
                return ResourceManager.GetString("InvalidOperation_Module_NotInitialized", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_ProjectNotFound {
            get {
                return ResourceManager.GetString("InvalidOperation_ProjectNotFound", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_PublishFailed {
            get {
                return ResourceManager.GetString("InvalidOperation_PublishFailed", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_RefTypeNotFound {
            get {
                return ResourceManager.GetString("InvalidOperation_RefTypeNotFound", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_RevisionNotFound {
            get {
                return ResourceManager.GetString("InvalidOperation_RevisionNotFound", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_TargetAdaptor {
            get {
                return ResourceManager.GetString("InvalidOperation_TargetAdaptor", resourceCulture);
            }
        }
        
        internal static string InvalidOperation_UndefinedGlobalID {
            get {
                return ResourceManager.GetString("InvalidOperation_UndefinedGlobalID", resourceCulture);
            }
        }
        
        internal static string Log_AddAuditRecord {
            get {
                return ResourceManager.GetString("Log_AddAuditRecord", resourceCulture);
            }
        }
        
        internal static string Log_AddAuditRecordFailed {
            get {
                return ResourceManager.GetString("Log_AddAuditRecordFailed", resourceCulture);
            }
        }
        
        internal static string Log_ApplyWatermark {
            get {
                return ResourceManager.GetString("Log_ApplyWatermark", resourceCulture);
            }
        }
        
        internal static string Log_AuditDisabled {
            get {
                return ResourceManager.GetString("Log_AuditDisabled", resourceCulture);
            }
        }
        
        internal static string Log_AuditDocumentNotFound {
            get {
                return ResourceManager.GetString("Log_AuditDocumentNotFound", resourceCulture);
            }
        }
        
        internal static string Log_CannotUnretire {
            get {
                return ResourceManager.GetString("Log_CannotUnretire", resourceCulture);
            }
        }
        
        internal static string Log_CdwfOption {
            get {
                return ResourceManager.GetString("Log_CdwfOption", resourceCulture);
            }
        }
        
        internal static string Log_ChangeDocumentName {
            get {
                return ResourceManager.GetString("Log_ChangeDocumentName", resourceCulture);
            }
        }
        
        internal static string Log_ChangeDocumentType {
            get {
                return ResourceManager.GetString("Log_ChangeDocumentType", resourceCulture);
            }
        }
        
        internal static string Log_ChangeWorkflowManagers {
            get {
                return ResourceManager.GetString("Log_ChangeWorkflowManagers", resourceCulture);
            }
        }
        
        internal static string Log_ChangeWorkflowToDoPersons {
            get {
                return ResourceManager.GetString("Log_ChangeWorkflowToDoPersons", resourceCulture);
            }
        }
        
        internal static string Log_CheckIn {
            get {
                return ResourceManager.GetString("Log_CheckIn", resourceCulture);
            }
        }
        
        internal static string Log_CheckOut {
            get {
                return ResourceManager.GetString("Log_CheckOut", resourceCulture);
            }
        }
        
        internal static string Log_CopyHybridDocument {
            get {
                return ResourceManager.GetString("Log_CopyHybridDocument", resourceCulture);
            }
        }
        
        internal static string Log_CopyHybridPart {
            get {
                return ResourceManager.GetString("Log_CopyHybridPart", resourceCulture);
            }
        }
        
        internal static string Log_CopyRevision {
            get {
                return ResourceManager.GetString("Log_CopyRevision", resourceCulture);
            }
        }
        
        internal static string Log_CopyRevisionsWithComment {
            get {
                return ResourceManager.GetString("Log_CopyRevisionsWithComment", resourceCulture);
            }
        }
        
        internal static string Log_CreateDocument {
            get {
                return ResourceManager.GetString("Log_CreateDocument", resourceCulture);
            }
        }
        
        internal static string Log_CreateReferencesFailed {
            get {
                return ResourceManager.GetString("Log_CreateReferencesFailed", resourceCulture);
            }
        }
        
        internal static string Log_DataOnlyOption {
            get {
                return ResourceManager.GetString("Log_DataOnlyOption", resourceCulture);
            }
        }
        
        internal static string Log_DocumentCheckedOut {
            get {
                return ResourceManager.GetString("Log_DocumentCheckedOut", resourceCulture);
            }
        }
        
        internal static string Log_DocumentIdNotFound {
            get {
                return ResourceManager.GetString("Log_DocumentIdNotFound", resourceCulture);
            }
        }
        
        internal static string Log_DocumentLocked {
            get {
                return ResourceManager.GetString("Log_DocumentLocked", resourceCulture);
            }
        }
        
        internal static string Log_DocumentPathNotFound {
            get {
                return ResourceManager.GetString("Log_DocumentPathNotFound", resourceCulture);
            }
        }
        
        internal static string Log_DocumentRenditionState {
            get {
                return ResourceManager.GetString("Log_DocumentRenditionState", resourceCulture);
            }
        }
        
        internal static string Log_FailedToRetrieveDeletedItems {
            get {
                return ResourceManager.GetString("Log_FailedToRetrieveDeletedItems", resourceCulture);
            }
        }
        
        internal static string Log_FoundByGlobalId {
            get {
                return ResourceManager.GetString("Log_FoundByGlobalId", resourceCulture);
            }
        }
        
        internal static string Log_FoundByPath {
            get {
                return ResourceManager.GetString("Log_FoundByPath", resourceCulture);
            }
        }
        
        internal static string Log_FoundIncomingDocumentsByRef {
            get {
                return ResourceManager.GetString("Log_FoundIncomingDocumentsByRef", resourceCulture);
            }
        }
        
        internal static string Log_FoundOutgoingDocumentsByRef {
            get {
                return ResourceManager.GetString("Log_FoundOutgoingDocumentsByRef", resourceCulture);
            }
        }
        
        internal static string Log_GlobalIdNotFound {
            get {
                return ResourceManager.GetString("Log_GlobalIdNotFound", resourceCulture);
            }
        }
        
        internal static string Log_IdentifyByGlobalId {
            get {
                return ResourceManager.GetString("Log_IdentifyByGlobalId", resourceCulture);
            }
        }
        
        internal static string Log_IgnoreInvalidProjectScope {
            get {
                return ResourceManager.GetString("Log_IgnoreInvalidProjectScope", resourceCulture);
            }
        }
        
        internal static string Log_InitiatePriorWatermarking {
            get {
                return ResourceManager.GetString("Log_InitiatePriorWatermarking", resourceCulture);
            }
        }
        
        internal static string Log_InvalidVbEventDestinationId {
            get {
                return ResourceManager.GetString("Log_InvalidVbEventDestinationId", resourceCulture);
            }
        }
        
        internal static string Log_JobTimeOut {
            get {
                return ResourceManager.GetString("Log_JobTimeOut", resourceCulture);
            }
        }
        
        internal static string Log_LinkPropertyValue {
            get {
                return ResourceManager.GetString("Log_LinkPropertyValue", resourceCulture);
            }
        }
        
        internal static string Log_LoadDocumentContent {
            get {
                return ResourceManager.GetString("Log_LoadDocumentContent", resourceCulture);
            }
        }
        
        internal static string Log_LoadRenditionContent {
            get {
                return ResourceManager.GetString("Log_LoadRenditionContent", resourceCulture);
            }
        }
        
        internal static string Log_LoadRenditionXodContent {
            get {
                return ResourceManager.GetString("Log_LoadRenditionXodContent", resourceCulture);
            }
        }
        
        internal static string Log_LoadWatermarkedContent {
            get {
                return ResourceManager.GetString("Log_LoadWatermarkedContent", resourceCulture);
            }
        }
        
        internal static string LOG_NOLOCKEDPC {
            get {
                return ResourceManager.GetString("LOG_NOLOCKEDPC", resourceCulture);
            }
        }
        
        internal static string Log_NoRedlinesOption {
            get {
                return ResourceManager.GetString("Log_NoRedlinesOption", resourceCulture);
            }
        }
        
        internal static string Log_NoReleaseOption {
            get {
                return ResourceManager.GetString("Log_NoReleaseOption", resourceCulture);
            }
        }
        
        internal static string Log_NoRevisionToWatermark {
            get {
                return ResourceManager.GetString("Log_NoRevisionToWatermark", resourceCulture);
            }
        }
        
        internal static string Log_PriorWatermarkingCompleted {
            get {
                return ResourceManager.GetString("Log_PriorWatermarkingCompleted", resourceCulture);
            }
        }
        
        internal static string Log_ReadDocument {
            get {
                return ResourceManager.GetString("Log_ReadDocument", resourceCulture);
            }
        }
        
        internal static string Log_ReadDocumentPathFromNavigationView {
            get {
                return ResourceManager.GetString("Log_ReadDocumentPathFromNavigationView", resourceCulture);
            }
        }
        
        internal static string Log_ReadDocumentProperties {
            get {
                return ResourceManager.GetString("Log_ReadDocumentProperties", resourceCulture);
            }
        }
        
        internal static string Log_ReadDocumentTypePropertyName {
            get {
                return ResourceManager.GetString("Log_ReadDocumentTypePropertyName", resourceCulture);
            }
        }
        
        internal static string Log_RedlinesExtractStream {
            get {
                return ResourceManager.GetString("Log_RedlinesExtractStream", resourceCulture);
            }
        }
        
        internal static string Log_RedlinesNotCompoundFile {
            get {
                return ResourceManager.GetString("Log_RedlinesNotCompoundFile", resourceCulture);
            }
        }
        
        internal static string Log_RefreshThumbnail {
            get {
                return ResourceManager.GetString("Log_RefreshThumbnail", resourceCulture);
            }
        }
        
        internal static string Log_RefreshThumbnailCompleted {
            get {
                return ResourceManager.GetString("Log_RefreshThumbnailCompleted", resourceCulture);
            }
        }
        
        internal static string Log_RefreshTumbnailFailed {
            get {
                return ResourceManager.GetString("Log_RefreshTumbnailFailed", resourceCulture);
            }
        }
        
        internal static string Log_RefreshTumbnailTimeout {
            get {
                return ResourceManager.GetString("Log_RefreshTumbnailTimeout", resourceCulture);
            }
        }
        
        internal static string Log_ReleaseOwnershipFailed {
            get {
                return ResourceManager.GetString("Log_ReleaseOwnershipFailed", resourceCulture);
            }
        }
        
        internal static string Log_RemovePublishedDocument {
            get {
                return ResourceManager.GetString("Log_RemovePublishedDocument", resourceCulture);
            }
        }
        
        internal static string Log_RemovePublishedDocumentFailed {
            get {
                return ResourceManager.GetString("Log_RemovePublishedDocumentFailed", resourceCulture);
            }
        }
        
        internal static string Log_RenditionContentNotAvailable {
            get {
                return ResourceManager.GetString("Log_RenditionContentNotAvailable", resourceCulture);
            }
        }
        
        internal static string Log_RenditionFormat {
            get {
                return ResourceManager.GetString("Log_RenditionFormat", resourceCulture);
            }
        }
        
        internal static string Log_RetireOption {
            get {
                return ResourceManager.GetString("Log_RetireOption", resourceCulture);
            }
        }
        
        internal static string Log_SaveContentFailed {
            get {
                return ResourceManager.GetString("Log_SaveContentFailed", resourceCulture);
            }
        }
        
        internal static string Log_SaveContentToWatermark {
            get {
                return ResourceManager.GetString("Log_SaveContentToWatermark", resourceCulture);
            }
        }
        
        internal static string Log_SavedContentPath {
            get {
                return ResourceManager.GetString("Log_SavedContentPath", resourceCulture);
            }
        }
        
        internal static string Log_SaveDocumentContent {
            get {
                return ResourceManager.GetString("Log_SaveDocumentContent", resourceCulture);
            }
        }
        
        internal static string Log_SaveDocumentMetadata {
            get {
                return ResourceManager.GetString("Log_SaveDocumentMetadata", resourceCulture);
            }
        }
        
        internal static string Log_SaveDocumentRenditionContent {
            get {
                return ResourceManager.GetString("Log_SaveDocumentRenditionContent", resourceCulture);
            }
        }
        
        internal static string Log_SavedRedlineContentPath {
            get {
                return ResourceManager.GetString("Log_SavedRedlineContentPath", resourceCulture);
            }
        }
        
        internal static string Log_SaveRedlineContent {
            get {
                return ResourceManager.GetString("Log_SaveRedlineContent", resourceCulture);
            }
        }
        
        internal static string Log_SaveReferencesContent {
            get {
                return ResourceManager.GetString("Log_SaveReferencesContent", resourceCulture);
            }
        }
        
        internal static string Log_SetGlobalId {
            get {
                return ResourceManager.GetString("Log_SetGlobalId", resourceCulture);
            }
        }
        
        internal static string Log_SetGlobalId_Failed {
            get {
                return ResourceManager.GetString("Log_SetGlobalId_Failed", resourceCulture);
            }
        }
        
        internal static string Log_UnlockDocument {
            get {
                return ResourceManager.GetString("Log_UnlockDocument", resourceCulture);
            }
        }
        
        internal static string Log_UnretireOption {
            get {
                return ResourceManager.GetString("Log_UnretireOption", resourceCulture);
            }
        }
        
        internal static string Log_UpdateDone {
            get {
                return ResourceManager.GetString("Log_UpdateDone", resourceCulture);
            }
        }
        
        internal static string Log_UpdateFailed {
            get {
                return ResourceManager.GetString("Log_UpdateFailed", resourceCulture);
            }
        }
        
        internal static string Log_UseDefaultDocumentType {
            get {
                return ResourceManager.GetString("Log_UseDefaultDocumentType", resourceCulture);
            }
        }
        
        internal static string Log_UseDefaultRenditionFormat {
            get {
                return ResourceManager.GetString("Log_UseDefaultRenditionFormat", resourceCulture);
            }
        }
        
        internal static string Log_VbEventDestinationId {
            get {
                return ResourceManager.GetString("Log_VbEventDestinationId", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_ChangeToState {
            get {
                return ResourceManager.GetString("Log_Workflow_ChangeToState", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_Copy {
            get {
                return ResourceManager.GetString("Log_Workflow_Copy", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_CopyCompleted {
            get {
                return ResourceManager.GetString("Log_Workflow_CopyCompleted", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_CopyFailed {
            get {
                return ResourceManager.GetString("Log_Workflow_CopyFailed", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_CreateWorkingCopy {
            get {
                return ResourceManager.GetString("Log_Workflow_CreateWorkingCopy", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_MigrateToState {
            get {
                return ResourceManager.GetString("Log_Workflow_MigrateToState", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_RerouteToState {
            get {
                return ResourceManager.GetString("Log_Workflow_RerouteToState", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_RerouteToStateForTransition {
            get {
                return ResourceManager.GetString("Log_Workflow_RerouteToStateForTransition", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_StateNotAvailable {
            get {
                return ResourceManager.GetString("Log_Workflow_StateNotAvailable", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_StatesAreSame {
            get {
                return ResourceManager.GetString("Log_Workflow_StatesAreSame", resourceCulture);
            }
        }
        
        internal static string Log_Workflow_SubmitWorkingCopy {
            get {
                return ResourceManager.GetString("Log_Workflow_SubmitWorkingCopy", resourceCulture);
            }
        }
        
        internal static string logXodIsDisabled {
            get {
                return ResourceManager.GetString("logXodIsDisabled", resourceCulture);
            }
        }
        
        internal static string MeridianServerVersion {
            get {
                return ResourceManager.GetString("MeridianServerVersion", resourceCulture);
            }
        }
        
        internal static string ModuleName {
            get {
                return ResourceManager.GetString("ModuleName", resourceCulture);
            }
        }
        
        internal static string ModuleName_Source {
            get {
                return ResourceManager.GetString("ModuleName_Source", resourceCulture);
            }
        }
        
        internal static string ModuleName_Target {
            get {
                return ResourceManager.GetString("ModuleName_Target", resourceCulture);
            }
        }
        
        internal static string Names {
            get {
                return ResourceManager.GetString("Names", resourceCulture);
            }
        }
        
        internal static string NotSupported_AuditAction {
            get {
                return ResourceManager.GetString("NotSupported_AuditAction", resourceCulture);
            }
        }
        
        internal static string NotSupported_PropertyType {
            get {
                return ResourceManager.GetString("NotSupported_PropertyType", resourceCulture);
            }
        }
        
        internal static string RenditionModuleName {
            get {
                return ResourceManager.GetString("RenditionModuleName", resourceCulture);
            }
        }
        
        internal static string SourceSettings_InvalidDocumentName {
            get {
                return ResourceManager.GetString("SourceSettings_InvalidDocumentName", resourceCulture);
            }
        }
        
        internal static string SourceSettings_VaultNotSpecified {
            get {
                return ResourceManager.GetString("SourceSettings_VaultNotSpecified", resourceCulture);
            }
        }
        
        internal static string TargetSettings_CopyRevisionsDisabled {
            get {
                return ResourceManager.GetString("TargetSettings_CopyRevisionsDisabled", resourceCulture);
            }
        }
        
        internal static string TargetSettings_PriorWatermarkingNotConfigured {
            get {
                return ResourceManager.GetString("TargetSettings_PriorWatermarkingNotConfigured", resourceCulture);
            }
        }
        
        internal static string TargetSettings_UpdateRendition {
            get {
                return ResourceManager.GetString("TargetSettings_UpdateRendition", resourceCulture);
            }
        }
        
        internal static string TargetSettings_VaultNotSpecified {
            get {
                return ResourceManager.GetString("TargetSettings_VaultNotSpecified", resourceCulture);
            }
        }
        
        internal static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }

        internal static string WatermarkPriorRevision
        {
            get
            {
                return ResourceManager.GetString("WatermarkPriorRevision", resourceCulture);
            }
        }
    }
}
