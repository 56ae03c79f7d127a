using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Represents an additional property for a publishing queue item.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = Constants.Namespace)]
	public sealed class QueueItemProperty
	{
		/// <summary>
		/// Gets or set the name of the property.
		/// </summary>
		[DataMember]
		public string Name
		{
			// Name is not checked, so duplicates or nulls are possible.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the value of the property.
		/// </summary>
		[DataMember]
		public object Value
		{
			get;
			set;
		}

		/// <summary>
		/// Returns a string representation of the instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return String.Format("{0} = {1}", Name, Value);
		}
	}
}
