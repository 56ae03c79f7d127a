/*
 * Access-right bits that combine with bitwise OR, so read plus write is 0x6000. No member is zero,
 * so default(AccessRightFlags) has no name.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum AccessRightFlags
    {
        AM_ACCESS_READ = 0x2000,
        AM_ACCESS_WRITE = 0x4000,
        AM_ACCESS_EXECUTE = 0x8000,
        AM_ACCESS_DELETE = 0x10000,
        AM_ACCESS_WRITESECURITYDATA = 0x40000
    }
}
