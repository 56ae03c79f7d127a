/*
 * Declares data access for document content. It uploads renditions, revision content and hybrid
 * parts from local files, and repoints content references to a ContentLocation and relative path.
 * It also deletes content at several scopes, stores content data and thumbnails, and streams
 * content to an IContentStreamCallback. Lookup helpers convert between revision, document and
 * content item IDs. Identifiers are strings in the upload, reference and delete calls and mostly
 * ints in the ID lookups.
 */
using System;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Afx.Extensions.Caching;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Content
{
	public interface IContentDao
	{
		#region upload content
		/// <summary>
		/// Each upload takes the document ID, revision ID, revision name and a source file path,
		/// and returns a string.
		/// </summary>
		string UploadDocumentRenditionFromFile(string documentID, string revisionID, string revisionName, string sourceFile);
        string UploadDocumentRevisionContentFromFile(string documentID, string revisionID, string revisionName, string sourceFile);
        string UploadDocumentHybridPartContentFromFile(string documentID, string revisionID, string revisionName, string sourceFile);
		#endregion

		#region update content reference
		string UpdateDocumentRevisionContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath);
		string UpdateDocumentRenditionContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath);
		string UpdateHybridPartContentReference(string documentID, string revisionID, string revisionName, ContentLocation contentLocation, string relativePath);
		#endregion

		#region delete content
		void DeleteAllContentForRevision(string revisionID);
		void DeleteAllNativeContent(string revisionID);
        void DeleteMainRevisionContent(string documentID, string revisionID);
        void DeleteHybridPart(string documentID, string revisionID, String partName);

		void UpdateRevisionContentData(string cid, byte[] data, ContentDataType contentDataType);
		void UpdateRevisionContentThumbnail(string cid, byte[] data);

        void DeleteRevisionContentData(string documentID, string revisionID, ContentDataType contentDataType);
        /// <summary>
        /// Overload that identifies the content by a single content item ID instead of a document
        /// and revision ID pair.
        /// </summary>
        void DeleteRevisionContentData(string contentItemId, ContentDataType contentDataType);
		#endregion

        /// <summary>
        /// Returns a dictionary keyed by ContentDataType with string values. useMeridianStreams is
        /// required on every call.
        /// </summary>
        Dictionary<ContentDataType, string> UpdateExistingContentItem_ChangeContentItemSource(ContentLocation location, int contentItemId, bool useMeridianStreams);

        int GetImportSourceIdFromContentItem(Int32 contentItemId);

        List<int> GetDocumentContentItemsWithStreamPath(Boolean excludeItemsUsingDatabaseContent, Boolean excludeItemsUsingTheMeridianStream);

        void UpdateContentIndexForContentItem(String contentItemID, Char[] utf8);

        List<String> GetUnindexedDocuments();

        List<String> GetDocumentsWithoutContentData(ContentDataType contentDataType);

        /// <summary>
        /// Both write methods take a callback stream and return a bool rather than returning the
        /// content bytes.
        /// </summary>
        bool WriteDocumentMainContentIntoStream(String contentItemID, ContentLocation location, IContentStreamCallback callbackStream);

        /// <summary>
        /// nStartOffset and nCount are ints, so a single call covers a range that fits in an int.
        /// </summary>
        bool WriteDocumentContentDataIntoStream(DbContentDataItem contentDataItem, ContentLocation location, IContentStreamCallback callbackStream, int nStartOffset, int nCount);

		/// <summary>
		/// GetContentItem is overloaded: by string content item and revision IDs, or by an int
		/// content item ID alone.
		/// </summary>
		ContentItem GetContentItem(string contentItemID, string revisionID);

		ContentItem GetContentItem(int contentItemID);

		/// <summary>
		/// Returns DateTime?, so callers must handle a null result.
		/// </summary>
		DateTime? GetModifiedDate(int revisionID, ContentType contentType);

		int GetDocumentIDForRevisionID(int revisionID);

		int GetLatestRevisionIDForDocumentID(int documentID);

        int GetContentItemId(int revisionId, ContentType contentType, String partName);

		int GetContentRevisionId(int contentItemId);

		List<ContentItem> GetContentItemsForRevision(string documentID, string revisionID);

		ContentItem GetContentItemForRevision(string revisionID, ContentType contentType, string fileName);
		ContentItem GetContentItemData(string mainContentID, ContentDataType contentDatatype);

		DbContentDataItem GetContentDataItem(string contentID, ContentDataType type);

		int GetContentItemDataSize(ContentItem ci, ContentDataType contentDatatype, ContentLocation location);
	}
}
