/*
 * Where a watermark is placed. Exact is 0 and so is the unset default, the four corners run 1 to
 * 4, and Center is 5. Unlike its neighbours, this type also carries Serializable.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WatermarkPosition
    {
        #region Properties

        [EnumMember]
        Exact = 0,
        [EnumMember]
        UpperLeft = 1,
        [EnumMember]
        UpperRight = 2,
        [EnumMember]
        LowerLeft = 3,
        [EnumMember]
        LowerRight = 4,
        [EnumMember]
        Center = 5

        #endregion

    }
}
