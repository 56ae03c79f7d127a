/*
 * Concrete property type that DWG scanning fills with block-qualified values.
 */
using FenveTor.Accessor;

namespace FenveTor.Accessors.TeighaDwgNative
{
    public class DwgAccessProperty : Property
    {
    }
}
