/*
 * Text alignment within a watermark, serialized by member name. Left is 0, so an unset field
 * selects Left.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WatermarkAlignment
    {
        #region Properties

        [EnumMember]
        Left = 0,
        [EnumMember]
        Center = 1,
        [EnumMember]
        Right = 2

        #endregion

    }
}
