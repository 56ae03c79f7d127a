using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires before opening a dialog box to add or remove roles.</summary>
	public class CancelAssignRolesOpenEventArgs : CurrentObjectEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelAssignRolesOpenEventArgs class.</summary>
		/// <param name="currentObject">The current object.</param>
		public CancelAssignRolesOpenEventArgs(BCRepositoryObject currentObject)
			: this(currentObject, false) { }

		/// <summary>Initializes a new instance of the CancelAssignRolesOpenEventArgs class.</summary>
		/// <param name="currentObject">The current object.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelAssignRolesOpenEventArgs(BCRepositoryObject currentObject, bool cancel)
			: base(currentObject)
		{
			// This is only the starting value. The one-argument overload passes false, and because
			// Cancel has a public setter, any handler may change it afterwards.
			Cancel = cancel;
		}
	}
}
