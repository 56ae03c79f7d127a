using System;
using System.Configuration;

namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    /// <summary>
    /// Each property reads appSettings on every access and falls back to a fixed default when the
    /// value is absent or unusable.
    /// </summary>
    public class WebConfig : IWebConfig
    {
        /// <summary>Gets the maximum page limit.</summary>
        public int PageMaxLimit
        {
            get
            {
                int limit;
                // Zero, negative or non-numeric values give 1000, so callers always get a positive
                // limit.
                if (!int.TryParse(ConfigurationManager.AppSettings["PageMaxLimit"], out limit) || limit <= 0)
                {
                    limit = 1000;
                }

                return limit;
            }
        }

        /// <summary>Gets the default page limit.</summary>
        public int PageDefaultLimit
        {
            get
            {
                int limit;
                // This falls back to 1000 as well, the same value as the maximum.
                if (!int.TryParse(ConfigurationManager.AppSettings["PageDefaultLimit"], out limit) || limit <= 0)
                {
                    limit = 1000;
                }

                return limit;
            }
        }

        /// <summary>Gets a flag which indicates whether or not diagnostic tracing is enabled.</summary>
        public bool EnableDiagnosticTracing
        {
            get
            {
                bool enabled;
                // Only "true" or "false" parse, in any case. Other values such as "1" or "yes"
                // mean false.
                if (!bool.TryParse(ConfigurationManager.AppSettings["EnableDiagnosticTracing"], out enabled))
                {
                    enabled = false;
                }

                return enabled;
            }
        }

        /// <summary>Gets a flag which indicates whether or not advanced properties will be used to populate advanced search tabs and drop downs.</summary>
        public bool UseAdvancedSearchProperties
        {
            get
            {
                bool enabled;
                if (!bool.TryParse(ConfigurationManager.AppSettings["UseAdvancedSearchProperties"], out enabled))
                {
                    enabled = false;
                }

                return enabled;
            }
        }

        /// <summary>Gets the configured tag number property name, such as "TagNumber1", "ApproverName", "psObject.Number", etc.</summary>
        public string TagNumberPropertyName
        {
            get
            {
                var name = ConfigurationManager.AppSettings["TagNumberPropertyName"];
                // An empty setting is treated like a missing one.
                if (name == null || name == String.Empty)
                {
                    name = "psObject.TagNumber";
                }

                return name;
            }
        }

        /// <summary>Gets the file location of the custom properties mapping file for Portal360.</summary>
        public string MeridianPortalMappingFileLocation
        {
            get
            {
                var location = ConfigurationManager.AppSettings["MeridianPortalMappingFileLocation"];
                // A blank setting selects the fixed path under ProgramData.
                if (location == null || location == String.Empty)
                {
                    location = @"C:\ProgramData\FenveTor\EnterpriseServices\Meridian360PortalMap.dat"; //default to meridian-360 path.
                }

                return location;
            }
        }

        /// <summary>Gets the file location of the system properties file (i.e. VaultDefinition, props0500, workflowstatemapper, etc.) for Meridian360 Portal.</summary>
        public string MeridianPortalSysMappingFileLocation
        {
            get
            {
                var location = ConfigurationManager.AppSettings["MeridianPortalSysMappingFileLocation"];
                if (location == null || location == String.Empty)
                {
                    location = @"C:\ProgramData\FenveTor\EnterpriseServices\MeridianPortalSystemPropertiesMap.dat"; 
                }

                return location;
            }
        }

        /// <summary>Gets the request retry count.</summary>
        public int RequestRetryCount
        {
            get
            {
                int count;
                // Unlike the page limits, any integer is accepted here, including zero or a
                // negative value. Only a missing or non-numeric value gives 3.
                if (!int.TryParse(ConfigurationManager.AppSettings["RequestRetryCount"], out count))
                {
                    count = 3; // default = 3 retries.
                }

                return count;
            }
        }
    }
}
