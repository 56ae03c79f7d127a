/*
 * Stores comments for SQL Server. Adding a comment inserts a row into the comment table chosen by
 * its category and reads back the new identity. If an attachment is given, a second insert writes
 * it to that category's attachment table, keyed by the new comment id. Updating an attachment
 * rewrites it by comment id. Parameter building, command execution and table-name lookup come from
 * the DbCommentDao base.
 */
namespace FenveTor.ExplorerServer.Data.Sql.Comments
{
    using System;
    using System.Data;

    using FenveTor.Afx.Extensions.Caching.GarveTia;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.ExplorerServer.Data.Comments;
    using FenveTor.ExplorerServer.Data.Core;
    using FenveTor.ExplorerServer.Data.Sql.Common;
    using FenveTor.Logging;

    /// <summary>
    /// Supplies the SQL Server statements behind the core add and update-attachment operations that
    /// DbCommentDao overrides here.
    /// </summary>
    public sealed class SqlCommentDao : DbCommentDao
    {
        #region Constructors

        public SqlCommentDao(
            IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil,
            SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        #endregion //Constructors

        #region Protected Methods
        
        /// <summary>
        /// Returns the new comment's identity. When an attachment is passed, it is stored in a
        /// separate command after the comment row exists.
        /// </summary>
        protected override int AddCommentCore(
            Comment comment, Attachment attachment=null)
        {

            DbParameterCollection dbParameters = CreateDbParameters();
            // The same type string goes into both the comment row and the attachment row; without
            // an attachment the comment records AttachmentType.None.
            string attachmentType = attachment != null
                                        ? attachment.AttachmentType.ToString()
                                        : AttachmentType.None.ToString();
           
            // Table names cannot be parameters, so the category's table is formatted into the
            // text. SCOPE_IDENTITY gives the identity created in this scope, and the final SELECT
            // makes it the scalar result.
            string statement = string.Format(@"
DECLARE @id int; 
INSERT INTO {0} (Status, AttachmentType, ItemID, RevisionID, CreatedBy, ModifiedBy, CreatedAt, ModifiedAt, CommentText) 
VALUES  (@status, @attachmentType, @itemID, @revisionID, @createdBy, @modifiedBy, @creationDate, @modificationDate, @commentText)
SELECT @id = SCOPE_IDENTITY(); SELECT @id;"
                , DbCommentDao.GetCommentTableName(comment.Category));                

            dbParameters.AddWithValue("status", comment.Status.ToString());
            dbParameters.AddWithValue("attachmentType", attachmentType);
            dbParameters.AddWithValue("itemID", comment.ItemID);
            dbParameters.AddWithValue("revisionID", comment.RevisionID);
            dbParameters.AddWithValue("createdBy", comment.CreatedBy);
            dbParameters.AddWithValue("modifiedBy", comment.ModifiedBy);
            // Dates pass through Util with their field name and the logger rather than being bound
            // as raw values.
            dbParameters.AddWithValue(
                "creationDate", Util.FormatParameterDateTimeValue(comment.CreationDate, "CreationDate", Logger));
            dbParameters.AddWithValue(
                "modificationDate", Util.FormatParameterDateTimeValue(comment.ModificationDate, "ModificationDate", Logger));
            dbParameters.AddWithValue("commentText", comment.Text);

                            
            int commentID = Convert.ToInt32(ExecuteScalar(CommandType.Text, statement, dbParameters));

            if (attachment != null)
            {
                // A missing body is replaced with an empty array, which also changes the caller's
                // attachment object, so the content parameter always carries a byte array.
                if (attachment.Content == null)
                {
                    attachment.Content = new byte[0];
                }

                // A new collection is used for the second command instead of reusing the comment
                // insert's parameters.
                dbParameters = CreateDbParameters();

                dbParameters.AddWithValue("attachmentType", attachmentType);
                dbParameters.AddWithValue("commentID", commentID);
                dbParameters.AddWithValue("displayName", attachment.DisplayName);
                dbParameters.AddWithValue("content", attachment.Content);

                statement = string.Format(
                    "INSERT INTO {0} (DisplayName, Type, CommentID, Content) " + "VALUES (@displayName, @attachmentType, @commentID, @content); ", DbCommentDao.GetAttachmentTableName(comment.Category));

                this.ExecuteNonQuery(CommandType.Text, statement, dbParameters);

            }

            return commentID;
        }

        /// <summary>
        /// Rewrites name, type and content of the attachment rows whose CommentID matches; if none
        /// match, the UPDATE changes nothing and no row is added.
        /// </summary>
        protected override void UpdateAttachmentCore(
            BusinessObjectCategory category, int commentID, AttachmentType attachmentType, string displayName,
            byte[] content)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("attachmentType", attachmentType.ToString());
            parameters.AddWithValue("displayName", displayName);
            parameters.AddWithValue("commentID", commentID);
            parameters.AddWithValue("content", content);

            string statement = string.Format(
                "UPDATE {0} SET DisplayName = @displayName, Type = @attachmentType, " + "Content = @content WHERE CommentID = @commentID; ", DbCommentDao.GetAttachmentTableName(category));

            this.ExecuteNonQuery(CommandType.Text, statement, parameters);

        }
        #endregion //Protected Methods
    }
}
