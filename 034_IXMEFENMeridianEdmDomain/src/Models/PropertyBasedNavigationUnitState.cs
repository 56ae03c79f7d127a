/*
 * Serializable UI state of one property-based navigation unit: its property name, rows, store
 * counts, search text, toolbar visibility and panel height.
 */
using System;
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class PropertyBasedNavigationUnitState
    {
        /// <summary>
        /// Starts PBNRows empty so rows can be added without a null check.
        /// </summary>
        public PropertyBasedNavigationUnitState()
        {
            PBNRows = new List<PropertyBasedNavigationUnitRows>();
        }
        public string PropertyName { get; set; }
        public List<PropertyBasedNavigationUnitRows> PBNRows { get; set; }

        public int StoreCount { get; set; }

        public int StoreTotalCount { get; set; }

        public string SearchText { get; set; }

        public bool ToolbarVisibility { get; set; }

        public int PanelHeight { get; set; }
    }
}
