/*
 * Page orientation for PdfImage renditions. Portrait is 0, so a request that leaves this unset
 * selects Portrait.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderOrientation
    {
        #region Properties

        [EnumMember]
        Portrait = 0,
        [EnumMember]
        Landscape = 1

        #endregion

    }
}
