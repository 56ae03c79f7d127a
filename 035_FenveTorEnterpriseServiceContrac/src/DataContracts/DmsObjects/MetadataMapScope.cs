using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Defines the sceanrio in which system should use the metadata mapping
    /// </summary>
    [Serializable]
    public enum MetadataMapScope
    {
        /// <summary>
        /// ExplorerSynchronization is 0, the value an unset scope falls back to.
        /// </summary>
        ExplorerSynchronization,
        PublisherJob
    }
}
