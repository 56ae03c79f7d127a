namespace FenveTor.Hyperion.Supports
{
    using System.Reflection;

    /// <summary>
    /// Names, build number and copyright that the pages show, read from this assembly's metadata.
    /// </summary>
    public static class AppMetadataReader
    {
        /// <summary>
        /// The assembly is looked up on every call; none of the values is cached.
        /// </summary>
        private static Assembly App => typeof(AppMetadataReader).Assembly;

        public static string GetClientAppName()
        {
            return App.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "Hyperion";
        }

        public static string GetAdminApplicationName()
        {
            // For example, a product named "Hyperion" gives "Hyperion Configurator".
            return GetClientAppName() + " Configurator";
        }

        public static string GetAssemblyBuildNumber()
        {
            return App.GetName().Version.ToString();
        }

        public static string GetApplicationCopyRight()
        {
            return App.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
        }
    }
}
