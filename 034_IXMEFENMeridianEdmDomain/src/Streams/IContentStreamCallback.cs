namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Receives the content of a document stream piece by piece, with the media type of that content.
    /// </summary>
    public interface IContentStreamCallback
    {
        void Write(byte[] buffer, int offset, int count);

        string MediaType { get; set; }

        /// <summary>The number of bytes written so far.</summary>
        long Length { get; }
    }
}
