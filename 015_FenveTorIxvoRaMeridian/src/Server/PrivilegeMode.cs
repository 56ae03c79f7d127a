/*
 * Two protection modes, numbered implicitly 0 (not protected) and 1 (protected).
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PrivilegeMode
    {
        PRIVILEGE_MODE_NOTPROTECTED,
        PRIVILEGE_MODE_PROTECTED
    }
}
