/*
 * Names the table and the columns that hold code, label and sort order for a simple lookup list.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class SimpleLookupListScheme
    {
        public string CodeColumnName;
        public string LabelColumnName;
        public string TableName;
        public string SortOrderColumnName;
    }
}
