/*
 * Kind of output a Revit rendition produces, numbered 0 to 4. DWG is 0, so a request that leaves
 * this unset selects DWG.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitRenditionType
    {
        [EnumMember]
        DWG = 0,
        [EnumMember]
        DWF = 1,
        [EnumMember]
        IFC = 2,
        [EnumMember]
        Image = 3,
        [EnumMember]
        Print = 4
    }
}
