/*
 * Reads the license server machine name from the local machine registry hive. It tries the
 * WOW6432Node key first, then the plain SOFTWARE key, and returns the first non-empty string value
 * found. A missing key, a missing or non-string value, or any exception moves on to the next key,
 * and if neither gives a value the result is an empty string.
 */
using System;
using Microsoft.Win32;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public class RegistryHelperBCM
    {
        private const string BC_LicenseServerMachine = "LicenseServerMachine";
        private const string REG_x86_ServerKey_PN = @"SOFTWARE\Teldavio\AutoManager Meridian\CurrentVersion\Server";
        private const string REG_xWOW64_ServerKey_PN = @"SOFTWARE\Wow6432Node\Teldavio\AutoManager Meridian\CurrentVersion\Server";

        /// <summary>
        /// Gets the name of the license server in the registry.
        /// </summary>
        /// <value>The license server machine.</value>
        public static string LicenseServerMachine
        {
            get
            {
                try
                {
                    // Each key is tried in its own try block, so an error on the first key still
                    // lets the second one be read.
                    try
                    {
                        // Opened read-only; OpenSubKey returns null when the key does not exist.
                        using (var skey = Registry.LocalMachine.OpenSubKey(REG_xWOW64_ServerKey_PN, false))
                        {
                            if (skey != null)
                            {
                                string strValue = GetStringValue(skey, BC_LicenseServerMachine);
                                if (!string.IsNullOrEmpty(strValue))
                                    return strValue;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        using (var skey = Registry.LocalMachine.OpenSubKey(REG_x86_ServerKey_PN, false))
                        {
                            if (skey != null)
                            {
                                string strValue = GetStringValue(skey, BC_LicenseServerMachine);
                                if (!string.IsNullOrEmpty(strValue))
                                    return strValue;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                { }

                return string.Empty;
            }
        }

        private static string GetStringValue(RegistryKey key, string name)
        {
            // GetValue returns null for a missing value; that, or a DWORD or other non-string
            // value, gives an empty string.
            object value = key.GetValue(name);
            if (value is string)
                return value.ToString();

            return string.Empty;
        }
    }
}
