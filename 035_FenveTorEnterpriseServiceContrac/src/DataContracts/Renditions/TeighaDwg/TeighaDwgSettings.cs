/*
 * Per-job options for the TeighaDwg rendering engine: paper size and orientation, target
 * extension, text and geometry handling, line weights, layout choice, search paths, plot style,
 * PRC support, hatch and geometry DPI, hatch types, PDF layers and bookmarks. One private routine,
 * called by the constructor and by the serializer's OnDeserializing hook, sets each member
 * declared here. Constructed and deserialized objects therefore start alike, and omitted members
 * keep their defaults.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices"), RenderingModule(RenderingEngineKind.TeighaDwg)]
	public class TeighaDwgSettings : RenderingModuleSettings
	{
		[DataMember]
		public bool UseJobSettings { get; set; }
		[DataMember]
		public string PaperSize { get; set; }
		[DataMember]
		public PageOrientation PaperOrientation { get; set; }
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
		public bool LineWeights { get; set; }
		[DataMember]
		public bool Encoded { get; set; }
		[DataMember]
		public int Layout { get; set; }
		[DataMember]
		public string CustomLayout { get; set; }
		[DataMember]
		public double PaperWidth { get; set; }
		[DataMember]
		public double PaperHeight { get; set; }
		[DataMember]
		public TeighaDwgColorMode ColorMode { get; set; }
		[DataMember]
		public Collection<string> SearchPaths { get; set; }
		[DataMember]
		public string PlotStyle { get; set; }
		[DataMember]
		public int PRCSupport { get; set; }
		[DataMember]
		public bool SingleViewMode { get; set; }
		[DataMember]
		public bool UpdateTitleblocks { get; set; }
		[DataMember]
		public bool ScaleLineWeights { get; set; }
		[DataMember]
		public int HatchDPI { get; set; }
		[DataMember]
		public int GeomDPI { get; set; }
		[DataMember]
		public int GradientHatchesType { get; set; }
		[DataMember]
		public int SolidHatchesType { get; set; }
		[DataMember]
		public int OtherHatchesType { get; set; }
		[DataMember]
		public bool SupportLayerPdf { get; set; }
		[DataMember]
		public bool CreatePdfBookmarks { get; set; }
		[DataMember]
		public bool IncludeOffLayers { get; set; }

		public TeighaDwgSettings() { this.OnDeserializing(); }

		/// <summary>
		/// The serializer builds the object without a constructor, so this hook is what makes
		/// SearchPaths an empty collection rather than null before stored values are read.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			this.TargetExtension = ".pdf";
			this.UseJobSettings = false;
			this.PaperSize = "A4";
			this.PaperOrientation = PageOrientation.Portrait;
			this.ColorMode = TeighaDwgColorMode.Color;
			this.EmbeddedTTF = false;
			this.TTFTextAsGeometry = true;
			this.SHXTextAsGeometry = true;
			this.SimpleGeomOptimization = false;
			this.LineWeights = true;
			this.ScaleLineWeights = true;
			this.Encoded = true;
			// As in TeighaSettings, 210 by 297 is the A4 portrait size in millimetres, matching
			// PaperSize "A4". The numbers are independent properties and do not follow PaperSize
			// changes.
			this.PaperWidth = 210.0;
			this.PaperHeight = 297.0;
			// Layout 0 with an empty CustomLayout, and zero for PRCSupport, both DPI values and
			// all three hatch types, are the numeric starting points. A payload that omits them
			// leaves these zeros.
			this.Layout = 0;
			this.CustomLayout = "";
			this.SearchPaths = new Collection<string>();
			this.PlotStyle = "";
			this.PRCSupport = 0;
			this.SingleViewMode = true;
			this.UpdateTitleblocks = false;
			this.HatchDPI = 0;
			this.GeomDPI = 0;
			this.GradientHatchesType = 0;
			this.SolidHatchesType = 0;
			this.OtherHatchesType = 0;
			this.SupportLayerPdf = false;
			this.IncludeOffLayers = false;
			this.CreatePdfBookmarks = true;
		}
	}
}
