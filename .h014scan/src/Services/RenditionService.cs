using System.Collections.ObjectModel;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;
using FenveTor.EnterpriseService.Contracts.Renditions;
using FenveTor.Hyperion.Services.Inspectors;
using System;
using System.ServiceModel.Activation;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// 渲染服务
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class RenditionService : ServiceBase<IRenditionService>, IRenditionService
    {
        /// <summary>
        /// 获取渲染服务的能力的引用
        /// </summary>
        /// <returns> 返回渲染集群引用可用的能力 </returns>
        [ServiceOperationBehavior(true)]
        public Collection<RenderingClusterCapability> GetRenderCapabilities()
        {
            // The backend is resolved on every call from the current request's configuration. If
            // the request has none, GetClientContract returns null.
            using (var client = GetClientContract())
            {
                // The result is returned from inside the using block, so the wrapper is disposed
                // only after the backend call completes.
                return client.Client.GetRenderCapabilities();
            }
        }

        /// <summary>
        /// This and every member below only throw NotSupportedException, so callers get no partial
        /// behaviour. Only GetRenderCapabilities reaches the backend.
        /// </summary>
        public Collection<RenderingConfiguration> GetAllConfigurations()
        {
            throw new NotSupportedException();
        }

        public void SaveConfiguration(RenderingConfiguration configuration, int requestedByUserID, string newName = null)
        {
            throw new NotSupportedException();
        }

        public RenderingConfiguration GetConfigurationByName(string name)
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

        public TaskToken CreateThumbnail(string inputFilePath, string outputFilePath, int width, int height)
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

        public TaskToken ScanRenderCapabilities(string machineName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }
    }
}
