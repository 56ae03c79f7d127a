// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the query of the objects deleted from the in-memory vault, and the vault's section (IPersistAMSection) whose table views such a query fills.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;

    public partial class AMDocumentRepositoryClass : AMOm.IPersistAMSection
    {
        /// <summary>
        /// The objects deleted from the vault between two OLE Automation dates (both included), in the
        /// order of deletion; DoQuery puts them into a table view, each row ID, class and deletion time.
        /// </summary>
        public AMOm.IAMObjectQuery GetDeletedObjects(double fromDate, double toDate)
        {
            List<KeyValuePair<IAMFSObject, DateTime>> deleted;
            lock (Store.Deleted) deleted = Store.Deleted.FindAll(d => d.Value >= DateTime.FromOADate(fromDate) && d.Value <= DateTime.FromOADate(toDate));
            return VaultFolderQueryResult.Query(deleted.Select(d => d.Key).ToList(),
                deleted.Select(d => (object)new object[] { d.Key.ID, d.Key.IsFolder ? "AMFolder" : "AMDocument", d.Value }).ToList(), 3);
        }

        /// <summary>The vault's section: it hands out empty table views (GetTableViewCollection) for a query to fill.</summary>
        public AMOm.IAMSection AMSection
        {
            get { return (AMOm.IAMSection)VaultObjectHandler.Create(new VaultSection(), "IAMSection"); }
        }

        string AMOm.IPersistAMSection.GetClassID()
        {
            throw State.NotKept("GetClassID");
        }

        void AMOm.IPersistAMSection.InitializeSection(AMOm.IAMSection section)
        {
            throw State.NotKept("InitializeSection");
        }
    }

    /// <summary>A section of the in-memory vault (IAMSection): a new table view of it is empty.</summary>
    internal sealed class VaultSection : VaultObjectHandler
    {
        public object GetTableViewCollection(int kind)
        {
            return VaultFolderQueryResult.Create(new List<IAMFSObject>(), new List<object>(), 0);
        }
    }
}
