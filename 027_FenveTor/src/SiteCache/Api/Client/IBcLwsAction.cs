/*
 * Defines a local workspace action as COM sees it: its type, document and revision, content kind,
 * file path, states and custom fields. It also defines the extended status codes, where the
 * failure group (Failed through Canceled) has the high bit set and successes and warnings do not.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Action status values
    /// </summary>
    [ComVisible(true)]
    public enum _BcLwsActionExtStatus : uint
    {
        Succeeded = 0x00000000,
        NotModified = 0x00000001,
        ModifiedInLws = 0x00000002,
        FileIsReadOnly = 0x00000003,
        FileIsMissingWrn = 0x00000004,
        /// <summary>
        /// Failure codes reuse a warning's low bits with bit 31 added, so testing bit 31 separates
        /// success from failure. For example, FileIsMissingWrn 0x00000004 becomes FileIsMissingErr
        /// 0x80000004.
        /// </summary>
        Failed = 0x80000000,
        Conflict = 0x80000002,
        HttpError = 0x80000003,
        FileIsMissingErr = 0x80000004,
        Canceled = 0x80000005
    }

    /// <summary>
    /// Local workspace action's type
    /// </summary>

    [ComVisible(true)]
    public enum _BcLwsActionType
    {
        /// <summary>
        /// Values are set explicitly and skip 2 and 5, so new members must not reuse existing
        /// numbers.
        /// </summary>
        DownloadToLws = 0,
        ConflictDownload = 1,
        Upload = 3,
        ConflictUpload = 4,
        Open = 6,
        Delete = 7,
        Print = 8,
        CheckESignature = 9
    };

    /// <summary>
    /// Local workspace action's content type
    /// </summary>
    [ComVisible(true)]
    public enum _BcLwsContentType
    {
        Undefined = 0,
        RevisionContent = 1,
        HybridPart = 2,
        Rendition = 3
    };

    [ComVisible(true)]
    [Guid("3E0B4EAF-8690-4F23-ACD0-2DC85731D7D7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcLwsAction
    {
        int ActionId { get; }
        _BcLwsActionType ActionType { get; set; }
        string DocumentId { get; }
        string RevisionId { get; }
        _BcLwsContentType ContentType { get; set; }
        string PartName { get; set; }
        string FilePath { get; set; }
        string ModificationDateContext { get; set; }
        _BcLwsState FileState { get; set; }
        string LockedFor { get; set; }
        string ParentDocID { get; set; }
        string SharedFolderID { get; set; }
        _BcLwsState DocumentState { get; set; }
        int CustomAttrs { get; set; }
        string CustomQuery { get; set; }
    }
}
