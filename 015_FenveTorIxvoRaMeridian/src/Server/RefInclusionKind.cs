/*
 * Reference inclusion depths 0 to 2. The default, 0, is REF_NONE.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum RefInclusionKind
    {
        REF_NONE = 0,
        REF_DIRECT = 1,
        REF_RECURSIVE = 2
    }
}
