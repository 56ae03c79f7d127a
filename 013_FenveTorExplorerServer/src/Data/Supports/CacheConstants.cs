/*
 * Builds the string keys under which per-repository lookup lists are cached, one static method per
 * kind of list. Each method formats a fixed prefix and the repository name into one key, so the
 * same kind for two repositories, or two kinds for one repository, land in separate entries. Code
 * that fills a cache entry and code that removes it must call the same method, as
 * DbUserManagementDao does for users and groups.
 */
namespace FenveTor.ExplorerServer.Data.Supports
{
    /// <summary>
    /// Holds no state: each member is a static formatter.
    /// </summary>
    public sealed class CacheConstants
    {
        /// <summary>
        /// Example: Key_ImportSource_Template("Repo1") returns "Key_ImportSource_Repo1". The name
        /// is inserted as given, with no trimming or case folding, so "Repo1" and "repo1" give two
        /// keys.
        /// </summary>
        internal static string Key_ImportSource_Template(string repositoryName)
        {
            return string.Format("Key_ImportSource_{0}", repositoryName);
        }

        /// <summary>
        /// Damn - These keys! They may be not unique enough; do not actually fold to a suitable key
        /// in several scenarios! (e.g., in a limited area repo. scenario)
        /// </summary>
        internal static string Key_DocumentPropertyDefinitions_Template(string repositoryName)
        {
            return string.Format("Key_DocumentPropertyDefinitions_{0}", repositoryName);
        }

        internal static string Key_ObjectTagPropertyDefinitions_Template(string repositoryName)
        {
            return string.Format("Key_ObjectTagPropertyDefinitions_{0}", repositoryName);
        }

        internal static string Key_FolderPropertyDefinitions_Template(string repositoryName)
        {
            return string.Format("Key_FolderPropertyDefinitions_{0}", repositoryName);
        }

        internal static string Key_AreaPropertyDefinitions_Template(string repositoryName)
        {
            return string.Format("Key_AreaPropertyDefinitions_{0}", repositoryName);
        }

        internal static string Key_DocumentPropertySets_Template(string repositoryName)
        {
            return string.Format("Key_DocumentPropertySets_{0}", repositoryName);
        }

        internal static string Key_ObjectTagPropertySets_Template(string repositoryName)
        {
            return string.Format("Key_ObjectTagPropertySets_{0}", repositoryName);
        }

        internal static string Key_AreaPropertySets_Template(string repositoryName)
        {
            return string.Format("Key_AreaPropertySets_{0}", repositoryName);
        }

        internal static string Key_DocumentTypeGroup_Template(string repositoryName)
        {
            return string.Format("Key_DocumentTypeGroup_{0}", repositoryName);
        }

        /// <summary>
        /// The stored prefix carries "All", so this returns "Key_AllDocumentTypes_Repo1" for
        /// "Repo1". A key built by hand from the method name would miss the entry.
        /// </summary>
        internal static string Key_DocumentTypes_Template(string repositoryName)
        {
            return string.Format("Key_AllDocumentTypes_{0}", repositoryName);
        }

        /// <summary>
        /// Differs from the document-types key only by the "KC" on the prefix, e.g.
        /// "Key_AllDocumentTypesKC_Repo1", so the two lists are cached separately.
        /// </summary>
        internal static string Key_DocumentTypesKC_Template(string repositoryName)
        {
            return string.Format("Key_AllDocumentTypesKC_{0}", repositoryName);
        }

        internal static string Key_ObjectTagTypes_Template(string repositoryName)
        {
            return string.Format("Key_AllObjectTagTypes_{0}", repositoryName);
        }

        internal static string Key_ObjectTagTypesKC_Template(string repositoryName)
        {
            return string.Format("Key_AllObjectTagTypesKC_{0}", repositoryName);
        }

        internal static string Key_AreaTypes_Template(string repositoryName)
        {
            return string.Format("Key_AllAreaTypes_{0}", repositoryName);
        }

        internal static string Key_DocumentReferenceTypes_Template(string repositoryName)
        {
            return string.Format("Key_DocumentReferenceTypes_{0}", repositoryName);
        }

        internal static string Key_ObjectTagReferenceTypes_Template(string repositoryName)
        {
            return string.Format("Key_ObjectTAgReferenceTypes_{0}", repositoryName);
        }

        /// <summary>
        /// DbUserManagementDao uses this both to read the user list and to drop it after an insert
        /// or update. It returns "Key_AllUsers_Repo1" for "Repo1".
        /// </summary>
        internal static string Key_GetAllUsers_Template(string repositoryName)
        {
            return string.Format("Key_AllUsers_{0}", repositoryName);
        }

        /// <summary>
        /// DbUserManagementDao reads and invalidates the group list under this key, e.g.
        /// "Key_AllUserGroups_Repo1".
        /// </summary>
        internal static string Key_GetAllUserGroups_Template(string repositoryName)
        {
            return string.Format("Key_AllUserGroups_{0}", repositoryName);
        }

        internal static string Key_DocumentQueries_Template(string repositoryName)
        {
            return string.Format("Key_DocumentQueries_{0}", repositoryName);
        }

        internal static string Key_ObjectTagQueries_Template(string repositoryName)
        {
            return string.Format("Key_ObjectTagQueries_{0}", repositoryName);
        }

        internal static string Key_AreaQueries_Template(string repositoryName)
        {
            return string.Format("Key_AreaQueries_{0}", repositoryName);
        }
    }
}
