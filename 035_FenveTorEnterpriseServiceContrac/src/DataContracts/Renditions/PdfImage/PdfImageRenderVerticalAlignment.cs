namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Upper is zero and so is the default placement.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderVerticalAlignment
    {
        #region Properties

        [EnumMember]
        Upper = 0,
        [EnumMember]
        Center = 1,
        [EnumMember]
        Bottom = 2

        #endregion

    }
}
