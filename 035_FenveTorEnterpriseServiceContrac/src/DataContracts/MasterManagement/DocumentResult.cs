#region USES
using System;
using System.Runtime.Serialization;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MasterManagement
{
	/// <summary>
	/// Represents a single document request result
	/// </summary>
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE,
	              Name = "DocumentResult")]
	[Serializable]
	public class DocumentResult
	{        
        /// <summary>
        /// The explicit contract Name keeps the wire name stable if the class is renamed. GlobalID
        /// is not checked for null or duplicates here.
        /// </summary>
        [DataMember]
        public string		GlobalID						{get; set;}
		
		/// <summary>
		/// When true, document request is not completed and client needs to get ErrorDescription
		/// </summary>
		[DataMember]
		public bool			Failed							{get; set;}
	
		[DataMember]
		public string		ErrorDescription				{get; set;}

		/// <summary>
		/// When entire group is located (local or remote), then this property is filled with path of action
		/// </summary>
		[DataMember]
		public string		Path							{get; set;}
	}
}
