using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires before copying or creating a shortcut to a folder.</summary>
	public class CancelFolderCopyEventArgs : FolderCopyEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelFolderCopyEventArgs class.</summary>
		/// <param name="folder">The folder being copied or from where the shortcut is to be created.</param>
		/// <param name="destination">The folder where the copy or shortcut is to be created.</param>
		public CancelFolderCopyEventArgs(BCFolder folder, BCFolder destination)
			: this(folder, destination, false) { }

		/// <summary>Initializes a new instance of the CancelFolderCopyEventArgs class.</summary>
		/// <param name="folder">The folder being copied or from where the shortcut is to be created.</param>
		/// <param name="destination">The folder where the copy or shortcut is to be created.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelFolderCopyEventArgs(BCFolder folder, BCFolder destination, bool cancel)
			: base(folder, destination)
		{
			// The folder and destination are stored by FolderCopyEventArgs, and this class adds
			// only Cancel. It starts as the given value, or false through the two-argument
			// overload, and handlers can still write it.
			Cancel = cancel;
		}
	}
}
