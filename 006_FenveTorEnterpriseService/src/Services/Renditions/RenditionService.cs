/*
 * Reports what this server can render by probing its rendition modules. GetRenderCapabilities
 * walks every engine kind and asks ModuleCatalog for the module type that handles it. It creates a
 * short-lived instance of that type, keeps the capability it reports and disposes it before moving
 * on. The findings come back as one cluster that holds this server alone.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;
using FenveTor.EnterpriseService.Contracts.Renditions;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.Publisher.Modules;
using FenveTor.Publisher.Renditions;

namespace FenveTor.EnterpriseService.Services.Renditions
{
    /// <summary>
    /// The rendering capabilities of this server: those of the rendition modules the publisher
    /// finds beside the program.
    /// </summary>
    [BCProtectedServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = false)]
    public sealed class RenditionService : EnterpriseServiceBase, IRenditionService
    {
        /// <summary>
        /// This server as the one node of its rendering cluster, with the capability of each
        /// rendition module it loads.
        /// </summary>
        public Collection<RenderingClusterCapability> GetRenderCapabilities()
        {
            // ScannedOnce is set before any probing, so the cluster counts as scanned even when no
            // module is found and Engines stays empty.
            var cluster = new RenderingClusterCapability { ScannedOnce = true };
            // Enum.GetValues yields one entry per declared name, so two names sharing a value
            // would appear twice; Distinct keeps each engine kind to a single probe and a single
            // capability entry.
            foreach (RenderingEngineKind kind in Enum.GetValues(typeof(RenderingEngineKind)).Cast<RenderingEngineKind>().Distinct())
            {
                var moduleType = ModuleCatalog.FindRenderModuleType(kind);
                // A kind for which the catalog returns no type is skipped and adds no entry.
                if (moduleType == null)
                    continue;
                // Activator.CreateInstance needs a public parameterless constructor on the module
                // type, and anything it throws leaves this method. The using block disposes the
                // module as soon as its capability has been read.
                using (var module = (IRenderModule)Activator.CreateInstance(moduleType))
                {
                    var capability = module.GetCapability();
                    // A module that reports no capability contributes nothing.
                    if (capability != null)
                        cluster.Engines.Add(capability);
                }
            }
            // The result holds exactly one cluster, this server.
            return new Collection<RenderingClusterCapability> { cluster };
        }

        public void SaveConfiguration(RenderingConfiguration configuration, int requestedByUserID, string newName = null)
        {
            throw new NotSupportedException();
        }

        public RenderingConfiguration GetConfigurationByName(string name)
        {
            throw new NotSupportedException();
        }

        public TaskToken ScanRenderCapabilities(string machineName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public Collection<RenderingConfiguration> GetAllConfigurations()
        {
            throw new NotSupportedException();
        }

        public void RemoveConfigurationByName(string name, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public PostRenderingCapability GetPostRenderCapability()
        {
            throw new NotSupportedException();
        }

        public AutoCadCapability GetAutoCadRenderCapability(string machineName, string applicationId)
        {
            throw new NotSupportedException();
        }

        public void CopyConfiguration(string machineName, string sourceName, string targetName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public void RenameConfiguration(string sourceName, string targetName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }
    }
}
