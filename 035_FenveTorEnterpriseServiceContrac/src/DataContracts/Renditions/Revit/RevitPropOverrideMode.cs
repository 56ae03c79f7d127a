/*
 * Property override mode for Revit exports, numbered 0 to 2. ByEntity is 0 and so is the default
 * of an unset field.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitPropOverrideMode
    {
        [EnumMember]
        ByEntity = 0,
        [EnumMember]
        ByLayer = 1,
        [EnumMember]
        NewLayer = 2,
    }
}
