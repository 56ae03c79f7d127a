/*
 * A plain serializable record of an item's name, display name, kind and invalid flag.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    public class Win32Item
    {
        public bool Invalid { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }   // For drives, its path
        public Win32ItemKind Kind { get; set; }
    }
}
