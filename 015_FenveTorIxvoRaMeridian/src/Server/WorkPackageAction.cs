/*
 * Work package actions counted from 1, so WPA_NONE is 5 and 0 has no name.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkPackageAction
    {
        WPA_RELEASE_AND_REASSIGN = 1,
        WPA_RELEASE_DONT_REASSIGN,
        WPA_REVOKE_AND_REASSIGN,
        WPA_REVOKE_DONT_REASSIGN,
        WPA_NONE
    }
}
