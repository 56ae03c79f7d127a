/*
 * Finds the MSBuild tools folder and the bootstrapper packages folder from HKLM registry entries.
 * For each, it takes the subkey with the highest version name and reads one path value from it.
 * The constructor throws if either path is empty or the folder does not exist, so a constructed
 * instance always has both paths set. MSBuildVersion holds the chosen subkey name for the
 * bootstrapper project.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace FenveTor.IxvoRa.Deployment
{
    class WinSdkInfo
    {
        public string MSBuildVersion { get; private set; }
        public string MSBuildToolsPath { get; private set; }
        public string BootstrappersPath { get; private set; }

        public WinSdkInfo()
        {
            using (RegistryKey msbuildKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\Microsoft\MSBuild\ToolsVersions"))
            {
                if (msbuildKey != null)
                {
                    string[] items = msbuildKey.GetSubKeyNames();
                    if (items.Length != 0)
                    {
                        // Sort compares names as version numbers, so "10.0" sorts after "4.0".
                        Array.Sort(items, CompareVersionNames);     // Sorts in ascending.
                        // After the ascending sort, the last subkey name is the highest version.
                        MSBuildVersion = items[items.Length - 1];
                        using (RegistryKey toolsVersionKey = msbuildKey.OpenSubKey(
                            MSBuildVersion))
                        {
                            if (toolsVersionKey != null)
                            {
                                // Convert.ToString turns a missing value into an empty string,
                                // which the check below treats as not found.
                                MSBuildToolsPath = Convert.ToString(
                                    toolsVersionKey.GetValue(@"MSBuildToolsPath"));
                            }
                        }
                    }
                }
            }

            if (String.IsNullOrEmpty(MSBuildToolsPath) || !Directory.Exists(MSBuildToolsPath))
            {
                throw new InvalidOperationException(
                    Properties.Resources.InvalidOperation_MSBuildPathNotFound);
            }

            using (RegistryKey msbootstrapperKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\Microsoft\GenericBootstrapper"))
            {
                if (msbootstrapperKey != null)
                {
                    string[] items = msbootstrapperKey.GetSubKeyNames();
                    if (items.Length != 0)
                    {
                        // Same version ordering as for MSBuild versions.
                        Array.Sort(items, CompareVersionNames);     // Sorts in ascending.
                        string ver = items[items.Length - 1];
                        // Only the path is kept from this key; its version name is not stored.
                        using (RegistryKey bootstrapperVersionKey = msbootstrapperKey.OpenSubKey(ver))
                        {
                            if (bootstrapperVersionKey != null)
                            {
                                BootstrappersPath = Convert.ToString(
                                    bootstrapperVersionKey.GetValue(@"Path"));
                            }
                        }
                    }
                }
            }

            if (String.IsNullOrEmpty(BootstrappersPath) || !Directory.Exists(BootstrappersPath))
            {
                throw new InvalidOperationException(
                    Properties.Resources.InvalidOperation_BootstrappersPathNotFound);
            }
        }

        /// <summary>
        /// Names that parse as versions compare numerically and sort after names that don't, so the
        /// highest numeric version ends up last. E.g. "4.0" &lt; "10.0", and "Current" sorts before
        /// "14.0". Two unparseable names compare ordinally.
        /// </summary>
        private static int CompareVersionNames(string a, string b)
        {
            Version va, vb;
            bool pa = Version.TryParse(a, out va);
            bool pb = Version.TryParse(b, out vb);
            if (pa && pb)
            {
                return va.CompareTo(vb);
            }
            if (pa != pb)
            {
                return pa ? 1 : -1;
            }
            return String.CompareOrdinal(a, b);
        }
    }
}
