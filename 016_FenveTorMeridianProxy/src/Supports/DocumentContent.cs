using System;
using System.Runtime.InteropServices.ComTypes;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports.Streams;
using MeridianUtils = FenveTor.IxvoRa.Meridian.Utils;

namespace FenveTor.MeridianProxy.Supports
{
    /// <summary>
    /// Reads and writes the stored streams of a vault document (redlines, thumbnail and the named
    /// content streams of its class) through the storage object of the document.
    /// </summary>
    public static class DocumentContent
    {
        private static Guid IID_IStream = new Guid("0000000C-0000-0000-C000-000000000046");

        private static IAMObject GetStorageObject(BCDocument document)
        {
            return MeridianUtils.QueryInterface<IAMObject>(MeridianUtils.QueryInterface<IPersistAMObject>(document.UnderlyingObject).AMObject);
        }

        private static AMStorage GetRedlineStorage(BCDocument document, bool forRendition)
        {
            var doc14 = MeridianUtils.QueryInterface<IAMDocument14>(document.UnderlyingObject);
            return forRendition ? doc14.RenditionRedlinesStorage : doc14.RedlineStorage;
        }

        private static IStream OpenStream(IAMObject storageObject, AMStorage storage, STGM mode)
        {
            return (IStream)storageObject.GetStream(storage, (uint)mode, ref IID_IStream);
        }

        private static byte[] ReadAll(IStream stream)
        {
            STATSTG stat;
            stream.Stat(out stat, 1);
            var buffer = new byte[stat.cbSize];
            stream.Read(buffer, buffer.Length, IntPtr.Zero);
            return buffer;
        }

        private static void WriteAll(IStream stream, byte[] content)
        {
            stream.SetSize(content.Length);
            stream.Seek(0, (int)StreamSeek.STREAM_SEEK_SET, IntPtr.Zero);
            stream.Write(content, content.Length, IntPtr.Zero);
            stream.Commit((int)STGC.STGC_DEFAULT);
        }

        /// <summary>
        /// Hands the whole redline stream of the document (or of its rendition) to the callback in
        /// one block.
        /// </summary>
        public static void ReadRedline(BCDocument document, IContentStreamCallback callbackStream, bool forRendition)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (callbackStream == null) throw new ArgumentNullException("callbackStream");

            var content = ReadAll(OpenStream(GetStorageObject(document), GetRedlineStorage(document, forRendition), STGM.READ | STGM.SHARE_DENY_WRITE));
            callbackStream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// Stores the redlines as a new redline version. The version is ended with abort when
        /// writing fails, so the old redlines stay.
        /// </summary>
        public static void WriteRedline(BCDocument document, byte[] redlines, bool forRendition)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (redlines == null) throw new ArgumentNullException("redlines");

            var storageObject = GetStorageObject(document);
            var storage = GetRedlineStorage(document, forRendition);
            storageObject.BeginNewStorageVersion(storage);
            try
            {
                WriteAll(OpenStream(storageObject, storage, STGM.CREATE | STGM.READWRITE | STGM.SHARE_EXCLUSIVE), redlines);
            }
            catch
            {
                storageObject.EndNewStorageVersion(storage, 1);
                throw;
            }
            storageObject.EndNewStorageVersion(storage, 0);
        }

        /// <summary>
        /// Size in bytes of the named stream of the document's class; 0 when the document has no
        /// such stream.
        /// </summary>
        public static int GetStreamSize(BCDocument document, string streamName)
        {
            if (document == null) throw new ArgumentNullException("document");

            var storageObject = GetStorageObject(document);
            IStream stream;
            try
            {
                stream = OpenStream(storageObject, storageObject.Class.GetStorageWithName(streamName), STGM.READ | STGM.SHARE_DENY_WRITE);
            }
            catch (Exception)
            {
                return 0;
            }
            STATSTG stat;
            stream.Stat(out stat, 1);
            return (int)stat.cbSize;
        }

        /// <summary>
        /// Reads at most nCount bytes of the named stream from position nStart into the callback.
        /// Returns false when the document has no such stream.
        /// </summary>
        public static bool DoReadStreamContent(BCDocument document, string streamName, IContentStreamCallback callbackStream, int nStart, int nCount)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (callbackStream == null) throw new ArgumentNullException("callbackStream");

            var storageObject = GetStorageObject(document);
            IStream stream;
            try
            {
                stream = OpenStream(storageObject, storageObject.Class.GetStorageWithName(streamName), STGM.READ | STGM.SHARE_DENY_WRITE);
            }
            catch (Exception)
            {
                return false;
            }
            stream.Seek(nStart, (int)StreamSeek.STREAM_SEEK_SET, IntPtr.Zero);
            var buffer = new byte[nCount];
            var read = new int[1];
            var readHandle = System.Runtime.InteropServices.GCHandle.Alloc(read, System.Runtime.InteropServices.GCHandleType.Pinned);
            try
            {
                stream.Read(buffer, nCount, readHandle.AddrOfPinnedObject());
            }
            finally
            {
                readHandle.Free();
            }
            callbackStream.Write(buffer, 0, read[0]);
            return true;
        }

        /// <summary>
        /// Replaces the named stream of the document's class with the given bytes as a new version
        /// of that storage.
        /// </summary>
        public static void DoWriteStreamContent(BCDocument document, string streamName, byte[] content)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (content == null) throw new ArgumentNullException("content");

            var storageObject = GetStorageObject(document);
            var storage = storageObject.Class.GetStorageWithName(streamName);
            storageObject.BeginNewStorageVersion(storage);
            try
            {
                WriteAll(OpenStream(storageObject, storage, STGM.CREATE | STGM.READWRITE | STGM.SHARE_EXCLUSIVE), content);
            }
            catch
            {
                storageObject.EndNewStorageVersion(storage, 1);
                throw;
            }
            storageObject.EndNewStorageVersion(storage, 0);
        }

        /// <summary>
        /// Stores the thumbnail image as a new thumbnail version of the document.
        /// </summary>
        public static void WriteThumbnail(BCDocument document, byte[] thumbnail)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (thumbnail == null) throw new ArgumentNullException("thumbnail");

            var storage = MeridianUtils.QueryInterface<IAMDocument14>(document.UnderlyingObject).ThumbnailStorage;
            document.BeginNewThumbnailVersion();
            try
            {
                WriteAll(OpenStream(GetStorageObject(document), storage, STGM.CREATE | STGM.READWRITE | STGM.SHARE_EXCLUSIVE), thumbnail);
            }
            catch
            {
                document.EndNewThumbnailVersion(true);
                throw;
            }
            document.EndNewThumbnailVersion(false);
            document.ThumbnailUpdated = DateTime.Now;
        }
    }
}
