/*
 * Turns comment changes into named events raised on a document in a Meridian repository. Each
 * public handler picks an event name and hands everything to InvokeMeridianEvent. That method
 * checks the document id, then works through StaMethod.StaInvoke under a process-wide lock. There
 * it opens a transaction, resolves the id, raises the event and commits. OnUpdateComment splits on
 * comment status: active comments raise the update event, closed ones raise the close event.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;
using System;

namespace FenveTor.MeridianProxy.Explorer
{
    public class ExplorerComment : IExplorerComment
    {
        /// <summary>
        /// These event names are passed to Utils.RaiseVbEvent. OnUpdateComment chooses between the
        /// update and close names.
        /// </summary>
        private const string AddCommentEventName = "AIMS_AddComment";
        private const string DeleteCommentEventName = "AIMS_DeleteComment";
        private const string UpdateCommentEventName = "AIMS_UpdateComment";
        private const string CloseCommentEventName = "AIMS_CloseComment";

        /// <summary>
        /// The lock is static, so every ExplorerComment instance in the process shares it. Only one
        /// transaction-raise-commit sequence runs at a time.
        /// </summary>
        private static readonly Object EventLock = new object();
        public void OnAddComment(MeridianClientContext clientContext, String documentId, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            InvokeMeridianEvent(AddCommentEventName, clientContext, documentId, commentText, attachmentType, commentsCount);
        }

        /// <summary>
        /// Raises the delete event with the same argument set as an add.
        /// </summary>
        public void OnDeleteComment(MeridianClientContext clientContext, String documentId, CommentStatus state, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            InvokeMeridianEvent(DeleteCommentEventName, clientContext, documentId, commentText, attachmentType, commentsCount);
        }

        /// <summary>
        /// Any status other than ActiveComment or ClosedComment throws NotSupportedException before
        /// any repository work starts.
        /// </summary>
        public void OnUpdateComment(MeridianClientContext clientContext, string documentId, CommentStatus state, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            string evtName;
            switch (state)
            {
                case CommentStatus.ActiveComment:
                    evtName = UpdateCommentEventName;
                    break;
                case CommentStatus.ClosedComment:
                    evtName = CloseCommentEventName;
                    break;
                default:
                    throw new NotSupportedException(state.ToString());
            }

            InvokeMeridianEvent(evtName, clientContext, documentId, commentText, attachmentType, commentsCount);
        }

        private void InvokeMeridianEvent(string eventName, MeridianClientContext clientContext, String documentId, String commentText, AttachmentType attachmentType, int commentsCount)
        {
            // A null or empty id both throw ArgumentNullException, so an empty string is rejected
            // too.
            if (String.IsNullOrEmpty(documentId))
            {
                throw new ArgumentNullException("documentId");
            }
            StaMethod.StaInvoke(() =>
            {
                // The event arguments, in order, are the text, the attachment label (null when
                // there is no attachment) and the count.
                Object[] commentArgs = new Object[3] { commentText, GetAttachmentTypeString(attachmentType), commentsCount };
                lock(EventLock)
                using (BCRepository repository = Utils.CreateMeridianTransaction(clientContext))
                {         
                    // An id that is not an existing file-system object is treated as a global id
                    // and translated. The event is then raised on the translated id.
                    if (!repository.FSObjectExists(documentId))
                    {
                        documentId = repository.GetDocumentIDWithGlobalID(documentId);
                    }

                    // Commit runs only after the raise. If RaiseVbEvent throws, Commit is skipped
                    // and the using block still disposes the repository.
                    Utils.RaiseVbEvent(repository, documentId, eventName, commentArgs, null, true);
                    repository.Commit();
                }

            });
        }

        /// <summary>
        /// NoAttachment maps to null and RedLine to "Redline". Every other value, including any
        /// member added later, maps to "File".
        /// </summary>
        private String GetAttachmentTypeString(AttachmentType type)
        {
            switch(type)
            {
                case AttachmentType.NoAttachment: return null;
                case AttachmentType.RedLine: return "Redline";
                default: return "File";
            }
        }
    }
}
