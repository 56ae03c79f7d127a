using System;
using System.Runtime.InteropServices;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;

using IXMEFEN.MeridianEdm.Domain.Facades.Meridian;

namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Reads and writes the named content streams of a document through the underlying COM IStream
    /// interface.
    /// </summary>
    public static class DocumentContent
    {
        /// <summary>
        /// Reads the document redline content, including on versioning.
        /// </summary>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        /// <param name="forRendition">true to read for Rendition, false if not.</param>
        public static void ReadRedline(this BCDocument document, IContentStreamCallback destination, bool forRendition)
        {
            // The rendition and the plain redline live in separate streams, so the flag selects
            // which one is written or read.
            string contentName = forRendition ? "RENDITION_REDLINE" : "REDLINE";
            DoReadStreamContent(document, contentName, 0, -1, destination);
        }

        /// <summary>
        /// Writes data to redline document content, including on versioning.
        /// </summary>
        /// <param name="document">The document to write content to.</param>
        /// <param name="data">Content to apply to document in bytes.</param>
        /// <param name="forRendition">true to write as Rendition, false if not.</param>
        public static void WriteRedline(this BCDocument document, byte[] data, bool forRendition)
        {
            string contentName = forRendition ? "RENDITION_REDLINE" : "REDLINE";
            using (var serviceProvider = EdmHelpers.CreateServiceProvider(document.Repository))
            {
                using (var extender = new BCObjectExtender(document, serviceProvider))
                {
                    // The before-edit hook runs in its own extender scope, which is disposed
                    // before the redline version is opened.
                    extender.BeforeEditRedline();
                }
                // The write sits between BeginNewRedlineVersion and EndNewRedlineVersion so the
                // data lands in the new redline version.
                document.BeginNewRedlineVersion();
                DoWriteStreamContent(document, contentName, data);
                document.EndNewRedlineVersion(false);
                // Marks the document as having redline data only after the version has ended.
                document.HasRedlineData(true);
                using (var extender2 = new BCObjectExtender(document, serviceProvider))
                {
                    extender2.AfterEditRedline();
                }
            }
        }
        
        /// <summary>
        /// Reads the document XOD content, including on versioning.
        /// </summary>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        public static bool ReadXod(this BCDocument document, IContentStreamCallback destination)
        {
            const string contentName = "PDFTRONXOD";
            return DoReadStreamContent(document, contentName, 0, -1, destination);
        }

        /// <summary>
        /// Reads the document contents, including on versioning.
        /// <para>Only the content between the <paramref name="start"/> and <paramref name="end"/> positions</para>
        /// </summary>
        /// <param name="start">Start reading the content from this position.</param>
        /// <param name="end">Stop reading the content at this position.</param>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        public static bool ReadXodPartialContent(this BCDocument document, long start, long end, IContentStreamCallback destination)
        {
            const string contentName = "PDFTRONXOD";
            return DoReadStreamContent(document, contentName, start, end, destination);
        }

        public static long GetXodLength(this BCDocument document)
        {
            const string contentName = "PDFTRONXOD";
            return DoGetStreamLength(document, contentName);
        }

        /// <summary>
        /// Reads the document Primary Rendition, including on versioning.
        /// </summary>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        public static bool ReadRendition(this BCDocument document, IContentStreamCallback destination)
        {
            const string contentName = "RENDITION";
            return DoReadStreamContent(document, contentName, 0, -1, destination);
        }

        /// <summary>
        /// Reads the document thumbnail, including on versioning.
        /// </summary>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        public static bool ReadThumbnail(this BCDocument document, IContentStreamCallback destination)
        {
            const string contentName = "THUMBNAIL";
            return DoReadStreamContent(document, contentName, 0, -1, destination);
        }

        /// <summary>
        /// Reads the document contents, including on versioning.
        /// </summary>
        /// <param name="document">The document to read the content from.</param>
        /// <param name="destination">Location to write document contents.</param>
        public static bool ReadContent(this BCDocument document, IContentStreamCallback destination)
        {
            const string contentName = "CONT";
            return DoReadStreamContent(document, contentName, 0, -1, destination);
        }

        /// <summary>
        /// Range is inclusive: start 0 and end 99 reads 100 bytes. Start 0 with end -1 means read
        /// the whole stream. Returns false only when the stream cannot be opened.
        /// </summary>
        private static bool DoReadStreamContent(this BCDocument document, string streamName, long start, long end, IContentStreamCallback destination)
        {
            if (string.IsNullOrEmpty(streamName))
                throw new ArgumentNullException(nameof(streamName));
            if (destination == null)
                throw new ArgumentNullException(nameof(destination));

            // NOTE: Opening the stream in STGM.DIRECT adds | STGM.READ.
            // This way, we don’t need to worry about handling the different possible access modes.
            var stream = document.GetStream(streamName, STGM.DIRECT);
            if (stream == null)
                return false;

            // The read-count out parameter is a 4-byte native int written by the COM stream, and the
            // same memory also receives the 8-byte seek position, so 8 bytes are allocated for it.
            int byteLength = Marshal.SizeOf(typeof(Int64));
            IntPtr readByteCountPtr = IntPtr.Zero;
            long length;
            bool readToEnd = false;
            if (end == -1 && start == 0)
            {
                readToEnd = true;
            }
            // Example: start 10 and end 19 gives a length of 10.
            length = end - start + 1; // If the asked for 0-1, need to read both bytes hence + 1
            long currentStart = start;
            try
            {
                readByteCountPtr = Marshal.AllocCoTaskMem(byteLength);

                // let the buffer count 8K to avoid running out of memory for larger documents
                var buffer = new byte[8192];
                // The same pointer receives the seek result; its value is not used here.
                stream.Seek(currentStart, StreamConstants.STREAM_SEEK_SET, readByteCountPtr);
                int readByteCount;

                const long maxBufferSize = 8192;

                do
                {
                    // always read max buffer size whenever possible 
                    if (readToEnd || (length > maxBufferSize))
                        stream.Read(buffer, (int) maxBufferSize, readByteCountPtr);
                    else
                        stream.Read(buffer, (int) length, readByteCountPtr); // Read the characters from start to length
                    // The loop ends when a read returns 0 bytes, which is either the end of the
                    // stream or the end of the requested range.
                    readByteCount = Marshal.ReadInt32(readByteCountPtr); // byte
                    if (readByteCount > 0)
                        destination.Write(buffer, 0, readByteCount); // offset
                    if (!readToEnd)
                    {
                        currentStart += readByteCount;
                        // When the range is done, length becomes 0, the next read returns nothing,
                        // and the loop stops.
                        length = end - currentStart + 1;
                    }
                } while (readByteCount > 0);
            }
            catch (MeridianException e)
            {
                var ex = e.InnerException as COMException;
                if (ex != null)
                {
                    // A not-found COM error is swallowed and the method still returns true with
                    // whatever was written so far; every other error is rethrown.
                    const int errorNotFound = unchecked((int) 0x80041042);
                    if (ex.ErrorCode != errorNotFound)
                        throw;
                }
            }
            finally
            {
                if (readByteCountPtr != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(readByteCountPtr);
            }
            // True also covers an empty stream and a caught not-found error.
            return true;
        }

        /// <summary>
        /// Returns 0 when the stream cannot be opened, so 0 does not tell a missing stream from an
        /// empty one.
        /// </summary>
        private static long DoGetStreamLength(this BCDocument document, string streamName)
        {
            if (string.IsNullOrEmpty(streamName))
                throw new ArgumentNullException(nameof(streamName));

            // NOTE: Opening the stream in STGM.DIRECT adds | STGM.READ.
            // This way, we don’t need to worry about handling the different possible access modes.
            var stream = document.GetStream(streamName, STGM.DIRECT);
            if (stream == null)
                return 0;

            System.Runtime.InteropServices.ComTypes.STATSTG result;

            // Flag 0 asks Stat for the stream name as well as the size.
            stream.Stat(out result, 0);

            return result.cbSize;
        }
        
        /// <summary>
        /// Writes contents to the document.
        /// </summary>
        /// <param name="document">The document to write contents to.</param>
        /// <param name="streamName">The name of stream to write..</param>
        /// <param name="data">Content to apply to document in bytes.</param>
        public static void DoWriteStreamContent(this BCDocument document, string streamName, byte[] data)
        {
            // Remember to specify STGM.READWRITE when calling GetStream—without it,
            // it wouldn’t work on a Document (at least on 360 Connects 6.0).
            var stream = document.GetStream(streamName, STGM.READWRITE);
            // A missing stream is silently ignored and nothing is written.
            if (stream == null)
                return;

            int byteLength = Marshal.SizeOf(typeof (Int32));

            IntPtr writtenByteCountPtr = IntPtr.Zero;
            IntPtr seekPositionPtr = IntPtr.Zero;
            try
            {
                seekPositionPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Int64)));
                stream.Seek(0, StreamConstants.STREAM_SEEK_SET, seekPositionPtr);
                // Truncates first so that new data shorter than the old content leaves no trailing
                // bytes behind.
                stream.SetSize(0);

                // Don’t write anything if data isn’t set. This is equivalent to delete the stream.
                // The GetStream method will create a new stream for us.
                if (data == null || data.Length == 0)
                    return;

                writtenByteCountPtr = Marshal.AllocCoTaskMem(byteLength);
                stream.Write(data, data.Length, writtenByteCountPtr);

                stream.Commit(0);

                int writtenByteCount = Marshal.ReadInt32(writtenByteCountPtr);
                // Trims the stream to the number of bytes actually reported as written.
                stream.SetSize(writtenByteCount);
            }
            finally
            {
                if (writtenByteCountPtr != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(writtenByteCountPtr);
                if (seekPositionPtr != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(seekPositionPtr);
                // Always releases the COM stream, including on the early return for empty data.
                Marshal.ReleaseComObject(stream);
            }
        }

        /// <summary>
        /// Grabs the stream for read, write or read/write operations.
        /// </summary>
        /// <remarks>
        /// <para>You should use <see cref="STGM.READ"/> access if you don’t want to change the content.</para>
        /// <para>You should use <see cref="STGM.READWRITE"/> access if you do want to change the content.</para>
        /// <para>Other values might throw exception.</para>
        /// </remarks>
        /// <param name="document">The document to get the stream content from.</param>
        /// <param name="streamName">"CONT" for the regular content, "REDLINE" for the redline,
        /// "THUMBNAIL" for the thumbnail, "RENDITION" for the Rendition, "RENDITION_REDLINE" for the Rendition redline.</param>
        /// <param name="mode">The stream access configuration.</param>
        private static System.Runtime.InteropServices.ComTypes.IStream GetStream(this BCDocument document, string streamName, STGM mode)
        {
            if (string.IsNullOrEmpty(streamName))
                throw new ArgumentNullException(nameof(streamName));

            var repo = document.Repository;
            var env = repo.Environment;
            System.Runtime.InteropServices.ComTypes.IStream stream = null;
            try
            {
                // Don’t use document.Parent, since GetStream methods are part of IAMDocument
                var documentUnderlying = (IAMDocument12) document.UnderlyingObject;

                // An unknown stream name matches no case and yields null, which callers treat as a
                // missing stream.
                switch (streamName)
                {
                    case "CONT":
                        stream =
                            (System.Runtime.InteropServices.ComTypes.IStream)
                                documentUnderlying.GetStream(documentUnderlying.ContentStorage, (int) mode);
                        break;
                    case "REDLINE":
                        stream =
                            (System.Runtime.InteropServices.ComTypes.IStream)
                                documentUnderlying.GetStream(documentUnderlying.RedlineStorage, (int) mode);
                        break;
                    case "THUMBNAIL":
                        stream =
                            (System.Runtime.InteropServices.ComTypes.IStream)
                                documentUnderlying.GetStream(documentUnderlying.ThumbnailStorage, (int) mode);
                        break;
                    case "RENDITION":
                        stream =
                            (System.Runtime.InteropServices.ComTypes.IStream)
                                documentUnderlying.GetStream(documentUnderlying.RenditionStorage, (int) mode);
                        break;
                    case "RENDITION_REDLINE":
                        stream =
                            (System.Runtime.InteropServices.ComTypes.IStream)
                                documentUnderlying.GetStream(documentUnderlying.RenditionRedlinesStorage,
                                    (int) mode);
                        break;
                    // Used in case of Mobile HotSpots
                    case "HOTSPOT":
                        // The hotspot stream uses the "AsTag" storage of the document's own class.
                        var hsStorage = ((IAMClass) (((IPersistAMObject) documentUnderlying).AMObject.Class)).GetStorageWithName("AsTag");
                        stream = (System.Runtime.InteropServices.ComTypes.IStream) documentUnderlying.GetStream(hsStorage, (int)mode);
                        break;
                    case "PDFTRONXOD":
                        var xodUnderlying = (IPersistAMMetaStore) env.UnderlyingObject;
                        // The XOD storage is looked up by name on the AMDocument class in the
                        // environment's meta store, not on the document's class.
                        var pdfTronXod = ((IAMClass) xodUnderlying.AMMetaStore.GetClassWithName("AMDocument")).GetStorageWithName(streamName);
                        stream = (System.Runtime.InteropServices.ComTypes.IStream)documentUnderlying.GetStream(pdfTronXod, (int)mode);
                        break;
                }
            }
            catch (MeridianException e)
            {
                var ex = e.InnerException as COMException;
                if (ex != null)
                {
                    const int errorNotFound = unchecked((int) 0x80041042);
                    const int errorNotImplemented = unchecked((int) 0x8004105E);
                    // Not-found and not-implemented errors are turned into a null stream; other
                    // errors are rethrown.
                    if (ex.ErrorCode != errorNotFound && ex.ErrorCode != errorNotImplemented)
                        throw;
                }
            }
            return stream;
        }
    }
}
