/*
 * Lists kinds of stored file, coded 0 to 4. The uppercase and plural names reuse those values
 * without EnumMember, so the data contract knows only five names.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal
{
    /// <summary>
    /// No Namespace is set here, so the contract namespace is derived from the CLR namespace.
    /// </summary>
    [DataContract]
    public enum StorageEnum
    {
        [EnumMember]
        Content  = 0,
        [EnumMember]
        Rendition = 1,
        [EnumMember]
        Redline = 2,
        [EnumMember]
        RenditionRedline = 3,
        [EnumMember]
        Thumbnail = 4,
        // Names the vault module (009) uses.
        PrimaryContent = Content,
        CONTENT = Content,
        RENDITION = Rendition,
        RedLines = Redline,
        REDLINE = Redline,
        RenditionRedlines = RenditionRedline,
        RENDITIONREDLINE = RenditionRedline,
    }
}
