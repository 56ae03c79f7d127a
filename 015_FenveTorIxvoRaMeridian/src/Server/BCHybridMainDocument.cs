/*
 * Wraps a hybrid main document and manages the part documents under it, passing each request to
 * TheHybridDocument and turning each returned interop document into a repository wrapper. The
 * short overloads fill in defaults and call the full versions: a null display name, a null
 * document type, null property definitions, and sorting by display name. The list of parts is read
 * from the interop side. If that result cannot be used as a table view collection, a collection
 * taken from the repository's section is used instead.
 */
using FenveTor.IxvoRa.Meridian.ClientApi;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a hybrid main document.
    /// </summary>
    public class BCHybridMainDocument : BCHybridDocument
    {
        /// <summary>
        /// Private, so the attach and create methods below do not build instances with new; they
        /// get them through Repository.GetWrapper.
        /// </summary>
        private BCHybridMainDocument(FenveTor.IxvoRa.Interop.AMEdm.IAMFSObject objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
        }

        #region Attach/Create/Delete/Detach hybrid parts

        public BCHybridPartDocument AttachHybridPart(string objectID)
        {
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument amDocument = TheHybridDocument.AttachPart(objectID);
            return Repository.GetWrapper<BCHybridPartDocument>(amDocument);
        }

        public BCHybridPartDocument NewHybridPart()
        {
            return NewHybridPart(null);
        }

        public BCHybridPartDocument NewHybridPart(string displayName)
        {
            // A null displayName, as passed by the parameterless overload, goes straight through
            // to CreateHybridPart.
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument amDocument = TheHybridDocument.CreateHybridPart(displayName);
            return Repository.GetWrapper<BCHybridPartDocument>(amDocument);
        }

        public void DeleteHybridPart(string objectID)
        {
            TheHybridDocument.DeletePart(objectID);
        }

        public BCDocument DetachHybridPart(string objectID)
        {
            return DetachHybridPart(objectID, null);
        }

        /// <summary>
        /// A null type sends null to DetachPart. The result is wrapped as a plain BCDocument, not
        /// as a BCHybridPartDocument.
        /// </summary>
        public BCDocument DetachHybridPart(string objectID, BCDocumentType type)
        {
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument amDocument = TheHybridDocument.DetachPart(objectID, type != null ? type.TheDocumentType : null);
            return Repository.GetWrapper<BCDocument>(amDocument);
        }

        #endregion

        #region HybridParts

        public BCReadOnlyCollection<BCHybridPartDocument> HybridParts()
        {
            return HybridParts(null, SortKind.SO_DISPLAYNAME);
        }

        public BCReadOnlyCollection<BCHybridPartDocument> HybridParts(BCCollectionBase<BCPropertyDef> propertyDefs)
        {
            return HybridParts(propertyDefs, SortKind.SO_DISPLAYNAME);
        }

        public BCReadOnlyCollection<BCHybridPartDocument> HybridParts(BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn)
        {
            AMTableViewROCollection tableViewRoCollection = TheHybridDocument.get_HybridParts(
                propertyDefs != null ? propertyDefs.TheCollectionBase : null,
                (int)sortOn) as AMTableViewROCollection;
            // The as cast gives null when get_HybridParts returns null or an object of a different
            // type.
            if (tableViewRoCollection == null)
            {
                // The using block releases the section object once the table view collection has
                // been taken from it.
                using (FenveTor.IxvoRa.Interop.AMOm.IAMSection amSection = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IPersistAMSection>(Repository.TheRepository).AMSection)
                    tableViewRoCollection =
                        Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection>(amSection.GetTableViewCollection(1));
            }
            return new BCReadOnlyCollection<BCHybridPartDocument>(tableViewRoCollection, Repository.GetWrapperFactory<BCHybridPartDocument>());
        }
        #endregion
    }
}
