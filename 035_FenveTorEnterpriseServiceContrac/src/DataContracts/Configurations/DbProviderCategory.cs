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
        Unknown,
        // 007's names: Generic is its SQL Server facade; OpenSource stores booleans as integers.
        Generic = Sql,
        OpenSource,
        // 012's name.
        SqlServer = Sql,
        // Names other parts use for the same providers.
        SQLServer = Sql,
        MicrosoftSql = Sql,
        SqlDatabase = Sql,
        OracleNET = Oracle,
        Invalid = Unknown
    }
}
