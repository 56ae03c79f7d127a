/*
 * Collects the overall flag and the per-file results of an archive operation.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class OperationArcResult
    {
        public OperationArcResult() { OnDeserializing(); }

        [DataMember]
        public bool ResultOperation { get; set; }
        [DataMember]
        public Collection<OperationArcFileResult> OperationArcFilesResult { get; set; }

        /// <summary>
        /// The serializer skips constructors, so this creates the empty list before members are
        /// read; a missing member then leaves it empty, not null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            OperationArcFilesResult = new Collection<OperationArcFileResult>();
        }
    }
}
