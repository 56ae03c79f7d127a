/*
 * Carries one Enterprise Server user record across a WCF data contract boundary. Its only
 * behaviour is keeping MailAdressen non-null and showing the user by Name. The constructor and the
 * deserializer run the same initializer, because DataContractSerializer creates objects without
 * calling a constructor. Without the OnDeserializing hook, a message lacking the MailAdressen
 * element would leave the list null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// A user registered with the Enterprise Server (a row of BCUser).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseUser
    {
        /// <summary>
        /// Calls the deserialization initializer directly, so an instance made in code starts from
        /// the same empty address list that deserialization starts from.
        /// </summary>
        public EnterpriseUser()
        {
            OnDeserializing(default(StreamingContext));
        }

        /// <summary>
        /// Runs before any member is read. Members present in the message then overwrite the empty
        /// list, and an absent member leaves it empty rather than null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            MailAdressen = new List<string>();
        }

        /// <summary>ID of the user in the Enterprise Server.</summary>
        [DataMember]
        public int BCID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string DefaultAccountName { get; set; }

        [DataMember]
        public string OrganizationUnit { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Initials { get; set; }

        [DataMember]
        public string Title { get; set; }

        /// <summary>E-mail addresses; stored joined by ";".</summary>
        [DataMember]
        public List<string> MailAdressen { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public bool Locked { get; set; }

        [DataMember]
        public bool External { get; set; }

        [DataMember]
        public string ExternalKey { get; set; }

        [DataMember]
        public int ManagerID { get; set; }

        [DataMember]
        public string ManagerDisplayName { get; set; }

        /// <summary>
        /// DateTime is not nullable, so a date that is never set holds default(DateTime), which is
        /// DateTime.MinValue; the same holds for the other dates below.
        /// </summary>
        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public int CreatedByUserID { get; set; }

        [DataMember]
        public DateTime ModificationDate { get; set; }

        [DataMember]
        public int ModifiedByUserID { get; set; }

        [DataMember]
        public bool HasSecurityToken { get; set; }

        [DataMember]
        public string SecurityToken { get; set; }

        [DataMember]
        public DateTime SecurityTokenCreated { get; set; }

        [DataMember]
        public bool AllowFormsAuthentication { get; set; }

        /// <summary>
        /// Shows the user by Name, not DisplayName, and gives null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
