using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Indexes
{
    /// <summary>
    /// A database index to create: its name and its columns with their data types.
    /// </summary>
    [Serializable]
    public class IndexDefinition
    {
        public IndexDefinition()
        {
            PropertyColums = new Dictionary<string, DataType>();
        }

        public string Name { get; set; }

        /// <summary>
        /// Column name to data type, in index order.
        /// </summary>
        public Dictionary<string, DataType> PropertyColums { get; private set; }
    }
}
