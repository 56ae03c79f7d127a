namespace FenveTor.Hyperion.Business.WebCache
{
    public partial class ViewLayout
    {
        /// <summary>The view's server ID (the repository view's InternalID, without the client's mode mark).</summary>
        public string ID => RepositoryView.InternalID;
    }
}
