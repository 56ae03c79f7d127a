/*
 * Describes a shared folder by a read-only ID and a settable vault and workspace location, the
 * same three values AddSharedFolder takes.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    [ComVisible(true)]
    [Guid("3519FA76-DD02-4438-81C5-1DB63A2FDFA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsSharedFolder
    {
        string ID { get; }
        string Vault { get; set; }
        string WorkspaceLocation { get; set; }
    }

}
