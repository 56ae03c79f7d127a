/*
 * Flags that mirror the Windows structured storage STGM constants for access, sharing and creation
 * modes.
 */
using System;
using System.Linq;

namespace FenveTor.MeridianProxy.Supports
{
    //codes from http://www.pinvoke.net/default.aspx/Enums/STGM.html

    [Flags]
    internal enum STGM : int
    {
        /// <summary>
        /// DIRECT, READ and FAILIFTHERE are zero, so HasFlag on them is always true. The share
        /// modes overlap: SHARE_DENY_READ 0x30 equals 0x10 | 0x20.
        /// </summary>
        DIRECT = 0x00000000,
        TRANSACTED = 0x00010000,
        SIMPLE = 0x08000000,
        READ = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002,
        SHARE_DENY_NONE = 0x00000040,
        SHARE_DENY_READ = 0x00000030,
        SHARE_DENY_WRITE = 0x00000020,
        SHARE_EXCLUSIVE = 0x00000010,
        PRIORITY = 0x00040000,
        DELETEONRELEASE = 0x04000000,
        NOSCRATCH = 0x00100000,
        CREATE = 0x00001000,
        CONVERT = 0x00020000,
        FAILIFTHERE = 0x00000000,
        NOSNAPSHOT = 0x00200000,
        DIRECT_SWMR = 0x00400000,
    }
}
