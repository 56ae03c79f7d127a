/*
 * User filter bits. Active plus internal gives 5, and all four together give 0xF.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum UserInfoFlags
    {
        ICUDB_UI_ACTIVE = 1,
        ICUDB_UI_INACTIVE = 2,
        ICUDB_UI_INTERNAL = 4,
        ICUDB_UI_EXTERNAL = 8
    }
}
