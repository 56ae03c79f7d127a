using System.Diagnostics;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Makes the trace switches of the library; they are set in the configuration file under
    /// system.diagnostics/switches by their names.
    /// </summary>
    internal static class BCTraceSwitchFactory
    {
        private const string LibraryName = "FenveTor.IxvoRa.Meridian";

        public static BooleanSwitch CreateInstance()
        {
            return new BooleanSwitch(LibraryName, "Traces the calls of " + LibraryName + ".");
        }

        public static BooleanSwitch CreateInstance<T>()
        {
            return new BooleanSwitch(typeof(T).FullName, "Traces the calls of " + typeof(T).Name + ".");
        }
    }
}
