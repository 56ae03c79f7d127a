using FenveTor.Explorer.Common.BusinessObjects.Layouts;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// The members have no explicit values and are numbered 0 to 3 in declaration order. Inserting
    /// or reordering members changes the numbers of the existing ones.
    /// </summary>
    public enum NavigationType
    {
        /// <summary>
        /// Advanced filter features.
        /// </summary>
        PropertyBased,

        /// <summary>
        /// Traditional advanced seaarch which is an expression based.
        /// </summary>
        AdvancedSearch,

        /// <summary>
        /// Extended view of the results returned using the workspace.
        /// </summary>
        NavigationView,

        /// <summary>
        /// Advanced search using the evolved expression.
        /// </summary>
        FullTextSearch,
        // Names the EDM domain (034) uses.
        Search = AdvancedSearch,
        Property = PropertyBased,
    }
}
