using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling PublishingQueueService service
    /// </summary>
    public class PublishingQueueService : ServiceProxyBase<IPublishingQueueService>
    {
        /// <summary>
        /// The service name passed here selects the publishing queue endpoint.
        /// </summary>
        internal PublishingQueueService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "PublishingQueueService", userName, password, localBces)
        {
        }

        #region Queue Operations

        /// <summary>
        /// Enqueues a document for publishing in a batch
        /// </summary>
        /// <param name="jobName">The job to run</param>
        /// <param name="source">Specifies the source system to publish from</param>
        /// <param name="target">Specifies the target system to publish to</param>
        /// <param name="documents">The source documents to publish</param>
        /// <param name="requestUserName">The originating user name. This is optional. If not specified the
        /// current service user will</param>
        /// <param name="preventDuplicate"></param>
        /// <param name="continueOnDuplicate"></param>
        public Collection<QueueItem> EnqueueItems(string jobName, DmsSpecification source, DmsSpecification target, IEnumerable<QueueDocument> documents, string requestUserName = null, bool preventDuplicate = true, bool continueOnDuplicate = false)
        {
            // All documents go to the server in a single call; by default duplicates are
            // prevented, and continueOnDuplicate is off.
            using (ServiceClientWrapper<IPublishingQueueService> channel = CreateChannel())
            {
                return channel.Client.EnqueueItems(jobName, source, target, documents, requestUserName, preventDuplicate, continueOnDuplicate);
            }
        }

        /// <summary>
        /// Returns a special identifier for the ProcessQueue Operation allowing a client to query the server for
        /// the progress of processing the queued work items.
        /// </summary>
        /// <param name="jobName">The job to run</param>
        /// <param name="source">Specifies the source system to publish from</param>
        /// <param name="target">Specifies the target system to publish to</param>
        /// <param name="requestUserName">The originating user name. This is optional. If not specified the
        /// current service user will</param>
        public TaskToken ProcessQueue(string jobName, DmsSpecification source, DmsSpecification target, string requestUserName = null)
        {
            // The returned token can be passed, by its ExecutionID, to
            // ConfigurationService.GetTaskNotification to track progress.
            using (ServiceClientWrapper<IPublishingQueueService> channel = CreateChannel())
            {
                // The last three server arguments are fixed to null, false and null, so this
                // overload exposes only the job, systems and user.
                return channel.Client.ProcessQueue(jobName, source, target, requestUserName, null, false, null);
            }
        }
        #endregion Queue Operations
    }
}
