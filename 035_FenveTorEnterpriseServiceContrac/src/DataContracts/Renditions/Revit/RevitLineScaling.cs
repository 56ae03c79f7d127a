/*
 * Line scaling mode for Revit exports, numbered 0 to 2. ViewScale at 0 is what an unset field
 * selects.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitLineScaling
    {
        [EnumMember]
        ViewScale = 0,
        [EnumMember]
        ModelSpace = 1,
        [EnumMember]
        PaperSpace = 2,
    }
}
