/*
 * Hands out the library's localized texts: one ResourceManager, created on first use, serves every
 * lookup, and each text property asks it for the string whose key equals the property's name. Each
 * lookup uses the culture in Culture; while that is null, the ResourceManager falls back to the
 * thread's current UI culture. Texts are looked up on every read, so changing Culture affects
 * later reads at once.
 */
using System.Globalization;
using System.Resources;

namespace FenveTor.IxvoRa.Meridian.Properties
{
    /// <summary>
    /// The texts of the library, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; nothing else assigns it.
        /// </summary>
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the manifest name of the compiled Resources.resx in
                // this assembly. If it does not match, the GetString calls below throw
                // MissingManifestResourceException; creation itself does not fail.
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("FenveTor.IxvoRa.Meridian.Properties.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        /// <summary>
        /// Null unless a caller sets it, which makes each GetString use CurrentUICulture. Setting
        /// it fixes the language of every text below, whatever thread reads it.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property passes its own name as the key. If the key is missing from the resources
        /// of the chosen culture and its fallbacks, GetString returns null, so a text renamed in
        /// the resx but not here yields null.
        /// </summary>
        internal static string Argument_IndexOutOfRange { get { return ResourceManager.GetString("Argument_IndexOutOfRange", Culture); } }
        internal static string Argument_KeyExists { get { return ResourceManager.GetString("Argument_KeyExists", Culture); } }
        internal static string Argument_NotAssignable_InvalidType { get { return ResourceManager.GetString("Argument_NotAssignable_InvalidType", Culture); } }
        internal static string BaselineNotFound { get { return ResourceManager.GetString("BaselineNotFound", Culture); } }
        internal static string CommandItemCollectionEditor_CommandGroupMenuItem_Name { get { return ResourceManager.GetString("CommandItemCollectionEditor_CommandGroupMenuItem_Name", Culture); } }
        internal static string CommandItemCollectionEditor_CommandMenuItem_Name { get { return ResourceManager.GetString("CommandItemCollectionEditor_CommandMenuItem_Name", Culture); } }
        internal static string CommandItemCollectionEditor_Form_Text { get { return ResourceManager.GetString("CommandItemCollectionEditor_Form_Text", Culture); } }
        internal static string CommandItemCollectionEditor_SeparatorMenuItem_Name { get { return ResourceManager.GetString("CommandItemCollectionEditor_SeparatorMenuItem_Name", Culture); } }
        internal static string CreateLicenseServerError { get { return ResourceManager.GetString("CreateLicenseServerError", Culture); } }
        internal static string CreateRepositoryError { get { return ResourceManager.GetString("CreateRepositoryError", Culture); } }
        internal static string CreateTaskServerError { get { return ResourceManager.GetString("CreateTaskServerError", Culture); } }
        internal static string DataStoreNameRequired { get { return ResourceManager.GetString("DataStoreNameRequired", Culture); } }
        internal static string InvalidOperation_NotInitialized { get { return ResourceManager.GetString("InvalidOperation_NotInitialized", Culture); } }
        internal static string InvalidOperation_UIExtension_NotInitialized { get { return ResourceManager.GetString("InvalidOperation_UIExtension_NotInitialized", Culture); } }
        internal static string InvalidOperation_UIExtensionPage_NotInitialized { get { return ResourceManager.GetString("InvalidOperation_UIExtensionPage_NotInitialized", Culture); } }
        internal static string InvalidOperation_UserDB_FieldNotFound { get { return ResourceManager.GetString("InvalidOperation_UserDB_FieldNotFound", Culture); } }
        internal static string KeyNotFound { get { return ResourceManager.GetString("KeyNotFound", Culture); } }
        internal static string NotSupported_InvalidDataStore { get { return ResourceManager.GetString("NotSupported_InvalidDataStore", Culture); } }
        internal static string NotSupported_UndefinedFolderType { get { return ResourceManager.GetString("NotSupported_UndefinedFolderType", Culture); } }
        internal static string NotSupported_UnknownCollection { get { return ResourceManager.GetString("NotSupported_UnknownCollection", Culture); } }
        internal static string OpenRepositoryError { get { return ResourceManager.GetString("OpenRepositoryError", Culture); } }
        /// <summary>
        /// Each read goes to the ResourceManager again, and nothing is cached in this class.
        /// </summary>
        internal static string VaultNotFound { get { return ResourceManager.GetString("VaultNotFound", Culture); } }
    }
}
