/*
 * Image file type for Revit image renditions, numbered 1 to 7 and including three JPEG variants.
 * 0, the value of an unset field, is no member and cannot serialize by name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitImageRenditionFormat
    {
        [EnumMember]
        BMP = 1,
        [EnumMember]
        JPEGLossless = 2,
        [EnumMember]
        JPEGMedium = 3,
        [EnumMember]
        JPEGSmallest = 4,
        [EnumMember]
        PNG = 5,
        [EnumMember]
        TARGA = 6,
        [EnumMember]
        TIFF = 7
    }
}
