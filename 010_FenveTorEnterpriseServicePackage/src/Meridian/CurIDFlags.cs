/*
 * Holds four parenthesised two-letter marker strings as compile-time constants.
 */
namespace FenveTor.EnterpriseService.Packages.Meridian
{
    public static class CurIDFlags
    {
        public const string RO = "(RO)";
        public const string FI = "(FI)";
        public const string FR = "(FR)";
        public const string AR = "(AR)";
    }
}
