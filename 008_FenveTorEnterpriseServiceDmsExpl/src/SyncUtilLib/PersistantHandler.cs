/*
 * Finds the IFilter COM class that Windows has registered for a file extension by following
 * default values through HKCR. It checks the 64-bit registry view first and falls back to the
 * 32-bit view. It also verifies that the filter's DLL exists on disk. The lookup can run for one
 * extension or for every extension key under HKCR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace FenveTor.SyncUtilLib.IndexingSupports
{
    /// <summary>
    /// The IFilter that Windows has registered for a file extension, found through the extension's
    /// persistent handler (HKCR\.ext\PersistentHandler -> PersistentAddinsRegistered\IID_IFilter -> CLSID).
    /// </summary>
    public class PersistantHandler
    {
        private const string IID_IFilter = "{89BCB740-6119-101A-BCB7-00DD010655AF}";

        public string Extension { get; set; }
        public string DisplayName { get; set; }
        public string DllName { get; set; }
        public string IFilterClassID { get; set; }
        public bool Found { get; set; }
        public bool Is32bit { get; set; }

        /// <summary>The filter for one extension; Found is false when none is registered.</summary>
        public static PersistantHandler GetRegisteredFilterInfo(string extension)
        {
            // The 32-bit view is read only when the 64-bit lookup fails, and Is32bit marks a hit
            // there. When both fail, the 64-bit result is returned, and it may still carry a class
            // ID whose DLL is missing.
            var info = Read(RegistryView.Registry64, extension);
            if (!info.Found)
            {
                var info32 = Read(RegistryView.Registry32, extension);
                if (info32.Found)
                {
                    info32.Is32bit = true;
                    return info32;
                }
            }
            return info;
        }

        /// <summary>Every extension under HKCR that names a persistent handler with an IFilter.</summary>
        public static List<PersistantHandler> LoadRegisteredIFilterComponents()
        {
            var result = new List<PersistantHandler>();
            string[] names;
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Default))
            {
                // The subkey names are copied out before the root key is disposed, so the loop
                // below opens its own keys per extension.
                names = root.GetSubKeyNames();
            }
            foreach (var name in names)
            {
                // Only extension keys, such as ".pdf", are looked up; the CLSID and ProgID keys
                // under HKCR are skipped.
                if (!name.StartsWith(".")) continue;
                var info = GetRegisteredFilterInfo(name);
                // An entry is kept when its class ID was resolved, even if Found is false because
                // the DLL is missing.
                if (info.IFilterClassID != null) result.Add(info);
            }
            return result;
        }

        private static PersistantHandler Read(RegistryView view, string extension)
        {
            var info = new PersistantHandler { Extension = extension };
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, view))
            {
                // Each step reads the default value of the previous link, and a missing link
                // returns the partly filled info with Found false.
                var handler = Value(root, extension + @"\PersistentHandler");
                if (handler == null) return info;
                info.IFilterClassID = Value(root, @"CLSID\" + handler + @"\PersistentAddinsRegistered\" + IID_IFilter);
                if (info.IFilterClassID == null) return info;
                info.DisplayName = Value(root, @"CLSID\" + info.IFilterClassID);
                info.DllName = Value(root, @"CLSID\" + info.IFilterClassID + @"\InprocServer32");
                // Registered DLL paths may hold variables such as %SystemRoot%, which are expanded
                // before the existence check.
                info.Found = info.DllName != null && File.Exists(Environment.ExpandEnvironmentVariables(info.DllName));
            }
            return info;
        }

        private static string Value(RegistryKey root, string path)
        {
            using (var key = root.OpenSubKey(path))
            {
                // GetValue(null) reads the key's unnamed default value; a missing key or a
                // non-string value both give null.
                return key?.GetValue(null) as string;
            }
        }
    }
}
