/*
 * Output resolution for Revit images. The values 1 to 4 are positions, not the dots per inch, so
 * DPI_72 is 1, not 72; read the member name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitImageRenditionResolution
    {
        [EnumMember]
        DPI_72 = 1,
        [EnumMember]
        DPI_150 = 2,
        [EnumMember]
        DPI_300 = 3,
        [EnumMember]
        DPI_600 = 4
    }
}
