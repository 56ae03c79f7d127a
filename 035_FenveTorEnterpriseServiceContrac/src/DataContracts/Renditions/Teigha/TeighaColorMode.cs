namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Color is zero and so is the default.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum TeighaColorMode
    {
        [EnumMember]
        Color = 0,
        [EnumMember]
        Monochrome = 1,
        [EnumMember]
        Grayscale = 2,

        // The name the DGN rendition module's paper settings use (not an extra member on the wire).
        Gray = Grayscale
    }
}
