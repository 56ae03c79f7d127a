using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Includes all the orkflow lifecycle events for a document, as defined in the DMS v.2.3.
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentWorkflowState
    {
        /// <summary>
        /// The Document is a released version
        /// </summary>
        [EnumMember]
        Released = 0,
        /// <summary>
        /// A document is checked out (a working copy document, working, editing, etc)
        /// </summary>
        [EnumMember] 
        WorkingCopy = 1,
        /// <summary>
        /// A document is retired when it is no longer in use but cannot be purged since it may need to be referenced later
        /// </summary>
        [EnumMember] 
        Retired = 2,
        /// <summary>
        /// This state indicates that the document's content or properties weren't changed
        /// </summary>
        [EnumMember]
        Unchanged = 3,

        /// <summary>
        /// A document is in workflow.
        /// </summary>
        [EnumMember]
        InWorkflow = 100,
        /// <summary>
        /// A document is in workflow review.
        /// </summary>
        [EnumMember]
        InReview = 101,
        /// <summary>
        /// A document is in workflow that has been initiated.
        /// </summary>
        [EnumMember]
        Initiated = 102,
        /// <summary>
        /// A document is in workflow that has been Refused.
        /// </summary>
        [EnumMember]
        Refused = 103,
        /// <summary>
        /// A document is in workflow and has been assigned to a user.
        /// </summary>
        [EnumMember]
        Assigned = 104,
        /// <summary>
        /// A document is in workflow that has been Under Change.
        /// </summary>
        [EnumMember]
        UnderChange = 105,
        /// <summary>
        /// A document is in workflow has been submitted.
        /// </summary>
        [EnumMember]
        Submitted = 106,
        /// <summary>
        /// A document is in workflow that was Rejected.
        /// </summary>
        [EnumMember]
        Rejected = 107,
        /// <summary>
        /// A document is in workflow that was Approved.
        /// </summary>
        [EnumMember]
        Approved = 108,
        // Names the Explorer server (013) uses.
        InprogressAutoPublish = 109,
        InprogressManualPublish = 110,
        PendingApproval = 111,
        // Names the meridian proxy (016) uses.
        Editing = 112,
        Left = 113,
        Outbox = 114,
        Locked = 115,
        SecondaryApproved = 116,
        SecondaryReviewed = 117,
        SecondaryVerified = 118,
        SecondaryApproving = 119,
        SecondaryReviewing = 120,
        SecondaryVerifying = 121,
        SecondaryRejected = 122,
        SecondaryPaused = 123,
        SecondaryInProcess = 124,
        // Names used by 014 (styles of the workflow states).
        Availible = Released,
        Draft = 125,
        DraftInternal = 126,
        UnknownInWorkflow = 127,
        // Names the vault-to-Explorer export (018) uses for the state of a revision.
        [EnumMember]
        NoSpecific = 128,
        [EnumMember]
        WorkInProgress = 129,
        Obsolete = Retired,
    }
}
