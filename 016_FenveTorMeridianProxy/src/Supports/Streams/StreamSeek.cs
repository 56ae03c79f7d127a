namespace FenveTor.MeridianProxy.Supports.Streams
{
    /// <summary>
    ///  The origin of the seek
    /// </summary>
    internal enum StreamSeek
    {
        /// <summary>
        /// Sets the pointer to the beginning of the stream.
        /// </summary>
        STREAM_SEEK_SET = 0,

        /// <summary>
        /// Sets the pointer to the current value plus 'offset' into the stream.
        /// </summary>
        STREAM_SEEK_CUR = 1,

        /// <summary>
        /// Sets the pointer to the end of the stream plus the specified 'offset'.
        /// </summary>
        STREAM_SEEK_END = 2,
    }
}
