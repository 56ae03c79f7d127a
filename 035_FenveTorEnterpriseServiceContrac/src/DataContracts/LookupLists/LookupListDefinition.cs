using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    /// <summary>
    /// A hierarchical lookup list: its table and the names of its levels, top first.
    /// </summary>
    [Serializable]
    public class LookupListDefinition
    {
        public string TableName;
        public List<string> ItemNames = new List<string>();
    }
}
