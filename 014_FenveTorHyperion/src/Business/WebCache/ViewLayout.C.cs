namespace FenveTor.Hyperion.Business.WebCache
{
    /// <summary>
    /// Which sides of the view are open, and whether their items can be commented.
    /// </summary>
    public partial class ViewLayout
    {
        public bool ShowDocumentView => RepositoryView.DocumentViewSchema != null && RepositoryView.DocumentViewSchema.Enabled;

        public bool ShowObjectTagView => RepositoryView.ObjectTagViewSchema != null && RepositoryView.ObjectTagViewSchema.Enabled;

        public bool EnableDocumentComments => RepositoryView.DocumentViewSchema != null && RepositoryView.DocumentViewSchema.EnableComments;

        public bool EnableTagComments => RepositoryView.ObjectTagViewSchema != null && RepositoryView.ObjectTagViewSchema.EnableComments;
    }
}
