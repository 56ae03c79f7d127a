using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when changing the type of a given document.</summary>
	public class CancelDocumentTypeChangeEventArgs : DocumentTypeChangeEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelDocumentTypeChangeEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		/// <param name="documentType">The new document type.</param>
		public CancelDocumentTypeChangeEventArgs(BCDocument document, BCDocumentType documentType)
			: this(document, documentType, false) { }

		/// <summary>Initializes a new instance of the CancelDocumentTypeChangeEventArgs class.</summary>
		/// <param name="document">The current document.</param>
		/// <param name="documentType">The new document type.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelDocumentTypeChangeEventArgs(BCDocument document, BCDocumentType documentType, bool cancel)
			: base(document, documentType)
		{
			// The document and its new type go to DocumentTypeChangeEventArgs, and Cancel is the
			// only state added here. It begins as the given value, or false from the two-argument
			// overload, and any handler may change it.
			Cancel = cancel;
		}
	}
}
