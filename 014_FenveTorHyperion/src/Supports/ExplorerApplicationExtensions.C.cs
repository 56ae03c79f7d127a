namespace FenveTor.Hyperion.Supports
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>
        /// The client ID of the given side (Document, ObjectTag or Area) of a view, from its server
        /// or client ID; other modes give the document side.
        /// </summary>
        public static string ToClientSideViewID(this string viewID, BusinessObjectCategory mode)
        {
            switch (mode)
            {
                case BusinessObjectCategory.ObjectTag: return viewID.ToClientSideObjectTagViewID();
                case BusinessObjectCategory.Area: return viewID == null ? null : AreaViewMark + RemoveViewModeMark(viewID);
                default: return viewID.ToClientSideDocumentViewID();
            }
        }
    }
}
