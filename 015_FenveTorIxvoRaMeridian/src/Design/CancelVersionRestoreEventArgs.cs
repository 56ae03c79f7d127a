using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when restoring a document version.</summary>
	public class CancelVersionRestoreEventArgs : VersionRestoreEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelVersionRestoreEventArgs class.</summary>
		/// <param name="document">The document to be restored.</param>
		/// <param name="version">The version being restored.</param>
		public CancelVersionRestoreEventArgs(BCDocument document, BCDocument version)
			: this(document, version, false) { }

		/// <summary>Initializes a new instance of the CancelVersionRestoreEventArgs class.</summary>
		/// <param name="document">The document to be restored.</param>
		/// <param name="version">The version being restored.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelVersionRestoreEventArgs(BCDocument document, BCDocument version, bool cancel)
			: base(document, version)
		{
			// Both document and version are BCDocument, so the argument order matters, because
			// swapping them still compiles. Cancel starts as given, or false through the shorter
			// overload.
			Cancel = cancel;
		}
	}
}
