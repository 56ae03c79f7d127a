using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when executing a document workflow transition.</summary>
	public class CancelWorkflowTransitionEventArgs : WorkflowTransitionEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelWorkflowTransitionEventArgs class.</summary>
		/// <param name="document">The document on the current workflow state.</param>
		/// <param name="transition">The transition to be executed.</param>
		public CancelWorkflowTransitionEventArgs(BCDocument document, BCWorkflowTransition transition)
			: this(document, transition, false) { }

		/// <summary>Initializes a new instance of the CancelWorkflowTransitionEventArgs class.</summary>
		/// <param name="document">The document on the current workflow state.</param>
		/// <param name="transition">The transition to be executed.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelWorkflowTransitionEventArgs(BCDocument document, BCWorkflowTransition transition, bool cancel)
			: base(document, transition)
		{
			// The document and transition are passed to WorkflowTransitionEventArgs. Cancel begins
			// as the given value, which the two-argument overload sets to false, and any handler
			// can change it through the public setter.
			Cancel = cancel;
		}
	}
}
