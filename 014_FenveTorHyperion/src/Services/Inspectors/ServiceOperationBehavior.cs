/*
 * Operation attribute that gates a WCF operation by enterprise permissions, an optional site-cache
 * licence and an optional restart of the Explorer server. WCF calls Validate while the service
 * description is validated as the host opens. Validate fires the manual app-start trigger,
 * restores the data provider when asked and it is not running, claims the licence when required,
 * and then demands the permissions. ApplyDispatchBehavior adds a PermissionInspector that demands
 * the same list before each call, unless the list is null. Both demands pass throwOnFailure true
 * only when OpenID Connect authentication is turned off.
 */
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
        /// <summary>
        /// Read from AuthConfiguration each time an attribute instance is created; when it is true,
        /// both permission demands get throwOnFailure false.
        /// </summary>
        private bool m_useOpenIdConnectAuth = AppConfigManager.GetConfiguration<AuthConfiguration>(null).UseOpenIdConnectAuthentication;

        /// <summary>
        /// Without IsPublic, ServerSpecific is required; with it, Permissions stays null and no
        /// inspector is added.
        /// </summary>
        public ServiceOperationBehavior(bool IsPublic = false, bool enableDataProviderRestore = false)
        {
            EnableDataProviderRestore = enableDataProviderRestore;
            if (!IsPublic)
            {
                Permissions = new List<EnterprisePermission> { EnterprisePermission.ServerSpecific };
            }
        }
        /// <summary>
        /// Takes the listed permissions as they are; an empty array yields an empty, non-null list,
        /// so an inspector is still added, and EnableDataProviderRestore stays false.
        /// </summary>
        public ServiceOperationBehavior(params EnterprisePermission[] requiredPermissions)
        {
            Permissions = requiredPermissions.ToList();
        }

        public List<EnterprisePermission> Permissions { get; private set; }

        /// <summary>
        /// The operation serves a site-cache server: the site-cache licence must be claimed.
        /// </summary>
        public bool RequireSiteCache { get; set; }

        /// <summary>
        /// Restarts the in-process Explorer server on its configuration database when it is not
        /// running before the operation.
        /// </summary>
        public bool EnableDataProviderRestore { get; private set; }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            if (Permissions != null)
            {
                dispatchOperation.ParameterInspectors.Add(new PermissionInspector(Permissions, !m_useOpenIdConnectAuth));
            }
        }

        /// <summary>
        /// Returns null correlation state, which AfterCall ignores.
        /// </summary>
        private class PermissionInspector : IParameterInspector
        {
            private readonly List<EnterprisePermission> m_permissions;
            private readonly bool m_throwOnFailure;

            public PermissionInspector(List<EnterprisePermission> permissions, bool throwOnFailure)
            {
                m_permissions = permissions;
                m_throwOnFailure = throwOnFailure;
            }

            public object BeforeCall(string operationName, object[] inputs)
            {
                SecurityUtils.DemandPermissions(m_permissions, m_throwOnFailure);
                return null;
            }

            public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
            {
            }
        }

        public void Validate(OperationDescription operationDescription)
        {
            AppStartMethods.ManualAppStartTrigger();

            if (EnableDataProviderRestore && !ExplorerServer.DaldeVik.Application.IsRunning)
            {
                BootStrapper.TryBLConfig();
            }

            if (RequireSiteCache)
            {
                // Claims the site-cache licence for the current account; a null claim or one not
                // claimed throws LicenseException, so Validate stops before the permission demand.
                var claim = EnterpriseService.ServerUtility.Licensing.LicenseManager.Instance.ClaimRequiredLicense(
                    new EnterpriseService.Contracts.DataContracts.Licensing.RequiredLicense(EnterpriseService.Contracts.DataContracts.Licensing.LicenseCodes.SiteCacheLicense, SecurityUtils.AccountName, false), false);
                if (claim == null || !claim.Claimed)
                {
                    throw new Explorer.Common.BusinessObjects.Exceptions.LicenseException(Explorer.Common.Localizations.ExplorerClientErrorCodes.ERR_NOLICENSE);
                }
            }

            SecurityUtils.DemandPermissions(Permissions, !m_useOpenIdConnectAuth);
        }
    }
}
