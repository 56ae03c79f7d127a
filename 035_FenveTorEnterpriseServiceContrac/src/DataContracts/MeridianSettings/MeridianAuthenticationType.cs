using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings
{
    /// <summary>
    /// Defines the http authentication schemes that a Meridian service can accept for client requests
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum MeridianAuthenticationType
    {
        /// <summary>
        /// Basic authentication only
        /// </summary>
        [EnumMember]
        Basic = 0,
        /// <summary>
        /// NTLM challenge response
        /// </summary>
        [EnumMember]
        NTLM = 1,
        /// <summary>
        /// Kerberos protocol
        /// </summary>
        [EnumMember]
        Kerberos = 2,
        /// <summary>
        /// This value stands apart from the 0 to 2 sequence and must keep its number for peers that
        /// send it.
        /// </summary>
        [EnumMember]
        Another = 983040
    }
}
