/*
 * Stores and reads document revision content in SQL Server. Main content lives in
 * DocumentRevisionContent, either in the FILESTREAM column FSData or in the Data column.
 * Supplementary content data lives in DocumentRevisionContentData, full-text rows in
 * DocumentRevisionContentIndex, and LnkDocumentRevisionContent ties content rows to revisions.
 * IsFileStreamEnabled probes the schema once per repository, caches the answer, and decides which
 * column the create, length and read paths use. A Data-column upload must call
 * WriteFirstContentChunkCore, then AppendContentChunkCore any number of times, then
 * FinalizeContentItemAfterLastChuckCore. Size and Hash stay NULL until the finalize step sets
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Sql.Content
{
    /// <summary>
    /// Each method overrides a Core hook of DbContentDao with SQL Server statements. The parameter
    /// collections, command execution, timeouts, caching and buffer pooling all come from the base
    /// class.
    /// </summary>
    public sealed class SqlContentDao : DbContentDao
    {
        public SqlContentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        /// <summary>
        /// Only revisionID is queried; documentID appears only in the exception text. Any count
        /// other than exactly one, including zero, throws InvalidOperationException.
        /// </summary>
        protected override void EnsureDocumentRevisionExists(string documentID, string revisionID)
        {
            DbParameterCollection p = CreateDbParameters();
            p.AddWithValue("p0", revisionID);

            if (Convert.ToInt32(ExecuteScalar(CommandType.Text, " SELECT COUNT(*) FROM DOCUMENTREVISION WHERE ID=@p0", p)) != 1)
            {
                throw new InvalidOperationException(string.Format("Content not found for Document ID = {0} and revision ID = {1}.", documentID, revisionID));
            }
        }

        /// <summary>
        /// Creates the content row and its link to the revision as two separate commands, and
        /// returns the new content ID as a string. The link insert needs the identity returned by
        /// the first statement, so the order cannot be swapped.
        /// </summary>
        protected override string CreateRevisionContentItemCore(string documentID, string revisionID, ContentType contentType, string revisionName)
        {
            string ID = string.Empty;

            DbParameterCollection p = CreateDbParameters();
            string sqlRevContent = string.Empty;

            if (IsFileStreamEnabled())
            {
                // A NULL FILESTREAM value has no backing file, so PathName() would return NULL.
                // Seeding FSData with an empty varbinary gives the row a file that
                // WriteFileStreamFromSourceCore can open for writing.
                sqlRevContent = "INSERT INTO DocumentRevisionContent (ContentType, [Filename], [FSData]) VALUES (@pType,@Filename, CAST('' AS VARBINARY(MAX) )) ; SELECT  SCOPE_IDENTITY();";
            }
            else
            {
                sqlRevContent = "INSERT INTO DocumentRevisionContent (ContentType, [Filename]) VALUES (@pType,@Filename) ; SELECT  SCOPE_IDENTITY();";
            }

            p.AddWithValue("pType", (int)contentType);
            p.AddWithValue("Filename", revisionName);
            // SCOPE_IDENTITY() comes back as a numeric value; Convert.ToString turns an identity
            // of 42 into "42", which becomes both the link parameter and the return value.
            ID = Convert.ToString(ExecuteScalar(CommandType.Text, sqlRevContent, p));

            DbParameterCollection p1 = CreateDbParameters();
            string sql = " INSERT INTO LnkDocumentRevisionContent " +
                                  "(DocumentRevisionID,DocumentRevisionContentID) " +
                              "VALUES (@p1, @p2); ";

            p1.AddWithValue("p1", revisionID);
            p1.AddWithValue("p2", ID);
            ExecuteNonQuery(CommandType.Text, sql, p1);
            return ID;
        }

        /// <summary>
        /// Drops the bytes held in the database for content that also has an external StreamPath,
        /// and records locationName as its location. Rows whose StreamPath is NULL or empty are
        /// left unchanged by the LEN(ISNULL(...)) &gt; 0 filter, so content with no external copy
        /// keeps its data.
        /// </summary>
        protected override void UpdateContentItemCore_RemoveBinaryContent(int contentItemId, string locationName, ContentDataType contentDataType)
        {
            // A null, empty or whitespace location is rejected before any SQL is built.
            if (string.IsNullOrWhiteSpace(locationName))
            {
                throw new ArgumentException("locationName");
            }

            DbParameterCollection parameters = CreateDbParameters();
            // The SQL text is built from the ParameterName values the collection returns, so the
            // placeholders match whatever names the collection actually assigns.
            string ciidParameter = parameters.AddWithValue("CIID", contentItemId).ParameterName;
            string locationNameParameter = parameters.AddWithValue("locationName", locationName).ParameterName;

            // Main content is cleared on DocumentRevisionContent: Data and HASH become NULL, and
            // with FILESTREAM the FSData file is truncated to empty rather than set to NULL, so
            // the row keeps a path.
            if (contentDataType == ContentDataType.MainContent)
            {
                // Set data value to NULL and keep the external location for this main content
                string commandText = "UPDATE DocumentRevisionContent " +
                    "SET  LocationName=" + locationNameParameter + ",  [Data]=NULL,[HASH]=NULL " + (this.IsFileStreamEnabled() ? " ,[FSData]=CAST('' AS VARBINARY(MAX) ) " : string.Empty) +
                    " WHERE ID = " + ciidParameter +
                    " AND LEN(ISNULL(StreamPath,'')) > 0 ";

                ExecuteNonQuery(CommandType.Text, commandText, parameters);
                return;
            }

            // Set data value to NULL and keep the external location for this supplementary content data
            string contentDataTypeParameter = parameters.AddWithValue("contentDataType", (int)contentDataType).ParameterName;

            string contentDataCommandText = "UPDATE DocumentRevisionContentData " +
                    "SET LocationName=" + locationNameParameter + ",  [Data]=CONVERT(varbinary(max),0),[HASH]=NULL " +
                    " WHERE  DocumentRevisionContentID = " + ciidParameter +
                    " AND DocumentRevisionContentDataType = " + contentDataTypeParameter +
                    " AND LEN(ISNULL(StreamPath,'')) > 0 ";

            ExecuteNonQuery(CommandType.Text, contentDataCommandText, parameters);
        }

        /// <summary>
        /// Overwrites Data and Hash of an existing supplementary data row; MainContent is refused
        /// with ArgumentException. It is a plain UPDATE, so when no row matches the content ID and
        /// type, nothing is written and no error is raised.
        /// </summary>
        protected override void UpdateExistingContentDataItemCore_UploadContent(int contentItemId, ContentDataType contentDataType, string hash, byte[] content, int actualSize)
        {
            if (contentDataType == ContentDataType.MainContent)
            {
                throw new ArgumentException();
            }

            DbParameterCollection dbQueryParameters = CreateDbParameters();
            string ciidParameter = dbQueryParameters.AddWithValue("CIID", contentItemId).ParameterName;
            string contentParameter;

            // With actualSize > 0 the parameter is typed VarBinary with Size = actualSize, so
            // SqlClient sends only the first actualSize bytes of content. For example, an
            // 8192-byte buffer with actualSize 300 stores 300 bytes.
            if (actualSize > 0)
            {
                IDbDataParameter contentDbParameter = dbQueryParameters.AddWithValue("content", content);
                ((System.Data.SqlClient.SqlParameter)contentDbParameter).SqlDbType = SqlDbType.VarBinary;
                ((System.Data.SqlClient.SqlParameter)contentDbParameter).Size = actualSize;
                contentParameter = contentDbParameter.ParameterName;
            }
            else
            {
                // A zero or negative actualSize stores an empty byte array, not NULL.
                contentParameter = dbQueryParameters.AddWithValue("content", new byte[0]).ParameterName;
            }

            string hashParameter = dbQueryParameters.AddWithValue("hash", hash).ParameterName;
            string contentDataTypeParameter = dbQueryParameters.AddWithValue("p3", (int)contentDataType).ParameterName;
            string sqlupdateExist =
                "UPDATE DocumentRevisionContentData SET Data = " + contentParameter + ", Hash = " + hashParameter +
                " WHERE DocumentRevisionContentID = " + ciidParameter + "  AND DocumentRevisionContentDataType=" + contentDataTypeParameter;

            ExecuteNonQuery(CommandType.Text, sqlupdateExist, dbQueryParameters);
        }

        /// <summary>
        /// Copies a local file into the FILESTREAM file of content row contentID while computing an
        /// MD5-based checksum. It then records Size and Hash, clears Data and LocationName, and
        /// optionally clears StreamPath and deletes index rows. Every step shares the caller's
        /// transaction, because the FILESTREAM context is taken from it.
        /// </summary>
        protected override void WriteFileStreamFromSourceCore(string contentID, string sourceFile, bool clearStreamPath, bool removeIndexData)
        {
            // The pooled buffer is returned in the finally block, on success and on failure.
            byte[] buffer = GetBuffer(Logger, LARGE_BUFFER);
            MD5BasedCheckSumHelper checkSumHelper = new MD5BasedCheckSumHelper();
            string pathName = string.Empty;
            byte[] serverTransactionContext = null;
            int size = 0;

            try
            {
                DbParameterCollection p = CreateDbParameters();

                p.AddWithValue("p0", contentID);
                // The same parameter collection p serves the path lookup, the seeding update and
                // the second lookup, since all three use only @p0.
                object result = ExecuteScalar(CommandType.Text, "SELECT FSData.PathName() FROM DocumentRevisionContent WHERE ID = @p0;", p);
                // A NULL path means FSData itself is NULL. The row is seeded with an empty value
                // so that PathName() returns a usable path on the second query.
                if (result == null || result is DBNull)
                {
                    ExecuteNonQuery(CommandType.Text, "UPDATE DocumentRevisionContent SET [FSData]=CAST('' AS VARBINARY(MAX)) WHERE ID = @p0;", p);
                    result = ExecuteScalar(CommandType.Text, "SELECT FSData.PathName() FROM DocumentRevisionContent WHERE ID = @p0;", p);
                }

                pathName = (string)result;

                // These FILESTREAM APIs must be invoked in a transaction.
                serverTransactionContext = (byte[])ExecuteScalar(CommandType.Text, "SELECT GET_FILESTREAM_TRANSACTION_CONTEXT();");

                SqlFileStream sfs = null;
                FileStream fsSource = null;

                // Each open is wrapped separately so the log names the FILESTREAM path or the
                // source file that failed before the exception is rethrown.
                try
                {
                    sfs = new SqlFileStream(pathName, serverTransactionContext, System.IO.FileAccess.Write);
                }
                catch (Exception ex)
                {
                    string message = string.Format("Failed to open FILESTREAM location: '{0}'", pathName);
                    WriteError(message);
                    WriteError(ex);
                    throw;
                }

                // Open input file
                try
                {
                    fsSource = new FileStream(sourceFile, FileMode.Open, System.IO.FileAccess.Read);
                }
                catch (Exception ex)
                {
                    string message = string.Format("Failed to open input file: '{0}'", sourceFile);
                    WriteError(message);
                    WriteError(ex);
                    throw;
                }

                using (sfs)
                {
                    using (fsSource)
                    {
                        // Read from the input file and write into FILESTREAM
                        int numRead = fsSource.Read(buffer, 0, buffer.Length);
                        size = 0;

                        while (numRead > 0)
                        {
                            size += numRead;

                            // Compute the hash
                            checkSumHelper.AddBlock(buffer, numRead);
                            // Write into the target FILESTREAM file

                            if (numRead < buffer.Length)
                            {
                                byte[] lastChuck = new byte[numRead];
                                Buffer.BlockCopy(buffer, 0, lastChuck, 0, numRead);
                                sfs.Write(lastChuck, 0, numRead);
                            }
                            else
                            {
                                sfs.Write(buffer, 0, numRead);
                            }

                            sfs.Flush();
                            numRead = fsSource.Read(buffer, 0, buffer.Length);
                        }

                        // All three lengths must agree. For a 10-byte source read in one pass,
                        // sfs.Length, fsSource.Length and size must all be 10; any mismatch
                        // throws, and the outer catch logs and rethrows.
                        if (sfs.Length != fsSource.Length || sfs.Length != size)
                        {
                            string msg = string.Format("FSDATA length : {0} : {1} : {2}", sfs.Length, fsSource.Length, size);
                            throw new Exception(msg);
                        }

                        fsSource.Close();
                    }

                    sfs.Close();
                }

                // Data and LocationName are cleared because the bytes now live only in FSData.
                // Size is the byte count measured by the copy loop, not a value read back from the
                // database.
                DbParameterCollection q = CreateDbParameters();
                string updateSql = "Update documentrevisioncontent set [Size] = @fsize, [Hash] = @p1, [Data]=NULL, [LocationName]=NULL WHERE ID = @p0";
                if (clearStreamPath)
                {
                    updateSql = "Update documentrevisioncontent set [Size] = @fsize, [Hash] = @p1, [Data]=NULL, [StreamPath]=NULL, [LocationName]=NULL WHERE ID = @p0";
                }

                q.AddWithValue("p0", contentID);
                q.AddWithValue("p1", checkSumHelper.GetChecksum());
                q.AddWithValue("fsize", size);
                ExecuteNonQuery(CommandType.Text, updateSql, q);

                // When removeIndexData is set, the index rows for this content are deleted in a
                // separate command after the metadata update.
                if (removeIndexData)
                {
                    DbParameterCollection qq = CreateDbParameters();
                    qq.AddWithValue("p0", contentID);
                    ExecuteNonQuery(CommandType.Text, "DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID=@p0", qq);
                }
            }
            catch (Exception e)
            {
                // Failures are logged at Debugging priority and rethrown with a bare throw, so the
                // original exception and stack reach the caller.
                WriteLog("Failed to update document content.", LogPriority.Debugging);
                WriteLog(e, LogPriority.Debugging);
                throw;
            }
            finally
            {
                ReturnBuffer(buffer);
            }
        }

        /// <summary>
        /// Streams a FILESTREAM file into callbackStream, delivering at most expectedSize bytes
        /// even when the file is longer. Any failure is wrapped in InvalidOperationException naming
        /// the path and the current principal's identity.
        /// </summary>
        protected override void ReadFileStreamCore(string sourceFile, int expectedSize, byte[] txContext, IContentStreamCallback callbackStream)
        {
            byte[] buffer = GetBuffer(Logger, LARGE_BUFFER);
            int numBytes = 0;

            try
            {
                using (SqlFileStream destFS = new SqlFileStream(sourceFile, txContext, FileAccess.Read))
                {
                    int numRead = destFS.Read(buffer, 0, buffer.Length);
                    // Each read is clamped to the bytes still owed. With expectedSize 100 and a
                    // 64-byte buffer over a 150-byte file, reads deliver 64, then 36, then
                    // Math.Min(22, 0) = 0, which ends the loop. With expectedSize 0, nothing is
                    // written.
                    numRead = Math.Min(numRead, expectedSize - numBytes);
                    numBytes += numRead;

                    while (numRead > 0)
                    {
                        callbackStream.Write(buffer, 0, numRead);
                        numRead = destFS.Read(buffer, 0, buffer.Length);
                        numRead = Math.Min(numRead, expectedSize - numBytes);
                        numBytes += numRead;
                    }

                    destFS.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Failed to read document content from '{0}'. [{1}]", sourceFile, System.Threading.Thread.CurrentPrincipal.Identity.Name), ex);
            }
            finally
            {
                ReturnBuffer(buffer);
            }
        }

        /// <summary>
        /// Replaces Data with the first chunk and sets Size and Hash to NULL, marking the content
        /// as incomplete until FinalizeContentItemAfterLastChuckCore runs. Replacing Data also
        /// gives AppendContentChunkCore a value to extend.
        /// </summary>
        protected override void WriteFirstContentChunkCore(string contentitemID, byte[] dataChunk, int size, bool removeIndexData)
        {
            // size may not exceed the buffer. A smaller size copies just the prefix, so a
            // 65536-byte buffer with size 1000 sends a 1000-byte array.
            if (size > dataChunk.Length)
            {
                throw new ArgumentOutOfRangeException("size");
            }

            DbParameterCollection p = CreateDbParameters();
            string sqlString = "UPDATE  DocumentRevisionContent " +
                    "    SET [Data] = @p1, Size = NULL, [Hash] = NULL " +
                    " WHERE ID = @p0; ";
            // When removeIndexData is set, the index deletion travels in the same batch as the
            // update.
            if (removeIndexData)
            {
                sqlString += " DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID=@p0";
            }

            p.AddWithValue("p0", contentitemID);
            byte[] b = dataChunk;
            if (size < dataChunk.Length)
            {
                b = new byte[size];
                Array.Copy(dataChunk, b, size);
            }

            p.Add("p1", SqlDbType.VarBinary).Value = b;
            try
            {
                // The timeout is raised to 60 for this large write and restored in finally, even
                // when the command throws.
                this.SetCommandTimeout(60);
                ExecuteNonQuery(CommandType.Text, sqlString, p);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        protected override void AppendContentChunkCore(string contentitemID, byte[] dataChunk, int size)
        {
            if (size > dataChunk.Length)
            {
                throw new ArgumentOutOfRangeException("size");
            }

            DbParameterCollection p = CreateDbParameters();
            string sqlString = "UPDATE DocumentRevisionContent " +
                    "   SET Data.WRITE (@p1, NULL, NULL)  WHERE ID = @p0; " +
                    "UPDATE DocumentRevisionContent " +
                    "   SET [Size] = NULL, [Hash] = NULL WHERE ID = @p0; ";

            p.AddWithValue("p0", contentitemID);
            byte[] b = dataChunk;

            // As in the first-chunk write, only the first size bytes are sent. A size above the
            // buffer length throws ArgumentOutOfRangeException before any SQL runs.
            if (size < dataChunk.Length)
            {
                b = new byte[size];
                Array.Copy(dataChunk, b, size);
            }

            p.Add("p1", SqlDbType.VarBinary).Value = b;
            try
            {
                this.SetCommandTimeout(60);
                ExecuteNonQuery(CommandType.Text, sqlString, p);
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Completes a chunked upload. Size is computed on the server as DATALENGTH(Data), so it
        /// matches what was actually appended. The caller's checksum is stored as Hash and
        /// LocationName is cleared. StreamPath is cleared only when clearStreamPath is true, and
        /// FSData is not touched.
        /// </summary>
        protected override void FinalizeContentItemAfterLastChuckCore(string contentID, string chkSum, bool clearStreamPath)
        {
            DbParameterCollection p = CreateDbParameters();
            string updateSql = "Update documentrevisioncontent set Size = DATALENGTH(Data), [Hash] = @p1, [LocationName]=NULL WHERE ID = @p0";
            if (clearStreamPath)
            {
                updateSql = "Update documentrevisioncontent set Size = DATALENGTH(Data), [Hash] = @p1, [StreamPath]=NULL, [LocationName]=NULL WHERE ID = @p0";
            }

            p.AddWithValue("p0", contentID);
            p.AddWithValue("p1", chkSum);
            ExecuteNonQuery(CommandType.Text, updateSql, p);
        }

        /// <summary>
        /// Renames the content row. The name passed is stored as-is in Filename.
        /// </summary>
        protected override void UpdateContentItemFileNameCore(string contentID, string revisionName)
        {
            DbParameterCollection p = CreateDbParameters();

            string sql = " UPDATE DocumentRevisionContent SET [Filename] = @pFileName WHERE ID = @pID";
            p.AddWithValue("pID", contentID);
            p.AddWithValue("pFileName", revisionName);

            ExecuteNonQuery(CommandType.Text, sql.ToString(), p);
        }

        /// <summary>
        /// Stores fileSize on the DocumentRevision row. An unknown revisionID updates no rows and
        /// raises no error.
        /// </summary>
        protected override void UpdateRevisionFileSizeCore(string revisionID, long fileSize)
        {
            DbParameterCollection p = CreateDbParameters();

            string sql = "UPDATE DocumentRevision SET FileSize = @pSize WHERE [ID] = @pRevID";
            p.AddWithValue("pRevID", revisionID);
            p.AddWithValue("pSize", fileSize);

            ExecuteNonQuery(CommandType.Text, sql.ToString(), p);
        }

        /// <summary>
        /// Points the content row at externally stored bytes by setting StreamPath, the location's
        /// Name and Size. Data and FSData are left as they are.
        /// </summary>
        protected override void UpdateReferenceToExternalContentCore(string contentID, ContentLocation contentLocation, string RelativePath, long fileSize)
        {
            DbParameterCollection p = CreateDbParameters();

            string sql = "UPDATE DOCUMENTREVISIONCONTENT SET [StreamPath]=@p1, [LocationName]=@p2, Size=@p3 WHERE ID= @p0";
            p.AddWithValue("p0", contentID);
            p.AddWithValue("p1", RelativePath);
            p.AddWithValue("p2", contentLocation.Name);
            p.AddWithValue("p3", fileSize);

            ExecuteNonQuery(CommandType.Text, sql, p);
        }

        /// <summary>
        /// Replaces the index row for a content item: existing rows are deleted and one new row is
        /// inserted in a single batch. If Validator.IsValidID rejects the ID, the method returns
        /// without doing anything.
        /// </summary>
        protected override void UpdateContentIndexForContentItemCore(string contentItemID, char[] utf8)
        {
            if (Validator.IsValidID(contentItemID))
            {
                DbParameterCollection p = CreateDbParameters();
                string sql = "   DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID = @p1;" +
                         "   INSERT INTO DocumentRevisionContentIndex (DocumentRevisionContentID ,Data) " +
                         " VALUES (@p1,@p2);" +
                         "   SELECT  SCOPE_IDENTITY(); ";

                p.AddWithValue("p1", contentItemID);
                p.AddWithValue("p2", utf8);
                // The identity returned by SCOPE_IDENTITY() is converted but discarded, so callers
                // never see the index row's ID.
                Convert.ToString(ExecuteScalar(CommandType.Text, sql, p));
            }
        }

        /// <summary>
        /// Upserts one supplementary data row keyed by content ID and data type: MERGE updates the
        /// row if it exists and inserts it otherwise. Either way LocationName is reset to an empty
        /// string and Hash is recomputed from the full data array. A null data throws at
        /// data.Length before any SQL is sent.
        /// </summary>
        protected override void UpdateContentDataForDocumentRevisionCore(string contentItemID, byte[] data, ContentDataType contentDataType)
        {
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter contentIdParameter = parameters.AddWithValue("cntId", contentItemID);
            IDbDataParameter contentTypeParameter = parameters.AddWithValue("contentType", (int)contentDataType);
            IDbDataParameter contentParameter = parameters.AddWithValue("content", data);
            IDbDataParameter hashParameter = parameters.AddWithValue("contenthash", MD5BasedCheckSumHelper.GetChecksum(data, data.Length));

            string sql = "MERGE DocumentRevisionContentData AS target " +
            "USING( " +
            "SELECT " + contentIdParameter.ParameterName + " AS DocumentRevisionContentID, " +
                contentTypeParameter.ParameterName + " AS DocumentRevisionContentDataType, " +
            "'' AS LocationName, " +
            hashParameter.ParameterName + " AS [Hash], " +
            contentParameter.ParameterName + " AS Content) AS source " +
            "ON   target.DocumentRevisionContentID = source.DocumentRevisionContentID " +
            "   AND target.DocumentRevisionContentDataType = source.DocumentRevisionContentDataType " +
            "WHEN MATCHED THEN UPDATE SET" +
            "	[Data] = source.Content, " +
            "	[Hash]= source.[Hash], " +
            " LocationName=source.LocationName " +
            "WHEN NOT MATCHED THEN INSERT(" +
            " DocumentRevisionContentID, " +
            " DocumentRevisionContentDataType, " +
            " LocationName, " +
            "	[Hash], " +
            "	[Data] " +
            " ) VALUES (" +
            " source.DocumentRevisionContentID, " +
            " source.DocumentRevisionContentDataType, " +
            " source.LocationName, " +
            " source.[Hash], " +
            " source.Content); ";

            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        protected override List<string> GetUnindexedDocumentsCore()
        {
            // Returns the IDs of documents whose latest revision exists but has no linked index
            // row. EXCEPT also removes duplicates, so each document appears at most once.
            string sql = " WITH IndexedDocuments (DocumentID) AS " +
        " (SELECT  DR.DocumentID AS DocumentID FROM DocumentRevision DR  " +
        "		JOIN LnkDocumentRevisionContent LDC ON LDC.DocumentRevisionID = DR.ID " +
        "		JOIN DocumentRevisionContentIndex DRC ON DRC.DocumentRevisionContentID = LDC.DocumentRevisionContentID " +
        "	WHERE DR.IsLatestRevision = 1)" +
        " SELECT DocumentID FROM DocumentRevision WHERE IsLatestRevision = 1 EXCEPT SELECT DocumentID FROM IndexedDocuments";

            return QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return Util.GetIDAsString(dataReader, 0);
            }
            ).ToList();
        }

        /// <summary>
        /// Finds latest-revision documents having content that lacks a data row of the requested
        /// type. For GetText only ContentType 1 content counts; for any other type, ContentType 1
        /// or 3 counts. DISTINCT collapses documents with several matching contents.
        /// </summary>
        protected override List<string> GetDocumentsWithoutContentDataCore(ContentDataType contentDataType)
        {
            DbParameterCollection p = CreateDbParameters();
            string sql = null;

            if (contentDataType == ContentDataType.GetText)
            {
                sql = " SELECT DISTINCT DR.DocumentID FROM DocumentRevisionContent DRC, LnkDocumentRevisionContent LDC, DocumentRevision DR " +
                 " WHERE LDC.DocumentRevisionContentID = DRC.ID and LDC.DocumentRevisionID = DR.ID and DR.IsLatestRevision = 1 and DRC.ContentType = 1 and DRC.ID not in (select DocumentRevisionContentID from DocumentRevisionContentData WHERE DocumentRevisionContentDataType = " + Util.Var("p0") + " )";
            }
            else
            {
                sql = " SELECT DISTINCT DR.DocumentID FROM DocumentRevisionContent DRC, LnkDocumentRevisionContent LDC, DocumentRevision DR " +
                   " WHERE LDC.DocumentRevisionContentID = DRC.ID and LDC.DocumentRevisionID = DR.ID and DR.IsLatestRevision = 1 and (DRC.ContentType = 1 or DRC.ContentType = 3) and DRC.ID not in (select DocumentRevisionContentID from DocumentRevisionContentData WHERE DocumentRevisionContentDataType = " + Util.Var("p0") + " )";
            }

            p.AddWithValue("p0", (int)contentDataType);

            return QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return Util.GetIDAsString(dataReader, 0);
            }, p).ToList();
        }

        /// <summary>
        /// Sends main content to callbackStream. With FILESTREAM enabled it first tries the FSData
        /// file, reading size, hash, path and transaction context in a single query. If that row,
        /// path or FSData value is missing, it falls through to reading the Data column, and a
        /// missing row then surfaces as "No content item found".
        /// </summary>
        protected override void CopyContentFromDatabaseToStream(string contentItemID, IContentStreamCallback callbackStream)
        {
            // DATA SEGMENT STORED IN FILESYSTEM WITH FILESTREAM
            if (IsFileStreamEnabled())
            {
                try
                {
                    string pathName = string.Empty;

                    using (IDbCommand command = CreateCommand())
                    {
                        DbParameterCollection parameters = CreateDbParameters();
                        command.CommandText = "SELECT [SIZE],[HASH],[FSDATA].PathName(),GET_FILESTREAM_TRANSACTION_CONTEXT() FROM DOCUMENTREVISIONCONTENT WHERE ID = @CID";
                        parameters.AddWithValue("CID", contentItemID);
                        parameters.AssociateToCommand(command);

                        using (IDataReader dr = command.ExecuteReader())
                        {
                            // A NULL PathName() means FSData holds no file, so the Data column is
                            // used instead.
                            if (dr.Read() && !dr.IsDBNull(2))
                            {
                                // A NULL Size, as left by an unfinished chunked upload, makes
                                // Convert.ToInt32 throw. The catch below wraps that error in
                                // InvalidOperationException.
                                int expectedSize = Convert.ToInt32(dr[0]);
                                pathName = dr.GetString(2);

                                if (!string.IsNullOrEmpty(pathName))
                                {
                                    byte[] transactionContext = dr.GetValue(3) as byte[];
                                    // expectedSize caps the bytes streamed, so a FILESTREAM file
                                    // longer than the recorded Size is cut off at Size.
                                    this.ReadFileStreamCore(pathName, expectedSize, transactionContext, callbackStream);
                                    return;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string logMessage = string.Format("Failed to read FILESTREAM for '{0}'", contentItemID);
                    WriteLog(logMessage, LogPriority.Warning);
                    throw new InvalidOperationException(logMessage, ex);
                }
            }

            try
            {
                // The 120 timeout covers reading a possibly large Data value and is reset in
                // finally.
                SetCommandTimeout(120);
                using (IDbCommand cmd = CreateCommand())
                {
                    DbParameterCollection p = CreateDbParameters();
                    cmd.CommandType = CommandType.Text;
                    IDbDataParameter cntIDParameter = p.AddWithValue("@contentItemID", contentItemID);
                    p.AssociateToCommand(cmd);
                    cmd.CommandText = string.Format(
                        " SELECT [SIZE],[HASH],[DATA],NULL FROM DOCUMENTREVISIONCONTENT WHERE " +
                        "ID = {0} ", cntIDParameter.ParameterName);

                    // Offset 0 and count -1 are passed for main content, and the query's column
                    // order (size, hash, data) is the shape ReadDataAndWriteIntoCallbackStream is
                    // given. A false result means no row matched.
                    if (!ReadDataAndWriteIntoCallbackStream(cmd, callbackStream, Logger, 0, -1))
                    {
                        throw new InvalidOperationException(string.Format("No content item found for ID = {0}", contentItemID));
                    }
                }
            }
            finally
            {
                ResetCommandTimeout();
            }
        }

        /// <summary>
        /// Streams one supplementary data row, by its own ID, to callbackStream starting at
        /// nStartOffset for nCount bytes. It opens its own SqlConnection from the ambient
        /// transaction's connection string instead of using CreateCommand. The column list mirrors
        /// the main-content read, with DATALENGTH in the size slot and NULL for the hash.
        /// </summary>
        protected override void CopyContentDataFromDatabaseToStream(DbContentDataItem cdi, IContentStreamCallback callbackStream, int nStartOffset, int nCount)
        {
            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(Util.TransactionManager.AmbientTransactionProperties.ConnectionString))
            {
                cn.Open();
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(string.Empty, cn))
                {
                    cmd.CommandType = CommandType.Text;
                    System.Data.SqlClient.SqlParameter cdIDParameter = cmd.Parameters.AddWithValue("@contentDataItemID", cdi.ID);
                    cmd.CommandText = string.Format(" SELECT DATALENGTH([DATA]),NULL,[DATA] FROM DocumentRevisionContentData WHERE ID = {0} ", cdIDParameter.ParameterName);

                    if (!ReadDataAndWriteIntoCallbackStream(cmd, callbackStream, Logger, nStartOffset, nCount))
                    {
                        throw new InvalidOperationException(string.Format("No content item found for ID = {0} and data type = {1}", cdi.ContentItemID, cdi.ContentDataType));
                    }
                }
                cn.Close();
            }
        }

        /// <summary>
        /// Removes one content item in dependency order: the link for this revision, then index
        /// rows, then supplementary data, and finally the content row itself. The content row is
        /// deleted by ID alone, whatever other links it has.
        /// </summary>
        protected override void DeleteContentCore(string revisionID, string contentID)
        {
            DbParameterCollection p = CreateDbParameters();

            string sql = " DELETE FROM LnkDocumentRevisionContent WHERE DocumentRevisionID = @p0 " +
                 "AND DocumentRevisionContentID = @p1; " +

                 "DELETE FROM DocumentRevisionContentIndex WHERE DocumentRevisionContentID = @p1; " +
                 "DELETE FROM DocumentRevisionContentData WHERE DocumentRevisionContentID = @p1; " +
                 "DELETE FROM DocumentRevisionContent WHERE ID = @p1;";

            p = CreateDbParameters();
            p.AddWithValue("p0", revisionID);
            p.AddWithValue("p1", contentID);
            ExecuteNonQuery(CommandType.Text, sql, p);
        }

        /// <summary>
        /// Deletes one supplementary data row type for a content item. MainContent is refused with
        /// InvalidOperationException after the parameters are built but before any SQL runs.
        /// </summary>
        protected override void DeleteContentDataCore(string contentID, ContentDataType contentDataType)
        {
            DbParameterCollection p = CreateDbParameters();

            p.AddWithValue("p1", contentID);
            p.AddWithValue("p2", (int)contentDataType);

            if (contentDataType == ContentDataType.MainContent)
            {
                throw new InvalidOperationException("Main content is not a suplementary content and could not be deleteted here");
            }

            string sql = " DELETE FROM DocumentRevisionContentData " +
                " WHERE DocumentRevisionContentID = " + Util.Var("p1") + " AND DOCUMENTREVISIONCONTENTDATATYPE = " + Util.Var("p2");

            ExecuteNonQuery(CommandType.Text, sql, p);
        }

        /// <summary>
        /// Loads content metadata. With a revisionID the query joins the link table, so a content
        /// not linked to that revision yields no row and RevisionID is filled from the link.
        /// Without one, RevisionID reads the NULL column. Any result count other than one returns
        /// null.
        /// </summary>
        protected override ContentItem GetContentItemCore(string contentID, string revisionID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("p0", contentID);

            string sql;
            if (!string.IsNullOrEmpty(revisionID))
            {
                parameters.AddWithValue("p1", revisionID);
                sql = " SELECT ID,[Filename],[Hash],ContentType,[Size], [LocationName], [StreamPath],LRC.DocumentRevisionID " +
                    " FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC " +
                    " WHERE ID = @p0 AND LRC.DocumentRevisionID = @p1 AND LRC.DocumentRevisionContentID = DC.ID";
            }
            else
            {
                sql = " SELECT ID,[Filename],[Hash],ContentType,[Size], [LocationName], [StreamPath],NULL " +
                    " FROM DocumentRevisionContent WHERE ID = @p0";
            }

            List<ContentItem> cis = this.QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return new ContentItem
                {
                    ID = Util.GetIDAsString(dataReader, 0),
                    Name = Util.GetString(dataReader, 1, string.Empty),
                    Hash = Util.GetString(dataReader, 2, string.Empty),
                    ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Null),
                    Size = Util.GetLong(dataReader, 4, -1),
                    LocationName = Util.GetString(dataReader, 5, string.Empty),
                    RelativeStreamPath = Util.GetString(dataReader, 6, string.Empty),
                    RevisionID = Util.GetIDAsString(dataReader, 7)
                };
            }, parameters).ToList();

            if (cis.Count != 1)
            {
                return null;
            }

            return cis[0];
        }

        /// <summary>
        /// Gets the length of the content item.
        /// </summary>
        /// <param name="contentId">The content id.</param>
        /// <param name="contentDataType">Type of the content data.</param>
        /// <returns>
        /// The content length.
        /// </returns>
        protected override long GetContentItemLengthCore(int contentId, ContentDataType contentDataType)
        {
            // A row with no stored bytes yields 0 through ISNULL. If the scalar itself comes back
            // null because no row matched, Convert.ToInt64 also returns 0, so a missing item and
            // empty content look alike.
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter contentIdParameter = parameters.AddWithValue("p0", contentId);
            object sizeValue = 0;

            // Main content length is measured from FSData when FILESTREAM is enabled and from Data
            // otherwise, regardless of which column actually holds the bytes for that row.
            if (contentDataType == ContentDataType.MainContent)
            {
                if (IsFileStreamEnabled())
                {
                    sizeValue = ExecuteScalar(CommandType.Text, "SELECT ISNULL(DATALENGTH(FSData),0) FROM DocumentRevisionContent WHERE ID = " + contentIdParameter.ParameterName + " ", parameters);
                }
                else
                {
                    sizeValue = ExecuteScalar(CommandType.Text, "SELECT ISNULL(DATALENGTH(Data),0) FROM DocumentRevisionContent WHERE ID = " + contentIdParameter.ParameterName + " ", parameters);
                }
            }
            else
            {
                IDbDataParameter contentDataTypeParameter = parameters.AddWithValue("type", (int)contentDataType);
                sizeValue = ExecuteScalar(CommandType.Text, "SELECT ISNULL(DATALENGTH(Data),0) FROM DOCUMENTREVISIONCONTENTDATA WHERE DocumentRevisionContentID=" + contentIdParameter.ParameterName + " AND DOCUMENTREVISIONCONTENTDATATYPE=" + contentDataTypeParameter.ParameterName, parameters);
            }

            return Convert.ToInt64(sizeValue);
        }

        /// <summary>
        /// Joins a content row, its revision links and one data row of the given type. Name gets
        /// the type appended: a Filename of "report.pdf" with GetText becomes "report.pdf.GetText".
        /// Size is not set. A content linked to two revisions produces two rows, and anything but
        /// exactly one row returns null.
        /// </summary>
        protected override ContentItem GetContentItemDataCore(string mainContentID, ContentDataType contentDatatype)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("p0", mainContentID);
            parameters.AddWithValue("p1", contentDatatype);
            string sql = " SELECT DC.ID, " +
                                    "   [Filename], " +
                                    "   DCD.[Hash], " +
                                    "   ContentType, " +
                                    "   DCD.DocumentRevisionContentDataType, " +
                                    "   DCD.[LocationName],  " +
                                    "   DCD.[StreamPath], " +
                                    "   LRC.DocumentRevisionID " +
                                   "   FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC, DocumentRevisionContentData DCD " +
                                   "  WHERE DC.ID = @p0 " +
                                   "  AND DCD.DocumentRevisionContentDataType = @p1 " +
                                   "  AND LRC.DocumentRevisionContentID = DC.ID " +
                                   "  AND DCD.DocumentRevisionContentID = DC.ID ";

            List<ContentItem> cis = QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return new ContentItem()
                {
                    ID = Util.GetIDAsString(dataReader, 0),
                    Name = string.Format("{0}.{1}", Util.GetString(dataReader, 1, string.Empty), contentDatatype.ToString()),
                    Hash = Util.GetString(dataReader, 2, string.Empty),
                    ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Null),
                    ContentDataType = Util.GetEnumValue<ContentDataType>(dataReader, 4, ContentDataType.GetText),
                    LocationName = Util.GetString(dataReader, 5, string.Empty),
                    RelativeStreamPath = Util.GetString(dataReader, 6, string.Empty),
                    RevisionID = Util.GetIDAsString(dataReader, 7)
                };
            }, parameters).ToList();

            if (cis.Count != 1)
            {
                return null;
            }

            return cis[0];
        }

        /// <summary>
        /// Lists the main content items linked to a revision. Each item is marked MainContent and
        /// carries the revisionID passed in rather than a value read from the row.
        /// </summary>
        protected override List<ContentItem> GetContentItemsForRevisionCore(string revisionID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("p0", revisionID);
            string sql = " SELECT ID,[Filename],[Hash],ContentType,[Size], [LocationName], [StreamPath] " +
                            " FROM DocumentRevisionContent DC, LnkDocumentRevisionContent LRC " +
                            " WHERE LRC.DocumentRevisionID = @p0 AND LRC.DocumentRevisionContentID = DC.ID;";

            return this.QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return new ContentItem()
                {
                    ID = Util.GetIDAsString(dataReader, 0),
                    Name = Util.GetString(dataReader, 1, string.Empty),
                    Hash = Util.GetString(dataReader, 2, string.Empty),
                    ContentType = Util.GetEnumValue<ContentType>(dataReader, 3, ContentType.Null),
                    ContentDataType = ContentDataType.MainContent,
                    Size = Util.GetLong(dataReader, 4, -1),
                    LocationName = Util.GetString(dataReader, 5, string.Empty),
                    RelativeStreamPath = Util.GetString(dataReader, 6, string.Empty),
                    RevisionID = revisionID
                };
            }, parameters).ToList();
        }

        /// <summary>
        /// Lists every supplementary data row of a content item. Size is DATALENGTH(Data),
        /// defaulting to 0, and LocationName and StreamPath are trimmed of surrounding whitespace.
        /// </summary>
        protected override List<DbContentDataItem> GetContentDataItems(string contentID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("p0", contentID);
            string sql = " SELECT ID,[Hash],DATALENGTH([Data]), [LocationName], [StreamPath], DOCUMENTREVISIONCONTENTDATATYPE " +
                         " FROM DOCUMENTREVISIONCONTENTDATA WHERE DocumentRevisionContentID=@p0";

            return this.QueryWithRowMapperDelegate(CommandType.Text, sql, delegate (IDataReader dataReader, int rowNum)
            {
                return new DbContentDataItem()
                {
                    ID = Util.GetIDAsString(dataReader, 0),
                    Hash = Util.GetString(dataReader, 1, string.Empty),
                    Size = Util.GetLong(dataReader, 2, 0),
                    LocationName = Util.GetString(dataReader, 3, string.Empty).Trim(),
                    RelativeStreamPath = Util.GetString(dataReader, 4, string.Empty).Trim(),
                    ContentDataType = Util.GetEnumValue<ContentDataType>(dataReader, 5, ContentDataType.MainContent),
                    ContentItemID = contentID
                };
            }, parameters).ToList();
        }

        /// <summary>
        /// The result is cached as the string "TRUE" or "FALSE" under a key that includes the
        /// repository name, so the schema probe runs only when that key is missing from the cache.
        /// </summary>
        protected override bool IsFileStreamEnabled()
        {
            // Check the cache first
            string configKeyName = string.Format("Key_FILESTREAM_{0}", Util.RepositoryName);
            string fileStreamEnabled = this.Cache.Get<string>(configKeyName);

            if (fileStreamEnabled == null)
            {
                // Not in the cache, so ask the server
                if (Convert.ToInt32(this.ExecuteScalar(CommandType.Text, "SELECT 1 FROM sys.columns where object_id = OBJECT_ID('DocumentRevisionContent') AND [Name]='FSData'")) == 1)
                {
                    fileStreamEnabled = "TRUE";
                }
                else
                {
                    fileStreamEnabled = "FALSE";
                }

                Cache.Add(configKeyName, fileStreamEnabled);
            }

            return fileStreamEnabled.Equals("TRUE");
        }

        /// <summary>
        /// Recomputes three flags on one revision with a single batch: HasRedlines counts linked
        /// data rows of type 2, HasHotspots counts type 3, and HasRendition counts linked content
        /// of ContentType 3. An invalid ID throws ArgumentNullException.
        /// </summary>
        protected override void UpdateDocumentContentFlags(string revisionID)
        {
            if (!Validator.IsValidID(revisionID))
            {
                throw new ArgumentNullException("revisionID");
            }

            // The ID is formatted into the SQL as an integer literal; if it passes validation but
            // is not numeric, Convert.ToInt32 throws before any SQL runs.
            int RevisionNumericID = Convert.ToInt32(revisionID);
            StringBuilder sql = new StringBuilder();

            // AppendFormat with an empty argument array simply appends the literal text.
            sql.AppendFormat("UPDATE DocumentRevision SET HasRedlines=", new object[0]);
            sql.AppendFormat("(SELECT COUNT(DocumentRevisionContentDataType) FROM DocumentRevisionContentData JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContentData.DocumentRevisionContentID WHERE LnkDocumentRevisionContent.DocumentRevisionID={0} AND DocumentRevisionContentData.DocumentRevisionContentDataType=2) ", RevisionNumericID);
            sql.AppendFormat(" WHERE DocumentRevision.ID={0};", RevisionNumericID);

            sql.AppendFormat("UPDATE DocumentRevision SET HasHotspots=", new object[0]);
            sql.AppendFormat("(SELECT COUNT(DocumentRevisionContentDataType) FROM DocumentRevisionContentData JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContentData.DocumentRevisionContentID WHERE LnkDocumentRevisionContent.DocumentRevisionID={0} AND DocumentRevisionContentData.DocumentRevisionContentDataType=3) ", RevisionNumericID);
            sql.AppendFormat(" WHERE DocumentRevision.ID={0};", RevisionNumericID);

            sql.AppendFormat("UPDATE DocumentRevision SET HasRendition=", new object[0]);
            sql.AppendFormat("(SELECT COUNT(ContentType) FROM DocumentRevisionContent JOIN LnkDocumentRevisionContent ON LnkDocumentRevisionContent.DocumentRevisionContentID=DocumentRevisionContent.ID WHERE LnkDocumentRevisionContent.DocumentRevisionID={0} AND DocumentRevisionContent.ContentType=3) ", RevisionNumericID);
            sql.AppendFormat(" WHERE DocumentRevision.ID={0};", RevisionNumericID);

            this.ExecuteNonQuery(CommandType.Text, sql.ToString());
        }

        /// <summary>
        /// Returns the byte length of one supplementary data row as an int. No matching row, or a
        /// NULL Data value, returns 0.
        /// </summary>
        protected override int GetSizeOfContentDataItemCore(string contentId, ContentDataType contentDataType)
        {
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter contentIdParameter = parameters.AddWithValue("contentId", contentId);
            IDbDataParameter contentDataTypeParameter = parameters.AddWithValue("contentDataType", (int)contentDataType);

            string sql = "SELECT DATALENGTH(Data) FROM DOCUMENTREVISIONCONTENTDATA WHERE DocumentRevisionContentID = " + contentIdParameter.ParameterName + " AND DocumentRevisionContentDataType=" + contentDataTypeParameter.ParameterName;
            object size = this.ExecuteScalar(CommandType.Text, sql, parameters);
            if (size == null || size == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt32(size);
        }
    }
}
