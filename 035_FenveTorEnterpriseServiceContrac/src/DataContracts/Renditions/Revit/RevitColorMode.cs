/*
 * Color handling for Revit exports. IndexColors is 0, so an unset field selects it.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitColorMode
    {
        [EnumMember]
        IndexColors = 0,
        [EnumMember]
        TrueColor = 1
    }
}
