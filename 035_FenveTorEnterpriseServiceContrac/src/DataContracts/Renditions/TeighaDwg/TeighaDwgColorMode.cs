using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg
{
    /// <summary>
    /// The enumeration of color rendering modes.
    /// </summary>
    [DataContract(Namespace = "http://ecm-vendor.example/enterpriseservices")]
    public enum TeighaDwgColorMode
    {
        /// <summary>
        /// Values start at 1, so a default of zero on the wire matches no member; keep the numbers
        /// fixed because they cross the service boundary.
        /// </summary>
        [EnumMember]
        Color = 1,

        [EnumMember]
        Monochrome = 2,

        [EnumMember]
        GrayScale = 3,

        // Names the DWG rendition module uses for the same modes (not extra members on the wire).
        Black = Monochrome,
        MonochromeMode = Monochrome,
        GrayScaleMode = GrayScale
    }
}
