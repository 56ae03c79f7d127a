/*
 * Forwards feedback, redline, XOD stream, permission, attachment and Forge requests to a proxy
 * created by reflection. Each method builds a context for the data store and server through
 * BCMeridian.GetClientContext, opens the Impersonate scope for the current request's identity, and
 * calls the proxy inside it. The proxy is created once in the static constructor; a failure there
 * is logged and leaves it null, so the class still initialises but every later call throws
 * InvalidOperationException through FeedbackProxy. The XOD size and update methods switch the user
 * to the current thread's Windows identity for rendition requests.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Principal;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.Hyperion.Supports;
using FenveTor.Afx.Extensions.AppConfiguration;
using System.Web.Security;

namespace FenveTor.Hyperion.Business.Facades.Meridian
{
    internal static class ExplorerFeedbackFacade
    {
        // Lazy load the feedback proxy to prevent the application from failing when the
        // system doesn't have Meridian. The classes are dynamically loaded via reflection.
        private static readonly IExplorerFeedback _feedbackProxy;
        /// <summary>
        /// Runs once before the first member access. Passing throwOnError true and ignoreCase true
        /// makes Type.GetType throw when the assembly or type is missing, so that failure reaches
        /// this catch, which logs and swallows it rather than failing type initialisation.
        /// </summary>
        static ExplorerFeedbackFacade()
        {
            try
            {
                _feedbackProxy = (IExplorerFeedback)Activator.CreateInstance(
                    Type.GetType("FenveTor.MeridianProxy.Explorer.ExplorerFeedback, FenveTor.MeridianProxy", true, true)
                    );
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex);
            }
        }

        /// <summary>
        /// Checked on every access, so a failed load surfaces as InvalidOperationException carrying
        /// the load-failure error code at each call instead of a NullReferenceException.
        /// </summary>
        private static IExplorerFeedback FeedbackProxy
        {
            get
            {
                if (_feedbackProxy == null)
                {
                    throw new InvalidOperationException(ExplorerClientErrorCodes.InvalidOperation_LoadMeridianProxyFailed);
                }

                return _feedbackProxy;
            }
        }

        /// <summary>
        /// Unlike BCMeridian.GetClientContext(string, string), these methods pass a specification
        /// whose Name is left unset. Each needs a current HTTP request, because
        /// HttpContext.Current.User is dereferenced directly.
        /// </summary>
        public static FeedbackPageData GetFeedbackPageData(string dataStoreName, string machineName, string amObjectID)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            // The proxy call, including reading its return value, runs inside the Impersonate
            // scope, which is disposed on leaving the block even when the proxy throws.
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return FeedbackProxy.GetFeedbackPageData(context, amObjectID);
            }
        }
        /// <summary>
        /// remarks and requestType are forwarded unchanged; nothing is returned.
        /// </summary>
        public static void UpdateChangeManagementRemarks(string dataStoreName, string machineName, string amObjectID, string remarks, string requestType)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                FeedbackProxy.UpdateChangeManagementRemarks(context, amObjectID, remarks, requestType);
            }
        }
        public static void ButtonPressed(string dataStoreName, string machineName, string amObjectID, string buttonEventName)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                FeedbackProxy.ButtonPressed(context, amObjectID, buttonEventName);
            }
        }
        public static void UpdateRedlineStream(string dataStoreName, string machineName, string amObjectID, bool fForRendition, byte[] redlineData)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                // Both branches pass the same value as fForRendition, so the effect equals passing
                // the flag directly.
                if (fForRendition)
                    FeedbackProxy.UpdateRedlineStream(context, amObjectID, true, redlineData);
                else
                    FeedbackProxy.UpdateRedlineStream(context, amObjectID, false, redlineData);
            }
        }
        /// <summary>
        /// Content is delivered through callbackStream rather than a return value.
        /// </summary>
        public static void GetRedlineStream(string dataStoreName, string machineName, string amObjectID, bool fForRendition, IContentStreamCallback callbackStream)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                if (fForRendition)
                    FeedbackProxy.GetRedlineStream(context, amObjectID, true, callbackStream);
                else
                    FeedbackProxy.GetRedlineStream(context, amObjectID, false, callbackStream);
            }
        }

        /// <summary>
        /// nStart and nCount are not checked here; the proxy's boolean result is returned as is.
        /// </summary>
        public static bool GetMeridianXODStream(string dataStoreName, string machineName, string amRevisionID, IContentStreamCallback callbackStream, int nStart, int nCount, bool fForRendition)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return FeedbackProxy.GetXODStream(context, amRevisionID, callbackStream, nStart, nCount, fForRendition);
            }
        }

        public static int GetMeridianXODStreamSize(string dataStoreName, string machineName, string strRevID, bool fForRendition)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            // For a rendition request the default account is replaced by the current thread's
            // Windows identity name before the scope opens; otherwise the default account is kept.
            if (fForRendition)
                context.FullUserName = WindowsIdentity.GetCurrent().Name;

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return FeedbackProxy.GetMeridianXODStreamSize(context, strRevID, fForRendition);
            }
        }

        public static void UpdateXODStream(string dataStoreName, string machineName, string amRevisionID, byte[] XODData, bool fForRendition)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            // Same user rule as GetMeridianXODStreamSize: rendition writes use the current
            // thread's Windows identity name.
            if (fForRendition)
                context.FullUserName = WindowsIdentity.GetCurrent().Name;

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                FeedbackProxy.UpdateXODStream(context, amRevisionID, XODData, fForRendition);
            }

        }

        public static bool CanEditRedlines(string dataStoreName, string machineName, string amObjectID, bool fForRendition)
        {
            // Both branches assign result, so this initial true is never returned; an exception
            // from the proxy propagates instead.
            bool result = true;
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                if (fForRendition)
                    result = FeedbackProxy.CanEditRedlines(context, amObjectID, true);
                else
                    result = FeedbackProxy.CanEditRedlines(context, amObjectID, false);
            }
            return result;
        }

        public static bool CanViewContent(string dataStoreName, string machineName, string amObjectID, bool fForRendition)
        {
            // Same pattern as CanEditRedlines: the proxy's answer is returned unchanged.
            bool result = true;
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });

            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                if (fForRendition)
                    result = FeedbackProxy.CanViewContent(context, amObjectID, true);
                else
                    result = FeedbackProxy.CanViewContent(context, amObjectID, false);
            }
            return result;
        }

        /// <summary>
        /// queryStrings, filePath and sourceFileName are passed through unchanged; the returned
        /// string is whatever the proxy produces.
        /// </summary>
        public static string AttachDocument(string dataStoreName, string machineName, NameValueCollection queryStrings, string filePath, string sourceFileName)
        {
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                return FeedbackProxy.AttachDocument(context, queryStrings, filePath, sourceFileName);  
            }         
        }

        public static string GetForgeURL(string dataStoreName, string machineName, string amObjectID)
        {
            // The empty string is always overwritten by the proxy's result, which is returned even
            // if null.
            string id = "";
            MeridianClientContext context = BCMeridian.GetClientContext(new MeridianSpecification { DataStore = dataStoreName, Server = machineName });
            using (HttpContext.Current.User.Identity.Impersonate(context))
            {
                id = FeedbackProxy.GetForgeURL(context, amObjectID);
            }
            return id;
        }
    }
}
