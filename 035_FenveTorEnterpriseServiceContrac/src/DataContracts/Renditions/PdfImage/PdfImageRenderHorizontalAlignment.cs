/*
 * Horizontal placement of the page image in a PdfImage rendition. Left is 0, so an unset field
 * selects Left.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderHorizontalAlignment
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
