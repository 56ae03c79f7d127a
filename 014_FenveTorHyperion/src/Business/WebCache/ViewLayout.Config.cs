namespace FenveTor.Hyperion.Business.WebCache
{
    using System;
    using System.Linq;

    using FenveTor.Hyperion.LocalDtos;

    /// <summary>
    /// Which sides of the view are open, whether their items can be commented, and the view's
    /// navigation limit and property pages.
    /// </summary>
    public partial class ViewLayout
    {
        public bool ShowDocumentView => RepositoryView.DocumentViewSchema != null && RepositoryView.DocumentViewSchema.Enabled;

        public bool ShowObjectTagView => RepositoryView.ObjectTagViewSchema != null && RepositoryView.ObjectTagViewSchema.Enabled;

        public bool EnableDocumentComments => RepositoryView.DocumentViewSchema != null && RepositoryView.DocumentViewSchema.EnableComments;

        public bool EnableTagComments => RepositoryView.ObjectTagViewSchema != null && RepositoryView.ObjectTagViewSchema.EnableComments;

        /// <summary>The most nodes one level of the view's path (area) navigation lists.</summary>
        public int PathNodeLimit => ViewSchema.PathNodeLimit;

        /// <summary>
        /// The property page of the view's items with that header (ignoring case), as the
        /// Explorer server gives the pages; null when there is none.
        /// </summary>
        public ClientPageDefinition GetPropertyPage(string pageHeader)
        {
            return ExplorerFacade.GetPropertyPageDefinitions(this, null, null)?
                                 .FirstOrDefault(p => string.Equals(p.PageHeader, pageHeader, StringComparison.OrdinalIgnoreCase));
        }
    }
}
