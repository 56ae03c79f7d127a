/*
 * Unit for Revit exports, numbered 0 to 5. Default at 0 is separate from the named units, so an
 * unset field selects Default rather than any named unit.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitExportUnit
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        Inch = 1,
        [EnumMember]
        Foot = 2,
        [EnumMember]
        Millimeter = 3,
        [EnumMember]
        Centimeter = 4,
        [EnumMember]
        Meter = 5,
    }
}
