namespace IXMEFEN.MeridianEdm.Domain.Models
{
    /// <summary>
    /// Which navigation of a repository view supplies its property definitions.
    /// </summary>
    public enum ViewNavigationType
    {
        FileNavigation,
        Property,
        AdvancedSearch,
        AdvancedPropertySearch
    }
}
