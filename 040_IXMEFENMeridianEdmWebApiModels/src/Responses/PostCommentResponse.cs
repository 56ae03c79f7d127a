/*
 * Describes the reply to posting a comment: the stored comment with its ids, timestamps, authors
 * and status, and an attachment that also carries Content.
 */
using System;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
    public class PostCommentResponse
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int RevisionId { get; set; }
        public int ItemId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModificationDate { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public Attachment AttachmentItem { get; set; }
        public CommentStatus Status { get; set; }

        public class Attachment
        {
            public int Id { get; set; }

            public int CommentId { get; set; }

            public string Content { get; set; }

            public string DisplayName { get; set; }

            public AttachmentType Type { get; set; }
        }

        /// <summary>
        /// These enums are types of their own, apart from the same-named ones in the request and
        /// list models, so moving values between them needs a cast or mapping.
        /// </summary>
        public enum AttachmentType
        {
            None,
            Redline,
            Image,
            Other
        };

        public enum CommentStatus
        {
            Opened = 1,
            Closed = 2
        };
    }
}
