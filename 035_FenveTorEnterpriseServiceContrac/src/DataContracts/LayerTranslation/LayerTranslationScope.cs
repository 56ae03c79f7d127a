/*
 * Lists where a layer-name translation applies, numbered 0 to 3 in declared order; it has
 * Serializable but no DataContract attribute.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public enum LayerTranslationScope
    {
        [EnumMember]
        MainDrawing,
        [EnumMember]
        XREF,
        // 038's names (PDF layer translation).
        [EnumMember]
        CatalogLayerNameOnly,
        [EnumMember]
        CatalogPartLayerNameOnly
    }
}
