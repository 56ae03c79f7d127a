namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum SearchAreaKind
    {
        SEARCH_NOT_LIMITED = 0,
        SEARCH_FROM_THIS_FOLDER = 1,
        SEARCH_IN_THIS_FOLDER_ONLY = 2
    }
}
