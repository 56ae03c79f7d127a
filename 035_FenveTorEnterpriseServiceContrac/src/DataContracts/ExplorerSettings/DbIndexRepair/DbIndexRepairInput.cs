/*
 * Carries a repository name into an index rebuild task and a success flag back, both as data
 * contracts in the shared services namespace.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair
{
    /// <summary>
    /// Input of the index rebuild tasks of a repository.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DbIndexRepairInput : TaskInputBase
    {
        [DataMember]
        public string RepositoryName { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DbIndexRepairOutput
    {
        /// <summary>
        /// False by default, so an output that is never set reads as failure.
        /// </summary>
        [DataMember]
        public bool Succeeded { get; set; }
    }
}
