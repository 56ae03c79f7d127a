namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// Server hub for processing data requested by the Lws client
    /// </summary>
    public interface IBcLwsServerHub
    {
        /// <summary>
        /// should return an instant result
        /// </summary>
        LwsRequestResult ExecuteRequest(LwsRequest request);

        /// <summary>
        /// This returns nothing, so a result delivered here gets no reply through this call, unlike
        /// ExecuteRequest.
        /// </summary>
        void SetRequestResult(LwsRequestResult result);
    }
}
