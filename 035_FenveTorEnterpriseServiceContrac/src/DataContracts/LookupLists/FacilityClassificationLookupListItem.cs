/*
 * Holds one facility classification lookup row with building, floor, plant, region and room
 * levels, each stored as a label, a code and a sort order field.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class FacilityClassificationLookupListItem
    {
        public string Building;
        public string BuildingCode;
        public int BuildingSortOrder;

        public string Floor;
        public string FloorCode;
        public int FloorSortOrder;

        public string Plant;
        public string PlantCode;
        public int PlantSortOrder;

        public string Region;
        public string RegionCode;
        public int RegionSortOrder;

        public string Room;
        public string RoomCode;
        public int RoomSortOrder;
    }
}
