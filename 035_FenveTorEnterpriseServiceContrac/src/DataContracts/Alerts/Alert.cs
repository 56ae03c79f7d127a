using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
    /// <summary>
    /// Not a data contract, so it relies on [Serializable] and public properties for transport.
    /// </summary>
    [Serializable]
    public class Alert
    {
        public int ID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public AlertType Type { get; set; }


        /// <summary>
        /// Flag to indicate whether the alert was still unseen 
        /// on the time the notification task was executed.
        /// </summary>
        public bool Seen { get; set; }

        /// <summary>
        /// Whether the alert was scheduled to issue an email alert
        /// based on our business rule, an email medium alert needs
        /// to be triggered only once for specific time-based alert.
        /// 
        /// This flag also needs to be passed to the Client app so that
        /// it knows whether to display the Flag icon.
        /// </summary>
        public bool NotifiedOnce { get; set; }

    }
}
