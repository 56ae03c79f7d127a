namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported extender's options.
	/// </summary>
	[Flags]
	public enum ExtenderOptionFlags
	{
		/// <summary>
		/// Disables repository/local cache synchronization. This option must not be used for file handling with extenders since AutoCAD does not
		/// synchronize appropriately it's working directory, the repository working area and the local cache. This option enforces the internal use
		/// of complete repository paths and the opening of repository files from within the repository working area.
		/// </summary>
		AMEXTOP_NOCACHESYNC = 1,
		/// <summary>
		/// Disables naming convention function that may need an internal connection to the repository.
		/// </summary>
		AMEXTOP_NOTITLEBLOCK = 2,
		/// <summary>
		/// Indicates a need for cloned transmittal master documents.
		/// </summary>
		AMEXTOP_PCX_NEWMASTERDOC = 4,
		/// <summary>
		/// Indicates a need to ignore the access control lists on the CWF
		/// </summary>
		AMEXTOP_CWFX_IGNORE_SECURITY = 8,
		/// <summary>
		/// Disables receiving/sending events to/from the event server.
		/// </summary>
		AMEXTOP_NOEVENTS = 16
	}
}
