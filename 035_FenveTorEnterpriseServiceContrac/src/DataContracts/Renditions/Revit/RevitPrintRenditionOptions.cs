/*
 * Print options for Revit that hold only an output file extension. The shared reset routine is
 * empty, so OutputFileExtension stays null on new objects and whenever a payload omits it.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class RevitPrintRenditionOptions
	{
		[DataMember]
		public string OutputFileExtension { get; set; }

		public RevitPrintRenditionOptions()
		{
			this.OnDeserializing();
		}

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
