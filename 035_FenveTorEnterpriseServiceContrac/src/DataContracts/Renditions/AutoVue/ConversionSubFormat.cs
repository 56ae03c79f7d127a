/*
 * Compression choices that go with an AutoVue conversion format. Uncompressed is 0, so it is the
 * value an unset field carries, and members serialize by name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ConversionSubFormat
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
