namespace FenveTor.ExplorerServer.Data.Oracle.Comments
{
    using System;
    using System.Data;

    using FenveTor.Afx.Extensions.Caching.GarveTia;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.ExplorerServer.Data.Comments;
    using FenveTor.ExplorerServer.Data.Core;
    using FenveTor.ExplorerServer.Data.Oracle.Common;
    using FenveTor.Logging;

    using global::Oracle.DataAccess.Client;
    using global::Oracle.DataAccess.Types;

    /// <summary>
    /// Oracle-specific implementation of <see cref="ICommentDao"/>.
    /// </summary>
    public sealed class OracleCommentDao : DbCommentDao
    {
        public OracleCommentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        /// <summary>
        /// Core implementation of the AddComment behavior.
        /// </summary>
        /// <param name="comment"> The comment to add. </param>
        /// <param name="attachment"> The attachment to add, if the comment is accompanied by one. </param>
        /// <returns> The internal ID of the added record. </returns>
        protected override int AddCommentCore(Comment comment, Attachment attachment = null)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // A comment without an attachment is still stored with the None attachment type, never
            // a null.
            string attachmentType = attachment != null ? attachment.AttachmentType.ToString() : AttachmentType.None.ToString();

            // The insert sits in a PL/SQL block so RETURNING ID INTO can fill the :pid output
            // parameter with the generated key.
            string cmdText =
    $@"
BEGIN 
INSERT INTO {GetCommentTableName(comment.Category)} (Status, AttachmentType, ItemID, RevisionID, CreatedBy, ModifiedBy, CreatedAt, ModifiedAt, CommentText) 
VALUES  (:status, :attachmentType, :itemID, :revisionID, :createdBy, :modifiedBy, :createdAt, :modifiedAt, :commentText) RETURNING ID INTO :pid; 
END; ";
            dbParams.AddWithValue(":status", comment.Status.ToString());
            dbParams.AddWithValue(":attachmentType", attachmentType);
            dbParams.AddWithValue(":itemID", comment.ItemID);
            dbParams.AddWithValue(":revisionID", comment.RevisionID);
            dbParams.AddWithValue(":createdBy", comment.CreatedBy);
            dbParams.AddWithValue(":modifiedBy", comment.ModifiedBy);
            // Dates are bound as formatted values rather than raw DateTime, so the column format
            // must match what FormatParameterDateTimeValue produces.
            dbParams.AddWithValue(":createdAt", Util.FormatParameterDateTimeValue(comment.CreationDate, "CreationDate", Logger)); //Convert to Local time to format in globalized manner
            dbParams.AddWithValue(":modifiedAt", Util.FormatParameterDateTimeValue(comment.ModificationDate, "ModificationDate", Logger)); //Convert to Local time to format in globalized manner
            dbParams.AddWithValue(":commentText", comment.Text);
            // The :pid output is read only after ExecuteNonQuery; reading it earlier gives no id.
            var returnInt = dbParams.AddReturn(":pid", DbType.Int32);
            ExecuteNonQuery(CommandType.Text, cmdText, dbParams);
            int newId = Convert.ToInt32(returnInt.Value);
            if (attachment != null)
            {
                if (attachment.Content == null)
                {
                    // Null content becomes an empty array so the Blob parameter always has a value
                    // to bind.
                    attachment.Content = new byte[] { };
                }
                //Due to LONG RAW storage, BLOB content to be updated through OracleCommand
                var oracleCommand = CreateCommand() as OracleCommand;
                // This command binds parameters in a different order from the placeholders in its
                // text, so correct values depend on binding by name rather than position.
                oracleCommand.Parameters.AddWithValue(":attachmentType", attachmentType); //string - 255

                oracleCommand.Parameters.AddWithValue(":displayName", attachment.DisplayName); //string - 255
                oracleCommand.Parameters.AddWithValue(":commentID", newId); //int
                oracleCommand.Parameters.AddWithValue(":content", attachment.Content).OracleDbType= OracleDbType.Blob;;
                // The attachment row is inserted only after the comment row, because it needs the
                // new id as its CommentID.
                oracleCommand.CommandText = $"INSERT INTO {GetAttachmentTableName(comment.Category)} (DisplayName, Type, CommentID, Content) VALUES (:displayName, :attachmentType, :commentID, :content)";
                oracleCommand.CommandType = CommandType.Text;
                // This insert runs separately from the comment insert, so a failure here leaves
                // the comment row already saved.
                oracleCommand.ExecuteNonQuery();
            }

            return newId;
        }

        /// <summary>
        /// Implementation of the update command for Attachment within the Oracle DAO implementation.
        /// </summary>
        /// <param name="category">Category of the attachment; determines which table will be affected.</param>
        /// <param name="commentID">The identifier of the comment.</param>
        /// <param name="attachmentType">The type of attachment.</param>
        /// <param name="displayName">Display name of the attachment; typically this is the file name.</param>
        /// <param name="content">The file content of the attachment.</param>
        protected override void UpdateAttachmentCore(BusinessObjectCategory category, int commentID, AttachmentType attachmentType, string displayName, byte[] content)
        {
            //Due to working with LONG RAW database type, the server needs to use OracleClient rather than OleDbClient
            using (var cmd = CreateCommand() as OracleCommand)
            {
                // A temporary BLOB is created on the server and returned, so the bytes can be
                // written into it before the update.
                cmd.CommandText = "DECLARE dpBlob BLOB; BEGIN DBMS_LOB.CREATETEMPORARY(dpBlob, False, 0); :tmpBlob := dpBlob; END;";
                OracleParameter param = new OracleParameter("tmpBlob", OracleDbType.Blob);
                param.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(param);
                cmd.ExecuteNonQuery();
                OracleBlob tmpBlob = null;
                tmpBlob = (OracleBlob)cmd.Parameters[0].Value;
                // A null content array throws here, because content.Length is read without a
                // check.
                tmpBlob.Write(content, 0, content.Length);

                // The output parameter is removed so the same command can be reused for the
                // update.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue(":attachmentType", attachmentType.ToString());
                cmd.Parameters.AddWithValue(":displayName", displayName);

                cmd.Parameters.AddWithValue(":commentID", commentID);
                cmd.Parameters.AddWithValue(":content", tmpBlob);
                // Every attachment row with this CommentID is replaced; if none exists, nothing is
                // changed and no error is raised.
                cmd.CommandText = $"UPDATE {GetAttachmentTableName(category)} SET DisplayName = :displayName, Type = :attachmentType, Content = :content WHERE CommentID = :commentID";
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
