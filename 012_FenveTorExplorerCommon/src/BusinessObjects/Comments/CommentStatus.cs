using System;
namespace FenveTor.Explorer.Common.BusinessObjects.Comments
{
    [Serializable]
    public enum CommentStatus
    {
        /// <summary>
        /// Numbering starts at 1. The default value 0 is not a member, so Status means nothing
        /// until it is set.
        /// </summary>
        Opened=1,
        Closed=2,
        // Names the Explorer server (013) uses.
        Open = Opened,
        // Names the meridian proxy (016) uses.
        ActiveComment = Opened,
        ClosedComment = Closed,
    }
}
