/*
 * Pairs an execution ID with the time it was requested, as a data contract with a parameterless
 * constructor and a two-value constructor.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
	public class TaskToken
	{
        public TaskToken()
		{ }

		public TaskToken(string executionID,DateTime requestedAt) {
			ExecutionID = executionID;
			RequestedAt = requestedAt;
		}

		[DataMember]
		public string ExecutionID { get; set; }

		[DataMember]
		public DateTime RequestedAt { get; set; }
	}
}
