/*
 * Static pass-throughs that look up a service in the shared WCF catalog on every call and hand
 * back its result. One sends redline extraction from a compound file to a destination path, and
 * the other reads this server's publishing capability.
 */
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Dms.Explorer.Services
{
    internal static class ServicesFacade
    {
        public static ExtractRedlinesResult ExtractRedlines(string compoundFilePath, string destinationPath)
        {
            // Both paths are passed on unchanged, and the extraction result is returned as the
            // service gives it.
            return WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianApplicationService>().ExtractRedlines(compoundFilePath, destinationPath);
        }

        /// <summary>
        /// The publishing settings of this server, from the publishing service of the catalog.
        /// </summary>
        public static Contracts.DataContracts.Publishing.PublishingCapability GetPublishCapabilities()
        {
            return WcfServiceCatalog.Wcf.Catalog.GetService<Contracts.Publishing.IPublishingConfigurationService>().GetPublishCapability();
        }
    }
}
