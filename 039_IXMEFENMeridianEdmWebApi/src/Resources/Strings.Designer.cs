namespace Resources
{
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Strings", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument comment is required..
        /// </summary>
        internal static string Error_ArgumentCommentRequired {
            get {
                return ResourceManager.GetString("Error_ArgumentCommentRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument expression {0} not valid.
        /// </summary>
        internal static string Error_ArgumentExpressionNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentExpressionNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument view path too long. .
        /// </summary>
        internal static string Error_ArgumentLongViewPath {
            get {
                return ResourceManager.GetString("Error_ArgumentLongViewPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument pageLimit {0} not valid..
        /// </summary>
        internal static string Error_ArgumentPageLimitNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentPageLimitNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument pageOffset {0} not valid..
        /// </summary>
        internal static string Error_ArgumentPageOffsetNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentPageOffsetNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument repository assets view not enabled..
        /// </summary>
        internal static string Error_ArgumentRepositoryAssetsViewDisabled {
            get {
                return ResourceManager.GetString("Error_ArgumentRepositoryAssetsViewDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument repository documents view not enabled..
        /// </summary>
        internal static string Error_ArgumentRepositoryDocumentsViewDisabled {
            get {
                return ResourceManager.GetString("Error_ArgumentRepositoryDocumentsViewDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument repository view {0} not enabled.
        /// </summary>
        internal static string Error_ArgumentRepositoryViewDisabled {
            get {
                return ResourceManager.GetString("Error_ArgumentRepositoryViewDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument search {0} not found..
        /// </summary>
        internal static string Error_ArgumentSearchNotFound {
            get {
                return ResourceManager.GetString("Error_ArgumentSearchNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument sort {0} not valid.
        /// </summary>
        internal static string Error_ArgumentSortNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentSortNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument transition comment is required..
        /// </summary>
        internal static string Error_ArgumentTransitionCommentRequired {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionCommentRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument not supported for multiple view todo persons..
        /// </summary>
        internal static string Error_ArgumentTransitionMultipleToDoPersonsNotSupported {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionMultipleToDoPersonsNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument multiple view todo persons not valid. Only Disable is allowed..
        /// </summary>
        internal static string Error_ArgumentTransitionMultipleToDoPersonsNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionMultipleToDoPersonsNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument view available transitions {0}.
        /// </summary>
        internal static string Error_ArgumentTransitionNotAvailable {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument view transition signature is required..
        /// </summary>
        internal static string Error_ArgumentTransitionSignatureRequired {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionSignatureRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument not supported for single view todo persons..
        /// </summary>
        internal static string Error_ArgumentTransitionToDoPersonNotSupported {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionToDoPersonNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument single view todo person not valid. Select an available person..
        /// </summary>
        internal static string Error_ArgumentTransitionToDoPersonNotValid {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionToDoPersonNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument view transition to do person is required..
        /// </summary>
        internal static string Error_ArgumentTransitionToDoPersonRequired {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionToDoPersonRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument transition wizard is required..
        /// </summary>
        internal static string Error_ArgumentTransitionWizardRequired {
            get {
                return ResourceManager.GetString("Error_ArgumentTransitionWizardRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument view not allowed for search {0}..
        /// </summary>
        internal static string Error_ArgumentViewNotAllowed {
            get {
                return ResourceManager.GetString("Error_ArgumentViewNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration database not configured..
        /// </summary>
        internal static string Error_ConfigurationDatabaseNotConfigured {
            get {
                return ResourceManager.GetString("Error_ConfigurationDatabaseNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration database not valid..
        /// </summary>
        internal static string Error_ConfigurationDatabaseNotValid {
            get {
                return ResourceManager.GetString("Error_ConfigurationDatabaseNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration enterprise server {0}:{1} not primary..
        /// </summary>
        internal static string Error_ConfigurationEnterpriseServerNotPrimary {
            get {
                return ResourceManager.GetString("Error_ConfigurationEnterpriseServerNotPrimary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration explorer not set..
        /// </summary>
        internal static string Error_ConfigurationExplorer {
            get {
                return ResourceManager.GetString("Error_ConfigurationExplorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration open vault not set..
        /// </summary>
        internal static string Error_ConfigurationOpenVault {
            get {
                return ResourceManager.GetString("Error_ConfigurationOpenVault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration PowerWeb locations not set..
        /// </summary>
        internal static string Error_ConfigurationPowerWebLocations {
            get {
                return ResourceManager.GetString("Error_ConfigurationPowerWebLocations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found comment {0} in folder {1}..
        /// </summary>
        internal static string Error_NotFoundComment {
            get {
                return ResourceManager.GetString("Error_NotFoundComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found document {0} in folder {1}..
        /// </summary>
        internal static string Error_NotFoundDocument {
            get {
                return ResourceManager.GetString("Error_NotFoundDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found property {0} in folder {1}..
        /// </summary>
        internal static string Error_NotFoundProperty {
            get {
                return ResourceManager.GetString("Error_NotFoundProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found repository asset {0} with view {1} in vault {2}..
        /// </summary>
        internal static string Error_NotFoundRepositoryAsset {
            get {
                return ResourceManager.GetString("Error_NotFoundRepositoryAsset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found repository asset source {0} with view {1} in vault {2}..
        /// </summary>
        internal static string Error_NotFoundRepositoryAssetSource {
            get {
                return ResourceManager.GetString("Error_NotFoundRepositoryAssetSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found repository document {0} with view {1} in vault {2}..
        /// </summary>
        internal static string Error_NotFoundRepositoryDocument {
            get {
                return ResourceManager.GetString("Error_NotFoundRepositoryDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found repository document source {0} with view {1} in vault {2}..
        /// </summary>
        internal static string Error_NotFoundRepositoryDocumentSource {
            get {
                return ResourceManager.GetString("Error_NotFoundRepositoryDocumentSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found repository view in vault {0}..
        /// </summary>
        internal static string Error_NotFoundRepositoryView {
            get {
                return ResourceManager.GetString("Error_NotFoundRepositoryView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found transition {0} in view {1}..
        /// </summary>
        internal static string Error_NotFoundTransition {
            get {
                return ResourceManager.GetString("Error_NotFoundTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found vault {0}..
        /// </summary>
        internal static string Error_NotFoundVault {
            get {
                return ResourceManager.GetString("Error_NotFoundVault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not found view {0} in search {1}..
        /// </summary>
        internal static string Error_NotFoundView {
            get {
                return ResourceManager.GetString("Error_NotFoundView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported for search {0}..
        /// </summary>
        internal static string Error_NotSupportedSearch {
            get {
                return ResourceManager.GetString("Error_NotSupportedSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not supported for search expression {0}..
        /// </summary>
        internal static string Error_NotSupportedSearchExpression {
            get {
                return ResourceManager.GetString("Error_NotSupportedSearchExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid security token| Missing user domain name..
        /// </summary>
        internal static string Error_SecurityTokenMissingUserDomain {
            get {
                return ResourceManager.GetString("Error_SecurityTokenMissingUserDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid security token| Missing user name..
        /// </summary>
        internal static string Error_SecurityTokenMissingUserName {
            get {
                return ResourceManager.GetString("Error_SecurityTokenMissingUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access document {0} in folder {1}..
        /// </summary>
        internal static string Error_UnauthorizedAccessDocument {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAccessDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access navigation view {0} in folder {1}..
        /// </summary>
        internal static string Error_UnauthorizedAccessNavigationView {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAccessNavigationView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access view {0} in vault {1}..
        /// </summary>
        internal static string Error_UnauthorizedAccessRepositoryView {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAccessRepositoryView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access vault {0}.
        /// </summary>
        internal static string Error_UnauthorizedAccessVault {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAccessVault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized add asset comment: vault {0}, assetFolder {1}, assetId {2}.
        /// </summary>
        internal static string Error_UnauthorizedAddAssetComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAddAssetComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized add document comment: vault {0}, documentFolder {1}, documentId {2}..
        /// </summary>
        internal static string Error_UnauthorizedAddDocumentComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAddDocumentComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized to close asset comment: vault {0}, assetFolder {1}, assetId {2}.
        /// </summary>
        internal static string Error_UnauthorizedCloseAssetComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedCloseAssetComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized to close document comment: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedCloseDocumentComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedCloseDocumentComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized delete comment: vault {0}, folder {1}.
        /// </summary>
        internal static string Error_UnauthorizedDeleteComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedDeleteComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized delete document comment: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedDeleteDocumentComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedDeleteDocumentComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized edit asset comment: vault {0}, assetFolder {1}, assetId {2}.
        /// </summary>
        internal static string Error_UnauthorizedEditAssetComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedEditAssetComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized edit document annotations: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedEditDocumentAnnotations {
            get {
                return ResourceManager.GetString("Error_UnauthorizedEditDocumentAnnotations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized edit your document comment: vault {0}, documentFolder {1}, commentAuthor {2}, documentId {3}..
        /// </summary>
        internal static string Error_UnauthorizedEditDocumentComment {
            get {
                return ResourceManager.GetString("Error_UnauthorizedEditDocumentComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access| Missing user domain name..
        /// </summary>
        internal static string Error_UnauthorizedMissingUserDomain {
            get {
                return ResourceManager.GetString("Error_UnauthorizedMissingUserDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized access| Missing user name..
        /// </summary>
        internal static string Error_UnauthorizedMissingUserName {
            get {
                return ResourceManager.GetString("Error_UnauthorizedMissingUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized view document annotations: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedViewDocumentAnnotations {
            get {
                return ResourceManager.GetString("Error_UnauthorizedViewDocumentAnnotations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized view document content: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedViewDocumentContent {
            get {
                return ResourceManager.GetString("Error_UnauthorizedViewDocumentContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized view document rendition: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedViewDocumentRendition {
            get {
                return ResourceManager.GetString("Error_UnauthorizedViewDocumentRendition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unauthorized view document xod: vault {0}, documentFolder {1}, documentId {2}.
        /// </summary>
        internal static string Error_UnauthorizedViewDocumentXod {
            get {
                return ResourceManager.GetString("Error_UnauthorizedViewDocumentXod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value for the property {0} is invalid..
        /// </summary>
        internal static string Error_ValueForPropertyIsInvalid {
            get {
                return ResourceManager.GetString("Error_ValueForPropertyIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property {0} empty value..
        /// </summary>
        internal static string PropertyEmptyValue {
            get {
                return ResourceManager.GetString("PropertyEmptyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property {0} null value..
        /// </summary>
        internal static string PropertyNullValue {
            get {
                return ResourceManager.GetString("PropertyNullValue", resourceCulture);
            }
        }
    }
}
