using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using Autofac;
using IXMEFEN.MeridianEdm.Domain.Facades;
using Xunit;

namespace Enterprise.Tests.EdmWebApi
{
    public class AssetRoutesTests
    {
        /// <summary>
        /// The asset routes reach their controller, whose authorization refuses a request
        /// without a token (a route that no controller takes would answer 404).
        /// </summary>
        [Fact]
        public void AssetRoutesRefuseARequestWithoutAToken()
        {
            using (var client = EdmWebApiTests.CreateClient(b => b.RegisterInstance(new NoExplorer()).As<IEnterpriseServiceProvider>()))
            {
                var body = new StringContent("{}", Encoding.UTF8, "application/json");

                Assert.Equal(HttpStatusCode.Unauthorized, client.GetAsync("assets/A-1?viewId=V1").Result.StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, client.GetAsync("assets/globalId?globalId=G1&vaultId=V1").Result.StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, client.PostAsync("assets", body).Result.StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, client.PostAsync("assets/relationships", body).Result.StatusCode);
            }
        }

        /// <summary>The Enterprise Service and Explorer (SQL Server) are not here; nothing is asked of them before authorization.</summary>
        private sealed class NoExplorer : IEnterpriseServiceProvider
        {
            public T GetExplorerService<T>() where T : class { return null; }
            public IEnterpriseServiceClient<T> GetEnterpriseService<T>() where T : class { return null; }
            public CultureInfo GetUserCulture() { throw new NotSupportedException(); }
            public int GetCurrentUserId() { throw new NotSupportedException(); }
            public string GetUserNameByUserId(int userId) { throw new NotSupportedException(); }
            public string GetUserEmail(string userName) { throw new NotSupportedException(); }
        }
    }
}
