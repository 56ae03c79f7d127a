/*
 * Privilege lookup option bits run from 1 to 0x80, followed by three further bits from 0x100 to
 * 0x400. The enclosure bits combine, so object plus root enclosure gives 3.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum PrivilegeInfoFlags
    {
        USE_OBJECT_ENCLOSURE = 1,
        USE_ROOT_ENCLOSURE = 2,
        USE_WA_ENCLOSURE = 4,
        USE_GIVEN_ENCLOSURE = 8,
        USE_PRIVILEGE_NAME = 0x10,
        INCLUDE_DOCTYPE_PRIVILEGES = 0x20,
        ENCLOSURE_IS_FSOBJECT = 0x40,
        CHECK_FOLDERTYPE_PRIVILEGES = 0x80,
        // Names the meridian proxy (016) uses.
        Inherited = 0x100,
        Assigned = 0x200,
        ViaGroup = 0x400,
    }
}
