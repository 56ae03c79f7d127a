using System.Globalization;
using System.Reflection;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Reaches members of later vault versions that the interop type libraries of this version do
    /// not declare, late bound by name (added for the meridian proxy, 016).
    /// </summary>
    internal static class LateBound
    {
        public static object Get(object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, args, CultureInfo.InvariantCulture);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, new[] { value }, CultureInfo.InvariantCulture);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, CultureInfo.InvariantCulture);
        }
    }
}
