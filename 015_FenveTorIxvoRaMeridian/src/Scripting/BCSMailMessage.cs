/*
 * Wraps a native mail message so scripts can edit its subject and note text, read its originator,
 * list recipients and attachments, clean it and send it. Each read of a collection property builds
 * a new collection around the native one, using a wrapper factory from Metadata.
 */
using As = FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	public class BCSMailMessage : BCScriptObject
	{
		readonly As.IASMailMessage _theMailMessage;
		internal As.IASMailMessage TheMailMessage
		{
			get
			{
				ThrowIfDisposed();
				return _theMailMessage;
			}
		}

		BCSMailMessage(As.IASMailMessage objectToWrap, BCSMetadata metadata) : base(objectToWrap, metadata)
		{
			_theMailMessage = objectToWrap;
		}

		public BCSMailAttachmentCollection Attachments
		{
			get
			{
				// Every read builds a new collection wrapper, so two reads give two distinct
				// objects over the same native attachments; Recipients works the same way.
				return new BCSMailAttachmentCollection(TheMailMessage.Attachments, Metadata.GetWrapperFactory<BCSMailAttachment>());
			}
		}

		public void Clean()
		{
			TheMailMessage.Clean();
		}

		public string NoteText
		{
			get
			{
				return TheMailMessage.NoteText;
			}
			set
			{
				TheMailMessage.NoteText = value;
			}
		}

		public BCSMailRecipient Originator
		{
			get
			{
				var nativeRecipient = TheMailMessage.Originator;

				// Returns null rather than passing a null native originator to GetWrapper.
				if (nativeRecipient == null)
					return null;

				return Metadata.GetWrapper<BCSMailRecipient>(nativeRecipient);
			}
		}

		public BCSMailRecipientCollection Recipients
		{
			get
			{
				return new BCSMailRecipientCollection(TheMailMessage.Recipients, Metadata.GetWrapperFactory<BCSMailRecipient>());
			}
		}

		public void Send(SMailMessageSendFlags flags)
		{
			// The flags enum is passed as an int.
			TheMailMessage.Send((int)flags);
		}

		public string Subject
		{
			get
			{
				return TheMailMessage.Subject;
			}
			set
			{
				TheMailMessage.Subject = value;
			}
		}
	}
}
