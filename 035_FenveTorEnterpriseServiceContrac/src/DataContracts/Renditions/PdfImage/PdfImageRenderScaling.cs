namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    /// <summary>
    /// OneToOne is zero and so is the default scaling.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderScaling
    {
        #region Properties

        [EnumMember]
        OneToOne = 0,
        [EnumMember]
        BestFit = 1

        #endregion

    }
}
