namespace FenveTor.Hyperion.Business.WebCache
{
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;

    /// <summary>
    /// The members of a cached view that the content handlers read: the repository view of the
    /// production layout and the view ID the client used for it.
    /// </summary>
    public partial class ViewLayout
    {
        /// <summary>The view ID as the client sent it.</summary>
        public string ClientViewID { get; set; }

        /// <summary>The repository view of the production layout.</summary>
        public RepositoryView RepositoryView { get; set; }

        public string RepositoryName => RepositoryView.RepositoryName;

        /// <summary>The mode (documents, object tags, areas) that the client view ID marks.</summary>
        public FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory Mode => Supports.ExplorerApplicationExtensions.GetViewMode(ClientViewID);

        /// <summary>The view's document precondition (filter), passed to the Explorer server.</summary>
        public string PreconditionID => RepositoryView.DocumentViewSchema?.PreconditionID;

        /// <summary>Which content (native, rendition, ...) the view shows by default.</summary>
        public ShowContentType ShowContentOption => RepositoryView.DocumentViewSchema?.DisplayContentOption ?? ShowContentType.BothDefaultNative;
    }
}
