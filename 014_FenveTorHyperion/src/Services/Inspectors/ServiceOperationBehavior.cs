using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Services.Inspectors
{
    public class ServiceOperationBehavior : Attribute, IOperationBehavior
    {
        private bool m_useOpenIdConnectAuth = AppConfigManager.GetConfiguration<AuthConfiguration>(null).UseOpenIdConnectAuthentication;

        public ServiceOperationBehavior(bool IsPublic = false)
        {
            if (!IsPublic)
            {
                Permissions = new List<EnterprisePermission> { EnterprisePermission.ServerSpecific };
            }
        }
        public ServiceOperationBehavior(params EnterprisePermission[] requiredPermissions)
        {
            Permissions = requiredPermissions.ToList();
        }

        public List<EnterprisePermission> Permissions { get; private set; }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
        }

        public void Validate(OperationDescription operationDescription)
        {
            AppStartMethods.ManualAppStartTrigger();

            SecurityUtils.DemandPermissions(Permissions, !m_useOpenIdConnectAuth);
        }
    }
}
