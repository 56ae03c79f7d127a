/*
 * Property effectivity kinds numbered 0 to 5. PET_GLOBAL (0) is the default value.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum PropertyEffectivityKind
    {
        PET_GLOBAL = 0,
        PET_SYNCVERSIONED = 1,
        PET_ASYNCVERSIONED = 2,
        PET_WORKGLOBAL = 3,
        PET_CONSTANT = 4,
        PET_TIMEGLOBAL = 5
    }
}
