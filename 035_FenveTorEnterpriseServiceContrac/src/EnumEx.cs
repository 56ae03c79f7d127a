/*
 * Parses enum names without throwing on null, empty or unmatched text, returning false with the
 * default value in those cases.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using System;

    public static class EnumEx
    {
        public static bool TryParse<TEnum>(string value, bool ignoreCase, out TEnum result)
            where TEnum : struct
        {
            result = default(TEnum);

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            try
            {
                // Enum.Parse also accepts numeric text, so "7" succeeds even when no member has
                // that value.
                result = (TEnum)Enum.Parse(typeof(TEnum), value, ignoreCase);
                return true;
            }
            catch (ArgumentException)
            {
            }
            
            return false;
        }
    }
}
