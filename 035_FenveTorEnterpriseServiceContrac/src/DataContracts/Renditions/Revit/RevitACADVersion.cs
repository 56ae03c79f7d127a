/*
 * Target drawing version for Revit DWG export, with Default at 0. The numbers jump from 3 to 16,
 * 22 and 28, so never derive a value by counting members.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitACADVersion
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        R2000 = 1,
        [EnumMember]
        R2004 = 2,
        [EnumMember]
        R2007 = 3,
        [EnumMember]
        R2010 = 16,
        [EnumMember]
        R2013 = 22,
        [EnumMember]
        R2018 = 28,
    }
}
