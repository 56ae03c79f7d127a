using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
	/// <summary>
	/// Specifies the execution model for a service process.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://ecm-vendor.example/enterpriseservices")]
	public enum ExecProcessModel
	{
		/// <summary>
		/// OSMode is zero and so the default when no mode is sent.
		/// </summary>
		[EnumMember] OSMode,
		[EnumMember] X86Mode,
		[EnumMember] X64Mode,
		// Names used by 007 (data layer).
		Isolated,
		// Name used by 006 (the Enterprise Service program): the default mode.
		Regular = OSMode,
		// Names used by 014 (web application): the default mode, and a task run inside the service.
		Normal = OSMode,
		Internal = Isolated,
		// Name used by 014's user synchronisation: a task run in its own application domain of the service.
		AppDomain = Isolated,
		// Name used by 014 for the Meridian 360 sync schedules: the default mode, the task manager running the task.
		TaskManager = OSMode
	}
}
