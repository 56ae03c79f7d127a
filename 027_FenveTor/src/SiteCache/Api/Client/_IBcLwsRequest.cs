/*
 * Builds a workspace request. AddAction and AddSharedFolder return an action or shared folder
 * interface whose settable properties the caller can fill in, while Actions and SharedFolders are
 * exposed as untyped objects.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    [ComVisible(true)]
    [Guid("36BC0C92-18A1-4418-A9D6-DF4C8EF4363A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsRequest
    {
        string RequestId { get; }
        string TargetConnectionId { get; set; }
        string RepositoryName { get; set; }
        object Actions { get; }
        _IBcLwsAction AddAction(_BcLwsActionType ActionType, string DocumentId, string RevisionId);
        object SharedFolders { get; }
        _IBcLwsSharedFolder AddSharedFolder(string ID, string Vault, string WorkspaceLocation);
    }
}
