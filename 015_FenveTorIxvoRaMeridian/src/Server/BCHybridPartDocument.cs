/*
 * Wraps a hybrid part document. MainPart reads the parent ID from the wrapped interop document,
 * looks that ID up in the repository and wraps the result as a BCHybridMainDocument.
 */
using FenveTor.IxvoRa.Meridian.ClientApi;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a hybrid part document.
    /// </summary>
    public class BCHybridPartDocument : BCHybridDocument
    {
        private BCHybridPartDocument(FenveTor.IxvoRa.Interop.AMEdm.IAMFSObject objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
        }

        #region Parent
        public BCHybridMainDocument MainPart
        {
            get
            {
                string parentID = TheHybridDocument.GetParentID();
                // The lookup runs again on each read of the property; the result is not cached.
                return Repository.GetWrapper<BCHybridMainDocument>(Repository.TheRepository.GetFSObject(parentID));
            }
        }
        #endregion
    }
}
