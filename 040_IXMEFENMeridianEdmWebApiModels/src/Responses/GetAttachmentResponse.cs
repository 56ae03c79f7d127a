namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
    public class GetAttachmentResponse
    {
        /// <summary>
        /// A separate copy of Comment.AttachmentType with the same numbers, so casts between the
        /// two stay correct.
        /// </summary>
        public enum AttachmentType
        {
            /// <summary>
            /// No attachment associated with the comment
            /// </summary>
            None = 0,
            /// <summary>
            /// Attachment with type redline
            /// </summary>
            Redline = 1,
            /// <summary>
            /// Attachment with type image
            /// </summary>
            Image = 2,
            /// <summary>
            /// Attachment with type other
            /// </summary>
            Other = 3
        }

        public int Id { get; set; }

        public int CommentId { get; set; }

        public string Content { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Type of the attachment
        /// </summary>
        /// <value>The type..</value>
        public AttachmentType Type { get; set; }
    }
}
