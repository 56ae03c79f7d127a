/*
 * Compression choices for desktop deployment conversions, with the same names and values as
 * ConversionSubFormat. The two types are separate contracts, so a value must be cast explicitly
 * between them.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ConversionSubFormatAVDD
    {
        #region Public Properties

        [EnumMember]
        Uncompressed = 0,
        [EnumMember]
        PackBits = 1,
        [EnumMember]
        Fax3 = 2,
        [EnumMember]
        Fax4 = 3

        #endregion

    }
}
