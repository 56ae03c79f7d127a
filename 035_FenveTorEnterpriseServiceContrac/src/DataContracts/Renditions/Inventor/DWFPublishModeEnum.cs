namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The values are large fixed constants that must match the engine's own values. None of them
    /// is zero, so a field left unset holds a value that serializes as no member.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DWFPublishModeEnum
    {
        #region Public Properties

        /// <summary>
        /// Specifies that a basic DWF publishing job should used to
        /// publish the DWF file. No property values can be obtained for a publishing
        /// job whose mode is set to this value, but any property values that might be
        /// set will be ignored.
        /// </summary>
        [EnumMember]
        kBasicDWFPublish = 62721,
        /// <summary>
        /// Specifies that a complete DWF publishing job should used to
        /// publish the DWF file. No property values can be obtained for a publishing
        /// job whose mode is set to this value, but any property values that might be
        /// set will be ignored.
        /// </summary>
        [EnumMember]
        kCompleteDWFPublish = 62722,
        /// <summary>
        /// Specifies that a custom DWF publishing job should be used to
        /// publish the DWF file. After setting this property value, you can set
        /// more specific properties to govern how the file will be published.
        /// </summary>
        [EnumMember]
        kCustomDWFPublish = 62723

        #endregion

    }
}
