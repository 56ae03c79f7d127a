namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The values start at one; ExportSpecifiedSheets needs the sheets to be listed.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum SwExportDataSheetsToExport
    {
        #region Properties

        /// <summary>
        /// Export all sheets
        /// </summary>
        [EnumMember]
        ExportAllSheets = 1,
        /// <summary>
        /// Export the current sheet only
        /// </summary>
        [EnumMember]
        ExportCurrentSheet = 2,
        /// <summary>
        /// Export only the specified sheets
        /// </summary>
        [EnumMember]
        ExportSpecifiedSheets = 3

        #endregion

    }
}
