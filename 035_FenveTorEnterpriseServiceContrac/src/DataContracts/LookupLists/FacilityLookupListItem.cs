/*
 * Holds one facility lookup row with region, plant, area, unit and system levels, each stored as a
 * label, a code and a sort order field.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class FacilityLookupListItem
    {
        public string Region;
        public string RegionCode;
        public int RegionSortOrder;

        public string Plant;
        public string PlantCode;
        public int PlantSortOrder;

        public string Area;
        public string AreaCode;
        public int AreaSortOrder;

        public string Unit;
        public string UnitCode;
        public int UnitSortOrder;

        /// <summary>
        /// Inside this class the simple name System refers to this field and not to the System
        /// namespace.
        /// </summary>
        public string System;
        public string SystemCode;
        public int SystemSortOrder;
    }
}
