using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Describes the different categories of source (origin) metadata elements
    /// </summary>
    [Serializable]
    public enum SourceMetadataCategory
    {
        /// <summary>
        /// Simple is 0, the value an unset field holds.
        /// </summary>
        Simple, 
        Complex,
        // Names used by 007 (data layer).
        Active,
        Custom,
        // Name used by 006's DmsManagementService: a map computed from an expression.
        Raw
    }
}
