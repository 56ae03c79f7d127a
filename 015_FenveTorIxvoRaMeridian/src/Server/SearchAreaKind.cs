/*
 * Search area limits 0 to 2. The alias saLimitToThisFolderIncludeSubfolders has value 1.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum SearchAreaKind
    {
        SEARCH_NOT_LIMITED = 0,
        SEARCH_FROM_THIS_FOLDER = 1,
        SEARCH_IN_THIS_FOLDER_ONLY = 2,
        // Name the package part (010) uses.
        saLimitToThisFolderIncludeSubfolders = SEARCH_FROM_THIS_FOLDER,
    }
}
