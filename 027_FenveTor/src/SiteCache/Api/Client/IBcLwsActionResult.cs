/*
 * Gives the outcome of one workspace action: a status of Succeeded, Failed or Pending, the action
 * it answers, a message, the finer extended status, a URL and a file path.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Action status
    /// </summary>
    [ComVisible(true)]
    public enum _BcLwsActionStatus
    {
        Succeeded = 0,
        Failed,
        Pending
    }

    [ComVisible(true)]
    [Guid("3F4D6A52-5CF9-43F0-B163-BCB2DE97FEA6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsActionResult
    {
        _BcLwsActionStatus Status { get; }
        _IBcLwsAction Action { get; }
        string Message { get; }
        _BcLwsActionExtStatus ExtStatus { get; }
        string URL { get; }
        string FilePath { get; }
    }
}
