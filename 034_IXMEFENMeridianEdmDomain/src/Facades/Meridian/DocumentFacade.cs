/*
 * Serves a stored document's thumbnail, XOD, rendition, native content, workflow log and property
 * set. Each public method parses the string id into an ItemIdentifier and opens a repository for
 * its SourceId. It then loads the document through EdmHelpers, and both are disposed when the
 * nested using blocks end. The content readers check the relevant view permission before reading,
 * then stream bytes into the caller's IContentStreamCallback through DocumentContent and set its
 * MediaType. GetDocumentById reads all property definitions for an optional navigation view in one
 * load and shapes them into a GetItemResponse.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Net.Http.Headers;
    using FenveTor.IxvoRa.Meridian.Server;
    using IXMEFEN.MeridianEdm.Domain.Models;
    using IXMEFEN.MeridianEdm.Domain.Streams;
    using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

    [ExcludeFromCodeCoverage]
    public class DocumentFacade : IDocumentFacade
    {
        /// <summary>
        /// Opens a repository per call from a source id; nothing is cached between calls.
        /// </summary>
        private readonly IEdmConnectionFactory _connection;
        /// <summary>
        /// Turns a rendition format or a file extension into the MediaType sent with streamed
        /// content.
        /// </summary>
        private readonly IMimeTypeMapper _mimeMapper;
        private readonly ILocalizedValuesProvider _localization;

        public DocumentFacade(IEdmConnectionFactory connection, IMimeTypeMapper mimeMapper, ILocalizedValuesProvider localization)
        {
            _connection = connection;
            _mimeMapper = mimeMapper;
            _localization = localization;
        }

        public void GetDocumentThumbnail(string documentId, IContentStreamCallback callbackStream)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            // Set before the repository is opened, so the media type is already assigned even if
            // opening or reading throws.
            callbackStream.MediaType = "image/jpeg";

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                DocumentContent.ReadThumbnail(document, callbackStream);
            }
        }

        public void GetDocumentXod(string documentId, IContentStreamCallback callbackStream)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                // Reading XOD requires ViewRendition. Without it, the call throws with the
                // localized message formatted around the requested id.
                if (!EdmHelpers.GetDocumentPermissions(repository.Environment, document).ViewRendition)
                {
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentXod"), documentId));
                }

                DocumentContent.ReadXod(document, callbackStream);
            }
        }

        public void TryReadXodPartialContent(string documentId, RangeItemHeaderValue range, IContentStreamCallback callbackStream, out long start, out long end, out long totalLength)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                if (!EdmHelpers.GetDocumentPermissions(repository.Environment, document).ViewRendition)
                {
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentXod"), documentId));
                }

                // The out values follow HTTP byte-range rules, inclusive at both ends. With a
                // 1000-byte XOD: "100-199" gives 100..199, "100-" gives 100..999, the suffix
                // "-200" gives 800..999, and an empty range gives 0..999.
                totalLength = DocumentContent.GetXodLength(document);

                if (range.From.HasValue)
                {
                    start = range.From.Value;

                    if (range.To.HasValue)
                    {
                        end = range.To.Value;
                    }
                    else
                    {
                        end = totalLength - 1;
                    }
                }
                else
                {
                    end = totalLength - 1;

                    if (range.To.HasValue)
                    {
                        start = totalLength - range.To.Value;
                    }
                    else
                    {
                        start = 0;
                    }
                }

                // All three out values are assigned on every path before this test. When start or
                // end reaches totalLength, the callback receives nothing, but the computed bounds
                // are still returned.
                if (start < totalLength && end < totalLength)
                {
                    DocumentContent.ReadXodPartialContent(document, start, end, callbackStream);
                }
            }
        }

        public void GetDocumentRendition(string documentId, IContentStreamCallback callbackStream)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                if (!EdmHelpers.GetDocumentPermissions(repository.Environment, document).ViewRendition)
                {
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentRendition"), documentId));
                }

                // The MediaType is derived after the bytes are read, from the session-only
                // rendition format property passed through the MIME mapper.
                DocumentContent.ReadRendition(document, callbackStream);

                string format = System.Convert.ToString(repository.LoadPropertyValue(document, "BCRenditionPropertySet._FORMAT", PropertyDefFlags.bcPropSessionOnly));
                callbackStream.MediaType = this._mimeMapper.Map(format);
            }
        }

        public void GetDocumentContent(string documentId, IContentStreamCallback callbackStream)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                // Native content is gated by ViewContent, not ViewRendition as in the XOD and
                // rendition readers.
                if (!EdmHelpers.GetDocumentPermissions(repository.Environment, document).ViewContent)
                {
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentContent"), documentId));
                }

                DocumentContent.ReadContent(document, callbackStream);

                // The media type comes from the extension of the display name, for example ".dwg"
                // from "plan.dwg". An extensionless name gives an empty string to the mapper.
                string extension = Path.GetExtension(document.DisplayName);
                callbackStream.MediaType = this._mimeMapper.Map(extension);
            }
        }

        public GetDocumentLogsResponse GetDocumentLogs(string documentId)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            var response = new GetDocumentLogsResponse
            {
                Data = new List<GetDocumentLogsResponse.DataItem>(),
            };

            string logs;
            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, _localization))
            {
                // Only the log text is captured inside the using block; splitting happens after
                // the repository and document are disposed.
                logs = document.Workflow.Log;
            }

            // Splits on each character of NewLine and drops empty entries, so "a\r\nb" yields two
            // records and blank lines produce none.
            var records = logs.Split(System.Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in records)
            {
                response.Data.Add(new GetDocumentLogsResponse.DataItem { MessageText = line });
            }

            return response;
        }

        public GetItemResponse GetDocumentById(string documentId, string viewId, string[] fields = null)
        {
            var itemId = ItemIdentifier.Parse(documentId);
            var sourceId = itemId.SourceId;

            using (var repository = _connection.Open(sourceId))
            using (var document = EdmHelpers.GetDocument(repository, itemId, this._localization))
            {
                var env = repository.Environment;

                // With no viewId, a null view is passed on to GetPropertyDefs.
                BCNavigationView view = null;
                if (!string.IsNullOrEmpty(viewId))
                {
                    view = NavigationViewExtensions.GetView(repository, viewId, this._localization);
                }

                var meridianProperties = EdmHelpers.GetPropertyDefs(env, view);
                var fullNames = meridianProperties.Select(x => x.FullName).ToList();

                // All values are loaded in one call, and the list is indexed by position below.
                // The value at iDef therefore belongs to the definition at the same index in
                // meridianProperties.
                var propValues = repository.LoadPropertyValues(document, fullNames, PropertyDefFlags.bcPropSessionOnly);

                var allProperties = meridianProperties
                    .Select((property, iDef) => new GetItemResponse.Property
                    {
                        Id = property.FullName,
                        Name = property.DisplayName,
                        Type = property.TypeName,
                        Value = EdmHelpers.ConvertPropertyValue(property.Type, propValues[iDef]),
                    })
                    .ToList();

                // Properties returned to the caller exclude those used only for the view path and
                // custom ones. Each is looked up again in allProperties by FullName.
                var properties = meridianProperties
                    .Where(x => !x.ViewPathOnly && !x.Custom)
                    .Select(x => allProperties.First(p => p.Id == x.FullName))
                    .ToList();

                // Only definitions with a non-negative ViewPathIndex form the path, ordered by
                // that index. The list holds just the values, not the property records.
                var viewPath = meridianProperties
                    .Where(x => x.ViewPathIndex >= 0)
                    .OrderBy(x => x.ViewPathIndex)
                    .Select(x => allProperties.First(p => p.Id == x.FullName).Value)
                    .ToList();

                // First throws InvalidOperationException when the comment property is absent from
                // the loaded definitions. HasPdfRendition relies on the same lookup for its two
                // properties.
                var commentProperty = allProperties.First(x => x.Id == "AMDocumentWorkFlowPropertySet._COMMENT");

                // Uses the overload taking the item id rather than the loaded document, as the
                // content readers do.
                var permissions = EdmHelpers.GetDocumentPermissions(env, itemId, this._localization);
                var perm = new GetItemResponse.ItemPermissions
                {
                    View = permissions.View,
                    ViewContent = permissions.ViewContent,
                    EditContent = permissions.EditContent,
                    ViewRendition = permissions.ViewRendition,
                    EditRendition = permissions.EditRendition,
                    ViewAnnotations = permissions.ViewAnnotations,
                    EditAnnotations = permissions.EditAnnotations
                };

                return new GetItemResponse
                {
                    Id = itemId.Id,
                    Name = document.DisplayName,
                    DocumentLog = System.Convert.ToString(commentProperty.Value),
                    HasPdfRendition = this.HasPdfRendition(allProperties),
                    ViewPath = viewPath,
                    Properties = properties,
                    Permissions = perm
                };
            }
        }

        /// <summary>
        /// Normalizes the format by upper-casing it, trimming dots and prefixing one dot, so "pdf",
        /// ".pdf" and "PDF." all become ".PDF". The result is true only when that matches and
        /// RENDITION_UPDATED holds a DateTime; a null or unset value makes it false.
        /// </summary>
        private bool HasPdfRendition(List<GetItemResponse.Property> properties)
        {
            var renditionFormatProperty = properties.First(x => x.Id == "BCRenditionPropertySet._FORMAT");
            var renditionUpdated = properties.First(x => x.Id == "AMDocumentPropertySet._RENDITION_UPDATED");

            var format = System.Convert.ToString(renditionFormatProperty.Value).ToUpperInvariant();
            if ("." + format.Trim(new[] { '.' }) == ".PDF" && (renditionUpdated.Value is System.DateTime))
            {
                return true;
            }

            return false;
        }
    }
}
