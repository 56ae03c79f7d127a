namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Runtime;
    using Microsoft.Win32;

    /// <summary>
    /// Reads datastore settings from the local LocalMachine registry; remote machines are not
    /// supported.
    /// </summary>
    public static class RegistryHelperMeridian
    {
        private const string InstalledDataStoresRootKey = @"Teldavio\AutoManager Meridian\CurrentVersion\Installed DataStores";
        private const string MeridianStreamServiceKey = "{0}\\StreamService";
        private const string StreamService_RootPath = "RootPath";

        /// <summary>
        /// Get Meridian "RootPath" Registry Key
        /// </summary>
        /// <param name="machineName">MachineName</param>
        /// <param name="dataStoreName">datastore name</param>
        /// <returns></returns>
        public static string GetMeridianContentPathRegValue(string machineName, string dataStoreName)
        {
            // Registry values are read only on the local machine; any other machine yields an
            // empty string.
            if (Contracts.MachineName.IsSameMachine(machineName, Contracts.MachineName.GetLocalMachineName(true), true) == false)
            {
                return string.Empty;
            }

            // currently use only for local machine
            var result = string.Empty;
            try
            {
                // The first argument is a key path under SOFTWARE, resolved as a 32-bit or
                // Wow6432Node key.
                using (var installRootKey = RegistryHelper.OpenSubKeyApplicationRootKey(InstalledDataStoresRootKey, false, false))
                {
                    if (installRootKey == null)
                    {
                                            throw new InvalidOperationException(string.Format("Registry key not found. Datastore = {0}", dataStoreName));
                    }

                    var dsRootPath = string.Format(MeridianStreamServiceKey, dataStoreName);
                    using (var dsRootKey = installRootKey.OpenSubKey(dsRootPath, false))
                    {
                        if (dsRootKey == null)
                        {
                            throw new InvalidOperationException(string.Format("Registry key not found. Keyname = {0}", dsRootPath));
                        }
                        // A missing RootPath value makes ToString throw, which is reported as a
                        // key-not-found error.
                        result = dsRootKey.GetValue(StreamService_RootPath).ToString();
                    }

                    return result;
                }
            }
            catch (Exception exception)
            {
                // All failures, including the ones thrown above, are wrapped with the datastore
                // name.
                throw new InvalidOperationException(string.Format("Registry key not found. Datastore = {0}", dataStoreName), exception);
            }
        }

        /// <summary>
        /// Meridian RootFilePath installation verified on the local computer.
        /// </summary>
        /// <returns></returns>
        public static bool MeridianServerKeysExist()
        {
            try
            {
                // "Teldavio\\AutoManager Meridian\\CurrentVersion\\Installed DataStores"
                using (var installRootKey = RegistryHelper.OpenSubKeyApplicationRootKey(InstalledDataStoresRootKey, false, false))
                {
                    // OpenSubKeyApplicationRootKey throws rather than returning null, so absence
                    // arrives through the catch.
                    return installRootKey != null;
                }
            }
            catch
            {
            }

            return false;
        }
        #region Inner class

        /// <summary>
        /// Local registry operation tools.
        /// </summary>
        public class RegistryHelper
        {
            #region const

            /// <summary>
            /// 32bit SOFTWARE path
            /// </summary>
            private const string __Root32Bit = @"SOFTWARE\{0}";

            /// <summary>
            /// Regioster root key of products
            /// </summary>
            private const string __RootWOW32Bit = @"SOFTWARE\Wow6432Node\{0}";
            #endregion

            #region static field

            /// <summary>
            /// Key：Product Name(lower case)，Value：Checked Registory Key
            /// </summary>
            static Dictionary<string, string> __ActiveLocalMachineRoots = new Dictionary<string, string>();

            /// <summary>
            /// synchronize object for __ActiveLocalMachineRoots
            /// </summary>
            static object __syncObject = new object();
            #endregion

            #region private method

            /// <summary>
            /// Find LocalMachine registry key for products.
            /// </summary>
            /// <param name="productName">progduct name</param>
            /// <param name="ignoreWow6432Node">whether treat 64bit OS Wow6432Node key, or not?</param>
            /// <returns></returns>
            /// <remarks>
            /// The found registry key is cached for each product. It depends on products versions, architercture and instalation environment(Wow64, or not)
            /// </remarks>
            private static string GetActiveLocalMachineRoot(string productName, bool ignoreWow6432Node)
            {
                try
                {
                    var productKeyName = productName.ToLower();
                    var keyName = string.Empty;
                    // This read outside the lock is not synchronised with Add on another thread.
                    if (__ActiveLocalMachineRoots.ContainsKey(productKeyName))
                    {
                        return __ActiveLocalMachineRoots[productKeyName];
                    }

                    lock (__syncObject)
                    {
                        // Checked again under the lock so that only one thread adds the entry.
                        if (!__ActiveLocalMachineRoots.ContainsKey(productKeyName))
                        {
                            keyName = RegistryHelper.FindLocalMachineRoot(productName, ignoreWow6432Node);
                            // Failed lookups are not cached, so a key installed later is still
                            // found.
                            if (!string.IsNullOrEmpty(keyName))
                            {
                                __ActiveLocalMachineRoots.Add(productKeyName, keyName);
                            }
                        }
                        else
                        {
                            keyName = __ActiveLocalMachineRoots[productKeyName];
                        }
                    }

                    // When another thread cached the key first, keyName is taken from the cache
                    // under the lock.
                    return keyName;
                }
                catch (Exception)
                {
                    //thrown away
                }

                return string.Empty;
            }

            /// <summary>
            ///Find LocalMachine registry key for products.
            /// </summary>
            /// <param name="productName">product name</param>
            /// <param name="ignoreWow6432Node">whether treat 64bit OS Wow6432Node key, or not?</param>
            /// <returns></returns>
            private static string FindLocalMachineRoot(string productName, bool ignoreWow6432Node)
            {
                // 32bit OS                              "SOFTWARE\{0}"
                // 64bit OS , 32bit application          "SOFTWARE\Wow6432Node\{0}"
                string keyName = string.Empty;
                try
                {
                    string strRoot32Bit = string.Format(__Root32Bit, productName);
                    // The native path is tried first; Wow6432Node is only tried when it is missing
                    // and not ignored.
                    using (RegistryKey hk = Registry.LocalMachine.OpenSubKey(strRoot32Bit))
                    {
                        if (hk != null)
                        {
                            keyName = strRoot32Bit;
                        }
                        else if (!ignoreWow6432Node) // Need to check Wow6432Node
                        {
                            string strRootWOW32Bit = string.Format(__RootWOW32Bit, productName);
                            using (RegistryKey hk2 = Registry.LocalMachine.OpenSubKey(strRootWOW32Bit))
                            {
                                if (hk2 != null)
                                {
                                    keyName = strRootWOW32Bit;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    keyName = string.Empty;
                    //Thow away
                }

                return keyName;
            }
            #endregion

            #region public method

            /// <summary>
            /// Open LocalMachine registry key for product. If not found, InvalidOperationException is thrown.
            /// </summary>
            /// <param name="productName">product name</param>
            /// <param name="writable">whether enable update or not</param>
            /// <param name="ignoreWow6432Node">whether treat 64bit OS Wow6432Node key, or not?</param>
            /// <returns></returns>
            public static RegistryKey OpenSubKeyApplicationRootKey(string productName, bool writable, bool ignoreWow6432Node)
            {
                RegistryKey hk = null;
                // The resolved root is cached per product name, ignoring case, for the life of the
                // process.
                string rootKey = GetActiveLocalMachineRoot(productName, ignoreWow6432Node);
                if (string.IsNullOrEmpty(rootKey))
                {
                    throw new InvalidOperationException(string.Format("Registry key not found. ProductName = {0}", productName));
                }

                try
                {
                    // The caller owns the returned key and must dispose it.
                    hk = Registry.LocalMachine.OpenSubKey(rootKey, writable);
                    if (hk == null)
                    {
                        throw new InvalidOperationException(string.Format("Registry key not found. Key = {0}", rootKey));
                    }
                }
                catch (Exception exception)
                {
                    throw new InvalidOperationException(string.Format("Registry key not found. Key = {0}", rootKey), exception);
                }

                return hk;
            }

            
            #endregion
        }

        #endregion
    }
}
