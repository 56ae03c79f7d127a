using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.ImportContent
{
    /// <summary>
    /// Input of <see cref="ImportContentTask"/> and <see cref="RemoveContentTask"/>.
    /// </summary>
    [Serializable]
    public class RepositoryTaskInput : TaskInputBase
    {
        public string RepositoryName { get; set; }
    }

    /// <summary>
    /// Output of <see cref="ImportContentTask"/> and <see cref="RemoveContentTask"/>.
    /// </summary>
    [Serializable]
    public class RepositoryTaskOutput
    {
        public bool Succeeded { get; set; }
    }
}
