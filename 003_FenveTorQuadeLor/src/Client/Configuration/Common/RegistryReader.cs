/*
 * Reads single values, and checks whether keys and values exist, in the current-user or
 * local-machine registry hive. Each public method opens the root through GetBaseKey, then opens
 * the subkey read-only. Every failure becomes null or false instead of an exception: an empty
 * subkey path, an unsupported hive, a missing key or value, or a thrown exception. ReadString also
 * traces each value it returns, passing it through MaskSensitiveValue so names that look like
 * credentials are only partly shown.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace FenveTor.QuadeLor.Client.Configuration.Common
{
    /// <summary>
    /// Reads values from the Windows registry
    /// </summary>
    public class RegistryReader : IRegistryReader
    {
        /// <summary>
        /// Reads a registry value as a string
        /// </summary>
        public string ReadString(RegistryHive hive, string subKey, string valueName)
        {
            // A null or empty path returns null before the registry is touched, so the hive root
            // itself is never read as a value.
            if (string.IsNullOrEmpty(subKey))
                return null;

            try
            {
                using (RegistryKey baseKey = GetBaseKey(hive))
                {
                    if (baseKey == null)
                        return null;

                    using (RegistryKey key = baseKey.OpenSubKey(subKey, false))
                    {
                        if (key == null)
                            return null;

                        object valueObj = key.GetValue(valueName);
                        if (valueObj == null)
                            return null;

                        // Convert to string
                        string value = valueObj.ToString();

                        // Mask sensitive values in the log
                        Trace.WriteLine($"[RegistryReader] Read {hive}\\{subKey}\\{valueName} = {MaskSensitiveValue(valueName, value)}");

                        // Numeric values come back as decimal text, because ToString is applied to
                        // whatever GetValue returned.
                        return value;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[RegistryReader] Error reading {hive}\\{subKey}\\{valueName}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Checks whether a registry value exists
        /// </summary>
        public bool ValueExists(RegistryHive hive, string subKey, string valueName)
        {
            if (string.IsNullOrEmpty(subKey))
                return false;

            try
            {
                using (RegistryKey baseKey = GetBaseKey(hive))
                {
                    if (baseKey == null)
                        return false;

                    using (RegistryKey key = baseKey.OpenSubKey(subKey, false))
                    {
                        if (key == null)
                            return false;

                        object valueObj = key.GetValue(valueName);
                        // Only the value's presence is tested, so a value that exists but is empty
                        // still counts.
                        return valueObj != null;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[RegistryReader] Error checking value existence {hive}\\{subKey}\\{valueName}: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Checks whether a registry key exists
        /// </summary>
        public bool KeyExists(RegistryHive hive, string subKey)
        {
            if (string.IsNullOrEmpty(subKey))
                return false;

            try
            {
                using (RegistryKey baseKey = GetBaseKey(hive))
                {
                    if (baseKey == null)
                        return false;

                    using (RegistryKey key = baseKey.OpenSubKey(subKey, false))
                    {
                        // The key is opened only to test that it exists, and is disposed at once.
                        return key != null;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[RegistryReader] Error checking key existence {hive}\\{subKey}: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Gets the base registry key for the given hive
        /// </summary>
        private static RegistryKey GetBaseKey(RegistryHive hive)
        {
            // Only these two hives are supported. Any other hive, such as ClassesRoot, is logged
            // and yields null, which the public methods turn into null or false.
            switch (hive)
            {
                case RegistryHive.CurrentUser:
                    return Registry.CurrentUser;
                case RegistryHive.LocalMachine:
                    return Registry.LocalMachine;
                default:
                    Trace.WriteLine($"[RegistryReader] Unsupported registry hive: {hive}");
                    return null;
            }
        }

        /// <summary>
        /// Masks sensitive values for logging
        /// </summary>
        private static string MaskSensitiveValue(string valueName, string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Check whether the value name looks sensitive
            bool isSensitive = valueName.IndexOf("Secret", StringComparison.OrdinalIgnoreCase) >= 0
                            || valueName.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0
                            || valueName.IndexOf("Key", StringComparison.OrdinalIgnoreCase) >= 0;

            // Matching is by substring and ignores case, so names like ClientSecret, DbPassword or
            // ApiKey are masked, and so is any name that merely contains "key".
            if (isSensitive)
            {
                if (value.Length <= 4)
                    return "****";

                // Keeps the first two and last two characters, so "abcdef12" is logged as
                // "ab****12". A value of four characters or fewer is fully hidden, because keeping
                // four would reveal all of it.
                return value.Substring(0, 2) + "****" + value.Substring(value.Length - 2);
            }

            return value;
        }
    }
}
