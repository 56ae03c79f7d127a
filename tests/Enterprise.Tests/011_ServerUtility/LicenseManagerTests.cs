using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Services.Licensing;
using Xunit;

namespace Enterprise.Tests.ServerUtility
{
    /// <summary>
    /// Licence claims of the Enterprise Service's licensing service, which LicenseManager asks of
    /// the licence server.
    /// </summary>
    public class LicenseManagerTests
    {
        [Fact]
        public void ClaimForAUserAndChangeOfUser_RefusedByTheLicenceServer()
        {
            var service = new LicensingService();
            string code = LicenseCodes.BCMeridianBCSLicense;

            LicenseDetails claim = service.ClaimLicense(code, @"CORP\jdoe", false);
            Assert.False(claim.Claimed);
            Assert.Contains("refuses the claim", claim.Message);

            Assert.False(service.ChangeLicenseUserLS(code, @"CORP\jdoe", @"CORP\asmith"));
            Assert.DoesNotContain(service.GetLicensesUsage(), usage => usage.ProductCode == code);
        }

        /// <summary>
        /// A named licence server is asked on its machine; none is reachable here, so the claim is
        /// refused without the local licence server's answer.
        /// </summary>
        [Fact]
        public void Claim_GoesToTheLicenceServerThatTheSettingsName()
        {
            var service = new LicensingService();
            service.SetLicenseServerName("licence-host");
            try
            {
                LicenseDetails claim = service.ClaimLicense(LicenseCodes.BCMeridianBCSLicense, @"CORP\jdoe", false);

                Assert.False(claim.Claimed);
                Assert.DoesNotContain("refuses the claim", claim.Message);
            }
            finally
            {
                service.ClearLicenseServerName();
            }
        }
    }
}
