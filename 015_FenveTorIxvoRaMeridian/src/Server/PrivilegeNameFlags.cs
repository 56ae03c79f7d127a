/*
 * Naming option bits. 0 keeps the original name, and combined plus doctype check gives 3.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum PrivilegeNameFlags
    {
        PRIVILEGE_NAME_USE_ORIGINAL = 0,
        PRIVILEGE_NAME_USE_COMBINED = 1,
        PRIVILEGE_NAME_CHECK_DOCTYPE = 2
    }
}
