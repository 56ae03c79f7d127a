/*
 * Stores and reads document revision content in Oracle across four tables: main content rows in
 * DocumentRevisionContent, supplementary data rows keyed by content ID and data type in
 * DocumentRevisionContentData, revision links in LnkDocumentRevisionContent, and full-text index
 * text in DocumentRevisionContentIndex. An upload runs CreateRevisionContentItemCore, then
 * WriteFirstContentChunkCore, any number of AppendContentChunkCore calls, and finally
 * FinalizeContentItemAfterLastChuckCore, which is the step that sets Size and Hash. Binary writes
 * go through a temporary LOB filled on the client and then bound to an UPDATE or MERGE, or through
 * a row locked with FOR UPDATE. Downloads hand a three-column query to the base class's
 * ReadDataAndWriteIntoCallbackStream. FILESTREAM is reported as disabled, so content lives either
 * in the BLOB columns or behind StreamPath and LocationName.
 */
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Logging;
using FenveTor.Supports;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FenveTor;
using FenveTor.Afx.Extensions.Caching.GarveTia;
namespace FenveTor.ExplorerServer.Data.Oracle.Content
{
    /// <summary>
    /// Supplies Oracle SQL for the overridable hooks of DbContentDao; it declares no fields, so all
    /// state between calls lives in the database rows.
    /// </summary>
    public sealed class OracleContentDao : DbContentDao
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Hands every dependency to the base class; Util, Validator, Logger and the command
        /// helpers used below come from there.
        /// </summary>
        public OracleContentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        /// <summary>
        /// Only revisionID is checked against DOCUMENTREVISION; documentID appears just in the
        /// error text.
        /// </summary>
        protected override void EnsureDocumentRevisionExists(string documentID, string revisionID)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":p0", revisionID);
            // COUNT must be exactly 1, so both a missing revision (0) and a duplicated ID (2 or
            // more) throw InvalidOperationException.
            int count = Convert.ToInt32(ExecuteScalar(CommandType.Text, " SELECT COUNT(*) FROM DOCUMENTREVISION WHERE ID=:p0", paramCollection));
            if (count != 1)
            {
                throw new System.InvalidOperationException(string.Format("No content found. Document ID {0} and Revision ID {1}", documentID, revisionID));
            }
        }

        //##### INSERT CONTENT ################################################################################################

        protected override string CreateRevisionContentItemCore(string documentID, string revisionID, ContentType contentType, string revisionName)
        {
            // Creates a content row, then links it to the revision; the second insert needs the ID
            // that Oracle generated in the first.
            string newID = string.Empty;
            var responseParam = default(OracleParameter);
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":pType", (int)contentType);
            paramCollection.AddWithValue(":pfname", revisionName);
            // The parameter is bound to the RETURNING ID INTO clause, so after ExecuteNonQuery its
            // Value holds the new row's ID.
            responseParam = paramCollection.AddReturn(":pid", DbType.Int32) as OracleParameter;
            responseParam.Direction = ParameterDirection.ReturnValue;
            // Data starts as empty_blob() rather than NULL, so the row has a LOB locator that
            // later chunk writes and DBMS_LOB.GETLENGTH (which then reports 0) can use.
            string CMD_SQL_INSERT_CONTENT = "INSERT INTO DocumentRevisionContent (ContentType, FILENAME,\"Data\") " + "VALUES (:pType,:pfname, empty_blob()) RETURNING ID INTO " + responseParam.ParameterName;
            //INSERT THE CONTENT AND RETRIEVE THE ORACLE RETURN ID
            ExecuteNonQuery(CommandType.Text, CMD_SQL_INSERT_CONTENT, paramCollection);
            // The generated ID is returned as text, e.g. 42 becomes "42", and that same string is
            // bound into the link insert.
            int responseID = Convert.ToInt32(responseParam.Value);
            newID = responseID.ToString();
            //INSERT LINK BETWEEN CONTENT AND REVISION
            paramCollection = CreateDbParameters();
            // Without this link row the content is invisible to the revision-based queries such as
            // GetContentItemsForRevisionCore and GetContentItemDataCore.
            string CMD_SQL_INSERT_LINK = "INSERT INTO LnkDocumentRevisionContent (DocumentRevisionID,DocumentRevisionContentID) VALUES (:p1, :p2) ";
            paramCollection.AddWithValue(":p1", revisionID);
            paramCollection.AddWithValue(":p2", newID);
            ExecuteNonQuery(CommandType.Text, CMD_SQL_INSERT_LINK, paramCollection);
            return newID;
        }

        //##### UPDATE CONTENT ################################################################################################

        protected override void UpdateContentItemCore_RemoveBinaryContent(int contentItemId, string locationName, ContentDataType contentDataType)
        {
            // locationName is mandatory because it records where the removed bytes now live; blank
            // or whitespace input throws ArgumentException.
            if (CommonEnterpriseServiceExtensions.IsNullOrWhiteSpace(locationName)) throw new ArgumentException("locationName");
            DbParameterCollection paramCol = CreateDbParameters();
            // The SQL below is built from whatever ParameterName the collection reports, so the
            // statement text matches the bound names.
            string p1 = paramCol.AddWithValue("CIID", contentItemId).ParameterName;
            string p2 = paramCol.AddWithValue("locationName", locationName).ParameterName;
            // Main content is addressed by the row's own ID; every other data type is addressed by
            // the content ID plus the data type.
            if (contentDataType == ContentDataType.MainContent)
            {
                // Empties the BLOB, clears the hash and records the location, but only where
                // StreamPath is non-empty; NVL turns a NULL length into 0, so rows with no stream
                // path keep their bytes and the UPDATE changes nothing.
                string CMD_SQL_UPDATE = "UPDATE DocumentRevisionContent SET "
                                       + " LocationName=" + p2
                                       + ",  \"Data\"=empty_blob(), \"Hash\"=NULL "
                                       + " WHERE ID = " + p1
                                       + " AND NVL(LENGTH(StreamPath),0) > 0 ";
                ExecuteNonQuery(CommandType.Text, CMD_SQL_UPDATE, paramCol);
            }
            else
            {
                // The data-type parameter is added only in this branch because the main-content
                // statement does not reference it.
                string p3 = paramCol.AddWithValue("contentDataType", (int)contentDataType).ParameterName;
                string CMD_SQL_UPDATE = "UPDATE DocumentRevisionContentData SET "
                                       + " LocationName=" + p2
                                       + ",  \"Data\"=empty_blob(), \"HASH\"=NULL "
                                       + " WHERE "
                                       + "  DocumentRevisionContentID = " + p1
                                       + "  AND DocRevisionContentDataType = " + p3
                                       + "  AND NVL(LENGTH(StreamPath),0) > 0 ";
                ExecuteNonQuery(CommandType.Text, CMD_SQL_UPDATE, paramCol);
            }
        }

        /// <summary>
        /// Overwrites the bytes and hash of one existing supplementary row; it is an UPDATE, so if
        /// no row matches the content ID and type, nothing is written and no error is raised.
        /// </summary>
        protected override void UpdateExistingContentDataItemCore_UploadContent(int contentItemId, ContentDataType contentDataType, string hash, byte[] data, int actualSize)
        {
            // Main content lives in a different table and is written by the chunk methods instead,
            // so it is rejected here.
            if (contentDataType == ContentDataType.MainContent)
                throw new System.ArgumentException();

            OracleCommand cmd = CreateCommand() as OracleCommand;
            // The anonymous PL/SQL block creates a session temporary LOB and returns its locator
            // through the output parameter, giving the client a BLOB to fill before the UPDATE.
            cmd.CommandText = "declare xx blob; begin dbms_lob.createtemporary(xx, false, 0); :tempblob := xx; end;";
            cmd.Parameters.Add(new OracleParameter(":tempblob", OracleDbType.Blob)).Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            // The output parameter is the only one on this command, hence index 0.
            OracleBlob oleBlob = (OracleBlob)cmd.Parameters[0].Value;
            // Only the first actualSize bytes are copied, so data may be a larger reusable buffer;
            // e.g. actualSize 300 with a 4096-byte array writes 300 bytes.
            oleBlob.Write(data, 0, actualSize);
            OracleCommand cmdUpdateContent = (OracleCommand)CreateCommand();
            cmdUpdateContent.CommandText = " UPDATE DOCUMENTREVISIONCONTENTDATA SET "
                                         + "  \"Data\" = :blob, "
                                         + "  Hash = :p1 "
                                         + " where DocumentRevisionContentID = :p0 " 
                                         + " and DocRevisionContentDataType=:p2";

            // Binding the filled temporary LOB lets the UPDATE copy its contents into the Data
            // column in one statement.
            cmdUpdateContent.Parameters.Add("blob", OracleDbType.Blob).Value = oleBlob;
            cmdUpdateContent.Parameters.AddWithValue(":p0", contentItemId);
            cmdUpdateContent.Parameters.AddWithValue(":p1", hash);
            cmdUpdateContent.Parameters.AddWithValue(":p2", (int)contentDataType);
            cmdUpdateContent.ExecuteNonQuery();
        }

        /// <summary>
        /// Returning false tells the base class that Oracle content is kept in BLOB columns, not in
        /// FILESTREAM storage.
        /// </summary>
        protected override bool IsFileStreamEnabled()
        {
            return false;
        }

        protected override void WriteFileStreamFromSourceCore(string contentID, string sourceFile, bool clearStreamPath, bool removeIndexData)
        {
            throw new NotImplementedException("No FILESTREAM support for Oracle");
        }

        protected override void ReadFileStreamCore(string contentID, int expectedSize, byte[] ctx, IContentStreamCallback callbackStream)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Starts a chunked upload by replacing the whole Data column with a new LOB holding the
        /// first chunk; Size and Hash are set to NULL until FinalizeContentItemAfterLastChuckCore
        /// fills them.
        /// </summary>
        protected override void WriteFirstContentChunkCore(string contentitemID, byte[] dataChunk, int size, bool removeIndexData)
        {
            // A size larger than the buffer is rejected before any database work; e.g. size 5000
            // with a 4096-byte chunk throws ArgumentOutOfRangeException.
            if (size > dataChunk.Length) throw new ArgumentOutOfRangeException("size");
            try
            {
                OracleCommand cmd = (OracleCommand)CreateCommand();
                // Same temporary-LOB pattern as the supplementary upload: create on the server,
                // fill on the client, then bind to the UPDATE.
                cmd.CommandText = "declare xx blob; begin dbms_lob.createtemporary(xx, false, 0); :tempblob := xx; end;";
                cmd.Parameters.Add(new OracleParameter("tempblob", OracleDbType.Blob)).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                OracleBlob oleBlob = (OracleBlob)cmd.Parameters[0].Value;
                // size may be smaller than dataChunk.Length, so only the used part of the buffer
                // is stored.
                oleBlob.Write(dataChunk, 0, size);
                //Update the document with BLOB
                OracleCommand updatecmd = (OracleCommand)CreateCommand();
                // Replacing Data outright discards any bytes left from an earlier upload of this
                // item, so a re-upload starts from an empty LOB.
                updatecmd.CommandText = " Update DocumentRevisionContent set \"Data\" = :blob, \"Size\" = null, \"Hash\" = null where ID = :p0 ";
                updatecmd.Parameters.Add(":blob", OracleDbType.Blob).Value = oleBlob;
                updatecmd.Parameters.AddWithValue(":p0", contentitemID);
                updatecmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }

            // When the content is being replaced, the old full-text index rows no longer describe
            // it, so the caller can ask for them to be dropped here.
            if (removeIndexData)
            {
                DbParameterCollection dbcol1 = CreateDbParameters();
                string CMD_SQL_DELETEINDEX1 = " DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID=:p0";
                dbcol1.AddWithValue(":p0", contentitemID);
                ExecuteNonQuery(CommandType.Text, CMD_SQL_DELETEINDEX1, dbcol1);
            }
        }

        /// <summary>
        /// Appends one chunk to the stored BLOB; the locator from SELECT ... FOR UPDATE is writable
        /// and locks the row, so writing through it changes the column directly and no UPDATE of
        /// Data is needed.
        /// </summary>
        protected override void AppendContentChunkCore(string contentitemID, byte[] dataChunk, int size)
        {
            // The same bound as for the first chunk: size must not exceed the buffer length.
            if (size > dataChunk.Length) throw new ArgumentOutOfRangeException("size");
            using (OracleCommand cmd = (OracleCommand)CreateCommand())
            {
                cmd.CommandText = "select \"Data\" from DocumentRevisionContent where ID = :p0 for update";
                cmd.Parameters.AddWithValue(":p0", contentitemID);
                using (OracleDataReader odr = cmd.ExecuteReader())
                {
                    // If no row has this ID, no bytes are written, but the Size/Hash UPDATE below
                    // still runs and simply matches nothing.
                    if (odr.Read())
                    {
                        OracleBlob oleBlob = odr.GetOracleBlob(0);
                        // Seeking to the end makes each write land after the existing bytes; e.g.
                        // with 4096 bytes stored, a 1000-byte chunk fills offsets 4096 to 5095.
                        oleBlob.Seek(0, SeekOrigin.End);
                        oleBlob.Write(dataChunk, 0, size);
                    }
                }
            }

            DbParameterCollection paramCol = CreateDbParameters();
            // After each append Size is reset to NULL and Hash to 0, so neither reflects a partial
            // upload until the finalize step recomputes both.
            string sPreSQLCreate = "Update documentrevisioncontent " + "set \"Size\" = NULL, \"Hash\" = 0 " + " where id = :p0";
            paramCol.AddWithValue(":p0", contentitemID);
            ExecuteNonQuery(CommandType.Text, sPreSQLCreate, paramCol);
        }

        /// <summary>
        /// Closes a chunked upload: Size comes from DBMS_LOB.GETLENGTH on the server, so it matches
        /// the bytes actually stored, and the caller's checksum becomes the Hash.
        /// </summary>
        protected override void FinalizeContentItemAfterLastChuckCore(string contentID, string chkSum, bool clearStreamPath)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            // LocationName is cleared because the bytes are now held in the Data column rather
            // than at an external location.
            string CMD_SQL_UPDATE = "UPDATE DOCUMENTREVISIONCONTENT SET \"Size\" = DBMS_LOB.GETLENGTH(\"Data\"), \"Hash\" = :p1, LocationName=NULL WHERE ID = :p0";
            // Only with clearStreamPath is StreamPath also cleared; otherwise the existing stream
            // path value is left on the row.
            if (clearStreamPath)
            {
                CMD_SQL_UPDATE = "UPDATE DOCUMENTREVISIONCONTENT SET \"Size\" = DBMS_LOB.GETLENGTH(\"Data\"), \"Hash\" = :p1, StreamPath=NULL, LocationName=NULL WHERE ID = :p0";
            }
            paramCollection.AddWithValue(":p0", contentID);
            paramCollection.AddWithValue(":p1", chkSum);
            ExecuteNonQuery(CommandType.Text, CMD_SQL_UPDATE, paramCollection);
        }

        /// <summary>
        /// Changes only the stored file name of the content row; bytes, size and hash are
        /// untouched.
        /// </summary>
        protected override void UpdateContentItemFileNameCore(string contentID, string revisionName)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            string CMD_SQL_UPDATE = " Update  DocumentRevisionContent SET Filename = :pFileName where ID = :p0 ";
            paramCollection.AddWithValue(":pFileName", revisionName);
            paramCollection.AddWithValue(":p0", contentID);
            ExecuteNonQuery(CommandType.Text, CMD_SQL_UPDATE.ToString(), paramCollection);
        }

        /// <summary>
        /// Writes the file size onto the revision row, separate from the per-content Size column.
        /// </summary>
        protected override void UpdateRevisionFileSizeCore(string revisionID, long fileSize)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            string CMD_SQL_UPDATE = "UPDATE DocumentRevision SET FileSize = :pSize WHERE ID = :pRevID";
            paramCollection.AddWithValue(":pRevID", revisionID);
            paramCollection.AddWithValue(":pSize", fileSize);
            ExecuteNonQuery(CommandType.Text, CMD_SQL_UPDATE.ToString(), paramCollection);
        }

        /// <summary>
        /// Points the content row at external storage by recording the relative path, the
        /// location's Name and the size; the Data column is left as it is.
        /// </summary>
        protected override void UpdateReferenceToExternalContentCore(string contentID, ContentLocation contentLocation, string RelativePath, long fileSize)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            string sQL = "UPDATE DOCUMENTREVISIONCONTENT SET StreamPath=:p1, LocationName=:p2, \"Size\"=:p3 WHERE ID= :p0";
            paramCollection.AddWithValue(":p0", contentID);
            paramCollection.AddWithValue(":p1", RelativePath);
            paramCollection.AddWithValue(":p2", contentLocation.Name);
            paramCollection.AddWithValue(":p3", fileSize);
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
        }

        /// <summary>
        /// Replaces the full-text index row of one content item: delete the old rows, insert a
        /// fresh row with an empty CLOB, then write the text into it.
        /// </summary>
        protected override void UpdateContentIndexForContentItemCore(string contentItemID, char[] utf8)
        {
            // An ID that fails validation ends the call silently, so neither the old index rows
            // nor new ones are touched.
            if (!this.Validator.IsValidID(contentItemID))
                return;
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":p0", contentItemID);
            var XMLClobParam = default(OracleParameter);
            var CLOBParam = default(OracleParameter);
            string CMD_SQL_INDEX_CREATION_DELETE = "DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID = :p0 ";
            // The DELETE is run through ExecuteScalar and its result is ignored; what matters is
            // that earlier index rows are gone before the new one is inserted.
            ExecuteScalar(CommandType.Text, CMD_SQL_INDEX_CREATION_DELETE, paramCollection);
            XMLClobParam = null;
            OracleCommand cmdCLOB = (OracleCommand)CreateCommand();
            cmdCLOB.Parameters.AddWithValue(":p0", contentItemID);
            // The ReturnValue parameter receives the ID from the RETURNING clause, which is needed
            // to address the new row in the CLOB update.
            XMLClobParam = cmdCLOB.Parameters.Add(new OracleParameter(":pid", OracleDbType.Int32) { Direction = ParameterDirection.ReturnValue });
            cmdCLOB.CommandText = "INSERT INTO DocumentRevisionContentIndex (DocumentRevisionContentID, FTICONTENT) " + "VALUES (:p0, empty_clob()) RETURNING ID INTO " + XMLClobParam.ParameterName;
            cmdCLOB.ExecuteNonQuery();
            string CMD_SQL_INDEX_CREATION_RESPONSE = XMLClobParam.Value.ToString();
            // For null or empty text the new index row keeps its empty CLOB, so the item still
            // counts as indexed in GetUnindexedDocumentsCore.
            if ((utf8 != null) && (utf8.Length > 0))
            {
                OracleCommand odcom = (OracleCommand)CreateCommand();
                CLOBParam = odcom.Parameters.Add(":blob", OracleDbType.Clob);
                // The character array is bound directly as CLOB data for the UPDATE.
                CLOBParam.Value = utf8;
                odcom.Parameters.AddWithValue(":p0", CMD_SQL_INDEX_CREATION_RESPONSE);
                odcom.CommandText = " Update DocumentRevisionContentIndex set FTICONTENT = :blob where ID = :p0 ";
                odcom.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts or replaces one supplementary data row, matched on content ID plus data type,
        /// with the given bytes and a checksum computed here.
        /// </summary>
        protected override void UpdateContentDataForDocumentRevisionCore(string contentItemID, byte[] data, ContentDataType contentDataType)
        {
            if (data == null)
            {
                // Oracle's Merge will replace data with null.                
                data = new byte[] { };
            }
            // The temporary LOB is created and filled on the client first so MERGE can bind it
            // like any other value.
            OracleCommand cmd = (OracleCommand)CreateCommand();
            cmd.CommandText = "declare xx blob; begin dbms_lob.createtemporary(xx, false, 0); :tempblob := xx; end;";
            cmd.Parameters.Add(new OracleParameter(":tempblob", OracleDbType.Blob)).Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            OracleBlob oleBlob = (OracleBlob)cmd.Parameters[0].Value;
            // The whole array is written; after the null replacement above, an empty array writes
            // zero bytes and the row gets an empty BLOB.
            oleBlob.Write(data, 0, data.Length);

            OracleCommand upsertCommand = (OracleCommand)CreateCommand();
            OracleParameter blobParameter = upsertCommand.Parameters.Add(":blob", OracleDbType.Blob);
            blobParameter.Value = oleBlob;

            OracleParameter ContentIdParameter = upsertCommand.Parameters.AddWithValue(":cntId", contentItemID);
            OracleParameter ContentTypeParameter = upsertCommand.Parameters.AddWithValue(":contentType", (int)contentDataType);
            // The checksum is taken over all data.Length bytes after the null replacement, so null
            // input and an empty array produce the same hash.
            OracleParameter ContentHashParameter = upsertCommand.Parameters.AddWithValue(":contenthash", MD5BasedCheckSumHelper.GetChecksum(data, data.Length));
            // The USING clause builds a one-row source from Dual out of the bound values; a
            // matching row gets new Data, HASH and LocationName, otherwise a new row is inserted
            // with the same values.
            upsertCommand.CommandText =
                "MERGE INTO DocumentRevisionContentData target"
                 + " USING (SELECT " + ContentIdParameter.ParameterName + " AS DocumentRevisionContentID, " + ContentTypeParameter.ParameterName + " AS DocRevisionContentDataType, '' AS LocationName, " + ContentHashParameter.ParameterName + " AS CntHash, " + blobParameter.ParameterName + " AS CntData from Dual) source"
                    + " ON ( " +
                     " target.DocumentRevisionContentID = source.DocumentRevisionContentID "
                    + " AND target.DocRevisionContentDataType = source.DocRevisionContentDataType" +
                    ")" +
                 " WHEN MATCHED THEN UPDATE SET" +
                    "	\"Data\" = source.CntData, " +
                    "	\"HASH\"= source.CntHash, " +
                     " LocationName=source.LocationName" +
                 " WHEN NOT MATCHED THEN INSERT(" +
                    " DocumentRevisionContentID, " +
                    " DocRevisionContentDataType, " +
                    " LocationName, " +
                    "	\"HASH\", " +
                    "	\"Data\" " +
                 " ) VALUES ( " +
                    " source.DocumentRevisionContentID, " +
                    " source.DocRevisionContentDataType, " +
                    " source.LocationName, " +
                    " source.CntHash, " +
                    " source.CntData) ";
            upsertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Finds documents whose latest revision has no index row for any of its linked content
        /// items, which makes them the candidates for indexing.
        /// </summary>
        protected override List<string> GetUnindexedDocumentsCore()
        {
            string sQL = " SELECT DocumentID FROM DocumentRevision WHERE IsLatestRevision = 1 "
                    + " and DocumentID not in "
                    + " (SELECT DocumentID FROM DocumentRevision DR " +
                    "    JOIN LnkDocumentRevisionContent LDC ON LDC.DocumentRevisionID = DR.ID " +
                    "    JOIN DocumentRevisionContentIndex DRC ON DRC.DocumentRevisionContentID = LDC.DocumentRevisionContentID" +
                    "  WHERE DR.IsLatestRevision = 1)";
            // Each result row is mapped to the DocumentID in column 0, returned as a string.
            return (this.QueryWithRowMapperDelegate<string>(CommandType.Text, sQL, delegate (IDataReader dataReader, int rowNum)
            {
                return Util.GetIDAsString(dataReader, 0);
            })).ToList();
        }

        /// <summary>
        /// Lists latest-revision documents with content of the qualifying ContentType that has no
        /// supplementary row of the requested data type.
        /// </summary>
        protected override List<string> GetDocumentsWithoutContentDataCore(ContentDataType contentDataType)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            string sQL = null;
            // For Hotspot only content with ContentType 1 qualifies; any other data type also
            // accepts ContentType 3, the value UpdateDocumentContentFlags counts for HasRendition.
            if ((contentDataType == ContentDataType.Hotspot))
            {
                sQL = " SELECT DISTINCT DR.DocumentID FROM DocumentRevisionContent DRC, LnkDocumentRevisionContent LDC,"
                    + " DocumentRevision DR "
                    + " WHERE LDC.DocumentRevisionContentID = DRC.ID and LDC.DocumentRevisionID = DR.ID and DR.IsLatestRevision = 1"
                    + " and DRC.ContentType = 1 and DRC.ID not in (select DocumentRevisionContentID from DocumentRevisionContentData"
                    + " WHERE DocRevisionContentDataType = " + (Util.Var("p0")) + " )";
            }
            else
            {
                sQL = " SELECT DISTINCT DR.DocumentID FROM DocumentRevisionContent DRC, LnkDocumentRevisionContent LDC,"
                    + " DocumentRevision DR "
                    + " WHERE LDC.DocumentRevisionContentID = DRC.ID and LDC.DocumentRevisionID = DR.ID and DR.IsLatestRevision = 1"
                    + " and (DRC.ContentType = 1 or DRC.ContentType = 3) and DRC.ID not in (select DocumentRevisionContentID from DocumentRevisionContentData"
                    + " WHERE DocRevisionContentDataType = " + (Util.Var("p0")) + " )";
            }
            // The parameter is added after the SQL is built; only the name produced by
            // Util.Var("p0") has to match.
            paramCollection.AddWithValue("p0", (int)contentDataType);
            return (this.QueryWithRowMapperDelegate<string>(CommandType.Text, sQL, delegate (IDataReader dataReader, int rowNum)
            {
                return Util.GetIDAsString(dataReader, 0);
            }, paramCollection)).ToList();
        }

        #endregion

        #region DOWNLOAD CONTENT

        /// <summary>
        /// Streams the main content row to the callback; the query supplies Size, Hash and Data in
        /// that order for the base reader, which is called here with offset 0 and count -1.
        /// </summary>
        protected override void CopyContentFromDatabaseToStream(string contentItemID, IContentStreamCallback callbackStream)
        {
            using (OracleCommand cmd = (OracleCommand)CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                var p = cmd.Parameters.AddWithValue(":contentItemID", contentItemID);
                cmd.CommandText = string.Format(" SELECT  \"Size\", \"Hash\", \"Data\" FROM DOCUMENTREVISIONCONTENT WHERE ID = {0} ", p.ParameterName);
                // A false result from the reader is treated as a missing row and becomes
                // InvalidOperationException naming the ID.
                if (!ReadDataAndWriteIntoCallbackStream(cmd, callbackStream, Logger, 0, -1))
                    throw new System.InvalidOperationException(string.Format("No content item found for ID = {0}", contentItemID));
            }
        }

        /// <summary>
        /// Streams one supplementary row, addressed by its own row ID cdi.ID rather than by the
        /// content ID, over the caller's offset and count.
        /// </summary>
        protected override void CopyContentDataFromDatabaseToStream(DbContentDataItem cdi, IContentStreamCallback callbackStream, int nStartOffset, int nCount)
        {
            using (OracleCommand cmd = (OracleCommand)CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                var p = cmd.Parameters.AddWithValue(":contentItemID", cdi.ID);
                // The column layout matches the main-content query: the length is computed from
                // the LOB and NULL takes the hash slot, since this path reads no stored hash.
                cmd.CommandText = string.Format(" SELECT DBMS_LOB.GETLENGTH(\"Data\"), NULL, \"Data\" FROM DocumentRevisionContentData WHERE ID = {0} ", p.ParameterName);
                // The error names the content ID and data type, not the row ID that was queried.
                if (!ReadDataAndWriteIntoCallbackStream(cmd, callbackStream, Logger, nStartOffset, nCount))
                    throw new System.InvalidOperationException(string.Format("No content item found for ID = {0} and data type = {1}", cdi.ContentItemID, cdi.ContentDataType));
            }
        }
        #endregion

        /// <summary>
        /// Removes one content item for a revision: first its link to the revision, then its index
        /// and supplementary rows, and last the content row itself.
        /// </summary>
        protected override void DeleteContentCore(string revisionID, string contentID)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":p1", contentID);
            paramCollection.AddWithValue(":p0", revisionID);
            string sQL = " DELETE FROM LnkDocumentRevisionContent WHERE DocumentRevisionID = :p0 AND DocumentRevisionContentID = :p1";
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
            // A fresh collection holding only :p1 is reused for the three deletes that are keyed
            // by content ID alone.
            paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":p1", contentID);
            sQL = " DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID = :p1";
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
            sQL = " DELETE FROM DocumentRevisionContentData WHERE DocumentRevisionContentID = :p1";
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
            sQL = " DELETE FROM DocumentRevisionContent WHERE ID = :p1";
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
        }

        /// <summary>
        /// Deletes one supplementary data row selected by content ID and data type.
        /// </summary>
        protected override void DeleteContentDataCore(string contentID, ContentDataType contentDataType)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue("p1", contentID);
            paramCollection.AddWithValue("p2", (int)contentDataType);
            // Main content is removed only through DeleteContentCore, so asking for it here
            // throws; the parameters added above are then simply discarded.
            if ((contentDataType == ContentDataType.MainContent))
            {
                throw new System.InvalidOperationException("Main content is not a suplementary content and could not be deleteted here");
            }
            // Matching both the content ID and the data type removes only that one kind of data
            // and leaves the other types of the same content alone.
            string sQL = " DELETE FROM DocumentRevisionContentData " + " WHERE DocumentRevisionContentID = " + (Util.Var("p1")) + " AND DOCREVISIONCONTENTDATATYPE = " + (Util.Var("p2"));
            ExecuteNonQuery(CommandType.Text, sQL, paramCollection);
        }

        /// <summary>
        /// Returns content item for the given content ID. If revisionID is given the item is done in the context of this revision.
        /// Otherwise it is done without a revision context.
        /// </summary>
        /// <param name="contentID">Unique identifier for the content item</param>
        /// <param name="revisionID">Revision context for the content item or NULL if context of content item should be used</param>
        /// <returns>null if no content is found, otherwise the item with the given information</returns>
        protected override ContentItem GetContentItemCore(string contentID, string revisionID)
        {
            // With a revision ID the join through the link table also requires the content to be
            // linked to that revision, and column 7 carries that revision ID; without it column 7
            // is NULL.
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue("p0", contentID);
            string stmt;
            if (!string.IsNullOrEmpty(revisionID))
            {
                paramCollection.AddWithValue("p1", revisionID);
                stmt = " SELECT ID,Filename,\"Hash\",ContentType,\"Size\",LocationName,StreamPath,LRC.documentrevisionid " + "FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC " + "WHERE ID = :p0 " + "AND LRC.DocumentRevisionID = :p1 " + "AND LRC.DocumentRevisionContentID = DC.ID";
            }
            else
            {
                stmt = " SELECT ID,Filename,\"Hash\",ContentType,\"Size\",LocationName,StreamPath,NULL " + "FROM DocumentRevisionContent " + "WHERE ID = :p0 ";
            }
            var items = QueryWithRowMapperDelegate(CommandType.Text, stmt, delegate (IDataReader dataReader, int rowNum)
            {
                ContentItem current = new ContentItem();
                current.ID = Util.GetIDAsString(dataReader, 0);
                current.Name = Util.GetString(dataReader, 1);
                current.Hash = Util.GetString(dataReader, 2);
                current.ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Native);
                current.Size = Util.GetLong(dataReader, 4);
                current.LocationName = Util.GetString(dataReader, 5);
                current.RelativeStreamPath = Util.GetString(dataReader, 6);
                current.RevisionID = Util.GetIDAsString(dataReader, 7);
                return current;
            }, paramCollection).ToList();
            // Only exactly one row yields an item; no row, or several rows such as duplicate links
            // for the same pair, returns null.
            if (items.Count != 1) return null;
            return items[0];
        }

        /// <summary>
        /// Returns the stored byte length of main content or of one supplementary row; NVL turns a
        /// NULL Data column into 0.
        /// </summary>
        protected override long GetContentItemLengthCore(int contentId, ContentDataType contentDataType)
        {
            var paramCollection = CreateDbParameters();
            IDbDataParameter param0 = paramCollection.AddWithValue("p0", contentId);
            object len = 0;
            if (contentDataType == ContentDataType.MainContent)
            {
                // Main content is matched on the row ID, while the supplementary branch below
                // matches on content ID plus type.
                len = ExecuteScalar(CommandType.Text, "SELECT NVL(DBMS_LOB.GETLENGTH(\"Data\"),0) FROM DocumentRevisionContent WHERE ID = " + param0.ParameterName + " ", paramCollection);
            }
            else
            {
                IDbDataParameter type = paramCollection.AddWithValue("type", (int)contentDataType);
                len = ExecuteScalar(CommandType.Text, "SELECT NVL(DBMS_LOB.GETLENGTH(\"Data\"),0) FROM DOCUMENTREVISIONCONTENTDATA WHERE DocumentRevisionContentID=" + param0.ParameterName + " AND DOCREVISIONCONTENTDATATYPE=" + type.ParameterName, paramCollection);
            }
            return Convert.ToInt64(len);
        }

        /// <summary>
        /// Returns every main content item linked to the revision; the revision ID is copied from
        /// the argument, not read from the query.
        /// </summary>
        protected override List<ContentItem> GetContentItemsForRevisionCore(string revisionID)
        {
            var paramCollection = CreateDbParameters();
            paramCollection.AddWithValue("p0", revisionID);
            string sQL = " SELECT ID,Filename,\"Hash\",ContentType,\"Size\",LocationName,StreamPath " + "FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC " + "WHERE LRC.DocumentRevisionID = :p0 " + "AND LRC.DocumentRevisionContentID = DC.ID";
            return (this.QueryWithRowMapperDelegate(CommandType.Text, sQL, delegate (IDataReader dataReader, int rowNum)
            {
                ContentItem current = new ContentItem();
                current.ID = Util.GetIDAsString(dataReader, 0);
                current.Name = Util.GetString(dataReader, 1);
                current.Hash = Util.GetString(dataReader, 2);
                current.ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Native);
                current.ContentDataType = ContentDataType.MainContent;
                current.Size = Util.GetLong(dataReader, 4);
                current.LocationName = Util.GetString(dataReader, 5);
                current.RelativeStreamPath = Util.GetString(dataReader, 6);
                current.RevisionID = revisionID;
                return current;
            }, paramCollection)).ToList();
        }

        /// <summary>
        /// Loads all supplementary rows of one content item; Size comes from the LOB length with 0
        /// as the fallback, and location and stream path values are trimmed.
        /// </summary>
        protected override List<DbContentDataItem> GetContentDataItems(string contentID)
        {
            var paramCollection = CreateDbParameters();
            paramCollection.AddWithValue(":p0", contentID);
            string sQL = "SELECT ID,Hash,DBMS_LOB.GETLENGTH(\"Data\"), LocationName, StreamPath, DOCREVISIONCONTENTDATATYPE FROM DOCUMENTREVISIONCONTENTDATA WHERE DocumentRevisionContentID=:p0";
            return (this.QueryWithRowMapperDelegate(CommandType.Text, sQL, delegate (IDataReader dataReader, int rowNum)
            {
                DbContentDataItem ret = new DbContentDataItem();
                ret.ID = Util.GetIDAsString(dataReader, 0);
                ret.Hash = Util.GetString(dataReader, 1);
                ret.Size = Util.GetLong(dataReader, 2, 0L);
                ret.LocationName = Util.GetString(dataReader, 3).Trim();
                ret.RelativeStreamPath = Util.GetString(dataReader, 4).Trim();
                ret.ContentDataType = Util.GetEnumValue<ContentDataType>(dataReader, 5, ContentDataType.MainContent);
                ret.ContentItemID = contentID;
                return ret;
            }, paramCollection)).ToList();
        }

        /// <summary>
        /// Reads one supplementary item through its main content row; the name is the file name
        /// plus the data type, e.g. "plan.pdf" with Hotspot gives "plan.pdf.Hotspot", and Size is
        /// not filled in.
        /// </summary>
        protected override ContentItem GetContentItemDataCore(string mainContentID, ContentDataType contentDatatype)
        {
            DbParameterCollection paramCollection = CreateDbParameters();
            paramCollection.AddWithValue("p0", mainContentID);
            paramCollection.AddWithValue("p1", (int)contentDatatype);
            string stmt = " SELECT DC.ID, " + "	   Filename, " + "	   DCD.Hash, " + "	   ContentType, " + "	   DCD.DocRevisionContentDataType, " + "	   DCD.LocationName, " + "	   DCD.StreamPath, " + "	   LRC.DocumentRevisionID " + "  FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC, DocumentRevisionContentData DCD " + " WHERE DC.ID = :p0 " + "  AND DCD.DocRevisionContentDataType = :p1" + " AND LRC.DocumentRevisionContentID = DC.ID" + " AND DCD.DocumentRevisionContentID = DC.ID";
            var items = QueryWithRowMapperDelegate(CommandType.Text, stmt, delegate (IDataReader dataReader, int rowNum)
            {
                ContentItem current = new ContentItem();
                current.ID = Util.GetIDAsString(dataReader, 0);
                current.Name = string.Format("{0}.{1}", Util.GetString(dataReader, 1), contentDatatype.ToString());
                current.Hash = Util.GetString(dataReader, 2);
                current.ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Native);
                current.ContentDataType = Util.GetEnumValue<ContentDataType>(dataReader, 4, ContentDataType.Hotspot);
                current.LocationName = Util.GetString(dataReader, 5);
                current.RelativeStreamPath = Util.GetString(dataReader, 6);
                current.RevisionID = Util.GetIDAsString(dataReader, 7);
                return current;
            }, paramCollection).ToList();
            // The join through the link table yields one row per linked revision, so content
            // linked to two revisions returns two rows and therefore null.
            if (items.Count != 1) return null;
            return items[0];
        }

        /// <summary>
        /// Recomputes three summary columns of a revision from its linked content: HasRedlines
        /// counts data rows of type 2, HasHotspots data rows of type 3, and HasRendition content
        /// rows with ContentType 3.
        /// </summary>
        protected override void UpdateDocumentContentFlags(string revisionID)
        {
            // The ID is validated and converted to an integer before it is placed into the SQL
            // text, since these statements take no parameters.
            if (!Validator.IsValidID(revisionID)) throw new ArgumentException("revisionID");
            int iRevID = Convert.ToInt32(revisionID);
            try
            {
                // The stored value is the count, not a 0/1 flag; e.g. two redline rows set
                // HasRedlines to 2.
                string CMD_UPDATE_REDLINES = "UPDATE DocumentRevision " + "SET HasRedlines=(" + "SELECT COUNT(DocRevisionContentDataType) FROM DocumentRevisionContentData JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContentData.DocumentRevisionContentID" + " WHERE LnkDocumentRevisionContent.DocumentRevisionID= " + iRevID + " AND DocumentRevisionContentData.DocRevisionContentDataType=2)" + " WHERE DocumentRevision.ID= " + iRevID;
                ExecuteNonQuery(CommandType.Text, CMD_UPDATE_REDLINES);

                CMD_UPDATE_REDLINES = "UPDATE DocumentRevision " + "SET HasHotspots=(" + "SELECT COUNT(DocRevisionContentDataType) FROM DocumentRevisionContentData JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContentData.DocumentRevisionContentID" + " WHERE LnkDocumentRevisionContent.DocumentRevisionID= " + iRevID + " AND DocumentRevisionContentData.DocRevisionContentDataType=3)" + " WHERE DocumentRevision.ID=" + iRevID;
                ExecuteNonQuery(CommandType.Text, CMD_UPDATE_REDLINES);

                CMD_UPDATE_REDLINES = "UPDATE DocumentRevision " + "SET HasRendition=(" + "SELECT COUNT(ContentType) FROM DocumentRevisionContent JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContent.ID" + " WHERE LnkDocumentRevisionContent.DocumentRevisionID= " + iRevID + " AND DocumentRevisionContent.ContentType=3)" + " WHERE DocumentRevision.ID=" + iRevID;
                ExecuteNonQuery(CommandType.Text, CMD_UPDATE_REDLINES);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the LOB length of one supplementary row as an int, with 0 when no row matches or
        /// Data is NULL.
        /// </summary>
        protected override int GetSizeOfContentDataItemCore(string contentId, ContentDataType contentDataType)
        {
            var paramCollection = CreateDbParameters();
            IDbDataParameter paramID = paramCollection.AddWithValue("contentId", contentId);
            IDbDataParameter paramType = paramCollection.AddWithValue("contentDataType", (int)contentDataType);
            string sql = "SELECT DBMS_LOB.GETLENGTH(\"Data\") FROM DOCUMENTREVISIONCONTENTDATA WHERE DOCUMENTREVISIONCONTENTID = " + paramID.ParameterName
                        + " AND DOCREVISIONCONTENTDATATYPE=" + paramType.ParameterName;
            var response = ExecuteScalar(CommandType.Text, sql, paramCollection);
            if (response == null || response == DBNull.Value) return 0;
            // Unlike GetContentItemLengthCore, which returns a long, a length above int.MaxValue
            // makes Convert.ToInt32 throw OverflowException here.
            return Convert.ToInt32(response);
        }
    }
}
