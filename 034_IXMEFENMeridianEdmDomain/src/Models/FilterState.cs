/*
 * Serializable snapshot of a search or filter view: the view, area, user and item it belongs to,
 * its navigation and folder location, and the form, grid, grouping and property-based navigation
 * states.
 */
using System;
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class FilterState
    {
        /// <summary>
        /// Starts every list empty rather than null, so callers can add to them or iterate them at
        /// once; a setter can still replace a list with null.
        /// </summary>
        public FilterState()
        {
            FormProperties = new List<FormSearchPropertyState>();
            PBNUnits = new List<PropertyBasedNavigationUnitState>();
            Groups = new List<GridGroup>();
            GridProperties = new List<GridSearchPropertyState>();
        }

        public string ViewID { get; set; }

        public string AreaID { get; set; }

        public string UserName { get; set; }

        public string ItemName { get; set; }

        public int Type { get; set; }

        public string NavViewSchemaName { get; set; }

        public string NavViewTreePath { get; set; }

        public string FolderPath { get; set; }

        public bool SearchInAdvancedGrid { get; set; }

        public List<FormSearchPropertyState> FormProperties { get; set; }

        public List<GridGroup> Groups { get; set; }

        public List<GridSearchPropertyState> GridProperties { get; set; }

        public List<PropertyBasedNavigationUnitState> PBNUnits { get; set; }

        public string CultureCode { get; set; }
    }
}
