/*
 * Finds .NET assemblies in a folder and loads them into the current AppDomain, and can keep only
 * those that carry a given assembly-level attribute. GetDotNetAssemblies first tries to load each
 * top-level .dll and .exe inside a temporary AppDomain, which is unloaded afterwards, so files
 * that fail there are dropped before anything reaches the current domain. The survivors are loaded
 * with Assembly.LoadFrom. SearchAssembliesForAttributes keeps a per-attribute ignore list in
 * "<AttributeName>.ignore" in the searched folder: the host process writes it, and other processes
 * read it to skip listed files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using System.Text;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public static class AssemblyDiscoveryHelper
    {
        /// <summary>
        /// Serialises ignore-file writes within this process only.
        /// </summary>
        private static readonly object SyncObject = new object();

        #region Assembly search and load

        /// <summary>
        ///     Search path for assemblies containing types with custom attribute.
        /// </summary>
        /// <typeparam name="TAttribute">Type of custom attribute</typeparam>
        /// <param name="directoryToBeSearched">Directory to be searched</param>
        /// <returns>An array of assemblies</returns>
        public static Assembly[] SearchAssembliesForAttributes<TAttribute>(string directoryToBeSearched, Action<string> log, bool isHostProcess) where TAttribute : Attribute
        {
            var found = new List<Assembly>();
            var ignoreAssemblyNames = new List<string>();

            // Non-host callers start from the saved list; the host starts empty and saves what it
            // finds, so each host run rebuilds the file.
            if (isHostProcess == false)
            {
                LoadIgnoreAssemblyNames<TAttribute>(directoryToBeSearched, ignoreAssemblyNames);
            }

            // Entries are lower-cased full paths, matching the ToLower comparisons; ref lets the
            // probe's additions for unloadable files come back into this list.
            foreach (string file in GetDotNetAssemblies(directoryToBeSearched, ref ignoreAssemblyNames).ToList())
            {
                if (!ignoreAssemblyNames.Contains(file.ToLower()))
                {
                    Assembly assembly;
                    if (TryLoadAssembly(file, out assembly, log))
                    {
                        try
                        {
                            // Only assembly-level attributes are checked, with inherit false, not
                            // attributes on types.
                            if (assembly.GetCustomAttributes(typeof(TAttribute), false).Length > 0)
                            {
                                found.Add(assembly);
                                // Matching assemblies skip the ignore-list add below.
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format("Failed to GetCustomAttributes \"{3}\" for {4}: {0}{1}{2}", ex.Message, Environment.NewLine, ex, typeof(TAttribute).FullName, assembly.FullName);
                            log.Invoke(message);
                        }
                    }

                    // Reached for load failures, assemblies without the attribute, and
                    // attribute-read errors, so the host records all of them.
                    ignoreAssemblyNames.Add(file.ToLower());
                }
            }

            if (isHostProcess)
            {
                SaveIgnoreAssemblyNames<TAttribute>(directoryToBeSearched, ignoreAssemblyNames);
            }

            return found.ToArray();
        }



        /// <summary>
        /// Loads every file the probe accepts and drops load failures without logging them.
        /// </summary>
        public static Assembly[] LoadAssemblies(string path, List<string> ignoreAssemblyNames)
        {
            var loadedAssemblies = new List<Assembly>();

            foreach (var file in GetDotNetAssemblies(path, ref ignoreAssemblyNames))
            {
                Assembly assembly;
                if (TryLoadAssembly(file, out assembly, message => { }))
                {
                    loadedAssemblies.Add(assembly);
                }
            }

            return loadedAssemblies.ToArray();
        }

        /// <summary>
        ///     Search path for dot net assemblies (dll/exe) cross AppDomain.
        /// </summary>
        /// <param name="path">Path to be searched</param>
        /// <returns>A list of assembly file paths</returns>
        public static List<string> GetDotNetAssemblies(string path, ref List<string> ignoreAssemblyNames)
        {
            var setup = new AppDomainSetup
            {
                //The base directory that the assembly resolver uses to probe for assemblies.
                ApplicationBase = Path.GetDirectoryName(typeof(AssemblyLoader).Assembly.Location)
            };

            AppDomain appDomain = AppDomain.CreateDomain("Meridian Assembly Loader", null, setup);

            var loader = (AssemblyLoader)appDomain.CreateInstanceAndUnwrap(
                typeof(AssemblyLoader).Assembly.FullName,
                typeof(AssemblyLoader).FullName);

            var loadedAssemblies = loader.GetAssemblyFilePaths(path, ref ignoreAssemblyNames);

            // Unloading releases the assemblies loaded while probing; only file paths leave the
            // domain.
            AppDomain.Unload(appDomain);
            return loadedAssemblies;
        }

        /// <summary>
        /// Any exception from LoadFrom is logged through log and reported as false instead of being
        /// thrown.
        /// </summary>
        private static bool TryLoadAssembly(string file, out Assembly assembly, Action<string> log)
        {
            assembly = null;
            try
            {
                assembly = Assembly.LoadFrom(file);

                return true;
            }
            catch (Exception ex)
            {
                log.Invoke(string.Format("TryLoadAssembly ERROR: {0}{1}{2}", ex.Message, Environment.NewLine, ex));
                //逃過BadImageFormatException,FileLoadException等例外
            }

            return false;
        }

        #endregion

        #region Assembly Discovery ignore list

        private static void SaveIgnoreAssemblyNames<TAttribute>(string directoryToBeSearched, List<string> ignoreAssemblyNames) where TAttribute : Attribute
        {
            try
            {
                var filename = Path.Combine(directoryToBeSearched, string.Format("{0}.ignore", typeof(TAttribute).Name));
                lock (SyncObject)
                {
                    // Any failure to write is ignored, leaving the previous file, if any, in
                    // place.
                    File.WriteAllLines(filename, ignoreAssemblyNames.ToArray());
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens with FileShare.Read and UTF-8, and returns the lines read before any error.
        /// </summary>
        private static string[] int_ReadAllLines(string filePath)
        {
            var result = new List<string>();

            try
            {
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
                {
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        result.Add(line);
                    }
                }
            }
            catch { }

            return result.ToArray();
        }

        private static void LoadIgnoreAssemblyNames<TAttribute>(string path, List<string> ignoreAssemblyNames) where TAttribute : Attribute
        {
            var filename = Path.Combine(path, string.Format("{0}.ignore", typeof(TAttribute).Name));
            if (File.Exists(filename))
            {
                foreach (var assemblyName in int_ReadAllLines(filename))
                {
                    ignoreAssemblyNames.Add((assemblyName + string.Empty).ToLower());
                }
            }
        }

        #endregion

        /// <summary>
        /// MarshalByRefObject makes CreateInstanceAndUnwrap return a proxy, so GetAssemblyFilePaths
        /// and its TryLoadAssembly calls run inside the probe domain.
        /// </summary>
        private class AssemblyLoader : MarshalByRefObject
        {
            /// <summary>
            ///     Search path for dot net assemblies (dll/exe) cross AppDomain.
            /// </summary>
            /// <param name="path">Path to be searched</param>
            /// <returns>A list of assembly file paths</returns>
            public List<string> GetAssemblyFilePaths(string path, ref List<string> ignoreAssemblyNames)
            {
                var loadedAssemblies = new List<string>();
                var di = new DirectoryInfo(path);

                string[] searchPatterns = new[] { "*.dll", "*.exe" };
                foreach (string searchPattern in searchPatterns)
                {
                    // Subfolders are not searched.
                    foreach (FileInfo fileInfo in di.GetFiles(searchPattern, SearchOption.TopDirectoryOnly))
                    {
                        if (!ignoreAssemblyNames.Contains(fileInfo.FullName.ToLower()))
                        {
                            Assembly loadedAssembly;
                            if (TryLoadAssembly(fileInfo.FullName, out loadedAssembly, message => { }))
                            {
                                loadedAssemblies.Add(fileInfo.FullName);
                            }
                            else
                            {
                                ignoreAssemblyNames.Add(fileInfo.FullName.ToLower());
                            }
                        }
                    }
                }

                return loadedAssemblies;
            }
        }
    }

    
}
