/*
 * Links a document type's internal name to its M360 type ID and an optional base type ID.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    public class DocumentTypeItem
    {
        public string DocumentTypeInternalName;
        public Guid M360DocumentTypeId;
        public Guid? M360BaseDocumentTypeId;
    }
}
