/*
 * Read-only settings for the API. The assets controller passes TagNumberPropertyName to its
 * global-ID lookup, creation and relationship calls. The other values cover paging, tracing,
 * retries and mapping files.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    public interface IWebConfig
    {
        int PageMaxLimit { get; }

        int PageDefaultLimit { get; }

        bool EnableDiagnosticTracing { get; }

        string TagNumberPropertyName { get; }

        string MeridianPortalMappingFileLocation { get; }

        string MeridianPortalSysMappingFileLocation { get; }

        int RequestRetryCount { get; }

        bool UseAdvancedSearchProperties { get; }
    }
}
