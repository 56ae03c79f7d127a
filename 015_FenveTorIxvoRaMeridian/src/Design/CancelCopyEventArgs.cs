using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires before copying or creating a shortcut to a document.</summary>
	public class CancelCopyEventArgs : CopyEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelCopyEventArgs class.</summary>
		/// <param name="document">The document being copied or where the shortcut is to be create.</param>
		/// <param name="destination">The folder where the copy or shortcut is to be created.</param>
		public CancelCopyEventArgs(BCDocument document, BCFolder destination)
			: this(document, destination, false) { }

		/// <summary>Initializes a new instance of the CancelCopyEventArgs class.</summary>
		/// <param name="document">The document being copied or where the shortcut is to be create.</param>
		/// <param name="destination">The folder where the copy or shortcut is to be created.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelCopyEventArgs(BCDocument document, BCFolder destination, bool cancel)
			: base(document, destination)
		{
			// The document and destination are handed to CopyEventArgs, and only Cancel is added
			// at this level. It starts as the given value, which is false when the shorter
			// overload is used, and handlers may overwrite it through the public setter.
			Cancel = cancel;
		}
	}
}
