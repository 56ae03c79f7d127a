namespace FenveTor.Hyperion.Business.WebCache
{
    public partial class ViewLayout
    {
        /// <summary>
        /// The view's document schema lets the viewer show (and add) redlines.
        /// </summary>
        public bool EnableShowRedlines => RepositoryView.DocumentViewSchema?.EnableShowRedlines ?? false;
    }
}
