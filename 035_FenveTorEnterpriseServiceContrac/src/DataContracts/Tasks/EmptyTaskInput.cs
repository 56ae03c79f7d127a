using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// <see cref="TaskInputBase"/> that is empty, used when task does not require an input
    /// </summary>
    [Serializable]
    public sealed class EmptyTaskInput : TaskInputBase
    {
    }
}
