using FenveTor.IxvoRa.Meridian.Server;
using log4net;
using System;
using System.Diagnostics.CodeAnalysis;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Streams;
using IXMEFEN.MeridianEdm.Domain.Threading;
using System.IO;
using System.Text;
using System.Reflection;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    [ExcludeFromCodeCoverage]
    public class DocumentAnnotationsFacade : IDocumentAnnotationsFacade
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IEdmConnectionFactory _connection;
        private readonly ILocalizedValuesProvider _localization;

        public DocumentAnnotationsFacade(IEdmConnectionFactory connection, ILocalizedValuesProvider localization)
        {
            _connection = connection;
            _localization = localization;
        }

        public string GetDocumentAnnotations(string documentId)
        {
            var identity = ItemIdentifier.Parse(documentId);
            var vaultId = identity.SourceId;
            using (var bcConn = _connection.Open(vaultId))
            using (var document = EdmHelpers.GetDocument(bcConn, identity, _localization))
            {
                var permissions = EdmHelpers.GetDocumentPermissions(bcConn.Environment, document);
                if (!permissions.ViewAnnotations)
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedViewDocumentAnnotations"), documentId));

                using (var content = new ContentStreamCallback())
                {
                    // The stream is disposed only after decoding, because the bytes are read back
                    // out of it.
                    DocumentContent.ReadRedline(document, content, true);
                    // Returns null, not an empty string, when there is no annotation data.
                    if (content.Length == 0)
                        return null; // Document has no annotations

                    // Seek resets the position after writing, though ToArray itself does not
                    // depend on position.
                    content.Seek(0, SeekOrigin.Begin); // Go to start
                    // Annotations are stored as UTF-16LE text, and SetDocumentAnnotations writes
                    // them the same way.
                    return Encoding.Unicode.GetString(content.ToArray()); // Copy Stream to Array and Encode it with UTF-16
                }
            }
        }

        public void SetDocumentAnnotations(string documentId, string annotations)
        {
            // Parse
            var identity = ItemIdentifier.Parse(documentId);
            var vaultId = identity.SourceId;

            // The work runs through StaInvoke so the Meridian calls happen on an STA thread.
            StaMethod.StaInvoke(() =>
            {
                using (var bcConn = _connection.Open(vaultId))
                {
                    using (var document = EdmHelpers.GetDocument(bcConn, identity, _localization))
                    {
                        // Security check
                        var permissions = EdmHelpers.GetDocumentPermissions(bcConn.Environment, document);
                        if (!permissions.EditAnnotations)
                            throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedEditDocumentAnnotations"), documentId));

                        Log.Info($"Set annotations for the document '{documentId}'");
                        // Must match the Unicode decoding in GetDocumentAnnotations. A null
                        // annotations value throws here, before anything is written.
                        var bytes = Encoding.Unicode.GetBytes(annotations); // Encode Stream with UTF-16
                        DocumentContent.WriteRedline(document, bytes, true);
                    }
                    // Commit runs only after the document is disposed. An exception earlier in the
                    // block skips it, so nothing is committed.
                    bcConn.Commit();
                }
            });
        }
    }
}
