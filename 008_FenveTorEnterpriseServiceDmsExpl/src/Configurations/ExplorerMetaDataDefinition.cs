using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// A metadata definition of an Explorer repository, with what the generic definition leaves
    /// out: its category and whether it is indexed, full-text indexed or a part (hybrid) item.
    /// </summary>
    [Serializable]
    public class ExplorerMetaDataDefinition : DmsMetaDataDefinition
    {
        public ExplorerMetaDataDefinition(string name, string displayName, string propertySetName, string propertySetDisplayName)
            : base(name, displayName, propertySetName, propertySetDisplayName)
        {
        }

        public MetadataCategory MetadataCategory { get; set; }

        public bool IsIndexed { get; set; }

        public bool IsTextIndexed { get; set; }

        public bool IsPart { get; set; }
    }
}
