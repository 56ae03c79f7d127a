using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when executing a workflow area transition.</summary>
	public class CancelWorkAreaTransitionEventArgs : WorkAreaTransitionEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelWorkAreaTransitionEventArgs class.</summary>
		/// <param name="workPackage">The work area from which the document is to be withdrawn.</param>
		/// <param name="transition">The workflow transition to use.</param>
		public CancelWorkAreaTransitionEventArgs(BCWorkPackage workPackage, BCWorkPackageTransition transition)
			: this(workPackage, transition, false) { }

		/// <summary>Initializes a new instance of the CancelWorkAreaTransitionEventArgs class.</summary>
		/// <param name="workPackage">The work area from which the document is to be withdrawn.</param>
		/// <param name="transition">The workflow transition to use.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelWorkAreaTransitionEventArgs(BCWorkPackage workPackage, BCWorkPackageTransition transition, bool cancel)
			: base(workPackage, transition)
		{
			// The work package and transition go to WorkAreaTransitionEventArgs, and Cancel alone
			// is added here. It starts as the given value, or false when the two-argument overload
			// is used, and handlers may overwrite it.
			Cancel = cancel;
		}
	}
}
