/*
 * Concrete reference type that DWG scanning fills with each drawing reference.
 */
using FenveTor.Accessor;

namespace FenveTor.Accessors.TeighaDwgNative
{
    public class DwgAccessReference : Reference
    {
    }
}
