/*
 * Defines the integer codes used across this COM interop layer: client identifiers and flags,
 * command numbers, change and log event flags, log content indexes, client callback IDs, batch
 * flags and event dispatch IDs. Some enums are plain codes compared by equality, others are
 * single-bit values that can be combined with OR and tested with AND.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    

    /// <summary>
    /// Client code flags
    /// </summary>
    public enum AMCLIENT_CCIDS
    {
        /// <summary>
        /// Values 0 to 8 are plain codes, not bits; OPENSAVEHOOK is 4 even though it is declared
        /// after 5, 6 and 7.
        /// </summary>
        AMCLIENT_CCID_UNKNOWN = 0,
        AMCLIENT_CCID_CLIENT = 1,
        AMCLIENT_CCID_UIEXTENSION = 2,
        AMCLIENT_CCID_DOCIMPORTTOOL = 3,
        AMCLIENT_CCID_EMAILMANAGER = 5,
        AMCLIENT_CCID_PACKAGEIMPORTER = 6,
        AMCLIENT_CCID_PACKAGEEXPORTER = 7,
        AMCLIENT_CCID_OPENSAVEHOOK = 4,
        AMCLIENT_CCID_ACADLINK = 8,
        /// <summary>
        /// From 0x10 on, most members are single bits that do not overlap the low codes 1 to 8.
        /// </summary>
        AMCLIENT_CCID_POWERUSER = 0x10,
        AMCLIENT_CCID_CONFIGURATOR = 0x20,
        AMCLIENT_CCID_AMFS = 0x40,
        AMCLIENT_CCID_ADMINISTRATOR = 0x80,
        AMCLIENT_CCID_ICWLINK = 0x100,
        AMCLIENT_CCID_WEBCLIENT = 0x200,
        AMCLIENT_CCID_SLDWORKSLINK = 0x400,
        AMCLIENT_CCID_INVENTORLINK = 0x800,
        AMCLIENT_CCID_MICROSTATIONLINK = 0x1000,
        AMCLIENT_CCID_REVITLINK = 0x10001,
        AMCLIENT_CCID_OFFICECLIENT = 0x4000,
        AMCLIENT_CCID_AMSYNC = 0x8000,
        AMCLIENT_CCID_AMLINK = 0x10000,
        AMCLIENT_CCID_AMSITE = 0x80000,
        AMCLIENT_CCID_AMSITECONFIG = 0x100000,
        AMCLIENT_CCID_OFFICECLIENT2 = 0x200000,
        AMCLIENT_CCID_STAATSOLIEIMPORT = 0x4000000,
        /// <summary>
        /// 0x8001 and 0x8003 contain the AMSYNC bit 0x8000 plus low bits 1 and 3, so (id &amp;
        /// AMCLIENT_CCID_AMSYNC) != 0 is also true for both.
        /// </summary>
        AMCLIENT_CCID_AMSHAREDFOLDERSYNC = 0x8001,
        AMCLIENT_CCID_AMMOBILE = 0x8003,
        /// <summary>
        /// These two bits lie above every other member (the next highest is 0x4000000), so ORing
        /// one onto a client code and masking it off again leaves the code intact.
        /// </summary>
        AMCLIENT_CCID_FLAG_PRWF = 0x10000000,
        AMCLIENT_CCID_FLAG_OFFLINE = 0x20000000,
    }

    /// <summary>
    /// Client commands
    /// </summary>
    public enum AMCLIENT_COMMANDS
    {
        AMCLIENT_CMD_OPEN = 1,
        AMCLIENT_CMD_EXIT = 2,
        AMCLIENT_CMD_GOTO = 4,
        AMCLIENT_CMD_GOTOWA = 5,
        AMCLIENT_CMD_OPENAPP = 6,
        AMCLIENT_CMD_CHANGEVIEW = 7,
        AMCLIENT_CMD_GETCURRENTCOLLECTIONID = 8,
        AMCLIENT_CMD_KEYFIND = 9,
        /// <summary>
        /// FHidden hides this value in type library browsers; code can still use it.
        /// </summary>
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        AMCLIENT_CMD_OBJECT_PRIVILEGES = 10,
        AMCLIENT_CMD_GETCURRENTVIEW = 11,
        AMCLIENT_CMD_GETPRODUCTCODE = 12,
        AMCLIENT_CMD_GETEDITMODE = 13,
        AMCLIENT_CMD_HOTSPOT = 14,
        AMCLIENT_CMD_GETNAVPATH = 15,
    }

    /// <summary>
    /// Flags for changed-object events
    /// </summary>
    public enum AMCLIENT_EVT_CHANGED_FLAGS
    {
        /// <summary>
        /// Single bits that can be combined; the NEW_ members start at 0x10000, so (flags &amp;
        /// 0xFFFF) keeps only the CHANGED_ bits.
        /// </summary>
        AMCLIENT_EVT_CHANGED_PROPERTIES = 1,
        AMCLIENT_EVT_CHANGED_DOCCONTENT = 2,
        AMCLIENT_EVT_CHANGED_MANAME = 4,
        AMCLIENT_EVT_CHANGED_WANAME = 8,
        AMCLIENT_EVT_CHANGED_TRANSNAME = 0x10,
        AMCLIENT_EVT_CHANGED_LOOKUPLIST = 0x20,
        AMCLIENT_EVT_CHANGED_WASTATE = 0x40,
        AMCLIENT_EVT_CHANGED_WALIST = 0x80,
        AMCLIENT_EVT_CHANGED_VIEWLIST = 0x100,
        AMCLIENT_EVT_CHANGED_CURRENTFOLDER = 0x200,
        AMCLIENT_EVT_CHANGED_CURRENTVIEW = 0x400,
        AMCLIENT_EVT_NEW_PROPERTY = 0x10000,
        AMCLIENT_EVT_NEW_LOOKUPLIST = 0x20000,
        AMCLIENT_EVT_NEW_COMMAND = 0x40000,
    }

    /// <summary>
    /// Client Events
    /// </summary>
    public enum AMCLIENT_EVENTS
    {
        AMCLIENT_EVT_THUMBDBLCLICK = 1,
        AMCLIENT_EVT_OBJECTCHANGED = 2,
        AMCLIENT_EVT_LOG = 3,
    }

    /// <summary>
    /// Flags for log event
    /// </summary>
    public enum AMCLIENT_EVT_LOG_FLAGS
    {
        AMCLIENT_EVT_LOG_NONE = 0,
        AMCLIENT_EVT_LOG_SUCCESS = 1,
        AMCLIENT_EVT_LOG_INFO = 2,
        AMCLIENT_EVT_LOG_WARNING = 4,
        AMCLIENT_EVT_LOG_ERROR = 8,
        AMCLIENT_EVT_LOG_USER1 = 0x100,
        AMCLIENT_EVT_LOG_USER2 = 0x200,
        AMCLIENT_EVT_LOG_USER3 = 0x400,
        AMCLIENT_EVT_LOG_USER4 = 0x800,
        /// <summary>
        /// 0xf0f is 0x00f | 0xf00: the four severity bits SUCCESS to ERROR and the four USER bits,
        /// but not DEBUG; (WARNING | DEBUG) &amp; MASK gives 4.
        /// </summary>
        AMCLIENT_EVT_LOG_MASK = 0xf0f,
        AMCLIENT_EVT_LOG_DEBUG = 0x10000000,
    }

    /// <summary>
    /// Indexes for log event content
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum AMCLIENT_EVT_LOG_INDEXES
    {
        AMCLIENT_EVT_LOG_IDX_TYPE = 0,
        AMCLIENT_EVT_LOG_IDX_ID = 1,
        AMCLIENT_EVT_LOG_IDX_DESC = 2,
        AMCLIENT_EVT_LOG_IDX_SRC = 3,
        /// <summary>
        /// SIZE equals the number of indexes above (0 to 3), usable as the content array length.
        /// </summary>
        AMCLIENT_EVT_LOG_SIZE = 4,
    }

    /// <summary>
    /// Client IDs
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum AMCLIENTAPP_ID
    {
        AMCLIENTAPP_ID_EXECUTECOMMAND = 1,
        AMCLIENTAPP_ID_HANDLEEVENT = 2,
        AMCLIENTAPP_ID_SHOWASSISTANT = 3,
        AMCLIENTAPP_ID_GETSELECTION = 4,
        AMCLIENTAPP_ID_SHOWASSISTANTFILE = 5,
        AMCLIENTAPP_ID_CANEXECUTECOMMAND = 6,
        AMCLIENTAPP_ID_SHOWREFERENCES = 7,
        AMCLIENTAPP_ID_GETFEATURES = 8,
        AMCLIENTAPP_ID_GETCLIENTID = 9,
        AMCLIENTAPP_ID_ARGUMENT = 10,
        AMCLIENTAPP_ID_CONFIRMATION = 11,
        AMCLIENTAPP_ID_GETRESTRICTIONS = 12,
        AMCLIENTAPP_ID_CANEXECUTECOMMANDEX = 13,
        AMCLIENTAPP_ID_GETMAPPEDSTRING = 14,
    }

    /// <summary>
    /// Batch flags
    /// </summary>
    public enum AMBATCHFLAGS
    {
        /// <summary>
        /// Distinct bits; AMF_NEW | AMF_ESIG, for example, is 9.
        /// </summary>
        AMF_NEW = 1,
        AMF_FOLDER = 2,
        AMF_HYPART = 4,
        AMF_ESIG = 8,
    }

    /// <summary>
    /// Event dispatch IDs
    /// </summary>
    public enum AMBSLSCTL_EVENTDISPIDS
    {
        AMBSLSCTL_EDID_ONLISTEMPTY = 1,
        AMBSLSCTL_EDID_ONLISTDBLCLK = 2,
    }
}
