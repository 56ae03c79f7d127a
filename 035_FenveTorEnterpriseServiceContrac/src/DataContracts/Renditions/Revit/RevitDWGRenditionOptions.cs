/*
 * Options for the Revit DWG export: ACA object preference, solids, target file version, line
 * scaling, non-plot layer marking, shared coordinates, units, text, colours, hiding of reference
 * planes, scope boxes and unreferenced view tags, layer mapping and property overrides, plus the
 * view to export. The constructor and the OnDeserializing hook run one shared routine, so
 * constructed and deserialized objects begin from the same defaults.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class RevitDWGRenditionOptions
	{
		[DataMember]
		public RevitACAObjectPreference ACAPreference { get; set; }
		[DataMember]
		public bool ExportingAreas { get; set; }
		[DataMember]
		public RevitSolidGeometry ExportOfSolids { get; set; }
		[DataMember]
		public RevitACADVersion FileVersion { get; set; }
		[DataMember]
		public RevitLineScaling LineScaling { get; set; }
		[DataMember]
		public bool MarkNonplotLayers { get; set; }
		[DataMember]
		public string NonplotSuffix { get; set; }
		[DataMember]
		public bool SharedCoords { get; set; }
		[DataMember]
		public RevitExportUnit TargetUnit { get; set; }
		[DataMember]
		public RevitTextTreatment TextTreatment { get; set; }
		[DataMember]
		public RevitColorMode Colors { get; set; }
		[DataMember]
		public bool HideReferencePlane { get; set; }
		[DataMember]
		public bool HideScopeBox { get; set; }
		[DataMember]
		public bool HideUnreferenceViewTags { get; set; }
		[DataMember]
		public RevitLayerMapping LayerMapping { get; set; }
		[DataMember]
		public RevitPropOverrideMode PropOverrides { get; set; }
		[DataMember]
		public bool UseJobGlobals { get; set; }
		[DataMember]
		public bool UseDefaults { get; set; }
		[DataMember]
		public string ViewName { get; set; }

		public RevitDWGRenditionOptions()
		{
			this.OnDeserializing();
		}

		/// <summary>
		/// The serializer calls this before it reads member values, because it creates the object
		/// without a constructor. Values present in the payload then overwrite these defaults.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			this.ACAPreference = RevitACAObjectPreference.Object;
			this.ExportingAreas = false;
			this.ExportOfSolids = RevitSolidGeometry.Polymesh;
			this.FileVersion = RevitACADVersion.Default;
			this.LineScaling = RevitLineScaling.ViewScale;
			// NonplotSuffix starts empty alongside MarkNonplotLayers false, so setting only the
			// flag leaves the suffix empty.
			this.MarkNonplotLayers = false;
			this.NonplotSuffix = "";
			this.SharedCoords = false;
			this.TargetUnit = RevitExportUnit.Millimeter;
			this.TextTreatment = RevitTextTreatment.Exact;
			this.Colors = RevitColorMode.IndexColors;
			this.HideReferencePlane = true;
			this.HideScopeBox = true;
			this.HideUnreferenceViewTags = true;
			this.LayerMapping = RevitLayerMapping.AIA;
			this.PropOverrides = RevitPropOverrideMode.ByEntity;
			this.UseJobGlobals = false;
			this.UseDefaults = true;
			this.ViewName = "";
		}
	}
}
