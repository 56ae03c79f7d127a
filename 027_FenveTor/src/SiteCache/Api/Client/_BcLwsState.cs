/*
 * Read-only or read-write state of a workspace item; Unknown is zero and the default.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Item state
    /// </summary>
    [ComVisible(true)]
    public enum _BcLwsState
    {
        Unknown,
        ReadOnly,
        ReadWrite
    }
}
