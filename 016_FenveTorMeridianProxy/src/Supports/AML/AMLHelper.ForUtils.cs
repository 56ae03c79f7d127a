using System.Linq;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports.AML
{
    public static partial class AMLHelper
    {
        /// <summary>
        /// Two null arrays are equal; a null and a non-null array are not; otherwise the bytes are
        /// compared in order.
        /// </summary>
        public static bool ByteArraysEqual(byte[] first, byte[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            return first.SequenceEqual(second);
        }

        /// <summary>
        /// The full name of a property given without its set: the name itself.
        /// </summary>
        public static string FullPropertyName(string propName)
        {
            return AMLProperties.FullPropertyName(null, propName);
        }

        /// <summary>
        /// Registers the icon bytes in the image list under the given key (a property ID).
        /// </summary>
        public static void AddIcon(object imageList, string key, byte[] icon)
        {
            imageList.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, imageList, new object[] { key, icon });
        }
    }
}
