/*
 * Purge request: the repository, the object category, and either PurgeAll or a query name in
 * FilterID; PurgeAll wins when both are set.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging
{
    [Serializable]
    public class PurgeTaskInput : TaskInputBase
    {
        public string RepositoryName { get; set; }
        public BusinessObjectCategory Category { get; set; }
        public string FilterID { get; set; }
        public bool PurgeAll { get; set; }
    }
}
