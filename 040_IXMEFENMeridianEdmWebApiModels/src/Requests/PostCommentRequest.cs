/*
 * Holds a post-comment request body: the comment text plus a nested attachment carrying content, a
 * display name and a type.
 */
using System;
using IXMEFEN.MeridianEdm.Web.Api.Models.Validation;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
    public class PostCommentRequest
    {
        public string Text { get; set; }

        public Attachment AttachmentItem { get; set; }

        public class Attachment
        {
            public string Content { get; set; }

            public string DisplayName { get; set; }

            [EnumValidation]
            public AttachmentType Type { get; set; }
        }

        public enum AttachmentType
        {
            /// <summary>
            /// None is value 0, so an attachment whose Type is never set holds None.
            /// </summary>
            None,
            Redline,
            Image,
            Other
        }
    }
}
