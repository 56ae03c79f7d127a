/*
 * Copies a .NET source stream into one of a document's four storage streams through the COM
 * document object behind it, overwriting what was stored there. The target storage is chosen from
 * the storage kind. The destination is rewound and resized to the given length, the data is copied
 * in 8 KB chunks, and the stream is committed. For main content, the document's size and modified
 * time are then set from the stream length and the server time. A Meridian error wrapping one
 * particular COM error code is swallowed; any other is rethrown.
 */
using System.IO;
using System.Runtime.InteropServices;

using FenveTor.IxvoRa.Interop.AMEdm;
using System.Runtime.InteropServices.ComTypes;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    /// <summary>
    /// Helper methods to update document content streams
    /// </summary>
    internal static class UpdateContent
    {
        /// <summary>
        /// Update document content stream
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="SourceStream">Source to copy stream from to document content</param>
        public static void UpdateDocumentContent(this FenveTor.IxvoRa.Meridian.Server.BCDocument document, Stream SourceStream, long streamSize, StorageEnum contType)
        {
            // Starts at zero so the finally block can free it unconditionally, since freeing a
            // zero pointer does nothing.
            var localPtr = System.IntPtr.Zero;
            try
            {
                IStream tmpStream = null;
                var amDoc = (IAMDocument12)document.UnderlyingObject;

                switch (contType)
                {
                    case (StorageEnum.CONTENT):
                        tmpStream = (IStream)amDoc.GetStream(amDoc.ContentStorage, 2);
                        break;
                    case (StorageEnum.RENDITION):
                        tmpStream = (IStream)amDoc.GetStream(amDoc.RenditionStorage, 2);
                        break;
                    case (StorageEnum.REDLINE):
                        tmpStream = (IStream)amDoc.GetStream(amDoc.RedlineStorage, 2);
                        break;
                    case (StorageEnum.RENDITIONREDLINE):
                        tmpStream = (IStream)amDoc.GetStream(amDoc.RenditionRedlinesStorage, 2);
                        break;
                    default:
                        throw new System.InvalidOperationException("Not supported storage type.");
                }
                
                if (tmpStream != null)
                {
                    // Seek and Write report bytes moved through this pointer; one buffer holding
                    // a long is reused and freed in finally.
                    localPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(long)));
                    var buffer = new byte[8192];
                    tmpStream.Seek(0L, 0, localPtr);
                    // Setting the size to the declared length drops any tail left over from longer
                    // previous content.
                    tmpStream.SetSize(streamSize);
                    int count;
                    // Reads until the source returns 0, so a 20000-byte source is written as 8192,
                    // 8192 and 3616 bytes.
                    while ((count = SourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        tmpStream.Write(buffer, count, localPtr);
                    }
                    tmpStream.Commit(2);
                    Marshal.ReleaseComObject(tmpStream);
                    tmpStream = null;

                    // check if the document size needs to be updated
                    if (contType.Equals(StorageEnum.CONTENT))
                    {
                        // Size and modified time are kept in step only for main content, not for
                        // renditions or redlines.
                        document.Size = (int)streamSize;
                        document.Modified = document.Repository.ServerTime;
                    }
                }
            }
            catch (IxvoRa.Meridian.MeridianException ex)
            {
                if (((System.Runtime.InteropServices.COMException)ex.InnerException).ErrorCode != -2147217342)
                {
                    throw ex;
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(localPtr);
            }
        }


    }
}
