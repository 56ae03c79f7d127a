using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// Auxiliary enum to describe database providers
    /// EF does not support Enum as connection info: "details not supported" error arises
    /// </summary>
    [Serializable]
    public enum DbProviderCategory
    {
        /// <summary>
        /// Implicit values follow declaration order, with Sql as 0; Unknown is last, so a new
        /// provider added after it would not shift stored values.
        /// </summary>
        Sql, 
        Oracle,
        Unknown
    }
}
