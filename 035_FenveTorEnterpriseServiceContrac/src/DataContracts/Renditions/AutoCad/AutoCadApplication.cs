/*
 * Data contract naming one AutoCAD application by Id, Name and Version; ToString returns Name, so
 * a list of these objects shows their names.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad
{
	[DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class AutoCadApplication
	{
		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Version { get; set; }

		public AutoCadApplication() { this.OnDeserializing(); }

		/// <summary>
		/// The serializer skips constructors, so this hook applies the same defaults before the
		/// stored members are read.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			this.Id = string.Empty;
			this.Name = "Default";
			this.Version = "";
		}

		public override string ToString()
		{
			return Name;
		}

	}
}
