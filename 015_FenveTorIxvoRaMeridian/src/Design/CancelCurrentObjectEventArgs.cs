using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when selecting a repository object.</summary>
	public class CancelCurrentObjectEventArgs : CurrentObjectEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelCurrentObjectEventArgs class.</summary>
		/// <param name="currentObject">The current object.</param>
		public CancelCurrentObjectEventArgs(BCRepositoryObject currentObject)
			: this(currentObject, false) { }

		/// <summary>Initializes a new instance of the CancelCurrentObjectEventArgs class.</summary>
		/// <param name="currentObject">The current object.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelCurrentObjectEventArgs(BCRepositoryObject currentObject, bool cancel)
			: base(currentObject)
		{
			// Starts as the given value, or false through the one-argument overload.
			// CancelBriefcaseEventArgs derives from this class and reaches this constructor, so
			// its Cancel is first set here too.
			Cancel = cancel;
		}
	}
}
