using System;
using System.IO;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Services.Licensing;
using Xunit;

namespace Enterprise.Tests.ServerUtility
{
    /// <summary>
    /// Licence claims of the Enterprise Service's licensing service, which LicenseManager asks of
    /// the licence server. The licensing settings are kept in a temporary folder, and
    /// AppConfigManager.DataPath is one setting for the whole process.
    /// </summary>
    [Collection("AppConfigManager.DataPath")]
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
            string saved = AppConfigManager.DataPath;
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "licensing-" + Guid.NewGuid().ToString("N"));
            try
            {
                service.SetLicenseServerName("licence-host");

                LicenseDetails claim = service.ClaimLicense(LicenseCodes.BCMeridianBCSLicense, @"CORP\jdoe", false);

                Assert.False(claim.Claimed);
                Assert.DoesNotContain("refuses the claim", claim.Message);
            }
            finally
            {
                Directory.Delete(AppConfigManager.DataPath, true);
                AppConfigManager.DataPath = saved;
            }
        }
    }
}
