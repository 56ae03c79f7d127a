/*
 * Stores and reads the files of document revisions in a relational database. Writing first makes
 * sure the revision exists, finds or creates its content item of the requested kind, then either
 * pushes the file's bytes in (one stream write, or 1 MiB chunks checked with MD5) or records a
 * relative path into a content location, and ends by refreshing the revision's content flags.
 * Reading goes the other way: an item with both a stream path and a location name is read from a
 * file or a stream-service blob, anything else is copied out of the database. Database-specific
 * SQL sits in the abstract Core methods, and a static buffer pool keyed by size is shared across
 * instances and threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Content
{
    /// <summary>
    /// Document content storage common to all databases. A content item is one file of a
    /// revision (its native file, a rendition or a hybrid part); it is either held in the database
    /// (uploaded in chunks, or through FILESTREAM where the database offers it) or referenced in a
    /// content location by a relative stream path. Content data items (thumbnail, redlines, ...)
    /// hang off a content item. The SQL that differs per database is in the subclasses.
    /// </summary>
    public abstract class DbContentDao : RelationalBaseDao, IContentDao
    {
        /// <summary>Size of the chunks content is uploaded and read in.</summary>
        protected const int LARGE_BUFFER = 1024 * 1024;

        /// <summary>
        /// Static, so every DAO instance and every thread draws from one pool; a concurrent bag per
        /// buffer length lets GetBuffer and ReturnBuffer run together without locks.
        /// </summary>
        private static readonly ConcurrentDictionary<int, ConcurrentBag<byte[]>> _buffers = new ConcurrentDictionary<int, ConcurrentBag<byte[]>>();

        #region abstract members

        /// <summary>
        /// Subclasses give these their database's SQL; the public methods below fix the order in
        /// which they are called.
        /// </summary>
        protected abstract void EnsureDocumentRevisionExists(string documentID, string revisionID);
        protected abstract string CreateRevisionContentItemCore(string documentID, string revisionID, ContentType contentType, string revisionName);
        protected abstract void UpdateContentItemCore_RemoveBinaryContent(int contentItemId, string locationName, ContentDataType contentDataType);
        protected abstract void UpdateExistingContentDataItemCore_UploadContent(int contentItemId, ContentDataType contentDataType, string hash, byte[] content, int actualSize);
        protected abstract void WriteFileStreamFromSourceCore(string contentID, string sourceFile, bool clearStreamPath, bool removeIndexData);
        protected abstract void ReadFileStreamCore(string sourceFile, int expectedSize, byte[] txContext, IContentStreamCallback callbackStream);
        protected abstract void WriteFirstContentChunkCore(string contentitemID, byte[] dataChunk, int size, bool removeIndexData);
        protected abstract void AppendContentChunkCore(string contentitemID, byte[] dataChunk, int size);
        protected abstract void FinalizeContentItemAfterLastChuckCore(string contentID, string chkSum, bool clearStreamPath);
        protected abstract void UpdateContentItemFileNameCore(string contentID, string revisionName);
        protected abstract void UpdateRevisionFileSizeCore(string revisionID, long fileSize);
        protected abstract void UpdateReferenceToExternalContentCore(string contentID, ContentLocation contentLocation, string RelativePath, long fileSize);
        protected abstract void UpdateContentIndexForContentItemCore(string contentItemID, char[] utf8);
        protected abstract void UpdateContentDataForDocumentRevisionCore(string contentItemID, byte[] data, ContentDataType contentDataType);
        protected abstract List<string> GetUnindexedDocumentsCore();
        protected abstract List<string> GetDocumentsWithoutContentDataCore(ContentDataType contentDataType);
        protected abstract void CopyContentFromDatabaseToStream(string contentItemID, IContentStreamCallback callbackStream);
        protected abstract void CopyContentDataFromDatabaseToStream(DbContentDataItem cdi, IContentStreamCallback callbackStream, int nStartOffset, int nCount);
        protected abstract void DeleteContentCore(string revisionID, string contentID);
        protected abstract void DeleteContentDataCore(string contentID, ContentDataType contentDataType);
        protected abstract ContentItem GetContentItemCore(string contentID, string revisionID);
        protected abstract long GetContentItemLengthCore(int contentId, ContentDataType contentDataType);
        protected abstract ContentItem GetContentItemDataCore(string mainContentID, ContentDataType contentDatatype);
        protected abstract List<ContentItem> GetContentItemsForRevisionCore(string revisionID);
        protected abstract List<DbContentDataItem> GetContentDataItems(string contentID);
        protected abstract bool IsFileStreamEnabled();
        protected abstract void UpdateDocumentContentFlags(string revisionID);
        protected abstract int GetSizeOfContentDataItemCore(string contentId, ContentDataType contentDataType);

        #endregion

        protected DbContentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        #region buffers

        /// <summary>
        /// A byte buffer of the given size, reused from earlier calls where one was returned.
        /// </summary>
        public static byte[] GetBuffer(ILogger logger, int size)
        {
            // A length never returned before, or a bag whose buffers are all taken, falls through
            // to a fresh array; the caller owns the buffer until it hands it back.
            ConcurrentBag<byte[]> bag;
            byte[] buffer;
            if (_buffers.TryGetValue(size, out bag) && bag.TryTake(out buffer))
            {
                return buffer;
            }

            // A new array does not enter the pool here, only when ReturnBuffer later receives it.
            return new byte[size];
        }

        public static void ReturnBuffer(byte[] buffer)
        {
            // A buffer is filed under its own length, so a request for LARGE_BUFFER only ever gets
            // back arrays of exactly 1,048,576 bytes; their old contents are not cleared, and
            // callers use only the byte count they just read.
            if (buffer != null)
            {
                _buffers.GetOrAdd(buffer.Length, s => new ConcurrentBag<byte[]>()).Add(buffer);
            }
        }

        /// <summary>
        /// Runs a command that returns one row laid out as size, hash, data and writes the data,
        /// from the start offset and at most count bytes (all of it for count -1), to the callback
        /// in chunks. Returns false when no row is read.
        /// </summary>
        protected static bool ReadDataAndWriteIntoCallbackStream(IDbCommand cmd, IContentStreamCallback callbackStream, ILogger logger, int startOffset, int count)
        {
            // Sequential access streams the data column through GetBytes instead of loading the
            // whole value into memory.
            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
            {
                if (!reader.Read())
                {
                    return false;
                }

                // A row whose data is null still counts as found, so the method returns true with
                // nothing written.
                if (reader.IsDBNull(2))
                {
                    return true;
                }

                byte[] buffer = GetBuffer(logger, LARGE_BUFFER);
                try
                {
                    // A negative start is read from 0; a count of -1 makes the limit unbounded, so
                    // the loop stops only when GetBytes returns 0 at the end of the data.
                    long offset = Math.Max(0, startOffset);
                    long left = count < 0 ? long.MaxValue : count;
                    long read;
                    // Example: start 10 and count 3,000,000 read 1,048,576, then 1,048,576, then
                    // the remaining 902,848 bytes; the int cast cannot overflow because the
                    // request never exceeds the buffer length.
                    while (left > 0 && (read = reader.GetBytes(2, offset, buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
                    {
                        callbackStream.Write(buffer, 0, (int)read);
                        offset += read;
                        left -= read;
                    }
                }
                finally
                {
                    // Returned in finally so an exception thrown by the callback still gives the
                    // buffer back to the pool.
                    ReturnBuffer(buffer);
                }

                return true;
            }
        }

        #endregion

        #region upload content

        public string UploadDocumentRenditionFromFile(string documentID, string revisionID, string revisionName, string sourceFile)
        {
            return UploadContentFromFile(documentID, revisionID, revisionName, sourceFile, ContentType.Rendition, null);
        }

        public string UploadDocumentRevisionContentFromFile(string documentID, string revisionID, string revisionName, string sourceFile)
        {
            return UploadContentFromFile(documentID, revisionID, revisionName, sourceFile, ContentType.RevisionContent, null);
        }

        /// <summary>
        /// A revision has one item per hybrid part, told apart by file name.
        /// </summary>
        public string UploadDocumentHybridPartContentFromFile(string documentID, string revisionID, string revisionName, string sourceFile)
        {
            // Passing the revision name as part name makes EnsureContentItem reuse only the hybrid
            // item of that name, ignoring case, and leave the revision's other parts untouched.
            return UploadContentFromFile(documentID, revisionID, revisionName, sourceFile, ContentType.HybridPart, revisionName);
        }

        private string UploadContentFromFile(string documentID, string revisionID, string revisionName, string sourceFile, ContentType contentType, string partName)
        {
            // The revision must exist before an item can be created for it, and the item ID is
            // what every later Core call works on.
            EnsureDocumentRevisionExists(documentID, revisionID);
            string contentID = EnsureContentItem(documentID, revisionID, revisionName, contentType, partName);

            var fileInfo = new FileInfo(sourceFile);
            // With the database's file stream the whole file goes in one call; otherwise it is
            // sent in chunks with a checksum.
            if (IsFileStreamEnabled())
            {
                // Both flags are true, as they are for the first chunk and the finalizing call of
                // the chunked path, so either path asks the subclass for the same clearing.
                WriteFileStreamFromSourceCore(contentID, sourceFile, true, true);
            }
            else
            {
                WriteContentInChunks(contentID, sourceFile);
            }

            // The item's file name is set on every upload, also when an existing item was reused.
            UpdateContentItemFileNameCore(contentID, revisionName);
            if (contentType == ContentType.RevisionContent)
            {
                // Only native content sets the revision's file size; renditions and hybrid parts
                // leave it as it was.
                UpdateRevisionFileSizeCore(revisionID, fileInfo.Length);
            }
            // Flags are refreshed last, once the item, its bytes and the size are in place.
            UpdateDocumentContentFlags(revisionID);
            return contentID;
        }

        /// <summary>
        /// The first chunk replaces what the item held before; the checksum of the whole file is
        /// stored with the last one.
        /// </summary>
        private void WriteContentInChunks(string contentID, string sourceFile)
        {
            byte[] buffer = GetBuffer(Logger, LARGE_BUFFER);
            try
            {
                using (var source = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var md5 = System.Security.Cryptography.MD5.Create())
                {
                    // The first read is written even when it returns 0, so an empty file still
                    // replaces the old content with an empty chunk and stores the checksum of no
                    // data.
                    int read = source.Read(buffer, 0, buffer.Length);
                    WriteFirstContentChunkCore(contentID, buffer, read, true);
                    // The hash is fed exactly the bytes that were written, so the stored checksum
                    // matches the stored content.
                    md5.TransformBlock(buffer, 0, read, null, 0);

                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        AppendContentChunkCore(contentID, buffer, read);
                        md5.TransformBlock(buffer, 0, read, null, 0);
                    }

                    // A zero-length final block closes the hash without adding bytes; md5.Hash can
                    // only be read after this.
                    md5.TransformFinalBlock(buffer, 0, 0);
                    // Bytes 0x0A and 0xFF format as "0A-FF" and become "0AFF", so the 16-byte MD5
                    // is stored as 32 upper-case hex characters.
                    FinalizeContentItemAfterLastChuckCore(contentID, BitConverter.ToString(md5.Hash).Replace("-", string.Empty), true);
                }
            }
            finally
            {
                ReturnBuffer(buffer);
            }
        }

        /// <summary>
        /// The existing item of that kind (and part name) of the revision, or a new one.
        /// </summary>
        private string EnsureContentItem(string documentID, string revisionID, string revisionName, ContentType contentType, string partName)
        {
            // With a null part name any item of the kind matches and the first one listed wins;
            // for hybrid parts the name has to match too, ignoring case.
            var existing = GetContentItemsForRevisionCore(revisionID)
                .FirstOrDefault(ci => ci.ContentType == contentType
                    && (partName == null || string.Equals(ci.Name, partName, StringComparison.OrdinalIgnoreCase)));

            // A new item is created with the revision name, which is also the part name for hybrid
            // parts.
            return existing != null ? existing.ID : CreateRevisionContentItemCore(documentID, revisionID, contentType, revisionName);
        }

        #endregion

        #region update content reference

        public string UpdateDocumentRevisionContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath)
        {
            return UpdateContentReference(documentID, revisionID, revisionName, contentLocation, relativePath, ContentType.RevisionContent, null);
        }

        public string UpdateDocumentRenditionContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath)
        {
            return UpdateContentReference(documentID, revisionID, revisionName, contentLocation, relativePath, ContentType.Rendition, null);
        }

        public string UpdateHybridPartContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath)
        {
            return UpdateContentReference(documentID, revisionID, revisionName, contentLocation, relativePath, ContentType.HybridPart, revisionName);
        }

        /// <summary>
        /// Points the item at a file in a content location instead of holding its bytes. The size
        /// is that of the file when it can be reached from here, else 0.
        /// </summary>
        private string UpdateContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath, ContentType contentType, string partName)
        {
            EnsureDocumentRevisionExists(documentID, revisionID);
            string contentID = EnsureContentItem(documentID, revisionID, revisionName, contentType, partName);

            // The size stays 0 when the path is empty or the file cannot be found from this
            // server.
            long fileSize = 0;
            // When no root is known the relative path comes back on its own, and File.Exists then
            // resolves it against the process's current directory.
            string fullPath = GetExternalPath(contentLocation, relativePath);
            if (!string.IsNullOrEmpty(fullPath) && File.Exists(fullPath))
            {
                fileSize = new FileInfo(fullPath).Length;
            }

            // The reference is stored even when the file was not found, with size 0.
            UpdateReferenceToExternalContentCore(contentID, contentLocation, relativePath, fileSize);
            UpdateContentItemFileNameCore(contentID, revisionName);
            if (contentType == ContentType.RevisionContent)
            {
                // For native content the revision's size is set to this value, 0 included.
                UpdateRevisionFileSizeCore(revisionID, fileSize);
            }
            UpdateDocumentContentFlags(revisionID);
            return contentID;
        }

        #endregion

        #region delete content

        public void DeleteAllContentForRevision(string revisionID)
        {
            // Each item is deleted by its own call; the flags are refreshed once, after the loop.
            foreach (var ci in GetContentItemsForRevisionCore(revisionID))
            {
                DeleteContentCore(revisionID, ci.ID);
            }
            UpdateDocumentContentFlags(revisionID);
        }

        /// <summary>
        /// The native file and its hybrid parts; renditions stay.
        /// </summary>
        public void DeleteAllNativeContent(string revisionID)
        {
            foreach (var ci in GetContentItemsForRevisionCore(revisionID).Where(c => c.ContentType != ContentType.Rendition))
            {
                DeleteContentCore(revisionID, ci.ID);
            }
            UpdateDocumentContentFlags(revisionID);
        }

        public void DeleteMainRevisionContent(string documentID, string revisionID)
        {
            // Only the native item goes; renditions and hybrid parts stay.
            foreach (var ci in GetContentItemsForRevisionCore(revisionID).Where(c => c.ContentType == ContentType.RevisionContent))
            {
                DeleteContentCore(revisionID, ci.ID);
            }
            UpdateDocumentContentFlags(revisionID);
        }

        public void DeleteHybridPart(string documentID, string revisionID, String partName)
        {
            // Part names match ignoring case; a null part name matches only items whose name is
            // null.
            foreach (var ci in GetContentItemsForRevisionCore(revisionID)
                .Where(c => c.ContentType == ContentType.HybridPart && string.Equals(c.Name, partName, StringComparison.OrdinalIgnoreCase)))
            {
                DeleteContentCore(revisionID, ci.ID);
            }
            UpdateDocumentContentFlags(revisionID);
        }

        public void UpdateRevisionContentData(string cid, byte[] data, ContentDataType contentDataType)
        {
            // The data is written first; the flags are then refreshed for the revision the item
            // belongs to.
            UpdateContentDataForDocumentRevisionCore(cid, data, contentDataType);
            UpdateContentFlagsForContentItem(cid);
        }

        public void UpdateRevisionContentThumbnail(string cid, byte[] data)
        {
            UpdateRevisionContentData(cid, data, ContentDataType.Thumbnail);
        }

        /// <summary>
        /// The data of that kind of the revision's native content item.
        /// </summary>
        public void DeleteRevisionContentData(string documentID, string revisionID, ContentDataType contentDataType)
        {
            // Only the native item's data of this kind is removed; rendition and hybrid data are
            // left.
            foreach (var ci in GetContentItemsForRevisionCore(revisionID).Where(c => c.ContentType == ContentType.RevisionContent))
            {
                DeleteContentDataCore(ci.ID, contentDataType);
            }
            UpdateDocumentContentFlags(revisionID);
        }

        public void DeleteRevisionContentData(string contentItemId, ContentDataType contentDataType)
        {
            DeleteContentDataCore(contentItemId, contentDataType);
            UpdateContentFlagsForContentItem(contentItemId);
        }

        private void UpdateContentFlagsForContentItem(string contentItemId)
        {
            // The ID has to be numeric, or Convert.ToInt32 throws FormatException; an item with no
            // link to a revision gives -1 and leaves every flag as it is.
            int revisionID = GetContentRevisionId(Convert.ToInt32(contentItemId));
            if (revisionID > 0)
            {
                UpdateDocumentContentFlags(revisionID.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Moves the item's main content and its data items to the location: their bytes are
        /// dropped from the database and the stream path they already have is kept. Returns the
        /// location name of each moved content data type.
        /// </summary>
        public Dictionary<ContentDataType, string> UpdateExistingContentItem_ChangeContentItemSource(ContentLocation location, int contentItemId, bool useMeridianStreams)
        {
            var moved = new Dictionary<ContentDataType, string>();
            // A null location stores a null location name.
            string locationName = location != null ? location.Name : null;

            // Main content is always moved, whatever the flag says.
            UpdateContentItemCore_RemoveBinaryContent(contentItemId, locationName, ContentDataType.MainContent);
            moved[ContentDataType.MainContent] = locationName;

            // Without this flag the data items keep their bytes in the database and only main
            // content shows up in the result.
            if (useMeridianStreams)
            {
                foreach (var cdi in GetContentDataItems(contentItemId.ToString()))
                {
                    UpdateContentItemCore_RemoveBinaryContent(contentItemId, locationName, cdi.ContentDataType);
                    // Each data type is a key once, so a repeated type overwrites its entry with
                    // the same name.
                    moved[cdi.ContentDataType] = locationName;
                }
            }

            return moved;
        }

        public int GetImportSourceIdFromContentItem(Int32 contentItemId)
        {
            DbParameterCollection p = CreateDbParameters();
            // The value goes in as a parameter; only its generated name is joined into the SQL
            // text.
            string cid = p.AddWithValue(Util.Var("cid"), contentItemId).ParameterName;

            object result = ExecuteScalar(CommandType.Text,
                "SELECT D.ImportSourceID FROM Document D, DocumentRevision DR, LnkDocumentRevisionContent L " +
                "WHERE L.DocumentRevisionContentID = " + cid + " AND DR.ID = L.DocumentRevisionID AND D.ID = DR.DocumentID", p);

            // -1 when the item has no revision link or the document's import source is null.
            return result == null || result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        public List<int> GetDocumentContentItemsWithStreamPath(Boolean excludeItemsUsingDatabaseContent, Boolean excludeItemsUsingTheMeridianStream)
        {
            string sql = "SELECT ID FROM DocumentRevisionContent WHERE StreamPath IS NOT NULL";
            // With both exclusions set the query asks for LocationName IS NOT NULL AND IS NULL,
            // which matches no row and returns an empty list.
            if (excludeItemsUsingDatabaseContent)
            {
                sql += " AND LocationName IS NOT NULL";
            }
            if (excludeItemsUsingTheMeridianStream)
            {
                sql += " AND LocationName IS NULL";
            }

            return QueryWithRowMapperDelegate(CommandType.Text, sql, (reader, rowNum) => Util.GetInt32(reader, 0, -1)).ToList();
        }

        public void UpdateContentIndexForContentItem(String contentItemID, Char[] utf8)
        {
            UpdateContentIndexForContentItemCore(contentItemID, utf8);
        }

        public List<String> GetUnindexedDocuments()
        {
            return GetUnindexedDocumentsCore();
        }

        public List<String> GetDocumentsWithoutContentData(ContentDataType contentDataType)
        {
            return GetDocumentsWithoutContentDataCore(contentDataType);
        }

        /// <summary>
        /// Content held in the database is copied from there; referenced content is read from
        /// its file in the location (through the stream service for blobs). Returns false when
        /// the item does not exist.
        /// </summary>
        public bool WriteDocumentMainContentIntoStream(String contentItemID, ContentLocation location, IContentStreamCallback callbackStream)
        {
            // Looked up by ID alone; no revision is given.
            ContentItem ci = GetContentItemCore(contentItemID, null);
            if (ci == null)
            {
                return false;
            }

            // Both a stream path and a location name are needed to read from a file; an item with
            // a path but no location name is read from the database.
            if (string.IsNullOrEmpty(ci.RelativeStreamPath) || string.IsNullOrEmpty(ci.LocationName))
            {
                CopyContentFromDatabaseToStream(contentItemID, callbackStream);
                return true;
            }

            // Main content is always sent whole, from offset 0 with no limit.
            CopyExternalFileToStream(location, ci.RelativeStreamPath, ci.Size, callbackStream, 0, -1);
            return true;
        }

        public bool WriteDocumentContentDataIntoStream(DbContentDataItem contentDataItem, ContentLocation location, IContentStreamCallback callbackStream, int nStartOffset, int nCount)
        {
            if (contentDataItem == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(contentDataItem.RelativeStreamPath) || string.IsNullOrEmpty(contentDataItem.LocationName))
            {
                // Partial reads pass the same start and count to whichever source holds the bytes.
                CopyContentDataFromDatabaseToStream(contentDataItem, callbackStream, nStartOffset, nCount);
                return true;
            }

            CopyExternalFileToStream(location, contentDataItem.RelativeStreamPath, contentDataItem.Size, callbackStream, nStartOffset, nCount);
            return true;
        }

        /// <summary>
        /// Full path of referenced content: under the location's root path, else under the stream
        /// folder configured for the location (MRE2368).
        /// </summary>
        protected virtual string GetExternalPath(ContentLocation location, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                // Nothing to combine, so no path is built.
                return string.Empty;
            }

            // The location's own root path takes precedence; otherwise the root is looked up by
            // location name, and a null location looks it up with a null name.
            string root = location != null && !string.IsNullOrEmpty(location.RootPath)
                ? location.RootPath
                : MRE2368.GetStreamRoot(location != null ? location.Name : null);

            // Leading slashes are trimmed because Path.Combine returns a rooted second part on its
            // own: root "D:\Store" with "\a\b.pdf" gives "D:\Store\a\b.pdf" only after trimming.
            return string.IsNullOrEmpty(root) ? relativePath : Path.Combine(root, relativePath.TrimStart('\\', '/'));
        }

        private void CopyExternalFileToStream(ContentLocation location, string relativePath, long size, IContentStreamCallback callbackStream, int startOffset, int count)
        {
            string path = GetExternalPath(location, relativePath);
            if (!File.Exists(path))
            {
                // Not reachable as a file: the stream service keeps it as a blob of that name.
                path = AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(relativePath, size);
            }

            byte[] buffer = GetBuffer(Logger, LARGE_BUFFER);
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A negative start reads from 0; a start past the end of the file makes the
                    // first read return 0, so nothing is written.
                    fs.Seek(Math.Max(0, startOffset), SeekOrigin.Begin);
                    long left = count < 0 ? long.MaxValue : count;
                    int read;
                    // A read may return fewer bytes than asked; the loop goes on until the limit
                    // is used up or the file ends.
                    while (left > 0 && (read = fs.Read(buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
                    {
                        callbackStream.Write(buffer, 0, read);
                        left -= read;
                    }
                }
            }
            finally
            {
                ReturnBuffer(buffer);
            }
        }

        public ContentItem GetContentItem(string contentItemID, string revisionID)
        {
            return GetContentItemCore(contentItemID, revisionID);
        }

        public ContentItem GetContentItem(int contentItemID)
        {
            // The numeric ID is passed as text with no revision filter.
            return GetContentItemCore(contentItemID.ToString(), null);
        }

        public DateTime? GetModifiedDate(int revisionID, ContentType contentType)
        {
            DbParameterCollection p = CreateDbParameters();
            string rid = p.AddWithValue(Util.Var("rid"), revisionID).ParameterName;

            var dates = QueryWithRowMapperDelegate(CommandType.Text,
                "SELECT ModificationDate FROM DocumentRevision WHERE ID = " + rid,
                (reader, rowNum) => Util.GetNullableDateTime(reader, 0), p);

            // Null when the revision does not exist or its modification date is null.
            return dates.FirstOrDefault();
        }

        public int GetDocumentIDForRevisionID(int revisionID)
        {
            DbParameterCollection p = CreateDbParameters();
            string rid = p.AddWithValue(Util.Var("rid"), revisionID).ParameterName;
            object result = ExecuteScalar(CommandType.Text, "SELECT DocumentID FROM DocumentRevision WHERE ID = " + rid, p);
            // -1 when the revision does not exist or has no document.
            return result == null || result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        public int GetLatestRevisionIDForDocumentID(int documentID)
        {
            DbParameterCollection p = CreateDbParameters();
            string did = p.AddWithValue(Util.Var("did"), documentID).ParameterName;
            // ExecuteScalar returns the first row's first column, so if several revisions of the
            // document carried the latest flag only one of them would come back.
            object result = ExecuteScalar(CommandType.Text, "SELECT ID FROM DocumentRevision WHERE IsLatestRevision = 1 AND DocumentID = " + did, p);
            return result == null || result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        /// <summary>
        /// -1 when the revision has no such item.
        /// </summary>
        public int GetContentItemId(int revisionId, ContentType contentType, String partName)
        {
            // An empty part name takes the first item of the kind; the ID has to be numeric for
            // Convert.ToInt32.
            var ci = GetContentItemsForRevisionCore(revisionId.ToString())
                .FirstOrDefault(c => c.ContentType == contentType
                    && (string.IsNullOrEmpty(partName) || string.Equals(c.Name, partName, StringComparison.OrdinalIgnoreCase)));

            return ci == null ? -1 : Convert.ToInt32(ci.ID);
        }

        public int GetContentRevisionId(int contentItemId)
        {
            DbParameterCollection p = CreateDbParameters();
            string cid = p.AddWithValue(Util.Var("cid"), contentItemId).ParameterName;
            object result = ExecuteScalar(CommandType.Text, "SELECT DocumentRevisionID FROM LnkDocumentRevisionContent WHERE DocumentRevisionContentID = " + cid, p);
            // -1 when the item is not linked to any revision.
            return result == null || result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        public List<ContentItem> GetContentItemsForRevision(string documentID, string revisionID)
        {
            return GetContentItemsForRevisionCore(revisionID);
        }

        /// <summary>
        /// An empty file name takes the first item of the kind.
        /// </summary>
        public ContentItem GetContentItemForRevision(string revisionID, ContentType contentType, string fileName)
        {
            // Names match ignoring case.
            return GetContentItemsForRevisionCore(revisionID)
                .FirstOrDefault(c => c.ContentType == contentType
                    && (string.IsNullOrEmpty(fileName) || string.Equals(c.Name, fileName, StringComparison.OrdinalIgnoreCase)));
        }

        public ContentItem GetContentItemData(string mainContentID, ContentDataType contentDatatype)
        {
            return GetContentItemDataCore(mainContentID, contentDatatype);
        }

        public DbContentDataItem GetContentDataItem(string contentID, ContentDataType type)
        {
            // Null when the item has no data of that kind.
            return GetContentDataItems(contentID).FirstOrDefault(cdi => cdi.ContentDataType == type);
        }

        /// <summary>
        /// The stored size, or for content held in the database the length of its bytes.
        /// </summary>
        public int GetContentItemDataSize(ContentItem ci, ContentDataType contentDatatype, ContentLocation location)
        {
            if (ci == null)
            {
                // No item means size 0 rather than an exception.
                return 0;
            }

            // A stored size above 0 wins, whatever data type is asked for and whatever the file's
            // current length is.
            if (ci.Size > 0)
            {
                return (int)ci.Size;
            }

            // For referenced content the file's current length is returned, or 0 when it cannot be
            // found from this server.
            if (!string.IsNullOrEmpty(ci.RelativeStreamPath) && !string.IsNullOrEmpty(ci.LocationName))
            {
                string path = GetExternalPath(location, ci.RelativeStreamPath);
                return File.Exists(path) ? (int)new FileInfo(path).Length : 0;
            }

            // Content held in the database is measured there: main content by the length of its
            // bytes, other kinds by the size of their data item.
            return contentDatatype == ContentDataType.MainContent
                ? (int)GetContentItemLengthCore(Convert.ToInt32(ci.ID), contentDatatype)
                : GetSizeOfContentDataItemCore(ci.ID, contentDatatype);
        }
    }
}
