/*
 * Color depth for PdfImage renditions. TrueColor at 0 is what an unset field carries, so GrayScale
 * must be set explicitly.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderImageColor
    {
        #region Properties

        [EnumMember]
        TrueColor = 0,
        [EnumMember]
        GrayScale = 1

        #endregion

    }
}
