/*
 * Name listing modes that start at 1 and count up implicitly to 3. 0 has no name.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PossibleNamesMode
    {
        NAMES_ALL = 1,
        NAMES_NOT_EXISTING,
        NAMES_EXISTING
    }
}
