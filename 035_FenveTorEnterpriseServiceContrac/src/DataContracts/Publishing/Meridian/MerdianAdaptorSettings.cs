/*
 * Holds Meridian publishing settings as a serializable data contract. The constructor and the
 * deserialization callback share one defaults method, so new and deserialized instances start from
 * the same values. Turning off copying revisions also turns off copying them with comments.
 */
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian
{
    [DataContract(Namespace="http://fenvetor.com/enterpriseservices")]
    public class MerdianAdaptorSettings
    {

        /// <summary>
        /// Data contract deserialization does not run constructors, so defaults set only here would
        /// be missing from received instances.
        /// </summary>
        public MerdianAdaptorSettings()
        {
            OnDeserializing();
        }
        [DataMember]
        public string DocumentPathNavigationViewName { get; set; }
		[DataMember]
            public bool RemovePublishedDocument {get; set;}
		[DataMember]
            public bool PreserveRevisionInfo {get; set;}
		[DataMember]
            public bool PreserveModificationInfo {get; set;}
		[DataMember]
            public bool PreserveWorkflowStatus {get; set;}
        [DataMember]
        public bool PreserveWorkflowManagers { get; set; }
        [DataMember]
        public bool PreserveWorkflowToDoPersons { get; set; }

        bool _copyRevisions;
		[DataMember]
        public bool CopyRevisions 
        {
            get
            {
                return _copyRevisions;
            }
            set
            {
                // Setting false after CopyRevisionsWithComment was true leaves both false, while
                // setting true leaves the comment flag as it was.
                _copyRevisions = value;
                if (!_copyRevisions)
                {
                    CopyRevisionsWithComment = false;
                }
            }
        }
		[DataMember]
            public bool CopyRevisionsWithComment {get; set;}
        [DataMember]
        public bool IdentifyByGlobalId { get; set; }
        [DataMember]
        public bool AddCommentIfPublished { get; set; }
        [DataMember]
        public bool CreateThumbnail { get; set; }
        [DataMember]
        public Size ThumbnailSize { get; set; }
        [DataMember]
        public bool WatermarkPriorRevision { get; set; }
        [DataMember]
        public bool EnableScriptEvents { get; set; }
        [DataMember]
        public EntityRelationProviderSettings Relations { get; set; } 

        /// <summary>
        /// Runs before serialized members are read, so values in the message replace these defaults
        /// and absent members keep them.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }
        /// <summary>
        /// Booleans not set here stay false.
        /// </summary>
        void OnDeserializing()
        {
            ThumbnailSize = new Size()
            {
                Width = 300,
                Height = 200
            };
            Relations = new EntityRelationProviderSettings();
            EnableScriptEvents = true;
        }
    }
}
