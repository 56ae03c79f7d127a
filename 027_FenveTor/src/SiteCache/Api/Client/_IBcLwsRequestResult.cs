/*
 * Pairs a request's ID with its action results, which are exposed as an untyped object for COM
 * callers.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    [ComVisible(true)]
    [Guid("3E7A1D02-C29E-4431-BEEC-9FFB09F8C374")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsRequestResult
    {
        string RequestId { get; }
        object ActionResults { get; }
    }
}
