/*
 * Contract for one document's content, thumbnail, rendition, XOD, logs and metadata. Binary data
 * is written to an IContentStreamCallback instead of being returned.
 */
using System.Net.Http.Headers;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IDocumentFacade
    {
        void GetDocumentThumbnail(string documentId, IContentStreamCallback callbackStream);
        void GetDocumentXod(string documentId, IContentStreamCallback callbackStream);
        /// <summary>
        /// For a partial XOD read, out parameters report the start, end and total length of the
        /// byte range.
        /// </summary>
        void TryReadXodPartialContent(string documentId, RangeItemHeaderValue range, IContentStreamCallback callbackStream, out long start, out long end, out long totalLength);
        void GetDocumentRendition(string documentId, IContentStreamCallback callbackStream);
        void GetDocumentContent(string documentId, IContentStreamCallback callbackStream);
        GetDocumentLogsResponse GetDocumentLogs(string documentId);
        GetItemResponse GetDocumentById(string documentId, string viewId, string[] fields = null);
    }
}
