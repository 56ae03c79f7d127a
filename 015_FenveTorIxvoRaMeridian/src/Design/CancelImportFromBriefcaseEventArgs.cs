using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when importing objects from a briefcase.</summary>
	public class CancelImportFromBriefcaseEventArgs : CancelBriefcaseEventArgs
	{
		/// <summary>Determines what to do with repository objects already in the repository before opening the briefcase. If set to Combine, the objects in the briefcase are combined with those in the repository; if set to Replace, the briefcase objects replace those in the repository.</summary>
		/// <returns>SBriefcaseImportMode.Combine if objects already in the repository are to be combined with those in the briefcase; SBriefcaseImportMode.Replace if the briefcase objects are to replace those already in the repository.</returns>
		/// <filterpriority>1</filterpriority>
		public SBriefcaseImportMode Mode { get; set; }

		/// <summary>Initializes a new instance of the CancelImportFromBriefcaseEventArgs class.</summary>
		/// <param name="currentObject">The current repository object.</param>
		/// <param name="briefcase">A Briefcase settable at design-time.</param>
		/// <param name="mode">SBriefcaseImportMode.Combine to combine objects already in the repository with those in the briefcase, or SBriefcaseImportMode.Replace to have the briefcase objects replace those in the repository.</param>
		public CancelImportFromBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, SBriefcaseImportMode mode)
			: this(currentObject, briefcase, mode, false) { }

		/// <summary>Initializes a new instance of the CancelImportFromBriefcaseEventArgs class.</summary>
		/// <param name="currentObject">The current repository object.</param>
		/// <param name="briefcase">A Briefcase settable at design-time.</param>
		/// <param name="mode">SBriefcaseImportMode.Combine to combine objects already in the repository with those in the briefcase, or SBriefcaseImportMode.Replace to have the briefcase objects replace those in the repository.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelImportFromBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, SBriefcaseImportMode mode, bool cancel)
			: base(currentObject, briefcase, cancel)
		{
			// Unlike Briefcase, Mode has a public setter, so the value passed here is only the
			// starting choice between Combine and Replace, and a handler may change it. Cancel is
			// not set at this level. The cancel argument travels through CancelBriefcaseEventArgs
			// down to CancelCurrentObjectEventArgs, and the three-argument overload passes false.
			Mode = mode;
		}
	}
}
