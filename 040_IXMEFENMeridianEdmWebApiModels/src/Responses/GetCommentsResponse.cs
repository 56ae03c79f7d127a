/*
 * Describes the reply to a comment listing: a list of comments, each tied to a revision and item,
 * with timestamps, authors, a status and a nested attachment.
 */
using System;
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
    public class GetCommentsResponse
    {
        public List<Comment> Data { get; set; }


        public class Comment
        {
            public int Id { get; set; }
            public string Text { get; set; }
            public int RevisionId { get; set; }
            public int ItemId { get; set; }
            public DateTime CreationDate { get; set; }
            public DateTime ModificationDate { get; set; }
            public Attachment AttachmentItem { get; set; }
            public string CreatedBy { get; set; }
            public string ModifiedBy { get; set; }
            public CommentStatus Status { get; set; }

            /// <summary>
            /// Unlike the attachment in the post models, this one has no Content, so only its
            /// metadata is carried here.
            /// </summary>
            public class Attachment
            {
                public int Id { get; set; }

                public int CommentId { get; set; }

                public string DisplayName { get; set; }
                
                public AttachmentType Type { get; set; }
            }

            public enum AttachmentType
            {
                None,
                Redline,
                Image,
                Other
            }

            public enum CommentStatus
            {
                /// <summary>
                /// Numbering starts at 1, so a Comment whose Status is never set holds 0, which is
                /// neither Opened nor Closed.
                /// </summary>
                Opened = 1,
                Closed = 2
            }
        }        
    }
}
