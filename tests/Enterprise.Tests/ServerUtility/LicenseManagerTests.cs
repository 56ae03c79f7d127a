using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Services.Licensing;
using Xunit;

namespace Enterprise.Tests.ServerUtility
{
    /// <summary>
    /// Licence claims of the Enterprise Service's licensing service, which LicenseManager asks of
    /// the licence server. The licensing settings are read from AppConfigManager.DataPath, which
    /// is one setting for the whole process.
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
    }
}
