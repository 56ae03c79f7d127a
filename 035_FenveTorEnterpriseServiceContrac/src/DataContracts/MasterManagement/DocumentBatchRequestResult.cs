#region USES
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MasterManagement
{
	/// <summary>
	/// Represents document request result. Requests can be from local or remote. As batch process, it's guranteed that <see cref="Documents"/> array has mapping
	/// with requested document ID collection
	/// </summary>
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE,
                Name = "RequestResult")]
	[Serializable]
	public class DocumentBatchRequestResult
    {
        /// <summary>
        /// Wire name is "RequestResult", not the class name. The serializer skips this constructor,
        /// so an absent Documents member deserializes as null.
        /// </summary>
        public DocumentBatchRequestResult()
        {
			Documents = new List<DocumentResult>();
        }

        /// <summary>
		/// Request results as an array. Since this class is returned as result of batch requests, array members has to match with original
		/// document request array
		/// </summary>
		[DataMember]
		public List<DocumentResult> Documents { get; set; }

		/// <summary>
		/// Not initialized; null unless the service sets it.
		/// </summary>
		[DataMember]
		public TaskToken JobQueuedResponse { get; set; }
	}
}
