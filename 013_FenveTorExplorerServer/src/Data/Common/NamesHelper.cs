using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using DtoProperty = FenveTor.Explorer.Common.BusinessObjects.DtoProperty;
using SystemProperty = FenveTor.Explorer.Common.BusinessObjects.SystemProperty;

namespace FenveTor.ExplorerServer.Data.Common {
    /// <summary>
    /// Maps enum member names to a property type, case-insensitively, so lookups by property name
    /// ignore letter case.
    /// </summary>
    internal static class NamesHelper {
        internal static readonly Dictionary<string, PropertyType> DtoPropertyNames;
        internal static readonly Dictionary<string, PropertyType> AllSystemPropertyNames;
        static NamesHelper() {
            DtoPropertyNames = new Dictionary<string, PropertyType>(System.StringComparer.OrdinalIgnoreCase);
            AllSystemPropertyNames = new Dictionary<string, PropertyType>(System.StringComparer.OrdinalIgnoreCase);

            // Every DtoProperty name goes into both maps, aliases included (an alias shares its
            // value, so ToString gives only one name of the two); a name that comes twice
            // (Id and ID, or a SystemProperty named like a DtoProperty) is kept once.
            foreach (var item in System.Enum.GetNames(typeof(DtoProperty))) {
                DtoPropertyNames[item] = PropertyType.pText;
                AllSystemPropertyNames[item] = PropertyType.pText;
            }
            foreach (var item in System.Enum.GetNames(typeof(SystemProperty))) {
                AllSystemPropertyNames[item] = PropertyType.pText;
            }
        }
    }
}
