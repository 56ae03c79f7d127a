/*
 * Describes one AutoCAD plotter: its name, the file extension it writes and the paper media it
 * supports. PlotMedias starts as an empty collection for constructed and deserialized objects
 * alike, while both strings start null.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class AutoCadPlotConfiguration
	{
		[DataMember]
		public string OutputFileExtension { get; set; }
		[DataMember]
		public string PlotterName { get; set; }
		[DataMember]
		public Collection<AutoCadPlotMedia> PlotMedias { get; set; }

		public AutoCadPlotConfiguration() { this.OnDeserializing(); }

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			this.PlotMedias = new Collection<AutoCadPlotMedia>();
		}
	}
}
