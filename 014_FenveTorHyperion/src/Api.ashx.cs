/*
 * Serves browser JSON API calls. Each request names a message in its MODE query value, which is
 * upper-cased and passed to the shared Method.Invoker. On first use, Method builds a lock-guarded
 * table that maps upper-cased message names to public methods on one shared instance of each
 * listed API class. For each call it checks permissions, binds arguments from request values by
 * upper-cased parameter name, checks CSRF where a method is marked for it, and invokes the method
 * by reflection. Results go out with no-cache headers; any exception is logged and becomes a JSON
 * error body whose status code depends on the exception kind.
 */
namespace FenveTor.Hyperion
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.Explorer.Common;
    using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
    using FenveTor.Explorer.Common.Localizations;
    using FenveTor.Hyperion.Abstracts;
    using FenveTor.Hyperion.Business.WebApi;
    using FenveTor.Hyperion.Business.WebApi.Supports;
    using FenveTor.Hyperion.Languages;
    using FenveTor.Hyperion.Supports;
    using FenveTor.Logging;
    using FenveTor.Supports;

    using Environment = System.Environment;

    /// <summary>
    /// Async ASP.NET handler that awaits the API call and then writes its result, or an error body,
    /// to the current response.
    /// </summary>
    public class Api : HttpTaskAsyncHandler
    {
        public override async Task ProcessRequestAsync(HttpContext context)
        {
            // Captured before the try so the catch block can still log and report the URL if any
            // later step throws.
            var url = HttpContext.Current.Request.Url.ToString();
            try
            {
                // Runs first so that a user who is not signed in, or who is locked, is rejected
                // before any API method is looked up, and so the thread culture is set before the
                // method runs.
                this.BeforeProcess();

                // Identify the action that is requested...
                string messageName = BCHandlerBase.GetContextQueryString(QueryString.MODE).ToUpper();

                // Times only the call and its serialization; the figures are used only by the
                // optional JSON logging below.
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // An unknown message name throws InvalidOperationException, which the catch below
                // turns into a generic error response.
                object response = await Method.Invoker.InvokeWebApi(messageName);
                // A string result is written as is, without JSON quoting; any other object,
                // including null from a void method, goes through the JSON serializer.
                var responseStr = response is string ? response as string : SerializationHelper.JsonSerialize(response);

                sw.Stop();

                // Build response back to browser...
                if (HyperionLogging.NeedsToLogJSON)
                {
                    HyperionLogging.LogJsonResponse(context, responseStr);
                    // Minutes and seconds are parts of the elapsed span, while the last figure is
                    // the whole span in milliseconds; 65.5 s gives 1 Minutes 5 Seconds 65500 Mili
                    // seconds.
                    var executionTime = string.Format("{0} Minutes {1} Seconds {2} Mili seconds", sw.Elapsed.Minutes, sw.Elapsed.Seconds, sw.Elapsed.TotalMilliseconds);
                    HyperionLogging.LogExecutionTime(context, executionTime);
                }
                
                // The headers below are set after Write, which works only while the response is
                // still buffered, the ASP.NET default.
                context.Response.ContentType = "text/html";
                context.Response.Write(responseStr);

                // These three headers keep browsers and proxies from caching API results, which
                // belong to one user and one call.
                context.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
                context.Response.AppendHeader("Pragma", "no-cache");
                context.Response.AppendHeader("Expires", "0");

                // A fresh CSRF token goes on the response only when the current user has a
                // positive ID.
                if (Hyperion.Supports.SecurityUtils.UserID > 0)
                {
                    Hyperion.Supports.CSRF.SetTokenForResponse(context, false);
                }
            }
            catch (Exception ex)
            {
                // Logging comes before the response so the full diagnostics are kept on the server
                // even if writing the error response throws.
                this.WriteErrorLog(url, ex);                
                GenerateErrorResponse(ex, url, context);
            }
        }

        /// <summary>
        /// Pre-processing actions (such as localization..etc.)
        /// </summary>
        private void BeforeProcess()
        {
            // Do what is common before fulfilling the request...
            if (!SecurityUtils.IsUserAuthenticated())
            {
                // GenerateErrorResponse maps this SecurityException to the unauthorized status
                // code and returns its message.
                throw new SecurityException(ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED);
            }

            // Check whether user is Locked
            if (SecurityUtils.User != null && SecurityUtils.User.Locked)
            {
                // A locked user gets the same error code as one who is not signed in, so the
                // client cannot tell the two apart; only this warning records the lock.
                LogFacade.WriteWarning("User is locked.", LogCategory.Security);
                throw new SecurityException(ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED);
            }

            // Quick fix to start servic in any case considering below trigger will not work.
            AppStartMethods.ManualAppStartTrigger();

            // Do not Initialize User Preferences for Server Environments 
            if (WebContextSupports.WcfAndDatabaseBothActive)
            {
                // Load the language code from DB..
                string userCultureCode = FenveTor.EnterpriseService.CentralAdmin.Supports.UserPreferences.Load().CultureCode;

                // SingleOrDefault throws if more than one discovered language matches the code,
                // and yields null if none does.
                var lang = LocalizationManager
                            .DiscoverLanguages()
                            .SingleOrDefault(language => language.HasCodeMatch(userCultureCode));

                // Built from the user's code even when no language matched; a null or invalid
                // culture name makes this constructor throw, which fails the request.
                CultureInfo newCulture = new CultureInfo(userCultureCode, true);
                if (lang != null)
                {
                    // A matched language's server formats replace only the short date and short
                    // time patterns, and only when they are not blank; all other settings come
                    // from the culture itself.
                    if (!string.IsNullOrWhiteSpace(lang.ServerDateFormat))
                        newCulture.DateTimeFormat.ShortDatePattern = lang.ServerDateFormat;
                    if (!string.IsNullOrWhiteSpace(lang.ServerTimeFormat))
                        newCulture.DateTimeFormat.ShortTimePattern = lang.ServerTimeFormat;
                }

                // Explicitly Set the culture of the current Thread to user Preference.
                // This represents the code based globalization.
                Thread.CurrentThread.CurrentCulture = newCulture;
                // Both cultures are set, so formatting and UI resource lookup on this thread
                // follow the user's preference from here on.
                Thread.CurrentThread.CurrentUICulture = newCulture;
            }
        }

        /// <summary>
        /// Get method parameter value from request payload.
        /// </summary>
        /// <typeparam name="TPayload">The type of the target object.</typeparam>
        /// <param name="paramName">Name of the parameter.</param>
        /// <returns>TPayload.</returns>
        public TPayload GetRequestParam<TPayload>(string paramName) 
        {
            // When the parameter is absent this returns the default of TPayload (null for
            // reference types, zero for numbers) instead of deserializing a null value.
            var paramValue = BCHandlerBase.GetContextRequestParam(paramName);
            if (paramValue == null) 
            {
                return default(TPayload);
            }

            return SerializationHelper.JsonDeserialize<TPayload>(paramValue);
        }

        /// <summary>
        /// Unlike GetRequestParam, this passes a missing value straight to the deserializer;
        /// ExtractParameterValue uses it for parameters that are neither primitive nor string.
        /// </summary>
        public static object GetContextRequestParam(string paramName, Type targetType)
        {
            var paramValue = BCHandlerBase.GetContextRequestParam(paramName);
            return SerializationHelper.JsonDeserialize(paramValue, targetType);
        }

        /// <summary>
        /// The checks run in a fixed order: timeout, concurrent layout, license, then access
        /// errors. The first match writes its response and returns; anything else falls through to
        /// the generic branch.
        /// </summary>
        private static void GenerateErrorResponse(Exception ex, string url, HttpContext context)
        {
            // Diagnose yields the underlying exception with its type, message and context data;
            // the branches test that actual exception rather than the outer wrapper.
            var diagnosisResult = ExceptionHelper.Diagnose(ex);

            // Detect SQL timeout expired exceptions
            if (IsSqlTimeOutException(diagnosisResult.ActualException) || IsSqlTimeOutException(ex))
            {                
                // Reached when either the diagnosed exception's chain or the outer one holds a
                // database timeout; the client gets a fixed error code, not the database message.
                var errorMessage = ExplorerClientErrorCodes.ERR_SQLTIMEOUT;
                var statusCode = WebHttpErrorCodes.Default.SqlTimeOut;
                CreateErrorResponseAndTerminate(
                    string.Format("Timeout error ({0})", diagnosisResult.ActualType), 
                    errorMessage, 
                    statusCode,
                    ExceptionHelper.ToDiagnosticsString(diagnosisResult),
                    diagnosisResult.ActualData,
                    ex,
                    context);

                // Stop responding after having made sure that the status code/message are set
                return;
            }

            // Detect if the exception is a concurrent Layout modification issue, this is a potential 
            // disturbance when the administrator changes any Layout while the Layout designers are at work.
            if (diagnosisResult.ActualException is ConcurrentLayoutsException)
            {
                // Uses its own error code and status code so the client can tell a layout conflict
                // apart from other failures.
                var errorMessage = ExplorerClientErrorCodes.ERR_LAYOUTOWNER_OTHER;
                var statusCode = WebHttpErrorCodes.Default.ConcurrentLayout;
                CreateErrorResponseAndTerminate(
                    string.Format("Layout error ({0})", diagnosisResult.ActualType),
                    errorMessage,
                    statusCode,
                    ExceptionHelper.ToDiagnosticsString(diagnosisResult),
                    diagnosisResult.ActualData,
                    ex,
                    context);

                // Stop responding after having made sure that the status code/message are set
                return;
            }

            // Check if this  is due to license lock-out
            if (diagnosisResult.ActualException is LicenseException)
            {
                // License failures share the unauthorized status code with access errors but carry
                // the no-license error code.
                var errorMessage = ExplorerClientErrorCodes.ERR_NOLICENSE;
                var statusCode = WebHttpErrorCodes.Default.UnautorizedAccess;                
                CreateErrorResponseAndTerminate(
                    string.Format("License error ({0})", diagnosisResult.ActualType),
                    errorMessage,
                    statusCode,
                    ExceptionHelper.ToDiagnosticsString(diagnosisResult),
                    diagnosisResult.ActualData,
                    ex,
                    context);

                // Stop responding after having made sure that the status code/message are set
                return;
            }

            // Only this branch returns the outer exception's own message, such as the
            // not-authenticated code from BeforeProcess or the CSRF text from InvokeWebApi.
            if (diagnosisResult.ActualException is UnauthorizedAccessException 
                || diagnosisResult.ActualException is SecurityException)
            {                                
                var errorMessage = ex.Message;
                var statusCode = WebHttpErrorCodes.Default.UnautorizedAccess;
                CreateErrorResponseAndTerminate(
                    "Access denied",
                    errorMessage,
                    statusCode,
                    ExceptionHelper.ToDiagnosticsString(diagnosisResult),
                    diagnosisResult.ActualData,
                    ex,
                    context);

                // Stop responding after having made sure that the status code/message are set
                return;
            }

            // We return the top level message only (but not InnerException message) not to expose internals.          
            var customErrorCode = WebHttpErrorCodes.Default.CustomErrorCode;
            // The generic branch returns the diagnosed message, and passes the diagnosed exception
            // as the one to rethrow if the response cannot be built.
            CreateErrorResponseAndTerminate(
                string.Format("Error ({0})", diagnosisResult.ActualType), 
                diagnosisResult.ActualMessage,
                customErrorCode,                
                ExceptionHelper.ToDiagnosticsString(diagnosisResult),
                diagnosisResult.ActualData,         // return the collected Context Data 
                diagnosisResult.ActualException,    // return the original exception for diagnosis purposes
                context);
        }

        /// <summary>
        /// The status code is set before the try, so it is already on the response even when
        /// building the body fails and the original exception is rethrown.
        /// </summary>
        private static void CreateErrorResponseAndTerminate(string header, string message, int statusCode, string errorExplanation, string contextData, Exception originalEx, HttpContext context)
        {
            context.Response.StatusCode = statusCode;
            try
            {
                if (!string.IsNullOrWhiteSpace(errorExplanation))
                {
                    // Any explanation that is not blank is replaced with fixed text, so stack
                    // traces and inner details stay in the server log written by WriteErrorLog and
                    // are not sent to the client.
                    errorExplanation = "See event log for details";
                }

                if (!string.IsNullOrWhiteSpace(contextData))
                {
                    // Line breaks become <BR/> so text with several lines keeps its breaks as HTML
                    // markup.
                    contextData = contextData.Replace(Environment.NewLine, "<BR/>");
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    message = message.Replace(Environment.NewLine, "<BR/>");
                }

                // AllowContinue is always true in bodies built here.
                BCErrorResponse ber = new BCErrorResponse(){ AllowContinue = true, Title = header, Message = message, StatusCode = statusCode, Explanation = errorExplanation, ContextData = contextData };
                context.Response.ContentType = "text/html";
                // Serialized with the same helper as normal results, so the client receives JSON
                // either way and tells the cases apart by status code.
                context.Response.Write(SerializationHelper.JsonSerialize<BCErrorResponse>(ber));
            }
            catch
            {
                // To guarantee for not returning any extra InnerException Message...
                throw originalEx;
            }   
        }

        /// <summary>
        /// Walks the inner-exception chain from outer to inner and decides at the first SQL Server
        /// or Oracle exception it meets; deeper exceptions are never examined.
        /// </summary>
        private static bool IsSqlTimeOutException(Exception ex)
        {
            while (ex != null)
            {
                if (ex is SqlException)
                {
                    return HasSqlTimeOutIndication(ex as SqlException);
                }

                // Oracle exceptions are recognized by a type name containing Oracle, so this check
                // needs no Oracle client types.
                if (ex.GetType().Name.Contains("Oracle"))
                {
                    // Searches the whole ToString text, including stack trace and inner
                    // exceptions, not just the message.
                    return HasOracleTimeoutIndication(ex.ToString());
                }

                ex = ex.InnerException;
            }
            return false;
        }

        private static bool HasOracleTimeoutIndication(string matchMessage)
        {
            // Plain ordinal substring matches, so they are case-sensitive: timeout matches but
            // Timeout does not.
            if (matchMessage.Contains("timeout"))
            {                
                return true;
            }

            // Any occurrence of the digits 51 anywhere in the text counts as a timeout.
            if (matchMessage.Contains("-51") || matchMessage.Contains("51"))
            {                
                return true;
            }

            return false;
        }

        private static bool HasSqlTimeOutIndication(SqlException sqlExceptin)
        {
            if (sqlExceptin != null)
            {
                // Only these two error numbers count. Any other SqlException returns false, and
                // IsSqlTimeOutException then stops searching the chain.
                if (sqlExceptin.Number == -2 || sqlExceptin.Number == -2146232060)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds one log entry of several lines: the message, WCF fault details when present, the
        /// requesting user, the URL and the full diagnostics.
        /// </summary>
        private void WriteErrorLog(string url, Exception ex)
        {
            StringBuilder sb = new StringBuilder();

            if (ex != null)
            {
                sb.AppendLine(ex.Message);
                sb.AppendLine();
            }
            // Only a FaultException that carries ExceptionDetail adds the service-side type,
            // message and stack trace.
            var faultException = ex as FaultException<ExceptionDetail>;
            if (faultException?.Detail != null)
            {
                sb.AppendLine("Details: " + faultException.Detail.Type);
                sb.AppendLine(faultException.Detail.Message);
                sb.AppendLine(faultException.Detail.StackTrace);
                sb.AppendLine();
            }
            string user = string.Empty;
            try
            {
                // Reading the user throws when there is no current context or principal; the entry
                // then just says the request failed.
                user = HttpContext.Current.User.Identity.Name;
                sb.AppendFormat("Request by user {0} failed. ", user);
                sb.AppendLine();
            }
            catch (Exception)
            {
                sb.AppendLine("Request failed. ");
            }

            sb.AppendLine(url.ToString());
            sb.AppendLine();

            // For a null exception, AppendLine(null) adds only a line break, so the entry still
            // gets written.
            sb.AppendLine(ex != null ? ExceptionHelper.ToDiagnosticsString(ExceptionHelper.Diagnose(ex)) : null);
            LogFacade.WriteError(sb.ToString(), LogCategory.ECM);
        }

        /// <summary>
        /// Maps message names to API methods. The single static instance, Invoker, keeps its table
        /// for the life of the application domain.
        /// </summary>
        public sealed class Method
        {
            /// <summary>
            /// Each listed type must have a public parameterless constructor, because
            /// CreateApiCache creates one with Activator. Types are scanned in this order, and a
            /// message name repeated anywhere in the list stops the whole cache build.
            /// </summary>
            public static Method Invoker = new Method(new[]
                                                {
                                                    // 0. Personalization
                                                    typeof(Personalization),
                                                    // 1. LayoutApi
                                                    typeof(LayoutApi),
                                                    // 2. ExplorerAdminApi
                                                    typeof(ExplorerAdmin),
                                                    // 3. ExplorerConfigApi
                                                    typeof(ExplorerConfig),
                                                    // 4. ExplorerDataApi
                                                    typeof(ExplorerData),
                                                    // 5. CollectionsApi
                                                    typeof(CollectionsApi),
                                                    // 6. ExplorerSecurityApi
                                                    typeof(ExplorerSecurityApi),
                                                    typeof(ClusterApi),
                                                    // 7. CommonApi
                                                    // typeof(CommonApi), -- left out: nothing in the repo says what this API class holds.
                                                    typeof(EnterprisePreferenceApi),
                                                    typeof(FileSystemApi),
                                                    typeof(MobileApi),
                                                    typeof(MonitorApi),
                                                    typeof(PublishJobApi),
                                                    typeof(PublishJobKickApi),
                                                    typeof(PublishQueueApi),
                                                    // typeof(RenditionApi), -- left out: nothing in the repo says what this API class holds.
                                                    typeof(RepositoryApi),
                                                    typeof(ScheduleApi),
                                                    typeof(ProjectPortalApi),
                                                    typeof(SharePointApi),
                                                    typeof(SynchJobApi),
                                                    // typeof(SystemConfigApi), -- left out: nothing in the repo says what this API class holds.
                                                    // 8. User and Group Api
                                                    typeof(UserAndGroupApi),
                                                    typeof(WebConfigApi),
                                                    typeof(CommandsApi),
                                                    // typeof(LicensingApi), -- left out: nothing in the repo says what this API class holds.
                                                    typeof(CommentsApi),
                                                    // 18. DocumentumApi
                                                    typeof(DocumentumApi),
                                                    typeof(ImportPackagesApi),
                                                    typeof(Meridian360Api),
                                                    typeof(SiteCacheApi),
                                                    typeof(AnalyticsApi),
                                                    typeof(LayerTranslationApi)
                                                });
            
            /// <summary>
            /// Set once by the private constructor and read only by CreateApiCache.
            /// </summary>
            private Type[] _apiTypes;
            /// <summary>
            /// Static lock object that guards the one-time cache build.
            /// </summary>
            private static object _syncRoot = new object();
            /// <summary>
            /// Maps upper-cased message names to cached methods; it stays null until the first call
            /// builds it, and after that it is replaced as a whole rather than edited.
            /// </summary>
            private Dictionary<string, CachedMethodInfo> _cache;

            /// <summary>
            /// Steps run in a fixed order: cache, lookup, permission demand, parameter binding, the
            /// owner's BeforeInvokeWebApi hook, CSRF check, then the call. A failed permission
            /// check or a bad parameter therefore stops the request before the hook or the method
            /// runs.
            /// </summary>
            internal async Task<object> InvokeWebApi(string messageName)
            {
                EnsureCache();
                CachedMethodInfo cmi = null;
                // Keys are upper-cased when the cache is built and the dictionary compares
                // case-sensitively, so callers must upper-case the name first, as
                // ProcessRequestAsync does.
                if (this._cache.TryGetValue(messageName, out cmi))
                {
                    // The permissions come from the method's JsonMethodAttribute; the list is
                    // empty when the method declares none.
                    SecurityUtils.DemandPermissions(cmi.Permissions, true);
                    var apiParameters = this.ExtractParameters(cmi);
                    (cmi.MethodOwner as JsonServiceBase).BeforeInvokeWebApi(messageName);

                    // Reflection wraps any exception the API method throws in
                    // TargetInvocationException. The catch rethrows the inner exception with its
                    // original stack, so error mapping sees the real type, such as a
                    // LicenseException.
                    try
                    {
                        // Here's the magic which dynamically invokes a Web API
                        // from its Message Name (i.e. messageName).
                        
                        // Verify the CSRF token if the attribute is set.
                        if (cmi.IsCSRFProtected && !CSRF.ValidateRequest(HttpContext.Current))
                        {
                            // Thrown as SecurityException so GenerateErrorResponse reports it with
                            // the unauthorized status code and this message.
                            throw new SecurityException("Invalid CSRF Token");
                        }

                        // Check if any async is involved..
                        if (cmi.IsAsync)
                        {
                            // An async API method must return exactly Task<object>; for any other
                            // return type the as cast yields null, and awaiting null throws.
                            return await (cmi.Method.Invoke(cmi.MethodOwner, apiParameters.ToArray()) as Task<object>);
                        }

                        // Synchronous methods run inline; wrapping the value in a completed Task
                        // and reading Result returns it unchanged.
                        return Task.FromResult(cmi.Method.Invoke(cmi.MethodOwner, apiParameters.ToArray())).Result;
                    }
                    catch (TargetInvocationException e)
                    {
                        // Inner exception because of Reflection...
                        ExceptionDispatchInfo.Capture(e.InnerException != null ? e.InnerException : e).Throw();
                    }
                }
                else
                {
                    // The name is HTML-encoded because it comes from the query string and the
                    // error message is returned to the client.
                    throw new InvalidOperationException(string.Format("No corresponding Web API matched for the given Message ID = [{0}].", HttpUtility.HtmlEncode(messageName)));
                }
                return null;
            }

            /// <summary>
            /// Extracts the parameters.
            /// </summary>
            /// <param name="cmi">The method information.</param>
            /// <returns>List&lt;System.Object&gt;.</returns>
            /// <exception cref="System.ApplicationException">Failed to extract Parameter [{0}] value from the HTTP context.FormatWith(parameter.Name), e</exception>
            private List<object> ExtractParameters(CachedMethodInfo cmi)
            {
                // Values are added in declaration order so the list lines up with the method
                // signature for Invoke; a method without parameters yields an empty list.
                List<object> parameterList = new List<object>();
                // For Web APIs that does have parameters...
                // Construct the parameters based on the types.
                if (cmi.OrderedParams != null)
                {
                    foreach (ParameterInfo parameter in cmi.OrderedParams)
                    {
                        try
                        {
                            var parameterValue = this.ExtractParameterValue(parameter, cmi);
                            parameterList.Add(parameterValue);
                        }
                        catch (Exception e)
                        {
                            // Wraps any conversion or deserialization failure with the parameter's
                            // name and keeps the cause as the inner exception.
                            throw new ApplicationException(
                                string.Format("Failed to extract Parameter [{0}] value from the HTTP context.", parameter.Name), e);
                        }
                    }
                }

                return parameterList;                
            }

            /// <summary>
            /// Extracts the parameter value.
            /// </summary>
            /// <param name="parameter">The parameter.</param>
            /// <param name="cmi">The method information.</param>
            /// <returns>System.Object.</returns>
            private object ExtractParameterValue(ParameterInfo parameter, CachedMethodInfo cmi)
            {
                // When created, parameter names are always Captilize(upper)
                // this feature is used to avoid guessing parameter locations,
                // just use the Captilize(upper) case.. for O-Notation.. 
                string pNameUp = parameter.Name.ToUpper();
                // Request values are looked up by the upper-cased parameter name; a parameter
                // named layoutId is read from the key LAYOUTID.
                object parameterValue = null;

                // For int, long and bool, the raw request value is converted. A null value gives 0
                // or false, while text that cannot be converted throws.
                if (parameter.ParameterType.IsPrimitive)
                {
                    if (parameter.ParameterType == typeof(int))
                    {
                        parameterValue = Convert.ToInt32(BCHandlerBase.GetContextRequestParam(pNameUp));
                    }
                    else if (parameter.ParameterType == typeof(long))
                    {
                        parameterValue = Convert.ToInt64(BCHandlerBase.GetContextRequestParam(pNameUp));
                    }
                    else if (parameter.ParameterType == typeof(bool))
                    {
                        parameterValue = Convert.ToBoolean(BCHandlerBase.GetContextRequestParam(pNameUp));
                    }
                    else
                    {
                        // Unhandled primitive types will be handled as strings anyway..
                        parameterValue = BCHandlerBase.GetContextRequestParam(pNameUp);
                    }
                }
                else if (parameter.ParameterType.Equals(typeof(string)))
                {
                    // Strings are passed as the raw request value, unconverted.
                    parameterValue = BCHandlerBase.GetContextRequestParam(pNameUp);
                }
                else
                {
                    // Specific Parameter Objects
                    // IMPORTANT NOTE :
                    // As "HYPERION_REQUEST_PARAMS" are already JSON Serialized objects in the HTTPContext.
                    // In API method invokations, always match your variable names according to Hyperion Request
                    // Parameter names.
                    parameterValue = GetContextRequestParam(pNameUp, parameter.ParameterType);
                }

                return parameterValue;
            }

            /// <summary>
            /// Private, so the static Invoker is the only instance; the type list is only stored
            /// here and is scanned later by EnsureCache.
            /// </summary>
            private Method(Type[] apiTypes)
            {
                this._apiTypes = apiTypes;
            }

            /// <summary>
            /// The message name defaults to the method name. A JsonMethodAttribute, matched by
            /// exact type so that subclasses are ignored, supplies the name, the async flag and the
            /// permissions instead.
            /// </summary>
            internal CachedMethodInfo CreateCachedMethodInfo(object apiInstnace, MethodInfo methodInfo)
            {     
                var cachedMethod = new CachedMethodInfo(apiInstnace, methodInfo);
                var attributes = methodInfo.GetCustomAttributes(true);

                cachedMethod.MessageName = methodInfo.Name;
                if (attributes != null && attributes.Length > 0)
                {
                    var webApiMethod = attributes.FirstOrDefault(p => p.GetType() == typeof(JsonMethodAttribute));
                    if (webApiMethod != null)
                    {
                         cachedMethod.MessageName = (webApiMethod as JsonMethodAttribute).MessageName;
                         cachedMethod.IsAsync = (webApiMethod as JsonMethodAttribute).IsAsync;
                        if (((JsonMethodAttribute)webApiMethod).Permissions != null)
                        {
                            cachedMethod.Permissions.Clear();
                            cachedMethod.Permissions.AddRange((webApiMethod as JsonMethodAttribute).Permissions);
                        }
                    }
                }

                return cachedMethod;
            }           

            /// <summary>
            /// Creates one instance per API type and registers each public instance method declared
            /// on that type itself; inherited and static methods are skipped, and all methods of a
            /// type share that instance across requests.
            /// </summary>
            internal Dictionary<string, CachedMethodInfo> CreateApiCache()
            {
                Dictionary<string, CachedMethodInfo> api = new Dictionary<string, CachedMethodInfo>();
                foreach (Type apiType in this._apiTypes)
                {
                    object apiInstnace = Activator.CreateInstance(apiType);
                    var methods = apiType.GetMethods(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public);
                    foreach (MethodInfo m in methods)
                    {
                        var cachedMethod = this.CreateCachedMethodInfo(apiInstnace, m);
                        // Parameters keep declaration order, which ExtractParameters relies on to
                        // build the argument array.
                        ParameterInfo[] parms = m.GetParameters();
                        if (parms != null)
                        {
                            foreach (ParameterInfo pi in parms)
                            {
                                cachedMethod.OrderedParams.Add(pi);
                                cachedMethod.OrderedParamNames.Add(pi.Name);
                            }
                        }

                        // Once upper-cased, two methods whose names differ only in case collide on
                        // the same key.
                        cachedMethod.MessageName = cachedMethod.MessageName.ToUpper();
                        try
                        {
                            // Dictionary.Add throws on a duplicate name, for example from an
                            // overload or from two API types using one message name. The build
                            // then fails, and _cache is left unset, so the next request tries the
                            // build again.
                            api.Add(cachedMethod.MessageName, cachedMethod);
                        }
                        catch(Exception e)
                        {
                            throw new ApplicationException(string.Format("Failed to cache Message name [{0}].", cachedMethod.MessageName), e);
                        }                        
                    }
                }

                return api;
            }

            private void EnsureCache()
            {
                // Checked once outside the lock so that later calls skip it, and again inside so
                // only one thread builds the table; an empty table counts as unbuilt and is
                // rebuilt.
                if (this._cache == null || this._cache.Count <= 0)
                {
                    lock (_syncRoot)
                    {
                        if (this._cache == null || this._cache.Count <= 0)
                        {
                            this._cache = this.CreateApiCache();
                        }
                    }
                }
            }

            /// <summary>
            /// Record for one method, built once when the cache is built and read on every call.
            /// </summary>
            public class CachedMethodInfo
            {
                public CachedMethodInfo(object apiInstance, MethodInfo method)
                {                    
                    this.OrderedParamNames = new List<string>();
                    this.OrderedParams = new List<ParameterInfo>();
                    this.MethodOwner = apiInstance;
                    this.Method = method;
                    this.Permissions = new List<EnterprisePermission>();
                    // Set from a CSRFProtectedAttribute on the method itself; a null method gives
                    // false.
                    this.IsCSRFProtected = method?.GetCustomAttribute<CSRFProtectedAttribute>() != null;
                }
                /// <summary>
                /// Upper-cased by CreateApiCache after construction; it is the dictionary key.
                /// </summary>
                public string MessageName { get; set; }

                /// <summary>
                /// The owner object of the method.
                /// </summary>
                public object MethodOwner { get; set; }

                /// <summary>
                /// The method which can be used to dynamically invoke a Hyperion API
                /// by sending the correct Message ID.
                /// </summary>
                public MethodInfo Method { get; set; }

                /// <summary>
                /// The parameter names of the method.
                /// </summary>
                public List<string> OrderedParamNames { get; set; }

                /// <summary>
                /// Original ordered parameter details of the method.
                /// </summary>
                public List<ParameterInfo> OrderedParams { get; set; }

                /// <summary>
                /// Gets the set of permissions which is meaningful only when
                /// the method requires user security.
                /// </summary>                
                public List<EnterprisePermission> Permissions { get; private set; }

                /// <summary>
                /// Gets or Sets if the Web API is Asyncronous or not.
                /// </summary>             
                public bool IsAsync { get; set; }

                /// <summary>
                /// When true, InvokeWebApi rejects the call unless CSRF.ValidateRequest accepts the
                /// current request.
                /// </summary>
                public bool IsCSRFProtected { get; set; }
            }
        }

        /// <summary>
        /// A JSON error response internal object to unify server responses and represent a detailed explanation of the error for developers.
        /// </summary>
        [Serializable]
        private class BCErrorResponse
        {
            /// <summary>
            /// Always true in bodies built by CreateErrorResponseAndTerminate.
            /// </summary>
            public bool AllowContinue { get; set; }

            public string Title { get; set; }

            public string Message { get; set; }

            /// <summary>
            /// Repeats the HTTP status code inside the JSON body.
            /// </summary>
            public int StatusCode { get; set; }

            /// <summary>
            /// Either blank or the fixed text pointing to the event log, never the real
            /// diagnostics.
            /// </summary>
            public string Explanation { get; set; }

            /// <summary>
            /// Diagnosed context data, with line breaks turned into &lt;BR/&gt;.
            /// </summary>
            public string ContextData { get; set; }

            public bool BC_JSON_ERROR_RECOGNITION_FLAG { get; set; }
        }
    }
}

namespace FenveTor.Hyperion
{
    using System;
    using System.Linq;
    using System.Web;
    using Newtonsoft.Json;
    using Microsoft.Owin.Security;
    using Microsoft.Owin.Security.Cookies;
    using Microsoft.Owin.Security.OpenIdConnect;    
    using Microsoft.IdentityModel.Protocols;
    using EnterpriseService.CentralAdmin;
    using FenveTor.ExplorerServer;
    using FenveTor.Hyperion.Abstracts;
    using FenveTor.Hyperion.Business;
    using FenveTor.Hyperion.Supports;

    public partial class Authentication : IHttpHandler
    {
        /// <summary>
        /// Returning false tells ASP.NET to create a new handler instance for each request instead
        /// of reusing one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
