/*
 * Duplicate-handling rules 0 to 2. 0 (DDR_USE_ORIGINAL) is the default for an unset field.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum DuplicationRule
    {
        DDR_USE_ORIGINAL = 0,
        DDR_COPY = 1,
        DDR_SKIP = 2
    }
}
