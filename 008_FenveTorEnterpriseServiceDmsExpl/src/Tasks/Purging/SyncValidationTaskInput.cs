using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging
{
    /// <summary>
    /// Input of <see cref="SyncValidationTask"/>: the jobs to check are the one named by JobName, else
    /// every job that targets RepositoryName.
    /// </summary>
    [Serializable]
    public class SyncValidationTaskInput : TaskInputBase
    {
        public string RepositoryName { get; set; }
        public MeridianSpecification MeridianVault { get; set; }
        public string JobName { get; set; }
        public bool FindOutOfScopeItems { get; set; }
        public bool PurgeOutOfScopeItems { get; set; }
        public bool FindMissingItems { get; set; }
        public bool AddMissingItems { get; set; }
    }
}
