using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
namespace FenveTor.ExplorerServer.Business.MasterMgmt
{
    /// <summary>
    /// Records which import source owns a document. Ownership is keyed by the document id and a
    /// source id, and the current owner can be read back as a DbImportSource.
    /// </summary>
    public interface IMasterMgmtManager
    {
        /// <summary>
        /// Sets the item as being not objectsmart but meridian
        /// </summary>
        /// <param name="documentID">Item</param>
        /// <param name="newOwnerSourceID">The source (for meridian / oberon) or YOUR repository id (for objectsmart / software-factory) who does own the item</param>
        void SetOwnershipForDocument(int documentID, int newOwnerSourceID);
        /// <summary>
        /// Gives up ownership of a document. The current owner's source id must be passed, and the
        /// bool result reports whether ownership was released.
        /// </summary>
        bool ReleaseOwnershipForDocument(int documentID, int currentOwnerSourceID);
        /// <summary>
        /// Returns the import source record that currently owns the document.
        /// </summary>
        DbImportSource GetOwnerForDocument(int documentID);
    }
}
