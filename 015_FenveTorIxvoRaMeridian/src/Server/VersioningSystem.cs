/*
 * Versioning schemes. The VNS_ names take 0 to 4 and the VERS_ names take 5 to 9, so the two sets
 * never share a value.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningSystem
    {
        VNS_NONE = 0,
        VNS_CUSTOM = 1,
        VNS_LINEAR = 2,
        VNS_HIERARCHICAL = 3,
        VNS_HIERARCHICAL_WITH_PROJECTS = 4,
        // Names the meridian proxy (016) uses.
        VERS_PLAIN = 5,
        VERS_TWO_LEVELS = 6,
        VERS_THREE_LEVELS = 7,
        VERS_KEYWORD = 8,
        VERS_USER_DEFINED = 9,
    }
}
