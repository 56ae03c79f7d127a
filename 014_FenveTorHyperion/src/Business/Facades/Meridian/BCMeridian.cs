/*
 * Wraps a reflection-loaded Meridian explorer client in a lazily created singleton and builds the
 * MeridianClientContext that Meridian calls take. The static GetClientContext overloads turn a
 * data store and server into a context whose user is the default account and whose NoImpersonation
 * flag comes from the request identity and configuration; ExplorerFeedbackFacade uses them too.
 * Instance methods build such a context, may change its user, and call the client inside the
 * Impersonate scope for the request's identity.
 */
using System;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.Hyperion.Supports;
using FenveTor.Afx.Extensions.AppConfiguration;



namespace FenveTor.Hyperion.Business.Facades.Meridian
{
    internal sealed class BCMeridian
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the constructor once even under
        /// concurrent first access; if the constructor throws, that exception is cached and
        /// rethrown on every later read of Instance.
        /// </summary>
        private static readonly Lazy<BCMeridian> _instance = new Lazy<BCMeridian>(() => new BCMeridian());

        private readonly IMeridianExplorerClient _meridianExplorerClient;
        private BCMeridian()
        {
            try
            {
                // With one argument, Type.GetType returns null when the type cannot be found, and
                // CreateInstance then throws; the catch logs and rethrows, so construction fails
                // outright instead of leaving a null client.
                _meridianExplorerClient = (IMeridianExplorerClient)Activator.CreateInstance(
                    Type.GetType("FenveTor.MeridianProxy.Explorer.MeridianExplorerClient, FenveTor.MeridianProxy")
                    );
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(String.Format("Failed to create MeridianProxy: {0}", ex.Message));
                LogFacade.WriteError(ex);
                throw;
            }
        }

        public static BCMeridian Instance
        {
            get { return _instance.Value; }
        }

        #region DMS specification

        /// <summary>
        /// Gets the client context.
        /// </summary>
        /// <param name="dataStoreName">Name of the data store.</param>
        /// <param name="machineName">Name of the machine.</param>
        /// <returns>The MeridianClientContext object</returns>
        public static MeridianClientContext GetClientContext(string dataStoreName, string machineName)
        {
            MeridianSpecification mSpec = new MeridianSpecification() { DataStore = dataStoreName, Server = machineName };

            mSpec.Name = mSpec.ToString(); // cache the name once for performance;
            return GetClientContext(mSpec);
        }

        /// <summary>
        /// Gets the client context.
        /// </summary>
        /// <param name="meridianSpec">The meridian spec.</param>
        /// <returns></returns>
        public static MeridianClientContext GetClientContext(MeridianSpecification meridianSpec)
        {
            MeridianClientContext context = new MeridianClientContext()
            {
                Vault = meridianSpec,

            };
            // Outside a request HttpContext.Current is null, so only DisableImpersonationForBCM
            // can turn impersonation off.
            var currentUserIdentity = HttpContext.Current != null && HttpContext.Current.User != null
                ? HttpContext.Current.User.Identity
                : null;
            // A FormsIdentity is not a Windows identity, so such requests are marked as needing no
            // impersonation.
            bool noImpersonationRequired = currentUserIdentity is System.Web.Security.FormsIdentity;
            // The user name always starts as the default account; GetWatermark and the rendition
            // paths of ExplorerFeedbackFacade overwrite it afterwards.
            context.FullUserName = SecurityUtils.User.DefaultAccountName;
            context.NoImpersonation = noImpersonationRequired
                    || WebConfigDto.Current.DisableImpersonationForBCM;

            return context;
        }
        #endregion
        /// <summary>
        /// Needs a current HTTP request, since HttpContext.Current.User is dereferenced without a
        /// check. The user name is chosen in order: the current thread's Windows identity name when
        /// UseServiceAccount is set, else UserAccountName when UseUserAccount is set and the name
        /// is non-empty, else the default account.
        /// </summary>
        public Watermark GetWatermark(string dataStoreName, string machineName, string documentID, string revisionID)
        {
            MeridianSpecification mSpec = new MeridianSpecification() { DataStore = dataStoreName, Server = machineName };

            mSpec.Name = mSpec.ToString(); // cache the name once for performance;
            MeridianClientContext context = GetClientContext(mSpec);
            DraftPrintWatermarkConfig watermarkConfig = GetWatermarkConfig();
            if (watermarkConfig.UseServiceAccount)
            {
                context.FullUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
            else if (watermarkConfig.UseUserAccount && !string.IsNullOrEmpty(watermarkConfig.UserAccountName))
            {
                context.FullUserName = watermarkConfig.UserAccountName;
            }
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return _meridianExplorerClient.GetWatermark(context, documentID, revisionID, SecurityUtils.User);
            }
        }

        public string GetForgeID(string dataStoreName, string machineName, string globalID, string revisionID)
        {
            MeridianSpecification mSpec = new MeridianSpecification() { DataStore = dataStoreName, Server = machineName };

            mSpec.Name = mSpec.ToString(); // cache the name once for performance;
            MeridianClientContext context = GetClientContext(mSpec);
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return _meridianExplorerClient.GetForgeID(context, globalID, revisionID);
            }
        }

        /// <summary>
        /// Returns the stored watermark configuration; when none exists, registers a new default
        /// instance with AppConfigManager and returns that same object.
        /// </summary>
        private static DraftPrintWatermarkConfig GetWatermarkConfig()
        {
            if (AppConfigManager.HasConfiguration<DraftPrintWatermarkConfig>())
            {
                return AppConfigManager.GetConfiguration<DraftPrintWatermarkConfig>();
            }
            else
            {
                var draftPrintWatermarkConfig = new DraftPrintWatermarkConfig();
                AppConfigManager.SetConfiguration(draftPrintWatermarkConfig);
                return draftPrintWatermarkConfig;
            }
        }
    }
}
