/*
 * Stores comments and their attachments for documents and object tags in relational tables,
 * choosing the comment, attachment and item table by category. The public methods that add, delete
 * or change the status of a comment then recount the item's open comments and write that number
 * back onto the item row, so the stored count follows the comment table. Inserting a comment and
 * writing attachment content are left to subclasses through abstract Core methods. Reads, status
 * and text updates, deletion and counting run here through commands from CreateCommand. Rows
 * become Comment objects through one mapper that relies on a column order shared by the select
 * statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Comments {
	/// <summary>
	/// Subclasses must supply AddCommentCore and UpdateAttachmentCore, and may override the virtual
	/// Core methods that the public methods here route their changes through.
	/// </summary>
	public abstract class DbCommentDao : RelationalBaseDao, ICommentDao {
		#region constructors
		protected DbCommentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator)
			: base(facade, logger, cacheProvider, dbUtil, validator) {
		}
		#endregion

		#region comment
		/// <summary>
		/// The insert runs before the recount so that UpdateCommentCount already sees the new row;
		/// the id from AddCommentCore is returned unchanged.
		/// </summary>
		public int AddComment(Comment comment, Attachment attachment = null) {
			int result = AddCommentCore(comment, attachment);

			UpdateCommentCount(comment.Category, comment.ItemID);

			return result;
		}

		/// <summary>
		/// A text edit does not change how many comments are open, so no recount follows here.
		/// </summary>
		public void UpdateCommentText(BusinessObjectCategory category, int commentID, int modifiedBy, DateTime modificationDate, string text) {
			UpdateCommentTextCore(category, commentID, modifiedBy, modificationDate, text);
		}

		public void DeleteComment(BusinessObjectCategory category, int commentID) {
			// The item id is read before the delete because, once the comment row is gone,
			// GetItemIdForCommentCore would throw for this id.
			int itemId = GetItemIdForCommentCore(category, commentID);
			using (IDbCommand command = CreateCommand()) {
				// The comment's attachment rows are removed before the comment row itself, both in
				// one batch; the item's open count is recomputed afterwards.
				command.CommandText = string.Format(@"
BEGIN
DELETE FROM {1} WHERE CommentID = {0}; 
DELETE FROM {2} WHERE ID = {0};  
END;", commentID, GetAttachmentTableName(category), GetCommentTableName(category));
				command.CommandType = CommandType.Text;
				command.ExecuteNonQuery();
			}
			UpdateCommentCount(category, itemId);
		}

		public void UpdateCommentStatus(BusinessObjectCategory category, int commentId, int modifiedBy, DateTime modificationDate, CommentStatus status) {
			// The new status is written before the recount, so closing a comment lowers the item's
			// stored count and reopening it raises the count again.
			UpdateCommentStatusCore(category, commentId, modifiedBy, modificationDate, status);

			int itemId = GetItemIdForCommentCore(category, commentId);
			UpdateCommentCount(category, itemId);
		}

		/// <summary>
		/// Megjegyzés betöltés id alapján.
		/// </summary>
		public Comment LoadComment(BusinessObjectCategory category, int commentID) {
			// Stays null when no row matches the id; the loop keeps the last row read, and the ID
			// filter selects at most one row per id.
			Comment result = null;

			using (IDbCommand command = CreateCommand()) {
				string cmdText = string.Format(
				   "SELECT ID, Status, CreatedBy, ModifiedBy, CreatedAt, ModifiedAt, AttachmentType, ItemID, RevisionID, CommentText FROM {1} WHERE ID={0} ",
				   commentID, GetCommentTableName(category));

				command.CommandText = cmdText;
				command.CommandType = CommandType.Text;

				using (IDataReader reader = command.ExecuteReader()) {
					while (reader.Read()) {
						result = CreateCommentObject(category, reader);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Adott item kommentjeinek lekérdezése.
		/// </summary>
		public List<Comment> GetComments(BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed) {
			return GetCommentsCore(category, itemID, revisionID, includeClosed);
		}

		/// <summary>
		/// Fájl letöltése
		/// </summary>
		public Attachment LoadAttachment(BusinessObjectCategory category, int commentID) {
			using (var command = CreateCommand()) {
				command.CommandType = CommandType.Text;
				command.CommandText = string.Format(" SELECT ID, Type, Content, DisplayName FROM {1} WHERE CommentID = {0} ", commentID, GetAttachmentTableName(category));

				using (IDataReader rdr = command.ExecuteReader()) {
					// Only the first attachment row for the comment is read, and null is returned
					// when there is none.
					if (rdr.Read()) {
						int attID = Util.GetInt32(rdr, 0, -1);
						var attachmentType = Util.GetEnumValue(rdr, 1, AttachmentType.None);
						string displayName = Util.GetString(rdr, 3, string.Empty);
						// Content is read only when the column holds a byte array, so a database
						// null gives an attachment whose Content is null.
						byte[] content_byte = (rdr[2] is byte[]) ? GetContentBytes(rdr, 2) : null;
						return new Attachment { DisplayName = displayName, AttachmentType = attachmentType, CommentID = commentID, Content = content_byte, ID = attID, Category = category };
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads a binary column in chunks of the buffer's length until a read comes back short.
		/// With a four-byte buffer and a ten-byte value, the reads return 4, 4 and 2: the two full
		/// chunks are written inside the loop and the last 2 bytes after it. For exactly eight
		/// bytes the third read returns 0, and the final write adds nothing.
		/// </summary>
		private byte[] GetContentBytes(IDataReader reader, int ordinal) {
			using (MemoryStream ms = new MemoryStream()) {
				int dataIndex = 0;
				// The loop relies on the Length of the buffer returned here, not on the size that
				// was requested.
				byte[] buffer = DbContentDao.GetBuffer(Logger, 9969600);

				var count = (int)reader.GetBytes(ordinal, dataIndex, buffer, 0, buffer.Length);

				while (count == buffer.Length) {
					ms.Write(buffer, 0, buffer.Length);
					dataIndex += buffer.Length;
					count = (int)reader.GetBytes(ordinal, dataIndex, buffer, 0, buffer.Length);
				}
				ms.Write(buffer, 0, count);
				
				return ms.ToArray();
			}
		}

		public void UpdateAttachment(BusinessObjectCategory category, int commentID, AttachmentType attachmentType, string displayName, byte[] content) {
			//ha nem adtak meg nevet elmentjuk ures stringkent, mert nem lehet null
			displayName = string.IsNullOrWhiteSpace(displayName) ? string.Empty : displayName;
			//modositjuk a commenten az AttachmentType-ot (eleg csak az egyik tableben)
			UpdateCommentEditDateCore(category, commentID, attachmentType);
			// The attachment row is written after the comment row has its new type and
			// modification time.
			UpdateAttachmentCore(category, commentID, attachmentType, displayName, content);
		}
		#endregion

		#region comment core
		/// <summary>
		/// Returns the item a comment belongs to. When no comment row matches, it throws a plain
		/// Exception naming the category and id, so DeleteComment and UpdateCommentStatus stop
		/// before they recount.
		/// </summary>
		protected int GetItemIdForCommentCore(BusinessObjectCategory category, int commentId) {
			using (IDbCommand command = CreateCommand()) {

				DbParameterCollection parameters = CreateDbParameters();
				var pCommentId = parameters.AddWithValue("commentId", commentId);

				parameters.AssociateToCommand(command);

				string selectText = "SELECT ItemID FROM " + GetCommentTableName(category) + " WHERE ID=" + pCommentId.ParameterName;
				command.CommandText = selectText;
				command.CommandType = CommandType.Text;

				using (IDataReader reader = command.ExecuteReader()) {
					if (reader.Read()) {
						return reader.GetInt32(0);
					}
				}
			}
			throw new Exception(string.Format("Comment not found ({0},{1}).", category, commentId));
		}

		/// <summary>
		/// Verziohoz tartozo, aktualis statuszu kommentek szamanak frissitese
		/// </summary>
		protected void UpdateCommentCount(BusinessObjectCategory category, int itemId) {
			int count = 0;
			#region lekerdezzuk a kommentek szamat adott Item-re
			using (IDbCommand command = CreateCommand()) {
				DbParameterCollection parameters = CreateDbParameters();
				IDbDataParameter pItemId = parameters.AddWithValue("itemId", itemId);
				parameters.AssociateToCommand(command);

				//lekerdezzuk a kommentek szamat adott Item-re
				string selectText = "SELECT COUNT(ID) FROM " + GetCommentTableName(category) + " WHERE ItemID=" + pItemId.ParameterName + " AND Status = '" + CommentStatus.Open.ToString() + "' ";
				command.CommandText = selectText;
				command.CommandType = CommandType.Text;

				count = Convert.ToInt32(command.ExecuteScalar());
			}
			#endregion

			#region frissitjuk a kommentek szamat adott Item-en
			using (IDbCommand command = CreateCommand()) {
				DbParameterCollection parameters = CreateDbParameters();
				IDbDataParameter pItemId = parameters.AddWithValue("itemId", itemId);
				IDbDataParameter pCount = parameters.AddWithValue("count", count);
				parameters.AssociateToCommand(command);

				// The column set is named by SystemProperty.CommentCount in the item table chosen
				// by category; if no item row has this id, the update changes nothing.
				string updateText = "UPDATE " + GetItemTableName(category) + " SET " + FenveTor.Explorer.Common.BusinessObjects.SystemProperty.CommentCount.ToString() + " = " + pCount.ParameterName + " WHERE ID = " + pItemId.ParameterName + " ";
				command.CommandText = updateText;
				command.CommandType = CommandType.Text;

				command.ExecuteNonQuery();
			}
			#endregion
		}

		protected abstract void UpdateAttachmentCore(BusinessObjectCategory category, int commentID, AttachmentType attachmentType, string displayName, byte[] content);

		/// <summary>
		/// Must insert the comment, and the attachment when one is given, and return the new
		/// comment id; AddComment recounts after this returns.
		/// </summary>
		protected abstract int AddCommentCore(Comment comment, Attachment attachment = null);

		protected virtual void UpdateCommentStatusCore(BusinessObjectCategory category, int commentID, int modifiedBy, DateTime modificationDate, CommentStatus status) {
			// The status is stored as its enum name, the same text that UpdateCommentCount and
			// GetCommentsCore compare against.
			UpdateCommentTextOrStatusCore(category, false, commentID, modifiedBy, modificationDate, status.ToString());
		}

		/// <summary>
		/// Megjegyzés módosítása
		/// </summary>
		protected virtual void UpdateCommentTextCore(BusinessObjectCategory category, int commentID, int modifiedBy, DateTime modificationDate, string text) {
			UpdateCommentTextOrStatusCore(category, true, commentID, modifiedBy, modificationDate, text);
		}

		/// <param name="updateType">True=comment text,False=status</param>
		protected virtual void UpdateCommentTextOrStatusCore(BusinessObjectCategory category, bool updateType, int commentID, int modifiedBy, DateTime modificationDate, string textOrStatus) {
			// updateType picks the one column set besides ModifiedBy and ModifiedAt, and the value
			// parameter is named after that column. For example, status Closed on document comment
			// 7 sets Status in DocumentComment where ID is 7.
			string columnName = (updateType) ? "CommentText" : "Status";
			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter pmodifiedBy = parameters.AddWithValue("modifiedBy", modifiedBy);
			// The date goes through Util.FormatParameterDateTimeValue before it is bound.
			IDbDataParameter pmodificationDate = parameters.AddWithValue("modificationDate", Util.FormatParameterDateTimeValue(modificationDate, "ModificationDate", Logger));
			IDbDataParameter pText = parameters.AddWithValue(columnName, textOrStatus);

			string query = string.Format("UPDATE {5} SET ModifiedBy={0}, ModifiedAt={1}, {4}={2} WHERE ID={3}",
				pmodifiedBy.ParameterName, pmodificationDate.ParameterName, pText.ParameterName, commentID, columnName, GetCommentTableName(category));

			ExecuteNonQuery(CommandType.Text, query, parameters);
		}

		/// <param name="at">Csak File vagy Document</param>
		protected virtual void UpdateCommentEditDateCore(BusinessObjectCategory category, int commentID, AttachmentType at) {
			DbParameterCollection parameters = CreateDbParameters();

			// The modification time is taken from DateTime.UtcNow here rather than from the
			// caller, and the attachment type is stored as its enum name.
			IDbDataParameter pmodificationDate = parameters.AddWithValue("modificationDate", Util.FormatParameterDateTimeValue(DateTime.UtcNow, "ModificationDate", Logger));
			IDbDataParameter pAttachmentType = parameters.AddWithValue("attachmentType", at.ToString());

			string query = string.Format("UPDATE {3} SET ModifiedAt={0}, AttachmentType={2} WHERE ID={1}",
				pmodificationDate.ParameterName, commentID, pAttachmentType.ParameterName, GetCommentTableName(category));

			ExecuteNonQuery(CommandType.Text, query, parameters);
		}

		protected virtual List<Comment> GetCommentsCore(BusinessObjectCategory category, int itemID, int revisionID, bool includeClosed) {
			var comments = new List<Comment>();
			using (IDbCommand command = CreateCommand()) {
				StringBuilder selectText = new StringBuilder();
				selectText.AppendFormat("SELECT ID, Status, CreatedBy, ModifiedBy, CreatedAt, ModifiedAt, AttachmentType, ItemID, RevisionID, CommentText FROM {0} ",
					GetCommentTableName(category));

				DbParameterCollection parameters = CreateDbParameters();

				#region where
				StringBuilder whereText = new StringBuilder();
				// An itemID or revisionID of zero or less skips that filter. The first condition
				// added gets WHERE and later ones get AND. For example, itemID 0, revisionID 5 and
				// includeClosed false give " WHERE RevisionID = … AND Status = …". With all three
				// filters off, every comment in the table is returned.
				if (itemID > 0) {
					IDbDataParameter p_itemID = parameters.AddWithValue("itemID", itemID);
					whereText.AppendFormat(" WHERE ItemID={0}", p_itemID.ParameterName);
				}
				if (revisionID > 0) {
					IDbDataParameter p_revisionID = parameters.AddWithValue("revisionID", revisionID);
					whereText.AppendFormat(" {0} RevisionID = {1}", (whereText.Length > 0 ? "AND" : "WHERE"), p_revisionID.ParameterName);
				}
				if (!includeClosed) {
					IDbDataParameter p_status = parameters.AddWithValue("status", CommentStatus.Open.ToString());
					whereText.Append(string.Format(" {0} Status = {1}", (whereText.Length > 0 ? "AND" : "WHERE"), p_status.ParameterName));
				}

				// The parameters are attached only after every filter is added, so the command
				// carries exactly the ones the text uses.
				parameters.AssociateToCommand(command);
				#endregion

				selectText.Append(whereText);
				command.CommandText = selectText.ToString();
				command.CommandType = CommandType.Text;

				using (IDataReader reader = command.ExecuteReader()) {
					while (reader.Read()) {
						Comment comment = CreateCommentObject(category, reader);
						comments.Add(comment);
					}
				}
			}
			return comments;
		}
		#endregion

		#region between servers
		/// <summary>
		/// Counts the comments of one item, always filtered by ItemID. A revisionID of zero or less
		/// counts all revisions, and a null status counts every status.
		/// </summary>
		public int GetRevisionCommentsCount(BusinessObjectCategory category, int itemID, int revisionID, CommentStatus? status) {
			int result = 0;
			using (IDbCommand command = CreateCommand()) {
				DbParameterCollection parameters = CreateDbParameters();
				var pItemID = parameters.AddWithValue("itemID", itemID);
				StringBuilder selectText = new StringBuilder(string.Format("SELECT count(*) FROM {1} WHERE ItemID={0}",
					pItemID.ParameterName, GetCommentTableName(category)));

				if (revisionID > 0) {
					var pRevisionID = parameters.AddWithValue("revisionID", revisionID);
					selectText.Append(string.Format(" AND RevisionID = {0}", pRevisionID.ParameterName));
				}
				if (status != null) {
					var pStatus = parameters.AddWithValue("status", status.Value.ToString());
					selectText.Append(string.Format(" AND Status = {0}", pStatus.ParameterName));
				}

				parameters.AssociateToCommand(command);

				command.CommandText = selectText.ToString();
				command.CommandType = CommandType.Text;
				result = Convert.ToInt32(command.ExecuteScalar());
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Ordinals 0 to 9 match the SELECT lists in LoadComment and GetCommentsCore, so any change
		/// to those lists must keep this order. Missing values fall back to -1, Open, None, the
		/// current UTC time or an empty string.
		/// </summary>
		private Comment CreateCommentObject(BusinessObjectCategory category, IDataReader rd) {
			return new Comment {
				ID = Util.GetInt32(rd, 0, -1),
				Status = Util.GetEnumValue(rd, 1, CommentStatus.Open),
				CreatedBy = Util.GetInt32(rd, 2, -1),
				ModifiedBy = Util.GetInt32(rd, 3, -1),
				CreationDate = Util.GetDateTime(rd, 4, DateTime.UtcNow),
				ModificationDate = Util.GetDateTime(rd, 5, DateTime.UtcNow),
				AttachmentType = Util.GetEnumValue(rd, 6, AttachmentType.None),
				Category = category,
				ItemID = Util.GetInt32(rd, 7, -1),
				RevisionID = Util.GetInt32(rd, 8, -1),
				Text = Util.GetString(rd, 9, string.Empty)
			};
		}

		#region ICommentDao Members

		/// <summary>
		/// Attachmentek lekérdezése comment idk alapján.
		/// </summary>
		/// <param name="commentsWithAttachments"> Commentek id-i.</param>
		public List<Attachment> LoadAttachmentWithoutContent(BusinessObjectCategory category, List<int> commentsWithAttachments) {
			var atts = new List<Attachment>();

			// A null or empty id list returns an empty list without running a query.
			if (commentsWithAttachments != null && commentsWithAttachments.Count > 0) {
				using (var command = CreateCommand()) {
					command.CommandType = CommandType.Text;
					// The ids are joined into a comma-separated IN list. Content is not selected,
					// so each attachment row comes back without its bytes.
					command.CommandText = string.Format(" SELECT ID, CommentID, Type, DisplayName FROM {1} WHERE CommentID IN ( {0} ) ",
						string.Join(", ", commentsWithAttachments),
						GetAttachmentTableName(category));

					using (IDataReader rdr = command.ExecuteReader()) {
						while (rdr.Read()) {
							int attID = Util.GetInt32(rdr, 0, -1);
							int commentId = Util.GetInt32(rdr, 1, -1);
							var attachmentType = Util.GetEnumValue(rdr, 2, AttachmentType.None);
							string displayName = Util.GetString(rdr, 3, string.Empty);
							atts.Add(new Attachment { DisplayName = displayName, AttachmentType = attachmentType, CommentID = commentId, ID = attID, Category = category });
						}
					}
				}
			}

			return atts;
		}

		#endregion

		/// <summary>
		/// Any category other than Document maps to the ObjectTag tables; the two helpers below
		/// follow the same rule.
		/// </summary>
		protected static string GetItemTableName(BusinessObjectCategory category) {
			return category == BusinessObjectCategory.Document ? "Document" : "ObjectTag";
		}
		protected static string GetCommentTableName(BusinessObjectCategory category) {
			return category == BusinessObjectCategory.Document ? "DocumentComment" : "ObjectTagComment";
		}
		protected static string GetAttachmentTableName(BusinessObjectCategory category) {
			return category == BusinessObjectCategory.Document ? "DocumentAttachment" : "ObjectTagAttachment";
		}
	}
}
