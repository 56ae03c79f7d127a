/*
 * Options for the Revit IFC export: base quantities, family mapping file, IFC file version, view
 * range, space boundary level and wall and column splitting. A shared routine, called by the
 * constructor and by the serializer's OnDeserializing hook, sets each member declared here, so
 * FamilyMappingFile and ViewNameRange start as empty strings, not null.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class RevitIFCRenditionOptions
	{
		[DataMember]
		public bool ExportBaseQuantities { get; set; }
		[DataMember]
		public string FamilyMappingFile { get; set; }
		[DataMember]
		public RevitRenditionIFCVersion FileVersion { get; set; }
		[DataMember]
		public string ViewNameRange { get; set; }
		[DataMember]
		public int SpaceBoundaryLevel { get; set; }
		[DataMember]
		public bool WallAndColumnSplitting { get; set; }

		public RevitIFCRenditionOptions()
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
			this.ExportBaseQuantities = false;
			this.FamilyMappingFile = "";
			this.FileVersion = RevitRenditionIFCVersion.Default;
			this.ViewNameRange = "";
			this.SpaceBoundaryLevel = 0;
			this.WallAndColumnSplitting = false;
		}
	}
}
