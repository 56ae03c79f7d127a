using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when assigning a document to a workflow area.</summary>
	public class CancelAssignToWorkAreaEventArgs : AssignToWorkAreaEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelAssignToWorkAreaEventArgs class.</summary>
		/// <param name="workPackage">The workflow area the document is to be assigned to.</param>
		/// <param name="document">The document to be assigned to the work area.</param>
		public CancelAssignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document)
			: this(workPackage, document, false) { }

		/// <summary>Initializes a new instance of the CancelAssignToWorkAreaEventArgs class.</summary>
		/// <param name="workPackage">The workflow area the document is to be assigned to.</param>
		/// <param name="document">The document to be assigned to the work area.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelAssignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document, bool cancel)
			: base(workPackage, document)
		{
			// Starts from the caller's value, or false through the two-argument overload. The work
			// package and document are handed to AssignToWorkAreaEventArgs, so Cancel is the only
			// state this class adds, and every handler can still write it.
			Cancel = cancel;
		}
	}
}
