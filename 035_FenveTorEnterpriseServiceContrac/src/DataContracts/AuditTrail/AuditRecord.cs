/*
 * Builds one audit trail entry that records an action type, a repository or application name, the
 * acting user and up to three free-form arguments. It can be serialized as [Serializable] or as a
 * WCF data contract. ActionDate is stamped with the current UTC time in two places: at
 * construction, and through the OnDeserializing hook before a received record's members are filled
 * in.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Security.Principal;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class AuditRecord
    {
        public AuditRecord()
        {
            // Deserialization skips constructors, so the date default sits in a shared method that
            // both paths run.
            OnDeserializing();
        }

        public AuditRecord(AuditActionType actionType, String repositoryName, EnterpriseUser user, String actionArg1=null, String actionArg2 = null, String actionArg3 = null) : this()
        {
            ActionType = actionType;
            RepositoryName = repositoryName;
            // With a null user, UserName becomes "-" and UserFullName empty instead of throwing.
            UserName = user != null ? user.Name : "-";
            UserFullName = user != null ? user.DisplayName : String.Empty;
            ActionArg1 = actionArg1;
            ActionArg2 = actionArg2;
            ActionArg3 = actionArg3;
        }

        /// <summary>
        /// Passes application.ToString() as the repository name, so RepositoryName holds the
        /// application's text form.
        /// </summary>
        public AuditRecord(AuditActionType actionType, AuditApplication application,
            EnterpriseUser user, String actionArg1 = null, String actionArg2 = null, String actionArg3 = null): 
            this(actionType, application.ToString(), user, actionArg1, actionArg2, actionArg3)
        {
        }

        #region Public Properties

        [DataMember]
        public AuditActionType ActionType { get; set; }

        [DataMember]
        public String Action { get; set; }

        [DataMember]
        public String RepositoryName { get; set; }

        [DataMember]
        public String Context { get; set; }

        [DataMember]
        public String UserName { get; set; }

        [DataMember]
        public String UserFullName { get; set; }

        [DataMember]
        public String ActionArg1 { get; set; }
        
        [DataMember]
        public String ActionArg2 { get; set; }

        [DataMember]
        public String ActionArg3 { get; set; }

        [DataMember]
        public DateTime ActionDate { get; set; }

        [DataMember]
        public String ObjectID { get; set; }

        [DataMember]
        public String ObjectName { get; set; }

        [DataMember]
        public String ObjectPath { get; set; }

        [DataMember]
        public String ObjectRevision { get; set; }

        #endregion

        [OnDeserializing]
        void OnDeserializing(StreamingContext context) { OnDeserializing(); }

        void OnDeserializing()
        {
            // Runs before data members are read, so a serialized ActionDate overwrites this value,
            // while a payload without one keeps the receive time.
            ActionDate = DateTime.UtcNow;
        }
    }
}
