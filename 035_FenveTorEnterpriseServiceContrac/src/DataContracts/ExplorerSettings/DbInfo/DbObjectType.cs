using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbInfo
{
    /// <summary>
    /// Describes the categories of objects in the repository database
    /// </summary>
    [Serializable]
    public enum DbObjectType
    {
        /// <summary>
        /// Implicit values follow declaration order, starting at Table as 0.
        /// </summary>
        Table,
        View,
        StoreProcedure,
        Trigger,
        Function
    }
}
