/*
 * Output path for SolidWorks renditions. SaveAsPDF is 0, so an unset field selects it instead of
 * Drawing.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum SwOutputType
    {
        #region Properties

        [EnumMember]
        SaveAsPDF = 0,
        [EnumMember]
        Drawing = 1

        #endregion

    }
}
