/*
 * Constant string names for navigation views; being public const, their values are compiled into
 * each caller, so changing one requires rebuilding every assembly that uses it.
 */
namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Defines the names of the Nebula navigation views.
    /// </summary>
    public static class NebulaNavigationViewNames
    {
        /// <summary>
        /// Each value equals its constant's name after the NBL_NV_NAME_ prefix.
        /// </summary>
        public const string NBL_NV_NAME_Classification = "Classification";

        public const string NBL_NV_NAME_FacilityBreakdown = "FacilityBreakdown";

        public const string NBL_NV_NAME_BuildingBreakdown = "BuildingBreakdown";

        public const string NBL_NV_NAME_Discipline = "Discipline";

        public const string NBL_NV_NAME_ActiveComments = "ActiveComments";

        public const string NBL_NV_NAME_ProjectDeliverables = "ProjectDeliverables";

        public const string NBL_NV_NAME_DocumentsUpForPeriodicReview = "DocumentsUpForPeriodicReview";

        public const string NBL_NV_NAME_TransmissionsView = "TransmissionsView";

        public const string NBL_NV_NAME_ProjectBreakdown = "ProjectBreakdown";
    }
}
