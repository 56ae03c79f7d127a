/*
 * Describes one document type property: internal and display names, visible and required flags,
 * and its M360 property name and IDs, with an optional base type ID.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class DocumentTypePropertyItem
    {
        public string DocumentTypeInternalName;
        public string PropertyInternalName;
        public string PropertyDisplayName;
        public bool PropertyVisible;
        public bool PropertyRequired;

        public string M360PropertyName;
        public Guid M360PropertyId;
        public Guid M360DocumentTypeId;
        public Guid? M360BaseDocumentTypeId;
    }
}
