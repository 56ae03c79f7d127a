using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Comments
{
    /// <summary>
    /// A comment on a document or object tag. ItemID identifies the item across revisions;
    /// RevisionID identifies the exact revision.
    /// </summary>
    public class Comment
    {
        /// <summary>
        /// Unique comment identifier.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Comment text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The state of the comment.
        /// <para>Opened</para>
        /// <para>Closed</para>
        /// </summary>
        public CommentStatus Status { get; set; }

        /// <summary>
        /// Defines if the comment is Document based or Object Tag based
        /// </summary>
        public BusinessObjectCategory Category { get; set; }


        /// <summary>
        /// The revision unique id
        /// </summary>
        public int RevisionID { get; set; }

        /// <summary>
        /// Defines the uniqe id of either the document or object tag.
        /// please use revisionId for more immediate lookups
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// Id of the user who created the comment
        /// </summary>
        public int CreatedBy { get; set; }

        /// <summary>
        /// Id of the user who last modified the comment
        /// </summary>
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Date the comment first created
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Date the comment last modified
        /// </summary>
        public DateTime ModificationDate { get; set; }

        /// <summary>
        /// A single value per comment, so a comment records one attachment kind rather than one for
        /// each attachment.
        /// </summary>
        public AttachmentType AttachmentType { get; set; }

    }
}
