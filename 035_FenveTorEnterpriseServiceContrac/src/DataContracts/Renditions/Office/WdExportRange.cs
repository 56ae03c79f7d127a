/*
 * Range of an Office document to export, numbered 0 to 3 in declared order. wdExportAllDocument at
 * 0 is what an unset field selects.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WdExportRange
    {
        #region Properties

        [EnumMember]
        wdExportAllDocument = 0,
        [EnumMember]
        wdExportSelection = 1,
        [EnumMember]
        wdExportCurrentPage = 2,
        [EnumMember]
        wdExportFromTo = 3

        #endregion

    }
}
