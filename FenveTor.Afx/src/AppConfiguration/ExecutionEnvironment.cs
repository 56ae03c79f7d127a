using System;
using System.IO;
using System.Web.Hosting;

namespace FenveTor.Afx.Extensions.AppConfiguration
{
    /// <summary>
    /// Facts about the process the code runs in, and the folders that hold its data.
    /// </summary>
    public static class ExecutionEnvironment
    {
        /// <summary>
        /// The shared data folder of the enterprise services: %ProgramData%\FenveTor\EnterpriseServices.
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FenveTor", "EnterpriseServices");
            }
        }

        /// <summary>
        /// The App_Data folder of the hosting web application; outside a web host, <see cref="AppDataPath"/>.
        /// </summary>
        public static string WebAppDataPath
        {
            get
            {
                return IsWebApplication ? Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data") : AppDataPath;
            }
        }

        public static bool IsWebApplication
        {
            get { return HostingEnvironment.IsHosted; }
        }

        public static bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        /// <summary>
        /// True for a 32-bit process on a 64-bit system.
        /// </summary>
        public static bool IsCurrentProcessWow64
        {
            get { return !Environment.Is64BitProcess && Environment.Is64BitOperatingSystem; }
        }
    }
}
