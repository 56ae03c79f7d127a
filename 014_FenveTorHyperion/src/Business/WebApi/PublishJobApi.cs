using System;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Publisher;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// JSON endpoints over the publishing jobs, and the conversion of a job into the shape the web
    /// client reads.
    /// </summary>
    public sealed class PublishJobApi : JsonServiceBase
    {
        /// <summary>
        /// Converts a job for the client. The systems are converted with DmsAgileSpec.ToBlackBox;
        /// unless includePasswords is set their passwords and client secrets are blanked, so that a
        /// job shown in a list does not carry its credentials to the browser.
        /// </summary>
        public static PublishJobDto ConvertToClientDto(PublishingConfiguration job, bool includePasswords)
        {
            if (job == null) throw new ArgumentNullException("job");

            var result = new PublishJobDto
            {
                Name = job.Name,
                DisplayName = job.DisplayName,
                Behavior = job.Behavior,
                IsActive = job.IsActive,
                TargetClusterName = job.TargetClusterName
            };
            result.SourceSystems.AddRange(job.SourceSystems.Where(p => p != null).Select(p => ToClientSpec(p, includePasswords)));
            result.TargetSystems.AddRange(job.TargetSystems.Where(p => p != null).Select(p => ToClientSpec(p, includePasswords)));
            return result;
        }

        private static DmsAgileSpec ToClientSpec(DmsSpecification spec, bool includePasswords)
        {
            var result = DmsAgileSpec.ToBlackBox(spec);
            if (!includePasswords)
            {
                result.Password = string.Empty;
                result.ClientSecret = string.Empty;
            }
            return result;
        }
    }
}
