using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    /// <summary>
    /// Site registration data. The Flag* properties are computed from RegistrationFlags and are not
    /// data members, so they are rebuilt after deserialization.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class LicensingSiteInfo
    {
        /// <summary>
        /// SiteID that was entered by the user
        /// </summary>
        [DataMember]
        public string SiteID;

        /// <summary>
        /// Return System Key
        /// </summary>
        [DataMember]
        public string ReturnKey;

        /// <summary>
        /// Computer name that was used to register
        /// </summary>
        [DataMember]
        public string ComputerName;

        /// <summary>
        /// Country information
        /// The value is expected to be one of the Windows API's 
        /// CTRY_* from http://msdn.microsoft.com/en-us/library/dd374073(VS.85).aspx
        /// For example, CTRY_UNITED_STATES or CTRY_CANADA.
        /// NOTE: this is an opaque value intended to be used by the return system.
        /// </summary>
        [DataMember]
        public uint Country;

        /// <summary>
        /// City information
        /// NOTE: this is an opaque value intended to be used by the return system.
        /// </summary>
        [DataMember]
        public string City;

        /// <summary>
        /// State/Province information
        /// NOTE: this is an opaque value intended to be used by the return system.
        /// </summary>
        [DataMember]
        public string State;

        /// <summary>
        /// A combination of registration flag bits
        /// </summary>
        [DataMember]
        public uint RegistrationFlags { get; set; }

        /// <summary>
        /// The registered organization
        /// </summary>
        [DataMember]
        public string RegisteredOrganization;

        /// <summary>
        /// Based only on SiteID and not on any flag bit. An empty string counts as missing in the
        /// same way as null.
        /// </summary>
        public bool FlagNoSiteID { get { return string.IsNullOrEmpty(SiteID); } }

        /// <summary>
        /// NOT REGISTERED
        /// </summary>
        public bool FlagNotRegistered { get { return ((RegistrationFlags & 0x2) != 0); } }

        /// <summary>
        /// NO LICENSES
        /// </summary>
        public bool FlagNoLicenses { get { return ((RegistrationFlags & 0x4) != 0); } }

        /// <summary>
        /// TEMPORARY LICENSE NOT FOR SALE
        /// </summary>
        public bool FlagNotForSale { get { return ((RegistrationFlags & 0x8) != 0); } }

        /// <summary>
        /// EXPIRED LICENSES
        /// </summary>
        public bool FlagExpired { get { return ((RegistrationFlags & 0x10) != 0); } }

        /// <summary>
        /// NOT FOR PRODUCTION
        /// </summary>
        public bool FlagNotForProduction { get { return ((RegistrationFlags & 0x40) != 0); } }

        /// <summary>
        ///  Registration days left (out of 256)
        /// </summary>
        public byte RegistrationDaysLeft { get { return (byte)((RegistrationFlags >> 16) & 0xff); } }
    }
}
