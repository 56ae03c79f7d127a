using System;

namespace FenveTor.Explorer.Common.BusinessObjects.DatabaseItems
{
    /// <summary>
    /// Defines subset of database client object types supported by the system.
    /// </summary>
    [Serializable]
    public enum DbObjectType
    {
        /// <summary>
        /// Table type.
        /// </summary>
        Table,

        /// <summary>
        /// View type.
        /// </summary>
        View,

        /// <summary>
        /// Store procedure type.
        /// </summary>
        StoreProcedure,

        /// <summary>
        /// Trigger type.
        /// </summary>
        Trigger,

        /// <summary>
        /// Function type. Including user and system.
        /// </summary>
        Function
    }
}
