using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts;

namespace FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Discovery
{
    /// <summary>
    /// Finds service implementation types in assemblies next to this one, keyed by contract type.
    /// </summary>
    public sealed class ServiceDiscovery
    {
        private static readonly Lazy<ServiceDiscovery> _singletonInstance = new Lazy<ServiceDiscovery>(() => new ServiceDiscovery());
        private readonly Dictionary<Type, Type> _serviceCache = new Dictionary<Type, Type>();

        /// <summary>
        /// Initializes a new instance of the ServiceDiscovery class
        /// </summary>
        private ServiceDiscovery()
        {
        }

        /// <summary>
        /// Gets singleton instance of ServiceDiscovery
        /// </summary>
        public static ServiceDiscovery Helper
        {
            get { return _singletonInstance.Value; }
        }

        /// <summary>
        /// Call to discover all available enterprise services
        /// </summary>
        public List<Type> DiscoverServices()
        {
            // Discovery runs only while the cache is empty; if it finds nothing it is retried on
            // every call.
            if (_serviceCache.Count <= 0)
                DiscoverCore();

            // One type can serve several contracts, so duplicates by full name are listed once.
            var seenKeys = new HashSet<String>();
            var services = new List<Type>();
            foreach (var knownType in _serviceCache.Values)
                if (seenKeys.Add(knownType.FullName)) 
                    services.Add(knownType);
            return services;
        }

        /// <summary>
        /// Do search for assemblies that has <see cref="AssemblyServiceComponentAttribute"/>
        /// </summary>
        private void DiscoverCore()
        {
            // The process hosting the services rescans the folder and rewrites the ignore list.
            bool isHostProcess = Wcf.Catalog.IsDomainHostingWCFServices;

            // Assemblies are searched in the directory of this assembly, not the process working
            // directory.
            var currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var serviceComponentAssemblyList = AssemblyDiscoveryHelper.SearchAssembliesForAttributes<AssemblyServiceComponentAttribute>(currentDirectory, log => Trace.WriteLine(log), isHostProcess);

            foreach (var componentAssembly in serviceComponentAssemblyList)
            {
                var customAttributes = (AssemblyServiceComponentAttribute[])componentAssembly.GetCustomAttributes(typeof(AssemblyServiceComponentAttribute), false);
                // Only the first attribute on an assembly is read.
                if (customAttributes.Length > 0)
                {
                    foreach (var serviceType in customAttributes[0].Types)
                    {
                        var contractTypes = GetEnterpriseServiceContracts(serviceType);
                        foreach (var service in contractTypes)
                            _serviceCache[service] = serviceType;
                    }
                }
            }

        }

        /// <summary>
        /// Gets list of service contract types that typed as <see cref="EnterpriseServiceAttribute"/>
        /// </summary>
        /// <param name="serviceType">Service type instance</param>
        /// <returns>Service contract</returns>
        public List<Type> GetEnterpriseServiceContracts(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            var results = new List<Type>();
            // Includes interfaces inherited through base types and other interfaces.
            foreach (var contractType in serviceType.GetInterfaces())
            {
                var ecmServicesAttribCollections = contractType.GetCustomAttributes(typeof(EnterpriseServiceAttribute), false);
                if (ecmServicesAttribCollections.Length > 0)
                {
                    results.Add(contractType);
                }
            }

            return results;
        }
    }
}
