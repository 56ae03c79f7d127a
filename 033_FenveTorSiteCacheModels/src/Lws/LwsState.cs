/*
 * Access states of an Lws. Unknown is the zero default.
 */
namespace FenveTor.SiteCache.Models.Lws
{
    public enum LwsState
    {
        Unknown,
        ReadOnly,
        ReadWrite,
        Active
    }
}
