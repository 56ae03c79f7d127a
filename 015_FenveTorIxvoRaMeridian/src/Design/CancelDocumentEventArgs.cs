using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when opening a document or adding a new one.</summary>
	public class CancelDocumentEventArgs : DocumentEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelDocumentEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		public CancelDocumentEventArgs(BCDocument document)
			: this(document, false) { }

		/// <summary>Initializes a new instance of the CancelDocumentEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelDocumentEventArgs(BCDocument document, bool cancel)
			: base(document)
		{
			// The single-argument overload passes false, so Cancel starts unset until a handler
			// writes it through the public setter.
			Cancel = cancel;
		}
	}
}
