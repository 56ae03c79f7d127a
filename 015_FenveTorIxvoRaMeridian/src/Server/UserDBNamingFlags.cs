/*
 * Naming bits held in a long. ICUDB_WLN_USERNAME is 0, meaning bit 31 (ICUDB_WLN_ACCOUNTNAME) is
 * clear.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum UserDBNamingFlags : long
    {
        ICUDB_WLN_USERNAME = 0,
        ICUDB_WLN_ACCOUNTNAME = 0x80000000L
    }
}
