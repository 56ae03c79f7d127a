/*
 * Property location kinds 0 to 2. The default, 0, is PROPERTYLOCATION_REMOTE.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PropertyLocationKind
    {
        PROPERTYLOCATION_REMOTE = 0,
        PROPERTYLOCATION_LOCAL = 1,
        PROPERTYLOCATION_LOCALRO = 2
    }
}
