namespace FenveTor.Hyperion.Business.Facades
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Comments;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Comments of the documents of a view, through the in-process Explorer comment service.
    /// </summary>
    public static partial class CommentsFacade
    {
        private static ICommentService CommentService => DaldeVik.Application.Resolve<ICommentService>();

        /// <summary>
        /// The attachment (redline, screenshot, file) of a comment on a document of the view.
        /// </summary>
        public static Attachment LoadAttachment(ViewLayout view, int commentID)
        {
            return CommentService.LoadAttachment(view.RepositoryName, BusinessObjectCategory.Document, commentID);
        }
    }
}
