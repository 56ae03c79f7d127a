using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when publishing to or importing from a briefcase.</summary>
	public class CancelBriefcaseEventArgs : CancelCurrentObjectEventArgs
	{
		/// <summary>Contains properties settable at design-time for a Briefcase.</summary>
		/// <filterpriority>1</filterpriority>
		public BCSBriefcase Briefcase { get; private set; }

		/// <summary>Initializes a new instance of the CancelBriefcaseEventArgs class.</summary>
		/// <param name="currentObject">The current repository object.</param>
		/// <param name="briefcase">A Briefcase settable at design-time.</param>
		public CancelBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase)
			: this(currentObject, briefcase, false) { }

		/// <summary>Initializes a new instance of the CancelBriefcaseEventArgs class.</summary>
		/// <param name="currentObject">The current repository object.</param>
		/// <param name="briefcase">A Briefcase settable at design-time.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool cancel)
			: base(currentObject, cancel)
		{
			// Briefcase has a private setter, so this is the only place it is assigned. Handlers
			// can read the briefcase but cannot swap it for another.
			Briefcase = briefcase;
			// Cancel is inherited from CancelCurrentObjectEventArgs rather than declared here, and
			// handlers can still change it.
			Cancel = cancel;
		}
	}
}
