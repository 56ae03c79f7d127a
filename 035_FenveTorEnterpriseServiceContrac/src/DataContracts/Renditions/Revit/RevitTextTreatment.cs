/*
 * Text handling for Revit exports. Exact is 0, so an unset field selects Exact over Approximate.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitTextTreatment
    {
        [EnumMember]
        Exact = 0,
        [EnumMember]
        Approximate = 1,
    }
}
