/*
 * Holds the list of type names in ExceptedTypes for project portal publishing. Both the
 * constructor and deserialization go through the same private method, which creates the list.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ProjectPortal
{
	[DataContract(Namespace = Constants.Namespace)]
	public class ProjectPortalAdaptorSettings
	{
		public ProjectPortalAdaptorSettings()
		{
			this.OnDeserializing();
		}

		[DataMember]
		public Collection<string> ExceptedTypes { get; private set; }
		
		#region Private Methods

		/// <summary>
		/// DataContractSerializer skips constructors, so this hook creates the collection before
		/// the incoming data is applied.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		private void OnDeserializing()
		{
			ExceptedTypes = new Collection<string>();
		}

		#endregion
		
	}
}
