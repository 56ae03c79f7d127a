/*
 * Reports what an AutoCAD rendering engine offers: plotters with their media, plot style and scale
 * names, the current and the available applications, and a merge flag. The constructor and the
 * deserialization hook share one routine that creates the four collections empty, so they are not
 * null for new objects or for payloads that omit them.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class AutoCadCapability : RenderingEngineCapability
	{
		[DataMember]
		public Collection<AutoCadPlotConfiguration> Plotters { get; set; }
		[DataMember]
		public Collection<string> PlotStyles { get; set; }
		[DataMember]
		public Collection<string> Scales { get; set; }
		[DataMember]
		public AutoCadApplication Application { get; set; }
		[DataMember]
		public Collection<AutoCadApplication> AvailableApplications { get; set; }
		[DataMember]
		public bool EnableMerge { get; set; }

		public AutoCadCapability() { this.OnDeserializing(); }

		/// <summary>
		/// The defaults never set Application, so a capability without one displays as "Generic
		/// AutoCAD".
		/// </summary>
		public override string ToString()
		{
			return string.Format(this.Application == null ? "Generic AutoCAD" : this.Application.Name);
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}
		private void OnDeserializing()
		{
			this.Plotters = new Collection<AutoCadPlotConfiguration>();
			this.PlotStyles = new Collection<string>();
			this.Scales = new Collection<string>();
			this.AvailableApplications = new Collection<AutoCadApplication>();
		}

	}
}
