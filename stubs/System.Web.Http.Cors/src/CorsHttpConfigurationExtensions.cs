// Stand-in for System.Web.Http.Cors (package Microsoft.AspNet.WebApi.Cors; not served): EnableCors, which turns on CORS handling for actions and controllers that carry a CORS policy.
namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public const string CorsEnabledKey = "MS_CorsEnabledKey";

        /// <summary>
        /// Marks CORS as enabled. Only [EnableCors] policies add CORS headers and this application
        /// declares none, so responses are unchanged; its own PreflightRequestsHandler answers
        /// preflight requests.
        /// </summary>
        public static void EnableCors(this HttpConfiguration httpConfiguration)
        {
            if (httpConfiguration == null)
                throw new ArgumentNullException(nameof(httpConfiguration));
            httpConfiguration.Properties[CorsEnabledKey] = true;
        }
    }
}
