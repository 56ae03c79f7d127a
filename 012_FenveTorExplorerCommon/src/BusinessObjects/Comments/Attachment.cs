using System;
using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Comments
{
    /// <summary>
    /// An attachment carried with its full content in memory. CommentID points to the Comment.ID
    /// that owns it.
    /// </summary>
    [Serializable]
    public class Attachment
    {
        /// <summary>
        /// Unique attachment identifier.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Type of the object the comment is attached to.
        /// </summary>
        public EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory Category { get; set; }

        /// <summary>
        /// Unique comment identfier where the attachment is contained.
        /// </summary>
        public int CommentID { get; set; }

        /// <summary>
        /// The content of the attachment.
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// Name of the file
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// None is the default value when the type is not set.
        /// </summary>
        public AttachmentType AttachmentType { get; set; }
    }
}
