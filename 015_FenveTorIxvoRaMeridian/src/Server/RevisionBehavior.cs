/*
 * Version handling choices 0 to 2. The default, 0, is COPY_VERSION.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum RevisionBehavior
    {
        COPY_VERSION = 0,
        RESET_VERSION = 1,
        INCREMENT_VERSION = 2
    }
}
