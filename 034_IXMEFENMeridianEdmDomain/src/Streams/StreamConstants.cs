namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Names shared by the stream readers.
    /// </summary>
    public static class StreamConstants
    {
        /// <summary>IStream.Seek origin: from the start of the stream.</summary>
        public const int STREAM_SEEK_SET = 0;
    }
}
