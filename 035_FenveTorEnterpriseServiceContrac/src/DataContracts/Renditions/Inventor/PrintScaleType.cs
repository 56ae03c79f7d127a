/*
 * Scale choices for Inventor printing, numbered 1 to 4. An unset field holds 0, which matches no
 * member and cannot be written by name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PrintScaleType
    {
        #region Properties

        [EnumMember]
        Model11 = 1,
        [EnumMember]
        BestFit = 2,
        [EnumMember]
        Custom = 3,
        [EnumMember]
        CurWindow = 4

        #endregion

    }
}
