/*
 * Privilege awareness levels, numbered implicitly 0, 1 and 2.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PrivilegeDtsMode
    {
        PRIVILEGE_NOT_DTS_AWARE,
        PRIVILEGE_DOCUMENT_AWARE,
        PRIVILEGE_DOCUMENTTYPE_AWARE
    }
}
