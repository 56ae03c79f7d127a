/*
 * Two user-database connection kinds, 0 and 1. 0 is the default.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum UserDBConnectionKind
    {
        ICUDB_OCN_MDBFILEPATH = 0,
        ICUDB_OCN_GENERICOLEDB = 1
    }
}
