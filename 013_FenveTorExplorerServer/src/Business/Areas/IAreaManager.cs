/*
 * Declares the area operations callers use: paged project searches, project or security-area
 * lookup by ID, distinct project property values, global ID resolution and batched property
 * saving. Security areas are reached here only one at a time.
 */
namespace FenveTor.ExplorerServer.Business.Areas
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;

    public interface IAreaManager
    {
        AreaCollection GetProjects(Expression rawFilter, string searchKey, List<string> propertyNames, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount);

        Area GetProject(Expression rawFilter, int itemID, List<string> propertyNames);

        Area GetSecurityArea(Expression rawFilter, int itemID, List<string> propertyNames);

        PropertyValueCollection GetDistinctAreaPropertyValues(Expression rawFilter, PropertyDefinition property, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        bool TryFindAreaIDFromGlobalID(string globalID, out int areaID);

        /// <summary>
        /// onItemProcessed may be null. When given, it receives each area ID as text.
        /// </summary>
        void SavePropertyValues(List<int> areaIDs, List<Property> values, Action<string> onItemProcessed = null);
    }
}
