/*
 * Top-level Revit rendering settings: the rendition type, a RestoreSource flag and one options
 * object each for the DWG, DWF, IFC, image and print exports. The constructor and the
 * OnDeserializing hook both build all five option objects, each through its own constructor and
 * defaults.
 */
using System;
using System.Runtime.Serialization;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices"), RenderingModule(RenderingEngineKind.Revit)]
	public class RevitSettings : RenderingModuleSettings
	{
		[DataMember]
		public RevitRenditionType RenditionType { get; set; }
		[DataMember]
		public bool RestoreSource { get; set; }
		[DataMember]
		public RevitDWGRenditionOptions DWGRenditionOptions { get; set; }
		[DataMember]
		public RevitDWFRenditionOptions DWFRenditionOptions { get; set; }
		[DataMember]
		public RevitIFCRenditionOptions IFCRenditionOptions { get; set; }
		[DataMember]
		public RevitImageRenditionOptions ImageRenditionOptions { get; set; }
		[DataMember]
		public RevitPrintRenditionOptions PrintRenditionOptions { get; set; }

		public RevitSettings()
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
			// During deserialization, the payload's option objects replace these fresh ones. An
			// omitted option member therefore still yields a defaulted object rather than null,
			// unless the payload carries an explicit null.
			this.RenditionType = RevitRenditionType.DWF;
			this.RestoreSource = false;
			this.DWGRenditionOptions = new RevitDWGRenditionOptions();
			this.DWFRenditionOptions = new RevitDWFRenditionOptions();
			this.IFCRenditionOptions = new RevitIFCRenditionOptions();
			this.ImageRenditionOptions = new RevitImageRenditionOptions();
			this.PrintRenditionOptions = new RevitPrintRenditionOptions();
		}
	}
}
