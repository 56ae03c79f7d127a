/*
 * How watermark content is drawn, numbered 0 to 3. Normal at 0 is the unset default, and each
 * value is a mode of its own, not a flag to combine.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WatermarkRenderingMode
    {
        #region Properties

        [EnumMember]
        Normal = 0,
        [EnumMember]
        Outlined = 1,
        [EnumMember]
        NormalWithBorder = 2,
        [EnumMember]
        Invisible = 3

        #endregion

    }
}
