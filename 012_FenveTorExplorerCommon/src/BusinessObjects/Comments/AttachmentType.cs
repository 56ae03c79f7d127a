using System;
namespace FenveTor.Explorer.Common.BusinessObjects.Comments
{
    [Serializable]
    public enum AttachmentType
    {
        /// <summary>
        /// 0, the default of an unassigned field.
        /// </summary>
        None,
        Redline,                    // Redline image
        Image,                      // Screenshot
        Other,                      // Any other file type
        // Names the Explorer server (013) uses.
        File = Other,
        // Names the meridian proxy (016) uses.
        NoAttachment = None,
        RedLine = Redline,
        // Name the web application (014) uses: Meridian redlines attached to a comment.
        meridianRedlines = 4,
        // Name the web application's comments API (014) uses: an image shown inline in the comment.
        InlineImage = Image,
    }
}
