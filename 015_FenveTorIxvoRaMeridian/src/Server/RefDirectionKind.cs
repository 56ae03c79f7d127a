/*
 * Reference directions 0 to 2. The default, 0, is REFDIR_OUTGOING.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum RefDirectionKind
    {
        REFDIR_OUTGOING = 0,
        REFDIR_INCOMING = 1,
        REFDIR_INCOMING_AND_OUTGOING = 2
    }
}
