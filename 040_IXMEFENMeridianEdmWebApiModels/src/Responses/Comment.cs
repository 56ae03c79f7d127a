using System;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Dates here carry no validation attribute, so their Kind is whatever the service sets.
	/// </summary>
	public class Comment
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

        /// <summary>
        /// Numbering starts at 1, so a default of 0 is not a defined status.
        /// </summary>
        public enum CommentStatus
        {
            /// <summary>
            /// Comment status is opened
            /// </summary>
            Opened = 1,
            /// <summary>
            /// Comment status is closed
            /// </summary>
            Closed = 2
        }


        /// <summary>
        /// Kept numerically equal to GetAttachmentResponse.AttachmentType; changing one value alone
        /// breaks any mapping between them.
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

        public class Attachment
        {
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
}
