namespace FenveTor.Hyperion.Business.WebApi
{
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Hyperion.Business.WebApi.Supports;
    using FenveTor.Hyperion.LocalDtos;

    /// <summary>
    /// The Explorer administration API (Api.ashx lists it as ExplorerAdminApi). The repo holds
    /// only what its callers use: the administration form of a property definition.
    /// </summary>
    public class ExplorerAdmin : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// The property definition as the administration screens show it (name, display name,
        /// data type, property set, indexing and property type).
        /// </summary>
        public static AdministrationPropertyDefinition ConvertToAdminVersion(PropertyDefinition definition)
        {
            return new AdministrationPropertyDefinition
            {
                Name = definition.Name,
                DisplayName = definition.DisplayName,
                DataType = definition.DataType,
                PropertySet = definition.PropertySet,
                IsIndexed = definition.IsIndexed,
                IncludeInFullTextIndex = definition.IncludeInFullTextIndex,
                PropertyType = definition.PropertyType
            };
        }
    }
}
