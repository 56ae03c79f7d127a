/*
 * Identifies one local workspace instance by its server URI, user name, machine name and
 * connection ID, all read-only to COM callers.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Represents a LWS instance
    /// </summary>
    [ComVisible(true)]
    [Guid("3A7B2392-F661-4EB8-A13F-3CE88A26ABB6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsInstance
    {
        string ServerUri { get; }
        string UserName { get; }
        string MachineName { get; }
        string ConnectionId { get; }
    }
}
