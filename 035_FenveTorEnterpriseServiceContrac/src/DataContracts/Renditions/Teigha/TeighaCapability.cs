/*
 * Teigha engine capability with no members of its own. Its constructor and deserialization hook
 * call an empty reset routine, so only the base class data applies.
 */
using System;
using System.Runtime.Serialization;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class TeighaCapability : RenderingEngineCapability
	{
		public TeighaCapability() { this.OnDeserializing(); }

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
		}

	}
}
