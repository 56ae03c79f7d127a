/*
 * One plotter paper size under a canonical and a localized name; with no defaults, either may be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad
{
	[Serializable, DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
	public sealed class AutoCadPlotMedia
	{
		[DataMember]
		public string CanonicalName { get; set; }
		[DataMember]
		public string LocaleName { get; set; }
	}
}
