/*
 * Runs the REST API in a separate host process on a free loopback port and drives it over real
 * HTTP, so the bearer check configured at startup takes part. The test writes a one-line accounts
 * file into a fresh temporary folder, hands its path to the host through an environment variable,
 * then signs in and tries a protected route. FreePort runs before StartHost, and the finally block
 * stops the host before removing the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.EdmWebApi
{
    /// <summary>
    /// The EDM REST API served from its web root by the ASP.NET host stand-in on 127.0.0.1, so that
    /// Startup's bearer check runs; sign-in validates against the account store's accounts file,
    /// which the test writes into a temporary folder and names through the setting AccountStoreFile.
    /// </summary>
    public class AuthorizationTokenTests
    {
        [Fact]
        public void TokenForAKeptAccountOpensAProtectedRouteAndBadCredentialsAreUnauthorized()
        {
            string folder = Path.Combine(Path.GetTempPath(), "edm-accounts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string accounts = Path.Combine(folder, "accounts.txt");
            // Sign-in below succeeds as CORP with this user and "secret", so the line holds
            // domain, user name and password separated by semicolons.
            File.WriteAllText(accounts, "CORP;jdoe;secret\n");
            int port = FreePort();
            Process host = StartHost(port, accounts);
            try
            {
                using (var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port + "/") })
                {
                    // The verbatim string keeps both backslashes, which the JSON text decodes into
                    // one, so the host receives CORP, a backslash and the user name.
                    var response = PostToken(client, @"CORP\\jdoe", "secret");
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    string token = (string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["accessToken"];

                    // The same route without an Authorization header is stopped at the bearer
                    // check.
                    Assert.Equal(HttpStatusCode.Unauthorized, client.GetAsync("propertymapping").Result.StatusCode);
                    var request = new HttpRequestMessage(HttpMethod.Get, "propertymapping");
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    var routeAnswer = client.SendAsync(request).Result;
                    // Past the bearer check the route gives its own answer: no mapping file is set.
                    Assert.Equal(HttpStatusCode.BadRequest, routeAnswer.StatusCode);
                    Assert.Contains("property mapping configuration file", routeAnswer.Content.ReadAsStringAsync().Result);

                    // A wrong password and an unknown user are both refused.
                    Assert.Equal(HttpStatusCode.Unauthorized, PostToken(client, @"CORP\\jdoe", "wrong").StatusCode);
                    Assert.Equal(HttpStatusCode.Unauthorized, PostToken(client, @"CORP\\nobody", "secret").StatusCode);
                }
            }
            finally
            {
                host.Kill();
                // Waiting for exit ensures the host is gone before its accounts folder is deleted
                // recursively.
                host.WaitForExit();
                Directory.Delete(folder, true);
            }
        }

        private static HttpResponseMessage PostToken(HttpClient client, string user, string password)
        {
            // Values go into the JSON text exactly as given, so callers supply any escaping, as
            // the doubled backslashes show.
            string json = "{\"user\":\"" + user + "\",\"password\":\"" + password + "\"}";
            return client.PostAsync("authorization/token", new StringContent(json, Encoding.UTF8, "application/json")).Result;
        }

        /// <summary>Starts the host on the part's web root and waits until it listens.</summary>
        private static Process StartHost(int port, string accountsFile)
        {
            // Climbs one folder at a time from the test assembly's folder until the solution file
            // is found; the host and web root are located from there.
            string dir = Path.GetDirectoryName(typeof(AuthorizationTokenTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            string exe = Path.Combine(dir, "stubs", "AspNetHost", "bin", "Debug", "AspNetHost.exe");
            string root = Path.Combine(dir, "039_IXMEFENMeridianEdmWebApi");
            // The current process's executable is launched with the host's path as its first
            // argument, then the web root and port.
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                "\"" + exe + "\" --root \"" + root + "\" --port " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["AccountStoreFile"] = accountsFile;
            Process host = Process.Start(start);
            // ReadLine blocks until the host prints its first line, so the host is ready once
            // "Serving" has arrived.
            Assert.StartsWith("Serving", host.StandardOutput.ReadLine());
            return host;
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port; stopping the listener frees
            // that number for the host.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
