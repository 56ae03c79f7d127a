using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Services;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.Services.Licensing;
using Xunit;

namespace Enterprise.Tests.DmsMeridian
{
    /// <summary>
    /// The contractor portal opens the vault only when the licence server holds a portal or
    /// connector licence.
    /// </summary>
    public class ContractorPortalLicenceTests
    {
        [Fact]
        public void GetDocuments_StaysRefusedAfterAMadeUpConnectorLicenceIsRegistered()
        {
            Wcf.Catalog.EnlistService(typeof(LicensingService));
            var licensing = new LicensingService();

            // A record as 006 parses it from a licence text, registered with the licence server.
            var parsed = licensing.ParseLicenseText("1.M--SCS000000000000.00000001.ABCDEFGH");
            Assert.Equal("M--SCS000000000000", Assert.Single(parsed.LicenseCodes).PartNumber);
            var refused = Assert.Throws<COMException>(() => licensing.RegisterLicense(parsed.LicenseCodes, parsed.SiteID));
            Assert.Contains("refuses the registration", refused.Message);
            Assert.Empty(licensing.GetRegisteredLicenses());

            var portal = new ContractorPortalService();
            var vault = new MeridianVault { DataStore = "Meridian", Server = "127.0.0.1" };
            var closed = Assert.Throws<ApplicationException>(() => portal.GetDocuments(vault, 10, new List<string>()));
            Assert.Contains("No license available", closed.Message);
        }
    }
}
