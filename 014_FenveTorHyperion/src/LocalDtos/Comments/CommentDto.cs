/*
 * Holds one comment in the shape the client's discussion panel reads. The Comment constructor
 * fills only the stored fields; the revision number, the two user names, the attachment display
 * fields, the Can* flags and RedlineEnabled stay at their defaults (null or false) until the
 * caller sets them.
 */
namespace FenveTor.Hyperion.LocalDtos.Comments
{
    using System;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;

    /// <summary>
    /// A comment as the client's discussion panel shows it: the stored comment, the names of its
    /// author and last editor, its attachment and what the user may do with it.
    /// </summary>
    [Serializable]
    public class CommentDto
    {
        /// <summary>
        /// Leaves every member at its default, so the caller must set all fields, including ID and
        /// ItemID, which otherwise stay 0.
        /// </summary>
        public CommentDto()
        {
        }

        /// <summary>
        /// Copies the stored fields one to one. A null comment throws NullReferenceException at the
        /// first read.
        /// </summary>
        public CommentDto(Comment comment)
        {
            ID = comment.ID;
            Text = comment.Text;
            Status = comment.Status;
            ItemID = comment.ItemID;
            RevisionID = comment.RevisionID;
            CreatedBy = comment.CreatedBy;
            ModifiedBy = comment.ModifiedBy;
            CreationDate = comment.CreationDate;
            ModificationDate = comment.ModificationDate;
            AttachmentType = comment.AttachmentType;
        }

        public int ID { get; set; }

        public string Text { get; set; }

        public CommentStatus Status { get; set; }

        public int ItemID { get; set; }

        public int RevisionID { get; set; }

        public string RevisionNumber { get; set; }

        public int CreatedBy { get; set; }

        public string CreatedByName { get; set; }

        public int ModifiedBy { get; set; }

        public string ModifiedByName { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ModificationDate { get; set; }

        public AttachmentType AttachmentType { get; set; }

        /// <summary>
        /// Not derived from AttachmentType here; a caller that does not set it sends false even
        /// when AttachmentType names an attachment.
        /// </summary>
        public bool HasAttachment { get; set; }

        public string AttachmentDisplayName { get; set; }

        public string AttachmentFileCssName { get; set; }

        public bool CanAdd { get; set; }

        public bool CanEdit { get; set; }

        public bool CanClose { get; set; }

        public bool CanDelete { get; set; }

        public bool RedlineEnabled { get; set; }
    }
}
