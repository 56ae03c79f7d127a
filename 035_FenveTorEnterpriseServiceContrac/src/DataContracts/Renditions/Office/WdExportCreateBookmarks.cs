/*
 * Bookmark option for Office document export, numbered 0 to 2. An unset field selects
 * wdExportCreateNoBookmarks, since that member is 0.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WdExportCreateBookmarks
    {
        #region Public Properties

        [EnumMember]
        wdExportCreateNoBookmarks = 0,
        [EnumMember]
        wdExportCreateHeadingBookmarks = 1,
        [EnumMember]
        wdExportCreateWordBookmarks = 2

        #endregion

    }
}
