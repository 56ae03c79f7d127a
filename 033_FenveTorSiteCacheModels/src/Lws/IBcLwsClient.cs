namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// Uploader, Downloader and Status clients
    /// </summary>
    public interface IBcLwsClient
    {
        /// <summary>
        /// Should be processed isn an async mode
        /// </summary>
        void RequestData(LwsRequest request);
        /// <summary>
        /// Finally generated result which will return from the client back to Server
        /// </summary>
        void UpdateResult(LwsRequestResult result);
        /// <summary>
        /// Only the id is passed, so the request to cancel is matched by its id string, not by the
        /// LwsRequest object.
        /// </summary>
        void CancelRequest(string requestId);
         
    }
}
