/*
 * Exposes configuration reads and writes as methods bound to message names, with most writes
 * declaring a required permission. Per-user UI state goes through WidgetStateCollection with the
 * current account name, browser, theme and web options go through static configuration objects,
 * and server-side settings go through client contracts from ProxyFacade. LoadBCESSystemSettings
 * gathers the admin settings page into one anonymous object. The site security update calls it
 * again so the caller receives the refreshed state after saving.
 */
#region

using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.SMTP;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.JsonWrapper.Repository;
using FenveTor.Hyperion.LocalDtos.Security;
using FenveTor.Hyperion.Supports;
using FenveTor.ExplorerServer;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.Afx.Extensions.AppConfiguration;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.Logging;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;
using FenveTor.EnterpriseService.Contracts.Dms;

#endregion

namespace FenveTor.Hyperion.Business.WebApi
{
    public class WebConfigApi : JsonServiceBase
    {
        [JsonMethod("SET_UI_STATE_VALUE")]
        public object SetUIStateValue(string name, object value)
        {
            // Every state call in this class passes SecurityUtils.AccountName along with the key.
            WidgetStateCollection.Set(SecurityUtils.AccountName, name, value);
            return new {Success = true};
        }

        [JsonMethod("GET_UI_STATE_VALUE")]
        public object GetUIStateValue(string name, object defaultValue)
        {
            // Success is always true here; the outcome is carried in Value.
            return new {Success = true, Value = WidgetStateCollection.Get(SecurityUtils.AccountName, name, defaultValue)};
        }

        [JsonMethod("CLEAR_UI_STATE")]
        public object ClearUIStateValue(string name)
        {
            WidgetStateCollection.Clear(SecurityUtils.AccountName, name);
            return new {Success = true};
        }

        [JsonMethod("CLEAR_ALL_UI_STATES")]
        public object ClearAllStateValues()
        {
            // Resets two stores in one message: the explorer user preferences and the account's
            // widget states.
            ExplorerUserPreferences.ClearAllPreferences();
            WidgetStateCollection.ClearAll(SecurityUtils.AccountName);
            return new {Success = true};
        }

        /// <summary>
        /// PING binds to this one-string overload; it echoes value back with the current user name
        /// and touches no configuration.
        /// </summary>
        [JsonMethod("PING")]
        public object LoadBrowserConfig(string value)
        {
            return new {SCRUsername = SecurityUtils.UserName, SCRValue = value};
        }

        /// <summary>
        /// Shares its method name with the PING handler; the two differ in parameters and message
        /// name.
        /// </summary>
        [JsonMethod("LOAD_BROWSER_AGENT_CONFIG")]
        public object LoadBrowserConfig(string browser, int version)
        {
            return BrowserConfiguration2.GetBrowserConfig(browser, version);
        }

        [JsonMethod("SAVE_BROWSER_AGENT_CONFIG", EnterprisePermission.ConfigBasicSettings)]
        public object SaveBrowserConfig(string browser, int version,
            string docType, string metaTag, string htmlNamespace)
        {
            // Each markup field is HTML-decoded only when it has non-whitespace text, so null,
            // empty or blank values pass through as given. For example, &lt;meta&gt; is stored as
            // <meta>.
            docType = string.IsNullOrWhiteSpace(docType) ? docType : (HttpContext.Current.Server.HtmlDecode(docType));
            metaTag = string.IsNullOrWhiteSpace(metaTag) ? metaTag : (HttpContext.Current.Server.HtmlDecode(metaTag));
            htmlNamespace = string.IsNullOrWhiteSpace(htmlNamespace)
                ? htmlNamespace
                : (HttpContext.Current.Server.HtmlDecode(htmlNamespace));

            BrowserConfiguration2.SetBrowserConfig(browser, version, docType, metaTag, htmlNamespace);
            return new {Success = true};
        }

        [JsonMethod("LOAD_THEME_CONFIG")]
        public AppThemesConfig LoadAppThemeConfig()
        {
            return AppThemesConfig.Current;
        }

        [JsonMethod("SAVE_THEME_CONFIG", EnterprisePermission.ConfigBasicSettings)]
        public AppThemesConfig SaveAppThemeConfig(AppThemesConfig config)
        {
            // Returns AppThemesConfig.Current after the update instead of the argument, so the
            // caller sees what the store now holds.
            AppThemesConfig.Update(config);
            return AppThemesConfig.Current;
        }

        [JsonMethod("LOAD_WEB_CONFIG_DATA")]
        public object LoadExplorerWebConfig()
        {
            // The return value is built inside the using block, so the viewer settings are read
            // before the contract is disposed.
            using (var ctr = ProxyFacade.GetConfigurationClientContract())
            {
                var pdfTronViewerOption = ctr.Client.GetPdfTronViewerSettings();
                return new
                {
                    ApplicationConfiguration = WebConfigDto.Current,
                    PdfTronViewer = pdfTronViewerOption
                };
            }
        }

        [JsonMethod("SAVE_WEB_CONFIG_DATA", EnterprisePermission.ConfigBasicSettings)]
        public void SaveExplorerWebConfig(WebConfigDto config, PdfTronViewerSettings pdfTronViewer)
        {
            // Web options are written before the viewer settings; if the proxy call throws, the
            // web options are already saved.
            WebConfigDto.UpdateApplicationOptionsDto(config);            
            using (var ctr = ProxyFacade.GetConfigurationClientContract())
            {
                ctr.Client.SetPdfTronViewerSettings(pdfTronViewer);
            }
        }


        [JsonMethod("LOAD_DMSMERIDIAN_SETTINGS")]
        public MeridianDmsSettings LoadMeridianDmsSettings()
        {
            return ProxyFacade.GetBCMeridianConfigClientContract().Client.GetMeridianDmsSettings();
        }
        /// <summary>
        /// Shares the name SaveExplorerWebConfig with the two-argument save; the parameter list and
        /// message name tell them apart.
        /// </summary>
        [JsonMethod("SAVE_DMSMERIDIAN_SETTINGS", EnterprisePermission.ConfigBasicSettings)]
        public void SaveExplorerWebConfig(MeridianDmsSettings config)
        {           
            ProxyFacade.GetBCMeridianConfigClientContract().Client.SetMeridianDmsSettings(config, true);
        }

        [JsonMethod("LOAD_CLUSTER_CONFIGS", EnterprisePermission.Admin)]
        public List<ClusterConfig> LoadAllClusters()
        {
            using (var ctr = ProxyFacade.GetScalabilityClientContract())
            {
                return ctr.Client.GetClusterConfigs();
            }
        }

        /// <summary>
        /// Builds the admin settings view from the current ESP config, configuration database info,
        /// registered locations, clusters, site security, SMTP, dashboard and tenancy portal
        /// settings. It then derives IsMain from the host URL.
        /// </summary>
        [JsonMethod("LOAD_BCES_SETTINGS", EnterprisePermission.Admin)]
        public object LoadBCESSystemSettings()
        {
            var espConf = WebContextSupports.GetCurrentESPConfig();
            DbConnectionConfig configDb = null;
            List<ClusterConfig> clusters = null;
            var authSetting = ExplorerServer.DaldeVik.Application.GetAuthenticationSettings();

            string onlinePortalURL = string.Empty;
            using (var ctr = ProxyFacade.GetConfigurationClientContract())
            {
                configDb = ctr.Client.GetConfigurationDbInfo();
                // The connection string is replaced by one without its password before it goes
                // into the response.
                configDb.ConnectionString = configDb.ConnectionString.GetConnectionStringWithoutPassword();
                
                var locations = ctr.Client.GetRegisteredAppLocations();
                if (locations != null)
                {
                    // Only the first OnlinePortal location is used; with no locations or no portal
                    // entry, onlinePortalURL stays empty, and the IsMain comparison then cannot
                    // match it.
                    var op = locations.FirstOrDefault(p => p.AppType == ApplicationType.OnlinePortal);
                    if (op != null)
                    {
                        onlinePortalURL = op.URL;
                    }
                }
            }

            using (var ctr = ProxyFacade.GetScalabilityClientContract())
            {
                clusters = ctr.Client.GetClusterConfigs();
            }
            
            var siteSecuritySpec = SecurityUtils.LoadSiteSecuritySpecifications();
            var smtp = ExplorerServer.DaldeVik.Application.GetGlobalSettings<SmtpConfiguration>(SmtpConfiguration.CONFIG_NAME);
            // A missing SMTP setting becomes a new instance, so the password assignment below
            // never meets null.
            if (smtp == null)
            {
                smtp = new SmtpConfiguration();
            }

            var emailSender = string.Empty;
            var cu = SecurityUtils.User;
            if (cu != null)
            {
                var mails = cu.MailAdressen;
                // The current user's first mail address becomes the sender; with no user or no
                // addresses it stays an empty string.
                if (mails != null && mails.Count > 0)
                {
                    emailSender = mails[0];
                }
            }

            var dashboardSetting = ExplorerServer.DaldeVik.Application.GetGlobalSettings<DashboardSettings>(DashboardSettings.SETTINGS_CATEGORY);
            // Same default-on-null rule as SMTP, so Dashboard is never null in the result.
            if (dashboardSetting == null)
            {
                dashboardSetting = new DashboardSettings();
            }


            // The stored SMTP password is not sent back; the response carries the _UNCHANGED_
            // marker in its place.
            smtp.Password = "_UNCHANGED_";

            Meridian360Specification meridian360SpecDetermined = null;
          


            /*********** BEGIN DERMINE PROD TENANCY **********/
            Meridian360Portal portalSetting = AppConfigManager.GetConfigurationOrDefault<Meridian360Portal>();          
            // Portal settings start from the app configuration default. They are replaced only
            // when the first registered tenancy returns settings with a non-null Portal, and any
            // later tenancies are ignored.
            using (var ctr = ProxyFacade.GetMeridian360ConfigurationContract())
            {
                meridian360SpecDetermined = ctr.Client.LoadAllRegisteredTenancies().FirstOrDefault();                
                if (meridian360SpecDetermined != null)
                {
                    Meridian360Settings fetchedConfig = ctr.Client.GetMeridian360Settings(meridian360SpecDetermined.Name);                   

                    if (fetchedConfig != null && fetchedConfig.Portal != null)
                    {
                        portalSetting = fetchedConfig.Portal;
                    }
                }
            }
            /*********** END DERMINE PROD TENANCY **********/

            

            var isMain = false;
            var hostURL = WebContextSupports.BaseURL;
            if (!hostURL.ToLower().Contains("//localhost") && !hostURL.ToLower().Contains("daldeviktouch") && !Custom.IsHosted
                && !onlinePortalURL.Equals(hostURL, System.StringComparison.OrdinalIgnoreCase))
            {
                isMain = true;
            }

            // LicenseInformation carries Valid false and null usage, license and device fields,
            // with only RefreshInterval read from configuration. Meridian360Specification is null
            // when no tenancy is registered.
            return new
            {
                HyperionConfiguration = espConf,
                HyperionConfigurationDbInfo = configDb,
                Clusters = clusters,
                SiteSecuritySpec = siteSecuritySpec,
                AuthSettings = authSetting,
                Smtp = smtp,
                EmailSender = emailSender,
                Dashboard = dashboardSetting,
                LicenseInformation = new
                {
                    Valid = false,
                    UsageDetail = (List<LicenseUsage>)null,
                    RegisteredLicenses = (List<RegisteredLicense>)null,
                    DeviceInfo = (LicensingSiteInfo)null,
                    RefreshInterval = WebConfigDto.Current.LicensePageRefreshInterval
                },
                Meridian360Specification = meridian360SpecDetermined == null ? null : new JsonRepositoryDescriptor(meridian360SpecDetermined),
                PortalSettings = portalSetting,
                ServerAddress = hostURL,
                OnlinePortalURL = onlinePortalURL,
                IsMain = isMain
            }; 
        }


        [JsonMethod("UPDATE_HYPERION_URL", EnterprisePermission.Admin)]
        public object UpdateHyperionUrl(string NewHyperionURL)
        {
            if (!NewHyperionURL.EndsWith("/"))
            {
                NewHyperionURL += "/";                
            }
            var location = new List<AppLocation>();
            // Server and Port come from the request this call arrived on, not from the new
            // address.
            location.Add(new AppLocation()
            {
                AppType = ApplicationType.Hyperion,
                LastModified = System.DateTime.Now,
                Server = HttpContext.Current.Request.Url.Host,
                Port = HttpContext.Current.Request.Url.Port,
                URL = NewHyperionURL
            });



            var result = false;
            using (var ctr = ProxyFacade.GetConfigurationClientContract())
            {
                // The warning is written only when registration reports success; the result is
                // returned either way.
                result = ctr.Client.RegisterAppLocation(location,true);
                if (result)
                {
                    LogFacade.WriteWarning("The Hyperion address was updated to " + NewHyperionURL);
                }
            }
            return new {SCRURL= NewHyperionURL, SCRResult= result };
        }


        [JsonMethod("UPDATE_DEFAULT_LWS_INSTANCE")]
        public void UpdateDefaultLwsInstance(string machine, string uri)
        {
            // Sets the two LWS fields on WebConfigDto.Current and passes that object back to the
            // update, so the other options keep their current values. Unlike the other setting
            // writes, this message declares no required permission.
            var spec = WebConfigDto.Current;
            spec.LwsInstanceMachineName = machine;
            spec.LwsInstanceServerUri = uri;

            WebConfigDto.UpdateApplicationOptionsDto(spec);
        }

        /// <summary>
        /// This overload answers UPDATE_DASHBOARD_SETTING, not the site security message.
        /// </summary>
        [JsonMethod("UPDATE_DASHBOARD_SETTING", EnterprisePermission.Admin)]
        public object UpdateBCESSiteSecuritySpec(bool isDisabled)
        {
            // The saved object holds only IsDisabled; every other dashboard field keeps whatever
            // the constructor sets.
            var dashboardSetting = new DashboardSettings()
            {
                IsDisabled = isDisabled
            };
            
            ExplorerServer.DaldeVik.Application.SaveGlobalSettings<DashboardSettings>(DashboardSettings.SETTINGS_CATEGORY, SecurityUtils.User, dashboardSetting);
            return dashboardSetting;
        }


        [JsonMethod("UPDATE_SITE_SECURITY_SPEC", EnterprisePermission.Admin)]
        public object UpdateBCESSiteSecuritySpec(SiteSecuritySpecDto mssd)
        {
            // A null spec skips the update, but the full settings are still loaded and returned.
            if (mssd != null)
            {                
                SecurityUtils.UpdateSiteSecuritySpecifications(mssd);
            }            
            return LoadBCESSystemSettings();
        }
    }
}
