/*
 * Which part of an Office document is exported. The values are 0 and 7 with nothing between, so
 * only these two numbers are valid.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WdExportItem
    {
        #region Properties

        [EnumMember]
        wdExportDocumentContent = 0,
        [EnumMember]
        wdExportDocumentWithMarkup = 7

        #endregion

    }
}
