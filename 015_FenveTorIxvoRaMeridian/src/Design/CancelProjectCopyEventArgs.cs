using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when this control copies or creates a shortcut to an existing document.</summary>
	public class CancelProjectCopyEventArgs : ProjectCopyEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelProjectCopyEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		/// <param name="projectCopy">The copy or shortcut just created.</param>
		public CancelProjectCopyEventArgs(BCDocument document, BCDocument projectCopy)
			: this(document, projectCopy, false) { }

		/// <summary>Initializes a new instance of the CancelProjectCopyEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		/// <param name="projectCopy">The copy or shortcut just created.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelProjectCopyEventArgs(BCDocument document, BCDocument projectCopy, bool cancel)
			: base(document, projectCopy)
		{
			// Both arguments are BCDocument, so swapping the document and the copy still compiles.
			// Cancel starts as the given value, or false via the two-argument overload, and
			// handlers may overwrite it.
			Cancel = cancel;
		}
	}
}
