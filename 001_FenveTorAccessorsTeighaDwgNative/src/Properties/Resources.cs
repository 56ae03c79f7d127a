/*
 * Gives the accessor's error strings as static properties, each looked up by name through one
 * ResourceManager that is created the first time any of them is read.
 */
namespace FenveTor.Accessors.TeighaDwgNative.Properties
{
    /// <summary>
    /// The accessor's strings, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built only once and then reused; its base name must match the
                // name of the embedded resources, or each GetString call fails.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("FenveTor.Accessors.TeighaDwgNative.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each read looks the key up again, in the current UI culture, and gives null if the key
        /// is not in the resources.
        /// </summary>
        internal static string errOpen => ResourceManager.GetString("errOpen");

        internal static string errNotFound => ResourceManager.GetString("errNotFound");

        internal static string errNotSupported => ResourceManager.GetString("errNotSupported");

        internal static string errMessage => ResourceManager.GetString("errMessage");
    }
}
