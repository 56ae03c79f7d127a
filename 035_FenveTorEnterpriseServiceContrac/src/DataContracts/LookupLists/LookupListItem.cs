using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    /// <summary>
    /// One entry of a custom or hierarchical lookup list: Name is the list (or level) name.
    /// </summary>
    [Serializable]
    public class LookupListItem
    {
        public string Name;
        public string Label;
        public string Code;
    }
}
