using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>Cancelable event info. fires when opening a folder or adding a new one.</summary>
	public class CancelFolderEventArgs : FolderEventArgs
	{
		/// <summary>Specifies whether the action triggering the event should be canceled.</summary>
		public bool Cancel { get; set; }

		/// <summary>Initializes a new instance of the CancelFolderEventArgs class.</summary>
		/// <param name="folder">The current folder.</param>
		public CancelFolderEventArgs(BCFolder folder)
			: this(folder, false) { }

		/// <summary>Initializes a new instance of the CancelFolderEventArgs class.</summary>
		/// <param name="folder">The current folder.</param>
		/// <param name="cancel">Specifies whether the action triggering the event should be canceled.</param>
		public CancelFolderEventArgs(BCFolder folder, bool cancel)
			: base(folder)
		{
			// The one-argument overload passes false, so Cancel stays false unless a handler sets
			// it through the public setter.
			Cancel = cancel;
		}
	}
}
