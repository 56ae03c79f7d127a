/*
 * Holds one lookup entry as a code, a label and a sort order.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class SimpleLookupListItem
    {
        public string Code;
        public string Label;
        public int SortOrder;
    }
}
