/*
 * Role-privilege option bits that combine with OR; setting both gives 3.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum RolePrivilegesFlags
    {
        ROLE_PRIVILEGES_DELETE_ALL = 1,
        ROLE_PRIVILEGES_IGNORE_ERROR_IFNOT_FOUND = 2
    }
}
