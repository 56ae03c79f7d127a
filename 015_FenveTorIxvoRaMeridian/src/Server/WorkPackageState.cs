/*
 * Work package states 1 to 3. 0, the default value, has no name.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum WorkPackageState
    {
        WPS_INITIAL = 1,
        WPS_INTERMEDIATE,
        WPS_END
    }
}
