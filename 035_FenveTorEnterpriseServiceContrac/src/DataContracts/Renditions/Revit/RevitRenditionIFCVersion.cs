/*
 * IFC schema choice for Revit IFC export. Default is 0 and the named versions run 1 to 5, so an
 * unset field selects Default rather than a specific version.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitRenditionIFCVersion
    {
        [EnumMember]
        Default = 0,

        [EnumMember]
        IFCBCA = 1,

        [EnumMember]
        IFC2x2 = 2,

        [EnumMember]
        IFC2x3 = 3,

        [EnumMember]
        IFCCOBIE = 4,
        [EnumMember]
        IFC2x3CV2 = 5
    }

}
