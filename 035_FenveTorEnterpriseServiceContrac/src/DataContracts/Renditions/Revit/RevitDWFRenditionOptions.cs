/*
 * Options for the Revit DWF export: DWFX switch, view name range, crop box, areas, object data,
 * image format and quality, paper format and portrait layout. The constructor and the
 * OnDeserializing hook share one routine, so new and deserialized objects get the same defaults,
 * and members missing from a payload keep them.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class RevitDWFRenditionOptions
	{
		[DataMember]
		public bool DWFX { get; set; }
		[DataMember]
		public bool UseJobGlobals { get; set; }
		[DataMember]
		public bool UseDefaults { get; set; }
		[DataMember]
		public string ViewNameRange { get; set; }
		[DataMember]
		public bool CropBoxVisible { get; set; }
		[DataMember]
		public bool IncludingAreas { get; set; }
		[DataMember]
		public bool IncludingObjectData { get; set; }
		[DataMember]
		public RevitRenditionDWFImageFormat ImageFormat { get; set; }
		[DataMember]
		public RevitRenditionDWFImageQuality ImageQuality { get; set; }
		[DataMember]
		public RevitRenditionPaperFormat PaperFormat { get; set; }
		[DataMember]
		public bool PortraitLayout { get; set; }

		public RevitDWFRenditionOptions()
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
			this.DWFX = false;
			this.UseJobGlobals = false;
			// UseDefaults starts true and UseJobGlobals false, the same starting pair the DWG and
			// image option classes use.
			this.UseDefaults = true;
			this.ViewNameRange = "";
			this.CropBoxVisible = false;
			this.IncludingAreas = false;
			this.IncludingObjectData = false;
			this.ImageFormat = RevitRenditionDWFImageFormat.Lossles;
			this.ImageQuality = RevitRenditionDWFImageQuality.Default;
			this.PaperFormat = RevitRenditionPaperFormat.Default;
			this.PortraitLayout = false;
		}
	}
}
