/*
 * Layer naming standard for Revit exports. AIA is 0, so a request that leaves this unset selects
 * AIA.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitLayerMapping
    {
        [EnumMember]
        AIA = 0,
        [EnumMember]
        ISO13567 = 1,
        [EnumMember]
        CP83 = 2,
        [EnumMember]
        BS1192 = 3
    }
}
