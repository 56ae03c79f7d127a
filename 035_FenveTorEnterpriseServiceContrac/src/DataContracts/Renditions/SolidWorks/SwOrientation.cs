/*
 * Page orientation for SolidWorks renditions, numbered 1 and 2, unlike PdfImageRenderOrientation's
 * 0 and 1. Map between the two by name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum SwOrientation
    {
        #region Properties

        [EnumMember]
        Portrait = 1,
        [EnumMember]
        Landscape = 2

        #endregion

    }
}
