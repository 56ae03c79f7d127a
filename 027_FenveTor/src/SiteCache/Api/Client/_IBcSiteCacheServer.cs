/*
 * Describes a SiteCache server to COM callers by address, description and preferred subnets, all
 * read-only. PreferableForSubnets is a single string, not a list.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Represents a SiteCache server
    /// </summary>
    [ComVisible(true)]
    [Guid("D7C9E4AA-0926-4018-B1B2-0CAB97D81430")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcSiteCacheServer
    {
        string Address { get; }
        string Description { get; }
        string PreferableForSubnets { get; }
    }
}
