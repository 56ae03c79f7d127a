/*
 * Exposes an anonymous health endpoint that probes four backend connections through the facade
 * resolved from the Autofac lifetime scope and reports either Healthy or a 500 that lists the
 * failures. Each probe returns a pair whose key is null on success and a failure message on error,
 * with the caught exception as the value. The probes run in parallel, each under a Polly retry
 * policy that repeats while the key is non-empty. Every probe reports success without pinging
 * while a local process named "ambackup" is running.
 */
using Autofac;
using log4net;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using Polly;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [AllowAnonymous]
    [RoutePrefix("checks")]
    public class ChecksController : ApiController
    {
        private static readonly ILog Log;
        private static readonly Version AppVersion;
        private readonly ILifetimeScope _lifetimeScope;

        /// <summary>
        /// Runs once per type: it builds the shared logger and reads the assembly version used in
        /// every health response.
        /// </summary>
        static ChecksController()
        {
            Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            var executingAssembly = Assembly.GetExecutingAssembly();
            AppVersion = executingAssembly.GetName().Version;
        }

        public ChecksController(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// Checks the health of the API.
        /// </summary>
        [HttpGet]
        [Route("health")]
        public IHttpActionResult GetHealth()
        {
            var config = _lifetimeScope.Resolve<IWebConfig>();
            // A failure is any result with a non-empty key, and the probes catch their own
            // exceptions, so retries are driven by results, not exceptions. The wait before
            // attempt n is 2^n seconds. With RequestRetryCount 3, a probe that keeps failing runs
            // 4 times and waits 2+4+8 = 14 s, then its last failing result is returned.
            var pingRetryPolicy = Policy
                .HandleResult<KeyValuePair<string, Exception>>(s => !string.IsNullOrEmpty(s.Key))
                .WaitAndRetry(config.RequestRetryCount, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));

            var testCollection = new List<Func<KeyValuePair<string, Exception>>>{
                CheckPowerWebConnection,
                CheckEnterpriseServerConnection,
                CheckEdmServerConnection,
                CheckExplorerConnection
            };

            // The bag takes adds from parallel threads and holds only failed results, so its order
            // of messages is not fixed.
            var results = new ConcurrentBag<KeyValuePair<string,Exception>>();
            // Because the probes run in parallel, the request takes about as long as the slowest
            // probe with its retries, not the sum of all four.
            Parallel.ForEach(testCollection, x => {
                var result = pingRetryPolicy.Execute(x);
                if (!string.IsNullOrEmpty(result.Key))
                {
                    results.Add(result);
                }
            });

            var appVersion = AppVersion.ToString(3);
            if (results.Count == 0)
            {
                var response = new GetHealthResponse
                {
                    Status = "Healthy",
                    Version = appVersion
                };
                return Ok(response);
            }

            foreach (var logitem in results)
            {
                Log.Error(logitem.Key, logitem.Value);
            }

            // Two failures give "PowerWeb may be unavailable ... configured. Explorer may be
            // unavailable ... configured", used as both the body Status and the HTTP reason
            // phrase.
            var reasonPhrase = string.Join(". ", results.Select(r => r.Key));
            var responseMessage = Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,
                new GetHealthResponse
                {
                    Status = reasonPhrase,
                    Version = appVersion
                });
            responseMessage.ReasonPhrase = reasonPhrase;

            return ResponseMessage(responseMessage);
        }

        /// <summary>
        /// Determines whether this instance can ping enterprise server.
        /// </summary>
        private KeyValuePair<string, Exception> CheckEnterpriseServerConnection()
        {
            try
            {
                // While a backup runs, the ping is skipped and success is reported, so the
                // endpoint can show Healthy without reaching the server.
                if (IsBackupRunning())
                {
                    return new KeyValuePair<string, Exception>(null, null);
                }

                var facade = _lifetimeScope.Resolve<IEdmServerFacade>();
                facade.PingEnterpriseServer();

                return new KeyValuePair<string, Exception>(null, null);

            }
            catch (Exception ex)
            {
                // The exception is returned rather than thrown, so the retry policy sees it as a
                // failed result and it is logged with its message in GetHealth.
                return new KeyValuePair<string, Exception>("Enterprise Server may be unavailable or may not be correctly configured", ex);

            }
        }

        /// <summary>
        /// Determines whether this instance can ping the Edm Server.
        /// </summary>
        private KeyValuePair<string, Exception> CheckEdmServerConnection()
        {
            try
            {
                if (IsBackupRunning())
                {
                    return new KeyValuePair<string, Exception>(null, null);
                }

                var facade = _lifetimeScope.Resolve<IEdmServerFacade>();
                facade.PingEdmServer();

                return new KeyValuePair<string, Exception>(null, null);


            }
            catch (Exception ex)
            {
                return new KeyValuePair<string, Exception>("Edm Server may be unavailable or may not be correctly configured", ex);

            }
        }

        /// <summary>
        /// Determines whether this instance can ping the Explorer.
        /// </summary>
        private KeyValuePair<string, Exception> CheckExplorerConnection()
        {
            try
            {
                if (IsBackupRunning())
                {
                    return new KeyValuePair<string, Exception>(null, null);
                }

                var facade = _lifetimeScope.Resolve<IEdmServerFacade>();
                facade.PingExplorer();

                return new KeyValuePair<string, Exception>(null, null);
            }
            catch (Exception ex)
            {
                return new KeyValuePair<string, Exception>("Explorer may be unavailable or may not be correctly configured", ex);

            }
        }

        /// <summary>
        /// Determines whether this instance can ping the PowerWeb.
        /// </summary>
        private KeyValuePair<string, Exception> CheckPowerWebConnection()
        {
            try
            {
                if (IsBackupRunning())
                {
                    return new KeyValuePair<string, Exception>(null, null);
                }

                var facade = _lifetimeScope.Resolve<IEdmServerFacade>();
                facade.PingPowerWeb();
                return new KeyValuePair<string, Exception>(null, null);

            }
            catch (Exception ex)
            {
                return new KeyValuePair<string, Exception>("PowerWeb may be unavailable or may not be correctly configured", ex);


            }
        }

        /// <summary>
        /// Determines whether the backup process is running.
        /// </summary>
        private bool IsBackupRunning()
        {
            // Looks only on the local machine, by process name without extension.
            var processes = Process.GetProcessesByName("ambackup");
            return processes.Length != 0;
        }
    }
}
