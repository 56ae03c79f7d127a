using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Describes the colour modes used, or available, on rendering devices when generating renditions
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ColorDepthKind
    {
        /// <summary>
        /// Kind of rendering mode is not known, source color is black on white.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// Monochrome colour depth, i.e 1 bit, 2 colos (black and white) are the only supported colours
        /// </summary>
        [EnumMember]
        Monochrome = 1,
        /// <summary>
        /// Grayscale colour depth, i.e less than 8 bits, 256 colors (grayscale tones) are the only supported colours.
        /// The available tones depend on the color-depth of the device (printer, video card, etc) that offer the bit-depth
        /// of a source document
        /// </summary>
        [EnumMember]
        Grayscale = 2,
        /// <summary>
        /// Enhanced graphics adapter, i.e 16 colours in the display adapter or in the printer that renders a document
        /// </summary>
        [EnumMember]
        Ega = 4,
        /// <summary>
        /// VGA, 256 colors and up to a 18-bit palette of colors (composition by RGB color model),
        /// </summary>
        [EnumMember]
        Vga = 8,
        /// <summary>
        /// Rendering device or processor uses 24-bits color depth. It provides 16,777,216 possible colours
        /// </summary>
        /// <remrks>
        /// http://msdn.microsoft.com/en-us/library/8zxxh1at(v=VS.80).aspx
        /// </remrks>
        [EnumMember]
        TrueColor = 24
    }
}
