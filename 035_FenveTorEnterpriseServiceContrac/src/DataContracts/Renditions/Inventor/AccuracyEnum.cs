namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The values are neither sequential nor zero based, and are kept as they are because they map
    /// to the engine's own constants; a default of zero names no member.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AccuracyEnum
    {
        #region Public Properties

        /// <summary>
        /// Specifies a High accuracy for exported objects.
        /// </summary>
        [EnumMember]
        kHigh = 69379,
        /// <summary>
        /// Specifies a Low accuracy for exported objects.
        /// </summary>
        [EnumMember]
        kLow = 69377,
        /// <summary>
        /// Specifies a Medium accuracy for exported objects.
        /// </summary>
        [EnumMember]
        kMedium = 69378,
        /// <summary>
        /// Specifies a VeryHigh accuracy for exported objects.
        /// </summary>
        [EnumMember]
        kVeryHigh = 69380

        #endregion

    }
}
