using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// ICom interface of BcSiteCacheService. Provides allows to get a list of registered SiteCache servers
    /// and LWS instances. Also provides allows to execute LWS actions on SiteCache server.
    /// </summary>
    [ComVisible(true)]
    [Guid("3AC337DB-2E24-4E65-8285-28E16F220536")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcSiteCacheService
    {
        /// <summary>
        /// Initialize instance of BcSiteCacheService
        /// </summary>
        /// <param name="connectionString"></param>
        void Init([In]string connectionString);

        /// <summary>
        /// Get active Local Workspace instances
        /// </summary>
        /// <param name="userAccount"></param>
        /// <returns></returns>
        object GetActiveInstances(string userAccount);

        /// <summary>
        /// Execute LWS action synchronously
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        _IBcLwsRequestResult InvokeLwsAction(string siteCacheServer, _IBcLwsRequest request);

        /// <summary>
        /// Get LWS request execution result
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="requestId"></param>
        /// <returns></returns>
        _IBcLwsRequestResult GetRequestResult(string siteCacheServer, string requestId);

        /// <summary>
        /// Cancel LWS request execution
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="requestId"></param>
        /// <returns></returns>
        _IBcLwsRequestResult CancelRequest(string siteCacheServer, string requestId);
    }

    /// <summary>
    /// Added as a new interface with its own GUID instead of changing _IBcSiteCacheService, so
    /// clients bound to the old GUID keep working. COM has no overloading, so the type library
    /// exports these same-named methods under different names.
    /// </summary>
    [ComVisible(true)]
    [Guid("977C5417-7FEA-4A82-8B47-0D111135FD28")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcSiteCacheService2 : _IBcSiteCacheService
    {
        /// <summary>
        /// Get active Local Workspace instances
        /// </summary>
        /// <param name="userAccount"></param>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        object GetActiveInstances(string userAccount, string accessToken);

        /// <summary>
        /// Execute LWS action synchronously
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="request"></param>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        _IBcLwsRequestResult InvokeLwsAction(string siteCacheServer, _IBcLwsRequest request, string accessToken);

        /// <summary>
        /// Get LWS request execution result
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="requestId"></param>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        _IBcLwsRequestResult GetRequestResult(string siteCacheServer, string requestId, string accessToken);

        /// <summary>
        /// Cancel LWS request execution
        /// </summary>
        /// <param name="siteCacheServer"></param>
        /// <param name="requestId"></param>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        _IBcLwsRequestResult CancelRequest(string siteCacheServer, string requestId, string accessToken);
    }


    /// <summary>
    /// Each version derives from the previous one and adds members. Published interfaces must stay
    /// unchanged.
    /// </summary>
    [ComVisible(true)]
    [Guid("C7F703A2-50E4-4059-ACBD-48D2AE83E51E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcSiteCacheService3 : _IBcSiteCacheService2
    {
        /// <summary>
        /// Returns SiteCache servers with an associated health status
        /// </summary>
        /// <remarks>
        /// Returns dictionary, where key is uri (server name:pot), and value is dictionary with the following keys
        ///    - Unavailable: bool
        ///    - ActiveUsers: IEnumerable[string]
        /// </remarks>
        /// <returns></returns>
        object RegisteredSiteCacheServers();
    }

    /// <summary>
    /// The type name is kept as spelled because it is part of the COM contract.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F016E9A-33A4-4C1D-A23C-9857D7299EC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _ScHelthStatus
    {
        /// <summary>
        /// URL of the SiteCache server
        /// </summary>
        string ServerUri { get; set; }

        /// <summary>
        /// Indicates that the server is not available
        /// </summary>
        bool Unavailable { get; set; }

        /// <summary>
        /// List of users with active LWS instances
        /// </summary>
        /// <remarks>
        /// The property content is usually the array of strings
        /// </remarks>
        object ActiveUsers { get; set; }
    }

    /// <summary>
    /// Lists all the base interfaces so callers can query any earlier version from the same object.
    /// </summary>
    [ComVisible(true)]
    [Guid("6D1D6829-C7F3-4E62-99B3-330CFC57AEB9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcSiteCacheService4 : _IBcSiteCacheService3, _IBcSiteCacheService2, _IBcSiteCacheService
    {
        /// <summary>
        /// The first argument is passed as object so COM callers can supply collections. The second
        /// argument, pollingDisabled, is a flag the caller sets explicitly.
        /// </summary>
        void SetSiteCacheServersHealthStatus(object serversHelthStatus, bool pollingDisabled);
    }
}
