/*
 * Declares three versions of a COM dual interface to a workspace service: Init takes the SiteCache
 * URL, instances can be listed per user, and requests can be run or looked up by ID. Each later
 * version inherits the earlier one. The second adds overloads that take an access token, and the
 * third adds SetCredentials, which returns a string.
 */
using System;
using System.Net.Http;
using System.Web;
using System.Net.Http.Headers;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    [ComVisible(true)]
    [Guid("B537A218-B281-404E-ABF9-5C14B89E5E74")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcWorkspacesApi
    {
        /// <summary>
        /// The only member that takes a server URL; the listing and request members take none of
        /// their own.
        /// </summary>
        void Init([In]string siteCacheUrl);
        object GetUserInstances([In]string userName);
        _IBcLwsRequestResult ExecuteLwsRequest([In]_IBcLwsRequest request);
        _IBcLwsRequestResult GetRequestResult([In]string requestId);
    }

    [ComVisible(true)]
    [Guid("B2B0DED5-8600-4EA0-BCA5-61B45F729376")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcWorkspacesApi2 : _IBcWorkspacesApi
    {
        object GetUserInstances([In]string userName, [In]string accessToken);
        _IBcLwsRequestResult ExecuteLwsRequest([In]_IBcLwsRequest request, [In]string accessToken);
        _IBcLwsRequestResult GetRequestResult([In]string requestId, [In]string accessToken);
    }

    [ComVisible(true)]
    [Guid("D8FD2E3E-FF48-4394-AFDF-6265530C0EF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcWorkspacesApi3 : _IBcWorkspacesApi2
    {
        string SetCredentials([In]string userName, [In]string userCode);
    }
}
