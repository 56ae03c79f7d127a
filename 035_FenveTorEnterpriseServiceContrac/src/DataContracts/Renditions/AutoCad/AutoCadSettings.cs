/*
 * Holds the per-job options for rendering drawings through AutoCAD: output type, layouts to plot,
 * LISP command and output extension, paper media, plot style, area, orientation, scale, units,
 * line weights and a set of switches. The public constructor and the serializer's OnDeserializing
 * hook both call one private routine, so a new object and a deserialized one start from the same
 * defaults, and any member absent from a payload keeps its default.
 */
using System;
using System.Runtime.Serialization;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices"), RenderingModule(RenderingEngineKind.AutoCad)]
	public sealed class AutoCadSettings : RenderingModuleSettings
	{
		[DataMember]
		public string OutputDocType { get; set; }
		[DataMember]
		public string LayoutRange { get; set; }
		[DataMember]
		public string LispCommand { get; set; }
		[DataMember]
		public string LispOutPutFileExt { get; set; }
		[DataMember]
		public string Engine { get; set; }
		[DataMember]
		public string CanonicalMediaName { get; set; }
		[DataMember]
		public string LocaleMediaName { get; set; }
		[DataMember]
		public string PlotStyleName { get; set; }
		[DataMember]
		public int PlotArea { get; set; }
		[DataMember]
		public int Orientation { get; set; }
		[DataMember]
		public int ScaleNum { get; set; }
		[DataMember]
		public int Units { get; set; }
		[DataMember]
		public bool UsePropertyForLayout { get; set; }
		[DataMember]
		public bool CenterPlot { get; set; }
		[DataMember]
		public bool FitToPage { get; set; }
		[DataMember]
		public bool AllFromLayout { get; set; }
		[DataMember]
		public bool SettingsFromLayout { get; set; }
		[DataMember]
		public int UsePlotStyle { get; set; }
		[DataMember]
		public bool SkipUncompatibleDrawings { get; set; }
		[DataMember]
		public bool UseLineWeight { get; set; }
		[DataMember]
		public bool ScaleLineWeight { get; set; }
		[DataMember]
		public bool MediaFromGlobal { get; set; }
		[DataMember]
		public string AcadDispName { get; set; }
		[DataMember]
		public string AcadID { get; set; }
		[DataMember]
		public bool UseLispProperty { get; set; }
		[DataMember]
		public bool MediaFromLayout { get; set; }
		[DataMember]
		public bool KillOtherAcads { get; set; }

		public AutoCadSettings() { this.OnDeserializing(); }

		/// <summary>
		/// Runs before the serializer reads the stored members. The serializer does not call the
		/// constructor, so without this hook, absent members would be null, zero or false rather
		/// than the defaults below.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			// The locale and canonical names below describe the same ISO A3 sheet, one with spaces
			// and one with underscores. They mirror the LocaleName and CanonicalName pair of
			// AutoCadPlotMedia.
			this.LocaleMediaName = "ISO A3 (297.00 x 420.00 MM)";
			this.PlotStyleName = "";
			this.OutputDocType = "pdf";
			this.LayoutRange = "*";
			this.LispOutPutFileExt = "plt";
			this.Engine = "Default";
			this.LispCommand = "";
			this.CanonicalMediaName = "ISO_A3_(297.00_x_420.00_MM)";
			// The layout switches UsePropertyForLayout, AllFromLayout, SettingsFromLayout and
			// MediaFromLayout all start false, while MediaFromGlobal starts true.
			this.UsePropertyForLayout = false;
			this.PlotArea = 1;
			this.Orientation = 0;
			this.CenterPlot = true;
			this.FitToPage = true;
			this.ScaleNum = 0;
			this.AllFromLayout = false;
			this.SettingsFromLayout = false;
			this.Units = 0;
			this.UsePlotStyle = -1;
			this.SkipUncompatibleDrawings = false;
			this.UseLineWeight = true;
			this.ScaleLineWeight = true;
			this.MediaFromGlobal = true;
			this.MediaFromLayout = false;
			this.AcadDispName = "";
			this.AcadID = "";
			this.UseLispProperty = false;
			this.KillOtherAcads = true;
		}
	}
}
