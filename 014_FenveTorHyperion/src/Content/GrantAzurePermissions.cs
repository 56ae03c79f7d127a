/*
 * Handles the return from the Azure AD admin consent flow and stores the result. It checks that
 * the caller has user and group management rights and that the "state" query value matches the
 * configured client id. It then reads the tenant and admin consent flag from the query and saves
 * them into the Azure AD sync configuration through a service client. On any failure it logs the
 * error and transfers to the error page; otherwise it redirects to the configuration page.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Web;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Content
{
    public class GrantAzurePermissions : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // Only a user who may edit the directory sync settings may store the tenant.
                SecurityUtils.DemandPermissions(new List<EnterprisePermission> { EnterprisePermission.UserAndGroupManagement }, true);
                var authConfigData = AppConfigManager.GetConfiguration<AuthConfiguration>();
                // The state must have exactly two '|'-separated parts with the first equal to
                // ClientId, ignoring case: with ClientId "ABC", "abc|x" passes but "abc" or
                // "abc|x|y" fails. A missing state makes Split throw, which the catch handles.
                var stateParts = System.Web.HttpContext.Current.Request.QueryString["state"].Split('|');
                if (stateParts.Length != 2 || !stateParts[0].Equals(authConfigData.ClientId, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("Failed to validate state parameter. Could not find expected value.");
                }

                var tenant = System.Web.HttpContext.Current.Request.QueryString["tenant"];
                var adminConsent = System.Web.HttpContext.Current.Request.QueryString["admin_consent"];
                using (ServiceClientWrapper<IAzureAdSyncConfigurationService> serviceClientWrapper = ProxyFacade.GetAzureAdConfigurationClientContract())
                {
                    // get existing config
                    AzureAdSyncConfiguration azureAdSyncConfigurationData = serviceClientWrapper.Client.GetConfiguration();
                    // configure tenant
                    azureAdSyncConfigurationData.AzureTenantId = tenant;
                    // bool.Parse accepts "true" or "false" in any case. A missing or other value
                    // throws before SaveConfiguration, so nothing is stored.
                    azureAdSyncConfigurationData.AzureAdminConsentGranted = bool.Parse(adminConsent);
                    // save config
                    serviceClientWrapper.Client.SaveConfiguration(azureAdSyncConfigurationData);
                }

            }
            catch (Exception e)
            {
                LogFacade.WriteError(e);
                // The target page is built from the type name, giving "~/ErrorPage.aspx".
                context.Server.TransferRequest("~/" + typeof(ErrorPage).Name + ".aspx");
            }

            // Passing true ends the response after the redirect.
            context.Response.Redirect("~/Config.aspx?MOD=PG&ID=2", true);
        }

        /// <summary>
        /// The handler keeps no state, and returning false makes ASP.NET use a new instance for
        /// each request.
        /// </summary>
        public bool IsReusable => false;
    }
}
