/*
 * Declares managed mirrors of COM interop types: power-of-two enums for data store check options
 * and for report, shared collection, vault and work area privileges, a sequential enum of repair
 * phases, stream info and transaction mode values, and the STATSTG and ULARGE_INTEGER structs. The
 * types hold no logic. Callers can combine the power-of-two values with bitwise OR and pass them,
 * or the structs, through marshalling as plain numbers and fields.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GuidAttribute gives the enum a fixed identity when it is exposed to COM.
    /// </summary>
    [Guid("7311F7AD-60C6-4BFE-A527-38BD5406CEE3")]
    public enum REPAIRDATASTOREOPTIONS
    {
        /// <summary>
        /// Each value is a distinct bit, so checks combine with OR: CHK_LINKTARGETS |
        /// CHK_LINKCONSISTENCY is 6. There is no [Flags] attribute, so ToString on such a
        /// combination prints the number instead of the names.
        /// </summary>
        CHK_PROPERTYINDEXES = 1,
        CHK_LINKTARGETS = 2,
        CHK_LINKCONSISTENCY = 4,
        CHK_VALUEREFERENCES = 8,
        CHK_STRINGDOMAIN = 0x10,
        CHK_SKIP_CHECKTERMINATED = 0x20,
        CHK_NUMERICDOMAIN = 0x40,
        CHK_IDDOMAIN = 0x80,
        CHK_OBJECTS_LOCATIONS = 0x100,
        CHK_BLOBDOMAIN = 0x200,
        CHK_NAMEDOMAIN = 0x400,
        CHK_DOMAIN_SEQUENCE = 0x800,
    }

    [Guid("920292B0-832B-4A54-B98A-DF0E24DF0195")]
    public enum REPAIRDATASTOREPHASES
    {
        /// <summary>
        /// Values run one after another from 1 to 16 (0x10), so each identifies a single phase
        /// rather than a bit. OR-ing 3 and 4 yields 7, which is CHECK_LINKCONSISTENCY2.
        /// </summary>
        CHECK_TERMINATEDOBJECTSET = 1,
        CHECK_TERMINATEDPROPERTYLIST = 2,
        CHECK_PROPERTYINDEXESFOROBJECTS = 3,
        CHECK_PROPERTYINDEXESFORPROPERTIES = 4,
        CHECK_LINKTARGETS = 5,
        CHECK_LINKCONSISTENCY1 = 6,
        CHECK_LINKCONSISTENCY2 = 7,
        CHECK_LINKCONSISTENCY3 = 8,
        CHECK_VALUEREFERENCESID = 9,
        CHECK_STRINGDOMAIN = 10,
        CHECK_NUMERICDOMAIN = 11,
        CHECK_BLOBDOMAIN = 12,
        CHECK_IDDOMAIN = 13,
        CHECK_REBUILD_INDEX = 14,
        CHECK_IMPORT = 15,
        CHECK_NAMEDOMAIN = 0x10,
    }

    [Guid("2C1B0427-510A-4B59-BE9B-2E7CC43D36C5")]
    public enum REPORT_PRIVILEGES
    {
        REPORT_PRIVILEGE_EXECUTE = 1,
    }

    [Guid("20562E04-DAB9-4929-8107-8D9437C3B617")]
    public enum ROUTEDPROPTYPE
    {
        /// <summary>
        /// RPT_DOCUMENTS is zero, so it is the value of default(ROUTEDPROPTYPE).
        /// </summary>
        RPT_DOCUMENTS = 0,
        RPT_FOLDERS = 1,
    }

    [Guid("9F61065A-8486-4007-913B-4D573A688C81")]
    public enum SHARED_COLLECTION_PRIVILEGES
    {
        /// <summary>
        /// All five privileges together equal 0x1F, which is 31.
        /// </summary>
        SHARED_COLLECTION_PRIVILEGE_CREATE = 1,
        SHARED_COLLECTION_PRIVILEGE_DELETE = 2,
        SHARED_COLLECTION_PRIVILEGE_EDIT = 4,
        SHARED_COLLECTION_PRIVILEGE_EXECUTE = 8,
        SHARED_COLLECTION_PRIVILEGE_RENAME = 0x10,
    }

    /// <summary>
    /// Sequential layout with Pack=8 keeps the fields in declaration order with at most 8-byte
    /// alignment, so reordering them changes the marshalled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct STATSTG
    {
        /// <summary>
        /// Marshalled as a pointer to a null-terminated UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsName;
        public uint Type;
        public ULARGE_INTEGER cbSize;
        public FILETIME mtime;
        public FILETIME ctime;
        public FILETIME atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public Guid CLSID;
        public uint grfStateBits;
        public uint Reserved;
    }

    public enum STMINFOFLAGS
    {
        /// <summary>
        /// This value is zero, so it means no bits are set; testing for it with &amp; never
        /// matches.
        /// </summary>
        STMINFO_DEFAULT = 0,
        STMINFO_FULL_PATH = 1,
        STMINFO_EXISTENCE = 2,
        STMINFO_SIZE = 4,
    }

    [Guid("275D9380-A062-11D0-8697-00004B2068BC")]
    public enum TRANSACTIONMODE
    {
        TM_READCOMMITTED = 1,
        TM_READCOMMITTEDCACHED = 2,
        TM_AUTOCOMMIT = 0x1000,
        /// <summary>
        /// This alias shares the value 1 with TM_READCOMMITTED, so ToString on 1 may return either
        /// name.
        /// </summary>
        eTransactionModeS2C = TM_READCOMMITTED,
    }

    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct ULARGE_INTEGER
    {
        /// <summary>
        /// A single ulong gives the struct the size of a native 64-bit unsigned integer.
        /// </summary>
        public ulong QuadPart;
    }

    [Guid("9840B7D2-4941-43E7-A7AB-0648D3354420")]
    public enum VAULT_PRIVILEGES
    {
        /// <summary>
        /// Fifteen bits run from 0x1 to 0x4000; all of them together equal 0x7FFF.
        /// </summary>
        VAULT_PRIVILEGE_RENAME_BASELINE = 1,
        VAULT_PRIVILEGE_CREATE_BASELINE = 2,
        VAULT_PRIVILEGE_DELETE_BASELINE = 4,
        VAULT_PRIVILEGE_VIEW_BASELINE = 8,
        VAULT_PRIVILEGE_CHANGE_CONFIGURATION = 0x10,
        VAULT_PRIVILEGE_SET_PROPVALUE = 0x20,
        VAULT_PRIVILEGE_VIEW_ADVPROPS = 0x40,
        VAULT_PRIVILEGE_USE_WEBACCESS = 0x80,
        VAULT_PRIVILEGE_BFA_UNLOCK = 0x100,
        VAULT_PRIVILEGE_IMPORT_BRIEFCASE = 0x200,
        VAULT_PRIVILEGE_CHANGE_CHECK_IN_ACTION = 0x400,
        VAULT_PRIVILEGE_USE_DOCUMENT_IMPORT_TOOL = 0x800,
        VAULT_PRIVILEGE_ALLOW_SUBSCRIPTIONS = 0x1000,
        VAULT_PRIVILEGE_ALLOW_MANAGEMENT_OF_SUBSCRIPTIONS_OF_OTHERS = 0x2000,
        VAULT_PRIVILEGE_VIEW_AUDIT_LOG = 0x4000,
    }

    [Guid("B60ECAD1-2056-481C-8CB8-8969AB3C345B")]
    public enum WORKAREA_PRIVILEGES
    {
        /// <summary>
        /// Ten bits run up to 0x200; all of them together equal 0x3FF.
        /// </summary>
        WORKAREA_PRIVILEGE_RENAME = 1,
        WORKAREA_PRIVILEGE_CREATE = 2,
        WORKAREA_PRIVILEGE_DELETE = 4,
        WORKAREA_PRIVILEGE_VIEW = 8,
        WORKAREA_PRIVILEGE_DISCARD_NOTREASSIGN = 0x10,
        WORKAREA_PRIVILEGE_RELEASE_NOTREASSIGN = 0x20,
        WORKAREA_PRIVILEGE_DISCARD_REASSIGN = 0x40,
        WORKAREA_PRIVILEGE_RELEASE_REASSIGN = 0x80,
        WORKAREA_PRIVILEGE_ASSIGN = 0x100,
        WORKAREA_PRIVILEGE_EDIT = 0x200,
    }
}
