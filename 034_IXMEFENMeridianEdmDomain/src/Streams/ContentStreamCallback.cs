using System.IO;

namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Reads document stream contents to memory.
    /// </summary>
    /// <remarks>
    /// Use <see cref="Length"/> property to know the content actual size.
    /// </remarks>
    public class ContentStreamCallback : MemoryStream, IContentStreamCallback
    {
        /// <summary>
        /// Defaults to a generic binary media type until a caller sets a more specific one.
        /// </summary>
        public ContentStreamCallback()
        {
            MediaType = "application/octet-stream";
        }

        /// <summary>
        /// Explicit implementation so the callback appends to the memory stream at its current
        /// position.
        /// </summary>
        void IContentStreamCallback.Write(byte[] buffer, int offset, int count)
        {
            Write(buffer, offset, count);
        }

        public string MediaType { get; set; }
    }
}
