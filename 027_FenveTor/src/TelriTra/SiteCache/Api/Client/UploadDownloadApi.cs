using FenveTor.SiteCache.Api.Client.Support;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace TelriTra.SiteCache.Api.Client
{
    /// <summary>
    /// Each public method maps to one HTTP call built from repository, revision and an optional
    /// part name, with the tracking ID sent as the rqid query value.
    /// </summary>
    public class UploadDownloadApi : RestHelper
    {
        public UploadDownloadApi() : base(null)
        {
        }

        /// <summary>
        /// Sets the Downloader SiteCache Server URL
        /// </summary>
        /// <param name="siteCacheUrl">URL of the Downloader SiteCache Server</param>
        [ComVisible(true)]
        public void SetSiteCacheUrl(string siteCacheUrl)
        {
            // Every relative path built below depends on this call, which passes "api/cache/"
            // along with the given URL. It must run before any Get or Post method.
            this.SetServerUrl(siteCacheUrl, "api/cache/");
        }

        /// <summary>
        /// Gets the source content from the Downloader SiteCache Server
        /// </summary>
        /// <param name="repositoryName">Name of the repository</param>
        /// <param name="revisionId">Id of the revision</param>
        /// <param name="rqid">Request ID tracking string</param>
        /// <returns>The requested file as a stream of Json data</returns>
        [ComVisible(true)]
        public object GetSourceContent(string repositoryName, string revisionId, string rqid)
        {
            // The repository and revision are placed in the path as given, with no escaping, so a
            // slash or question mark inside either value changes the request path or its query.
            // The tracking ID is likewise appended as given.
            return this.HttpGet<object>($"{repositoryName}/{revisionId}?rqid={rqid}");
        }


        /// <summary>
        /// Gets the source content from the Downloader SiteCache Server
        /// </summary>
        /// <param name="repositoryName">Name of the repository</param>
        /// <param name="revisionId">Id of the revision</param>
        /// <param name="rqid">Request ID tracking string</param>
        /// <returns>The requested source rendition as a stream of Json data</returns>
        [ComVisible(true)]
        public object GetRenditionContent(string repositoryName, string revisionId, string rqid)
        {
            // This is the same path as the source content with a "rendition" segment appended.
            // Both calls share one route prefix, so changing one route shape means checking the
            // other.
            return this.HttpGet<object>($"{repositoryName}/{revisionId}/rendition?rqid={rqid}");
        }

        /// <summary>
        /// Gets the content of a part from a bundle from the Downloader SiteCache Server
        /// </summary>
        /// <param name="repositoryName">Name of the repository</param>
        /// <param name="revisionId">Id of the revision</param>
        /// <param name="partname">Name of the part</param>
        /// <param name="rqid">Request ID tracking string</param>
        /// <returns>The requested source rendition as a stream of Json data</returns>
        [ComVisible(true)]
        public object GetHybridPartContent(string repositoryName, string revisionId, string partname, string rqid)
        {
            // The part name is inserted as one more path segment after "parts", following the same
            // as-given rule as the repository and revision.
            return this.HttpGet<object>($"{repositoryName}/{revisionId}/parts/{partname}?rqid={rqid}");
        }


        /// <summary>
        /// Puts the source content to the Downloader SiteCache Server
        /// </summary>
        /// <param name="data">The content to upload</param>
        /// <param name="repositoryName">The name of the repository</param>
        /// <param name="revisionId">The ID of the revision</param>
        /// <param name="rqid">The Request ID tracking string</param>
        [ComVisible(true)]
        public void PostSourceContent(object data, string repositoryName, string revisionId, string rqid)
        {
            this.HttpPost<object>($"{repositoryName}/{revisionId}?rqid={rqid}", data);
        }

        /// <summary>
        /// Uploading rendition content is not supported
        /// </summary>
        /// <param name="data">The content to upload</param>
        /// <param name="repositoryName">The name of the repository</param>
        /// <param name="revisionId">The ID of the revision</param>
        /// <param name="rqid">The Request ID tracking string</param>
        public void PostRenditionContent(object data, string repositoryName, string revisionId, string rqid)
        {
            // This always throws, so callers must not route rendition uploads through this class.
            // It also carries no ComVisible attribute, unlike its siblings.
            throw new System.NotSupportedException();
        }


        /// <summary>
        /// Puts the hybrid content part to the Downloader SiteCache Server
        /// </summary>
        /// <param name="data">The content to upload</param>
        /// <param name="repositoryName">The name of the repository</param>
        /// <param name="revisionId">The ID of the revision</param>
        /// <param name="rqid">The Request ID tracking string</param>
        [ComVisible(true)]
        public void PostHybridPartContent(object data, string repositoryName, string revisionId,string partname, string rqid)
        {
            this.HttpPost<object>($"{repositoryName}/{revisionId}/parts/{partname}?rqid={rqid}", data);
        }
    }
}
