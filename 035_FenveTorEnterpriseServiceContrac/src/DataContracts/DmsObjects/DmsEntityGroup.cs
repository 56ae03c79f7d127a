using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Contains information about how to group similar dms entities.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class DmsEntityGroup
    {
        private bool _mainIncluded;

        /// <summary>
        /// The same defaults are applied on construction and before deserialization, so members
        /// absent from the wire keep these values.
        /// </summary>
        public DmsEntityGroup()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets true if the main document and its related ones are to be grouped together; false if not.
        /// </summary>
        [DataMember]
        public bool MainIncluded
        {
            get { return _mainIncluded; }
            set
            {
                _mainIncluded = value;
                // Switching off MainIncluded also clears IsMainFirst, because ordering the main
                // document is meaningless when it is excluded.
                if (!_mainIncluded)
                {
                    IsMainFirst = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets true if the main document should be merged first; false if it should be last.
        /// </summary>
        [DataMember]
        public bool IsMainFirst { get; set; }

        /// <summary>
        /// Gets or sets the grouping order among members.
        /// </summary>
        [DataMember]
        public DmsEntityGroupOrderKind Order { get; set; }

        /// <summary>
        /// Gets or sets the metadata property to use when ordering the grouped document (ByMetaData)
        /// </summary>
        [DataMember]
        public string OrderPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the maximum documents when ungrouping the documents. If the number exceeds this number, it'll try to ungroup them.
        /// </summary>
        [DataMember]
        public uint MaxDocumentsThreshold { get; set; }

        /// <summary>
        /// Gets or sets true if throttling should be enabled; false if not.
        /// </summary>
        [DataMember]
        public bool EnableThrottling { get; set; }

        /// <summary>
        /// Gets or sets true if the matching document (DWG for a DWF) should be
        /// use for linking purposes.
        /// </summary>
        [DataMember]
        public bool UseRenditionForLinks { get; set; }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // MainIncluded is set before IsMainFirst because its setter can reset IsMainFirst.
            // Reversing the two would still leave both true, but only because true is being set.
            MainIncluded = true;
            IsMainFirst = true;
            MaxDocumentsThreshold = 10; // Gets or sets the maximum documents when ungrouping the documents.
            Order = DmsEntityGroupOrderKind.DocumentName;
            UseRenditionForLinks = false;
        }
    }
}
