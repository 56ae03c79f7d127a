/*
 * Carries SMTP server, sender and login settings for outgoing mail. Only the DataMember properties
 * travel over the contract, so CONFIG_NAME stays local.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.SMTP
{
    [Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
    public class SmtpConfiguration
    {
		/// <summary>
		/// Static, so it is never part of a serialized instance; it gives the name under which
		/// these settings are stored.
		/// </summary>
		public static readonly string CONFIG_NAME = @"SMTP_SETTINGS";

        [DataMember]
        public string ServerName { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string FromName { get; set; }

        [DataMember]
        public string FromAddress { get; set; }

        [DataMember]
        public string ReplyToAddress { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        

        /// <summary>
        /// A single flag selects encryption for the connection; there is no separate SSL or TLS
        /// choice.
        /// </summary>
        [DataMember]
        public bool UseSSLTLS { get; set; }

        [DataMember]
        public int Retry { get; set; }
    }
}
