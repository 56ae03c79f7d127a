/*
 * Resolves a document type name to its portal document type item.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IPortalDocumentTypeProvider
    {
        DocumentTypeItem GetPortalDocumentType(string docTypeName);
    }
}
