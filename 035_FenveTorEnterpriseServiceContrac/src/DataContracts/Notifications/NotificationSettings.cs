/*
 * Holds the recipients and the success and failure switches for task notification mail. Every
 * field is a data member, so all of them travel over the service contract.
 */
#region USES
using System;
using System.Runtime.Serialization;

#endregion



namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class NotificationSettings
	{
		/// <summary>
		/// Setting this to false matches the bool default. Data contract deserialization skips this
		/// constructor, so incoming values come only from the message.
		/// </summary>
		public NotificationSettings()
		{
            DoNotNotifyAnotherTaskIsRunning = false;
		}

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public string CC { get; set; }

        [DataMember]
        public bool NotifyOnSuccess { get; set; }

        [DataMember]
        public bool NotifyOnFailure { get; set; }
		
		[DataMember]
		public bool NotifySubmitterOnFailure { get; set; }
		
		[DataMember]
		public bool NotifySubmitterOnSuccess { get; set; }

        /// <summary>
        /// With the name negated, true suppresses a notification and false allows it.
        /// </summary>
        [DataMember]
        public bool DoNotNotifyAnotherTaskIsRunning { get; set; }
	}
}
