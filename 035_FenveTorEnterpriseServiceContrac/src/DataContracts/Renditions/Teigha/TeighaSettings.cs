/*
 * Per-job options for the Teigha rendering engine: target extension, xref paths, pen table, named
 * fence, paper size and orientation, colour mode, text and geometry handling, layers, layouts and
 * title blocks. The constructor and the serializer's OnDeserializing hook call one private
 * routine, so constructed objects and deserialized ones that omit members share the same defaults,
 * such as a ".pdf" target.
 */
using System;
using System.Runtime.Serialization;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices"), RenderingModule(RenderingEngineKind.Teigha)]
	public class TeighaSettings : RenderingModuleSettings
	{
		[DataMember]
		public bool UseJobSettings { get; set; }
		[DataMember]
		public string XRefPaths { get; set; }
		[DataMember]
		public string PenTable { get; set; }
		[DataMember]
		public string NamedFence { get; set; }
		[DataMember]
		public string PaperSize { get; set; }
		[DataMember]
		public PageOrientation PaperOrientation { get; set; }
		[DataMember]
		public TeighaColorMode ColorMode { get; set; }
		[DataMember]
		public string TargetExtension { get; set; }
		[DataMember]
		public bool EmbeddedTTF { get; set; }
		[DataMember]
		public bool TTFTextAsGeometry { get; set; }
		[DataMember]
		public bool SHXTextAsGeometry { get; set; }
		[DataMember]
		public bool SimpleGeomOptimization { get; set; }
		[DataMember]
		public bool DataFields { get; set; }
		[DataMember]
		public bool TextNodes { get; set; }
		[DataMember]
		public bool LineWeights { get; set; }
		[DataMember]
		public bool Encoded { get; set; }
		[DataMember]
		public bool ExportAllLayouts { get; set; }
		[DataMember]
		public double PaperWidth { get; set; }
		[DataMember]
		public double PaperHeight { get; set; }
		[DataMember]
		public bool UpdateTitleblocks { get; set; }
		[DataMember]
		public bool SupportLayerPdf { get; set; }
		[DataMember]
		public bool IncludeOffLayers { get; set; }
		[DataMember]
		public bool ZoomToExtentsMode { get; set; }

		public TeighaSettings() { this.OnDeserializing(); }

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			// TargetExtension includes the leading dot, unlike the "pdf" OutputDocType default in
			// AutoCadSettings.
			this.TargetExtension = ".pdf";
			this.UseJobSettings = false;
			this.XRefPaths = "";
			this.PenTable = "";
			this.NamedFence = "";
			this.PaperSize = "A4";
			this.PaperOrientation = PageOrientation.Portrait;
			this.ColorMode = TeighaColorMode.Color;
			// EmbeddedTTF starts true and both text-as-geometry switches start false, the opposite
			// of the TeighaDwgSettings defaults.
			this.EmbeddedTTF = true;
			this.TTFTextAsGeometry = false;
			this.SHXTextAsGeometry = false;
			this.SimpleGeomOptimization = true;
			this.DataFields = false;
			this.TextNodes = false;
			this.LineWeights = true;
			this.Encoded = true;
			this.ExportAllLayouts = false;
			// 210 and 297 are the ISO A4 width and height in millimetres, matching the default
			// PaperSize "A4" and portrait orientation. These are separate properties, so changing
			// PaperSize does not update them.
			this.PaperWidth = 210.0;
			this.PaperHeight = 297.0;
			this.UpdateTitleblocks = false;
			this.SupportLayerPdf = false;
			this.IncludeOffLayers = false;
			this.ZoomToExtentsMode = true;
		}
	}
}
