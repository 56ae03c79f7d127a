/*
 * Reads the repository connection settings from the local machine registry under a per-product
 * Configuration key. The key path is worked out once, choosing between the native and Wow6432Node
 * locations, and cached for later reads. GetConfigurationDB reads the connection string and type
 * values through GetConfigurationStringValue and turns the type into a DbProviderCategory.
 * Registry failures come back as empty strings and logged errors rather than exceptions.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using FenveTor.Afx.Extensions;
using AppConfiguration = FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Supports.V2012
{
    public class RegistryHelper
    {
        #region constant values
       
        //connection string constants
        const string BC_ConnectionString = "ConnectionString";
        const string BC_ConnectionType = "Type";

        //logging constants
        const string BC_RollSizeKB = "RollSizeKB";
        const string BC_MinLogLevel = "MinLogLevel";

        //new configuration root key
        const string REG_x86_BConfigurationRootKey_PN = @"SOFTWARE\GarveTia ECM Solutions\[ProductName]\Configuration";
        const string REG_xWOW64_BConfigurationRootKey_PN = @"SOFTWARE\Wow6432Node\GarveTia ECM Solutions\[ProductName]\Configuration";
        #endregion

        #region Private static functions
        /// <summary>
        /// Returns true only when the key opens. A missing key gives null and so false, and any
        /// exception is traced and also reported as false.
        /// </summary>
        private static bool DoesKeyExists(string keyPath)
        {
            try
            {
                using (var rKey = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (rKey == null) return false;
                }
            }
            catch (Exception ex) // e.g., security exception
            {
                Trace.WriteLine(ex.Message);
                return false;
            }

            return true;
        }


        #endregion

        private static string ProductName { get { return "Application Manager"; } }

        #region secure functions
        /// <summary>
        /// The Wow6432Node path is used when the current process is WOW64 or that key already
        /// exists, otherwise the plain path. In both cases the [ProductName] placeholder is
        /// replaced with the ProductName value.
        /// </summary>
        private static string GetProperRootRegKeyPath()
        {
            bool hasWow6432NodeVersionKey = DoesKeyExists(REG_xWOW64_BConfigurationRootKey_PN.Replace("[ProductName]", ProductName));
            if (AppConfiguration.ExecutionEnvironment.IsCurrentProcessWow64 || hasWow6432NodeVersionKey)
            {
                return REG_xWOW64_BConfigurationRootKey_PN.Replace("[ProductName]", ProductName);
            }
            else
            {
                return REG_x86_BConfigurationRootKey_PN.Replace("[ProductName]", ProductName);
            }
        }

        /// <summary>
        /// An empty string marks the path as not yet resolved. Once set, it stays for the life of
        /// the process, so a key created later in the other location is not picked up.
        /// </summary>
        private static string _cachedKey = string.Empty;

        private static object _cachedKeySync = new object();

        private static string BConfigurationRootKey
        {
            get
            {
                // Checked again inside the lock so that concurrent first callers resolve the path
                // only once.
                if (string.IsNullOrEmpty(_cachedKey))
                {
                    lock (_cachedKeySync)
                    {
                        if (string.IsNullOrEmpty(_cachedKey))
                        {
                            _cachedKey = GetProperRootRegKeyPath();
                        }
                    }
                }

                return _cachedKey;
            }
        }
        #endregion

        /// <summary>
        /// To return the repository connection string and provider on success or return a string.Empty connection string and DbProviderCategory.Invalid on failure.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool GetConfigurationDB(out string connectionString, out DbProviderCategory provider)
        {
            // Preset so that an empty stored connection string returns false with provider still
            // Invalid.
            connectionString = "";
            provider = DbProviderCategory.Invalid;

            try
            {
                connectionString = GetConfigurationStringValue(BC_ConnectionString);
                if (string.IsNullOrEmpty(connectionString))
                {
                    return false;
                }

                string connectionTypeRaw = GetConfigurationStringValue(BC_ConnectionType);

                // Parsed case-insensitively. An empty or unknown type makes Enum.Parse throw, and
                // the catch turns that into empty outputs and false. A stored type of "invalid"
                // parses to Invalid and returns false with the connection string still filled in.
                provider = (DbProviderCategory)Enum.Parse(typeof(DbProviderCategory), connectionTypeRaw, true);
                return provider != DbProviderCategory.Invalid;
            }
            catch (Exception ex)
            {
                connectionString = "";
                provider = DbProviderCategory.Invalid;
                LogFacade.WriteError(ex, LogCategory.SystemEvent);
            }
            return false;
        }

        /// <summary>
        /// Non-string values, such as a DWORD, and missing values both read as an empty string.
        /// </summary>
        private static string GetStringValue(RegistryKey key, string name)
        {
            object o = key.GetValue(name);
            return ((o is string) ? o.ToString() : string.Empty);
        }


        private static string GetConfigurationStringValue(string valueName)
        {
            try
            {
                // Opened read-only. A missing key or any exception ends in an empty string, with
                // the exception message logged.
                using (RegistryKey configKey = Registry.LocalMachine.OpenSubKey(BConfigurationRootKey, false) )
                {
                    if (configKey != null)
                    {
                        return GetStringValue(configKey, valueName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex.Message, LogCategory.SystemEvent);
            }
            return string.Empty;
        }

    }

}
