namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The values are fixed constants that match the engine's own values and are not in declaration
    /// order; a zero default is not a member.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PrintRangeEnum
    {
        #region Properties

        /// <summary>
        /// Specifies all the sheets in the document will be printed.
        /// </summary>
        [EnumMember]
        kPrintAllSheets = 14082,
        /// <summary>
        /// Specifies only the currently displayed sheet will be printed.
        /// </summary>
        [EnumMember]
        kPrintCurrentSheet = 14081,
        /// <summary>
        /// This value indicates that the PageRange property is set to specify what
        /// the print range should be.
        /// </summary>
        [EnumMember]
        kPrintSheetRange = 14083

        #endregion

    }
}
