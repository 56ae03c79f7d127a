/*
 * Manages comments on document and object-tag revisions. It validates input, writes through
 * ICommentDao inside transactions, and records each change in the audit trail. Update and delete
 * operations load the comment first; when it does not exist they do nothing but still commit.
 * Reads use a data context without a transaction. AddToAuditLog looks up the owning document or
 * tag to fill in the object ID, name, repository name and path.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Documents;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Comments;
using FenveTor.Supports;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Business.Comments
{
    public class CommentManager : BusinessManagerBase, ICommentManager
    {
         /// <summary>
         /// Used only to resolve a document's full path for audit entries.
         /// </summary>
         private IDocumentManager _documentManager;                        

        public CommentManager(IDocumentManager documentManager, IDaoFacade daoFacade, ILogger logger)
            : base(daoFacade, logger)
        {
            _documentManager = documentManager;
        }

        //Out of transaction scope member
        private void ValidateComment(Comment comment)
        {
            // CreatedBy must be positive, while RevisionID and ItemID may be zero.
            if (comment.CreatedBy <= 0)
                throw new ArgumentException("CreatedBy");

            if (comment.RevisionID < 0)
                throw new ArgumentException("RevisionID");

            if (comment.ItemID < 0)
                throw new ArgumentException("ItemID");

            // Only Document and ObjectTag are accepted; these are the two categories whose
            // location details AddToAuditLog fills in.
            if (comment.Category != BusinessObjectCategory.Document &&
                comment.Category != BusinessObjectCategory.ObjectTag)
                throw new ArgumentException("Category");

            // Mutates the caller's object: any incoming status, ModifiedBy or dates are
            // overwritten, so a new comment always starts Open, with creation and modification
            // stamped at the same UTC instant.
            comment.Status = CommentStatus.Open;
            comment.ModifiedBy = comment.CreatedBy;
            comment.CreationDate = comment.ModificationDate = DateTime.UtcNow;

            comment.Text = ValidateCommentText(comment.Text);
        }

        private static string ValidateCommentText(string text)
        {
            // Null becomes an empty string, and empty text is allowed.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // The limit is inclusive: 2000 characters pass and 2001 throw.
            if (text.Length > 2000)
            {
                throw new ArgumentException("Comment text exceeds 2000 characters.");
            }

            return text;
        }

        //Transaction scope member
        private int AddCommentCore(Comment comment, Attachment attachment = null)
        {
            int newCommentID = -1;

            // Validation runs before the transaction opens, so an invalid comment throws without
            // touching the database.
            ValidateComment(comment);

            using (var tx = BeginTransaction())
            {
                newCommentID = DaoFacade
                    .ResolveDaoFromTransaction<ICommentDao>()
                    .AddComment(comment, attachment);

                // The audit entry is written before Commit; if it throws, the using block disposes
                // tx without committing.
                AddToAuditLog(comment, AuditActionType.CommentAdded, attachment);

                tx.Commit();
            }

            // The new ID is copied onto the caller's object only after the commit succeeds.
            comment.ID = newCommentID;

            return newCommentID;
        }

        public int AddComment(Comment comment)
        {
            return AddCommentCore(comment, null);
        }

        public int AddComment(Comment comment, Attachment attachment)
        {
            return AddCommentCore(comment, attachment);
        }

        public void DeleteComment(BusinessObjectCategory category, int commentID)
        {
            using (var tx = BeginTransaction())
            {
                var dao = DaoFacade.ResolveDaoFromTransaction<ICommentDao>();

                // Loaded first so the audit entry can use the stored text, status and item; a
                // missing comment skips both delete and audit.
                Comment comment = dao.LoadComment(category, commentID);
                if (comment != null)
                {
                    dao.DeleteComment(category, commentID);
                    AddToAuditLog(comment, AuditActionType.CommentDeleted, null);
                }

                tx.Commit();
            }
        }

        public void UpdateCommentText(BusinessObjectCategory category, int commentID, int modifiedBy, string text)
        {
            if (modifiedBy <= 0)
                throw new ArgumentException("modifiedBy");

            // Text is validated before the transaction, so text longer than 2000 characters throws
            // before any load.
            text = ValidateCommentText(text);

            using (var tx = BeginTransaction())
            {
                var dao = DaoFacade.ResolveDaoFromTransaction<ICommentDao>();

                Comment comment = dao.LoadComment(category, commentID);
                if (comment != null)
                {                   
                    dao.UpdateCommentText(category, commentID, modifiedBy, DateTime.UtcNow, text);
                    // Updates the in-memory copy so the audit entry records the new text rather
                    // than the old one.
                    comment.Text = text;

                    AddToAuditLog(comment, AuditActionType.CommentUpdated, null);
                }

                tx.Commit();
            }
        }

        public void UpdateCommentStatus(BusinessObjectCategory category, int commentID, int modifiedBy, CommentStatus status)
        {
            if (modifiedBy <= 0)
                throw new ArgumentException("modifiedBy");

            using (var tx = BeginTransaction())
            {
                var dao = DaoFacade.ResolveDaoFromTransaction<ICommentDao>();

                var comment = dao.LoadComment(category, commentID);
                if (comment != null)
                {
                    dao.UpdateCommentStatus(category, commentID, modifiedBy, DateTime.UtcNow, status);
                    // Updates the in-memory copy so the audit entry's status reflects the new
                    // value.
                    comment.Status = status;

                    AddToAuditLog(comment, AuditActionType.CommentUpdated, null);
                }

                tx.Commit();
            }            
        }

        public List<Comment> GetComments(BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed)
        {
            // Read-only calls open a data context without a transaction, which is disposed once
            // the DAO result is returned.
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .GetComments(category, itemID, revisionID, includeClosed);
            }
        }

        public Attachment LoadAttachment(BusinessObjectCategory category, int commentID)
        {
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .LoadAttachment(category, commentID);
            }
        }

        public void UpdateAttachment(BusinessObjectCategory category, Attachment attachment)
        {
            if (attachment == null)
                throw new ArgumentNullException("attachment");
            // Null content is rejected up front, before any transaction is opened.
            if (attachment.Content == null)
                throw new ArgumentNullException("attachment.Content");

            using (var tx = BeginTransaction())
            {
                var dao = DaoFacade.ResolveDaoFromTransaction<ICommentDao>();

                var comment = dao.LoadComment(category, attachment.CommentID);
                if (comment != null)
                {
                    // The attachment is located by its CommentID, and it is passed to the audit
                    // step so the attachment name is logged.
                    dao.UpdateAttachment(category, attachment.CommentID, attachment.AttachmentType, attachment.DisplayName, attachment.Content);
                    AddToAuditLog(comment, AuditActionType.CommentUpdated, attachment);
                }

                tx.Commit();
            }
        }

        public Comment LoadComment(BusinessObjectCategory category, int commentID)
        {
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .LoadComment(category, commentID);
            }
        }

        public int GetRevisionCommentsCount(BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status)
        {
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .GetRevisionCommentsCount(category, itemID, revisionID, status);
            }
        }

        public int GetCommentsCount(BusinessObjectCategory category, int itemID, CommentStatus? status)
        {
            // Reuses the revision-level count query with a revision ID of -1 instead of a real
            // revision.
            int revisionID = -1; // not need
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .GetRevisionCommentsCount(category, itemID, revisionID, status);
            }
        }

        public List<Attachment> LoadAttachmentWithoutContent(BusinessObjectCategory category, List<int> commentsWithAttachments)
        {
            using (BeginDataContextWithoutTx())
            {
                return DaoFacade.ResolveDaoFromTransaction<ICommentDao>()
                    .LoadAttachmentWithoutContent(category, commentsWithAttachments);
            }
        }

        private void AddToAuditLog(Comment comment, AuditActionType type, Attachment attachment)
        {
            string fileFullPath = string.Empty;
            string fileObject = string.Empty;
            string repoName = string.Empty;
            string repoPath = string.Empty;
            string reasonText = comment.Text;
            string reasonStatus = comment.Status.ToString();
            string attachmentName = string.Empty;
            string remarks = string.Empty;

            if (attachment != null)
            {
                // File attachments are logged as "-", redlines as "Redline", and any other type by
                // its DisplayName.
                if (attachment.AttachmentType == AttachmentType.File)
                    attachmentName = "-";
                else if (attachment.AttachmentType == AttachmentType.Redline)
                    attachmentName = "Redline";
                else
                    attachmentName = attachment.DisplayName;
            }

            // Document
            if (comment.Category == BusinessObjectCategory.Document)
            {
                // Converts the IDs to strings for the DAO and asks only for the ObjectID and
                // RepositoryName properties.
                Document document = DocumentDao.GetDocumentRevision(comment.ItemID.ToString(), comment.RevisionID.ToString(), null,
                    new List<string> { SystemProperty.ObjectID.ToString(), SystemProperty.RepositoryName.ToString() });
                fileObject = document.GetPropertyValueString(SystemProperty.ObjectID);

                fileFullPath = document.Name;
                // Only documents get a repository path; object tags leave it empty.
                repoPath = _documentManager.GetFullDocumentPath(document);
                repoName = document.GetPropertyValueString(SystemProperty.RepositoryName);
            }

            // Object Tag
            if (comment.Category == BusinessObjectCategory.ObjectTag)
            {
                ObjectTag objectTag = ObjectTagDao.GetObjectTagRevision(comment.ItemID.ToString(), comment.RevisionID.ToString(), null,
                    new List<string> { SystemProperty.ObjectID.ToString(), SystemProperty.RepositoryName.ToString() });
                fileObject = objectTag.GetPropertyValueString(SystemProperty.ObjectID);

                fileFullPath = objectTag.Name;
                repoPath = string.Empty;                                       // Empty, comment on tag always not on the folder
                repoName = objectTag.GetPropertyValueString(SystemProperty.RepositoryName);
            }
            
            // For any category other than Document or ObjectTag, the object, path and repository
            // fields stay empty. ValidateComment rules that out only for new comments, since the
            // other operations use the stored comment's category. Remarks is always empty.
            AuditTrailAppend(type, fileObject, fileFullPath, repoPath, repoName, reasonText,reasonStatus,attachmentName,remarks);
            // The audit trail is committed right after each append, once per comment change.
            AuditTrailCommit();
        }

    }
}
