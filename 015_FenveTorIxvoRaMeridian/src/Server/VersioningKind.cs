/*
 * Version label styles 0 to 6. Each vk alias equals one VN_ value; for example, vkDigital is 3,
 * the same as VN_NUMERIC.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningKind
    {
        VN_NONE = 0,
        VN_ALPHA = 1,
        VN_ALPHACAPITAL = 2,
        VN_NUMERIC = 3,
        VN_ZERONUMERIC = 4,
        VN_ALPHANUMERIC = 5,
        VN_ALPHACAPITALNUMERIC = 6,
        // Names the meridian proxy (016) uses.
        vkNone = VN_NONE,
        vkDigital = VN_NUMERIC,
        vkLowerAlphabetic = VN_ALPHA,
        vkUpperAlphabetic = VN_ALPHACAPITAL,
    }
}
