/*
 * Options for exporting Revit views as images: format, fit direction, resolution, zoom fit type,
 * view or sheet, pixel size and zoom. The constructor and the OnDeserializing hook share one reset
 * routine, so constructed and deserialized objects start alike.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class RevitImageRenditionOptions
	{
		[DataMember]
		public RevitImageRenditionFormat Format { get; set; }
		[DataMember]
		public RevitImageRenditionFitDirection FitDirection { get; set; }
		[DataMember]
		public RevitImageRenditionResolution Resolution { get; set; }
		[DataMember]
		public RevitImageRenditionZoomFitType ZoomFitType { get; set; }
		[DataMember]
		public bool UseJobGlobals { get; set; }
		[DataMember]
		public bool UseDefaults { get; set; }
		[DataMember]
		public string ViewSheet { get; set; }
		[DataMember]
		public int PixelSize { get; set; }
		[DataMember]
		public int Zoom { get; set; }

		public RevitImageRenditionOptions()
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
			this.Format = RevitImageRenditionFormat.BMP;
			this.FitDirection = RevitImageRenditionFitDirection.Vertical;
			this.Resolution = RevitImageRenditionResolution.DPI_300;
			this.ZoomFitType = RevitImageRenditionZoomFitType.FitToPage;
			this.UseJobGlobals = false;
			this.UseDefaults = true;
			this.ViewSheet = "";
			// The starting numbers are PixelSize 512 and Zoom 50, with a 300 DPI resolution and
			// the fit-to-page zoom type. A payload that omits these members keeps these values.
			this.PixelSize = 512;
			this.Zoom = 50;
		}
	}
}
