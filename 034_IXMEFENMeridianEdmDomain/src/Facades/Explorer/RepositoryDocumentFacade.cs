/*
 * Serves a repository document's bytes (thumbnail, XOD rendition whole or by byte range,
 * rendition, original content), an empty log list, and its item data. Each streaming method parses
 * the composite id, resolves the document view definition for the source, runs a permission check,
 * then calls WriteContentToStream. That helper fetches the document revision and the requested
 * content item through the explorer service, pipes the bytes into the caller's callback and sets
 * the callback's media type. All permission checks share GetDocumentPermissions, which throws
 * not-found for a missing revision and otherwise combines several CheckPermission results into
 * View, ViewRendition and ViewContent flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using log4net;
using IXMEFEN.MeridianEdm.Domain.Extensions;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    public class RepositoryDocumentFacade : IDocumentFacade
    {
        private readonly IMimeTypeMapper _mimeMapper;
        private readonly IRepositoryViewFactory _viewFactory;
        private readonly ILocalizedValuesProvider _localization;
        private readonly IExplorerClientService _explorerClient;
        private readonly IRepositoryItemProvider _repositoryItemProvider;
        /// <summary>
        /// Logger for the declaring type; in this class it is used only to record content types
        /// skipped by the thumbnail fallback.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public RepositoryDocumentFacade(IEnterpriseServiceProvider services,
            IMimeTypeMapper mimeMapper,
            IRepositoryViewFactory viewFactory,
            ILocalizedValuesProvider localization,
            IRepositoryItemProvider repositoryItemProvider)
        {
            _mimeMapper = mimeMapper;
            _viewFactory = viewFactory;
            _localization = localization;

            _repositoryItemProvider = repositoryItemProvider;
            // The explorer client is resolved once here; every revision lookup, content fetch,
            // byte write and permission check in this class goes through it.
            _explorerClient = services.GetExplorerService<IExplorerClientService>();
        }

        public void GetDocumentThumbnail(string documentId, IContentStreamCallback callbackStream)
        {
            // Parse splits the composite id: SourceId selects the view definition and ItemId is
            // the key passed to the explorer service.
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            string itemId = identity.ItemId;

            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            // Only the View right is checked up front; an UnauthorizedAccessException raised while
            // reading one content type is handled inside the loop below.
            ThrowIfMissingViewPermission(_viewDef, identity);

            DocumentViewSchema schema = _viewDef.View.DocumentViewSchema;

            // Default order tries the original content first and falls back to the rendition.
            var contentTypesByPriority = new[]
            {
                ContentType.Content,
                ContentType.Rendition
            };
            // When the schema shows renditions, alone or with content, the order flips so the
            // rendition is tried first; for example RenditionAndContent gives [Rendition,
            // Content].
            if (schema.DisplayContentOption == ShowContentType.Rendition || schema.DisplayContentOption == ShowContentType.RenditionAndContent)
            {
                contentTypesByPriority = Enumerable.Reverse(contentTypesByPriority).ToArray();
            }

            foreach (var contentType in contentTypesByPriority)
            {
                try
                {
                    // OriginalImage data makes WriteContentToStream label the stream as ".JPG"
                    // whatever the item is named.
                    WriteContentToStream(itemId, _viewDef, contentType, ContentDataType.OriginalImage, callbackStream);
                    // A missing document or content item makes WriteContentToStream return without
                    // writing, so Length stays 0 and the next content type is tried.
                    if (callbackStream.Length > 0)
                    {
                        break;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    // A denied content type is logged at Info and swallowed; if every type fails
                    // the method returns with nothing written and no exception.
                    Log.Info($"Failed to get document thumbnail. " +
                             $"DocumentId: {documentId}, ContentType: {contentType}, Error: {ex.Message}", ex);
                }
            }
        }

        public void GetDocumentXod(string documentId, IContentStreamCallback callbackStream)
        {
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            string itemId = identity.ItemId;
            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            // Passes only when both View and ViewRendition are granted.
            ThrowIfMissingViewRenditionPermission(_viewDef, identity);
            WriteContentToStream(itemId, _viewDef, ContentType.Rendition, ContentDataType.Xod, callbackStream);
        }

        public void TryReadXodPartialContent(string documentId, RangeItemHeaderValue range, IContentStreamCallback callbackStream, out long start, out long end, out long totalLength)
        {
            start = 0;
            end = 0;
            totalLength = 0;
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            string itemId = identity.ItemId;
            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            ThrowIfMissingViewRenditionPermission(_viewDef, identity);
            // Passing the range header limits the bytes written to the requested window and
            // returns the resolved bounds for the response headers.
            var streamValues = WriteContentToStream(itemId, _viewDef, ContentType.Rendition, ContentDataType.Xod, callbackStream, range);
            // If the document or content item is missing, the returned struct is all zeros, so all
            // three out values stay 0.
            totalLength = streamValues.TotalLength;
            start = streamValues.Start;
            end = streamValues.End;
        }

        public void GetDocumentRendition(string documentId, IContentStreamCallback callbackStream)
        {
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            string itemId = identity.ItemId;
            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            ThrowIfMissingViewRenditionPermission(_viewDef, identity);
            WriteContentToStream(itemId, _viewDef, ContentType.Rendition, ContentDataType.Original, callbackStream);
        }

        public void GetDocumentContent(string documentId, IContentStreamCallback callbackStream)
        {
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            string itemId = identity.ItemId;
            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            ThrowIfMissingViewContentPermission(_viewDef, identity);
            WriteContentToStream(itemId, _viewDef, ContentType.Content, ContentDataType.Original, callbackStream);
        }

        public GetDocumentLogsResponse GetDocumentLogs(string documentId)
        {
            ItemIdentifier identity = ItemIdentifier.Parse(documentId);
            string sourceId = identity.SourceId;
            RepositoryViewDefinition _viewDef = _viewFactory.GetViewDefinition(sourceId, BusinessObjectCategory.Document);

            // The View check still runs, so a missing or unreadable document throws even though
            // the response carries no entries.
            ThrowIfMissingViewPermission(_viewDef, identity);

            // No log entries are fetched; a readable document always yields an empty Data list.
            var documentLog = new GetDocumentLogsResponse()
            {
                Data = new List<GetDocumentLogsResponse.DataItem>()
            };
            return documentLog;
        }

        public GetItemResponse GetDocumentById(string documentId, string viewId, string[] fields = null)
        {
            // Delegates the whole lookup to the item provider with the Document category; no
            // permission check runs here and fields passes through unchanged, null when omitted.
            return _repositoryItemProvider.GetItemById(documentId, BusinessObjectCategory.Document, fields);
        }

        /// <summary>
        /// Shared by every streaming method: resolves the revision, then the content item for the
        /// given type and data kind, writes its bytes to the callback and reports the byte bounds
        /// used.
        /// </summary>
        private StreamRangeValues WriteContentToStream(
            string itemId,
            RepositoryViewDefinition viewDef,
            ContentType contentType,
            ContentDataType contentDataType,
            IContentStreamCallback callbackStream,
            RangeItemHeaderValue ranges = null)
        {
            // A default struct has every value 0; it is returned as is when the document or
            // content item is not found, and nothing is written.
            var result = new StreamRangeValues();

            // The view's repository name and schema PreconditionID scope this lookup and every
            // explorer call that follows.
            Document document = _explorerClient.GetDocumentRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, itemId, null, null);
            if (document == null)
            {
                return result;
            }

            ContentItem contentItem = _explorerClient.GetDocumentRevisionContentItem(
                viewDef.View.RepositoryName,
                viewDef.Schema.PreconditionID,
                null, document.RevisionID, contentType, contentDataType);
            if (contentItem == null)
            {
                return result;
            }

            result.TotalLength = contentItem.Size;
            long startRange = 0;
            // Without a range the service receives 0 and -1 while the result reports the full
            // span; for a 1000-byte item that is Start 0, End 999, TotalLength 1000.
            long endRange = -1;
            if (ranges != null)
            {
                // Resolves the range header against the item size, and the same bounds are both
                // reported and sent to the service.
                ranges.GetByteRangeValues(contentItem.Size, out startRange, out endRange);
                result.Start = startRange;
                result.End = endRange;
            }
            else
            {
                result.Start = 0;
                result.End = (contentItem.Size - 1);
            }

            // Bytes reach the caller through a ContentStreamExplorerCallback wrapping the
            // callback, keyed by the content item's own revision, id and data type.
            _explorerClient.WriteDocumentRevisionContentItemToStreamByContentID(
                viewDef.View.RepositoryName,
                viewDef.Schema.PreconditionID,
                null,
                contentItem.RevisionID,
                contentItem.ID,
                contentItem.ContentDataType,
                new ContentStreamExplorerCallback(callbackStream),
                (int)startRange,
                (int)endRange);

            // The media type is set after writing; thumbnails are always mapped as JPEG, other
            // data by the extension of the content item's name.
            string contentTypeExtension = contentDataType == ContentDataType.OriginalImage ? ".JPG" : Path.GetExtension(contentItem.Name);
            callbackStream.MediaType = _mimeMapper.Map(contentTypeExtension);
            return result;
        }

        /// <summary>
        /// Byte bounds returned from WriteContentToStream: TotalLength is the item size, Start and
        /// End the window that was requested.
        /// </summary>
        private struct StreamRangeValues
        {
            public long TotalLength { get; set; }
            public long Start { get; set; }
            public long End { get; set; }
        }

        /// <summary>
        /// Requires only the metadata View right; used by the thumbnail and log paths.
        /// </summary>
        private void ThrowIfMissingViewPermission(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            var permissions = GetDocumentPermissions(viewDef, identity);
            if (!permissions.View)
            {
                // The message is the localized template with the full document id substituted.
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessDocument"), identity.Id));
            }
        }

        private void ThrowIfMissingViewRenditionPermission(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            var permissions = GetDocumentPermissions(viewDef, identity);
            if (!permissions.View)
            {
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessDocument"), identity.Id));
            }

            if (!permissions.ViewRendition)
            {
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentRendition"), identity.Id));
            }
        }

        /// <summary>
        /// Checks View before ViewContent, so a caller lacking both gets the general access-denied
        /// message rather than the content-specific one.
        /// </summary>
        private void ThrowIfMissingViewContentPermission(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            var permissions = GetDocumentPermissions(viewDef, identity);
            if (!permissions.View)
            {
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessDocument"), identity.Id));
            }

            if (!permissions.ViewContent)
            {
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentContent"), identity.Id));
            }
        }

        /// <summary>
        /// Throws EdmResourceNotFoundException when the revision does not exist; every caller
        /// therefore reports not-found before any access-denied error.
        /// </summary>
        private DocumentPermissions GetDocumentPermissions(RepositoryViewDefinition viewDef, ItemIdentifier identity)
        {
            string itemId = identity.ItemId;

            string repositoryName = viewDef.View.RepositoryName;

            if (!_explorerClient.DocumentRevisionExists(repositoryName, viewDef.Schema.PreconditionID, itemId, null))
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryDocument"), identity.Id));
            }

            Document document = _explorerClient.GetDocumentRevision(repositoryName, viewDef.Schema.PreconditionID, itemId, null, null);
            if (document == null)
            {
                // A revision that exists but cannot be fetched yields default permissions with
                // every flag false, so each caller throws access-denied.
                return new DocumentPermissions();
            }

            // The View flag comes from the ViewDocument (read metadata) permission.
            bool hasPermissionToViewMetadata = _explorerClient.CheckPermission(repositoryName, BusinessObjectCategory.Document, ItemPermission.ViewDocument, null, document.RevisionID);
            bool hasViewContentPermission = _explorerClient.CheckPermission(repositoryName, BusinessObjectCategory.Document, ItemPermission.ReadContent, null, document.RevisionID);
            bool hasViewRenditionPermission = _explorerClient.CheckPermission(repositoryName, BusinessObjectCategory.Document, ItemPermission.ReadRendition, null, document.RevisionID);
            bool hasViewContentRelationshipPermission = _explorerClient.CheckPermission(repositoryName, BusinessObjectCategory.Document, ItemPermission.ReadContentRelationship, null, document.RevisionID);
            bool hasViewRelationshipPermission = _explorerClient.CheckPermission(repositoryName, BusinessObjectCategory.Document, ItemPermission.ReadRenditionRelationship, null, document.RevisionID);

            // Rendition and content each need the read right and its matching relationship right;
            // ReadContent true with ReadContentRelationship false gives ViewContent false.
            return new DocumentPermissions
            {
                View = hasPermissionToViewMetadata,
                ViewRendition = hasViewRenditionPermission && hasViewRelationshipPermission,
                ViewContent = hasViewContentPermission && hasViewContentRelationshipPermission
            };
        }
    }
}
