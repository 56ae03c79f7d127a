/*
 * Maps publishing, rendering and post-rendering configurations to the license codes they require,
 * each returned as a list of RequiredLicense entries. Publishing codes are chosen by behavior and
 * by the source and target DMS categories, and are tied to the Windows account the service runs
 * under. Rendering and post-rendering codes are tied to the given server name. A null
 * configuration yields an empty list rather than an exception. The class also holds the product
 * code constants and can append a version suffix to a code's six-character prefix.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    public class LicenseCodes
    {
        public static readonly string ViewerAutoVue3DLicense = "M--AV3";
        public static readonly string ViewerAutoVue2DLicense = "M--AV2";
        public static readonly string DaldeVikServerLicense = "M--EXS";
        public static readonly string DaldeVikClientLicense = "M--EXC";
        public static readonly string DaldeVikClientBaseLicense = "M--EXB";
        public static readonly string DaldeVikClientPlusLicense = "M--EXP";
        public static readonly string PowerUserLicense = "M--PUR";
        public static readonly string SubscriptionLicense = "M--SUB";
        public static readonly string BCMeridianBCSLicense = "M--SCS";
        public static readonly string BCMeridianProjectPortalLicense = "M--SPS";

        /// <summary>
        /// Server codes for publishing; the first six characters form the prefix that
        /// VersionedLicense and RequiredLicense.SameProductCode work on.
        /// </summary>
        public static readonly string PublisherServerMeridian = "M--PUS";
        public static readonly string PublisherServerWinFS = "F--PUS";
        public const string PublisherServerSharePoint = "S--PUS";
        public const string PublisherServerDocumentum = "D--PUS";
        public static readonly string PublisherServerProjectPortal = "K--PUS";
        public static readonly string PublisherServerFileNet = "FN-PUS";
        public static readonly string PublisherServerProjectForce = "PF-PUS";

        public static readonly string PublisherRenderAutoVue = "";
        public static readonly string PublisherRenderESignature = "M--PES";
        public static readonly string PublisherRenderMultiDocPDF = "M--PMD";
        public static readonly string PublisherRenderNativeApp = "M--PNR";

        public const string ViewerPDFTronLicense = "M--PTR";
        public const string SiteCacheLicense = "M--SCH";

        public static readonly string PdfToolsCmdLine = "<PDF_TOOLS_CMDLINE_LICENSE_KEY>";
        public static readonly string PdfToolsBatchStamp = "<PDF_TOOLS_BATCHSTAMP_LICENSE_KEY>";
        public static readonly string PdfToolsFormFF = "<PDF_TOOLS_FORMFF_LICENSE_KEY>";

        private const string VersionNumber = "9G";

        /// <summary>
        /// Keeps only the first six characters of productCode and appends VersionNumber, so any
        /// suffix already present is replaced; a code shorter than six characters makes Substring
        /// throw ArgumentOutOfRangeException, and a null code throws NullReferenceException.
        /// </summary>
        public static string VersionedLicense(string productCode)
        {
            return $"{productCode.Substring(0, 6)}{VersionNumber}";
        }

        /// <summary>
        /// Returns the codes a publishing job needs: an empty list for a null or inactive
        /// configuration, otherwise the codes chosen by Behavior plus the multi-document code when
        /// merging is on. Example: Behavior None with a DmsCategory.Meridian source and a
        /// DmsCategory.FileSystem target gives PublisherServerMeridian and PublisherServerWinFS,
        /// and a third entry if EnableMerge is set.
        /// </summary>
        public static List<RequiredLicense> GetRequiredCodesForPublisher(PublishingConfiguration configuration)
        {
            List<RequiredLicense> codes = new List<RequiredLicense>();
            if (configuration == null || !configuration.IsActive)
            {
                return codes;
            }

            // Publishing codes are claimed for the account the service runs under, without its
            // domain.
            var userName = GetCurrentServiceUserName();
            var username = userName;
            // Only the ExplorerSync and MasterManagement branch consults the sync type.
            var syncType = configuration.IncrementalPublishingSettings.SyncType;

            switch (configuration.Behavior)
            {
                // None and UpdateRendition add one server code per category that appears as source
                // or target; each category is tested once, so a job whose source and target share
                // a category adds that code only once.
                case PublishBehavior.None:
                case PublishBehavior.UpdateRendition:
                    if (configuration.SourceDmsCategory == DmsCategory.ProjectPortal ||
                        configuration.TargetDmsCategory == DmsCategory.ProjectPortal)
                    {
                        codes.Add(new RequiredLicense(LicenseCodes.PublisherServerProjectPortal, username, true));
                    }
                    if (configuration.SourceDmsCategory == DmsCategory.Meridian ||
                        configuration.TargetDmsCategory == DmsCategory.Meridian)
                    {
                        codes.Add(new RequiredLicense(LicenseCodes.PublisherServerMeridian, username, true));
                    }
                    if (configuration.SourceDmsCategory == DmsCategory.SharePoint ||
                        configuration.TargetDmsCategory == DmsCategory.SharePoint)
                    {
                        codes.Add(new RequiredLicense(LicenseCodes.PublisherServerSharePoint, username, true));
                    }
                    if (configuration.SourceDmsCategory == DmsCategory.Documentum ||
                        configuration.TargetDmsCategory == DmsCategory.Documentum)
                    {
                        codes.Add(new RequiredLicense(LicenseCodes.PublisherServerDocumentum, username, true));
                    }
                    if (configuration.SourceDmsCategory == DmsCategory.FileSystem ||
                        configuration.TargetDmsCategory == DmsCategory.FileSystem)
                    {
                        codes.Add(new RequiredLicense(LicenseCodes.PublisherServerWinFS, username, true));
                    }
                    if (configuration.SourceDmsCategory == DmsCategory.LocalFileSystem ||
                        configuration.TargetDmsCategory == DmsCategory.LocalFileSystem)
                    {
                        // LocalFileSystem maps to the DaldeVikServer code rather than to a
                        // publisher server code.
                        codes.Add(new RequiredLicense(LicenseCodes.DaldeVikServerLicense, username, true));
                    }
                    break;
                case PublishBehavior.ExplorerSync:
                case PublishBehavior.MasterManagement:
                    if (configuration.SourceDmsCategory == DmsCategory.LocalFileSystem ||
                        configuration.TargetDmsCategory == DmsCategory.LocalFileSystem)
                    {
                        // Check in Meridian Sources the DaldeVikServer license.
                        // If more than one Explorer Library is set in Meridian sources, or more
                        // than one source, it requires multiple DaldeVikServer licenses,
                        // one for each Server (Explorer Library).
                        if (syncType != SyncType.DataLibrary)
                        {
                            var pLicenses = new List<string>();
                            // Servers are only collected when the source is the Meridian category;
                            // with a LocalFileSystem source the list stays empty and no code is
                            // added.
                            if (configuration.SourceDmsCategory == DmsCategory.Meridian && configuration.SourceSystems != null)
                            {
                                foreach (var source in configuration.SourceSystems)
                                {
                                    // Source entries of other specification types are skipped.
                                    var meridianSpecification = source as MeridianSpecification;
                                    if (meridianSpecification != null)
                                    {
                                        // Enumerable.Contains with an ordinal ignore-case
                                        // comparer, so "SRV1" and "srv1" count as one server.
                                        if (!pLicenses.Contains(meridianSpecification.Server, StringComparer.OrdinalIgnoreCase))
                                        {
                                            pLicenses.Add(meridianSpecification.Server);
                                        }
                                    }
                                }
                            }
                            // One identical DaldeVikServer entry is added for each distinct
                            // server. Three servers give three equal RequiredLicense entries, and
                            // the count is what carries the meaning.
                            foreach (var p in pLicenses)
                            {
                                codes.Add(new RequiredLicense(LicenseCodes.DaldeVikServerLicense, userName, true));
                            }
                        }
                    }
                    break;

                // Package export needs a single DaldeVikClientPlus code whatever the DMS
                // categories are.
                case PublishBehavior.ExportToPackage:
                    codes.Add(new RequiredLicense(LicenseCodes.DaldeVikClientPlusLicense, username, true));
                    break;
                // Any other behavior adds no behavior-specific code, though EnableMerge below
                // still applies.
                default:
                    break;
            }

            // Applies to every behavior that gets past the early return.
            if (configuration.EnableMerge)
            {
                codes.Add(new RequiredLicense(LicenseCodes.PublisherRenderMultiDocPDF, username, true));
            }

            return codes;
        }

        /// <summary>
        /// Returns the native-application rendering code, bound to serverName, when the engine
        /// settings are one of the six native engine types; other types, null settings or a null
        /// configuration give an empty list.
        /// </summary>
        public static List<RequiredLicense> GetRequiredCodesForRendering(string serverName, RenderingConfiguration configuration)
        {
            List<RequiredLicense> codes = new List<RequiredLicense>();

            if (configuration == null)
            {
                return codes;
            }

            var settings = configuration.EngineSettings;
            if (settings is OfficeSettings || settings is InventorSettings || settings is AutoCadSettings
                || settings is SolidWorksSettings || settings is MicroStationSettings || settings is CustomSettings)
            {
                codes.Add(new RequiredLicense(LicenseCodes.PublisherRenderNativeApp, serverName, true));
            }
            return codes;
        }

        /// <summary>
        /// Returns the e-signature code, bound to serverName, when signature pages or watermarks
        /// are enabled; a null configuration or both flags off give an empty list.
        /// </summary>
        public static List<RequiredLicense> GetRequiredCodesForPostRendering(string serverName, PostRenderingConfiguration postRendering)
        {
            List<RequiredLicense> codes = new List<RequiredLicense>();

            if (postRendering == null)
            {
                return codes;
            }

            if (postRendering.EnableSignaturePages || postRendering.EnableWatermarks)
            {
                codes.Add(new RequiredLicense(LicenseCodes.PublisherRenderESignature, serverName, true));
            }

            return codes;
        }

        /// <summary>
        /// Strips the domain from the current Windows identity name: "DOMAIN\svc" becomes "svc",
        /// while a name with no backslash or with more than one is returned unchanged.
        /// </summary>
        public static string GetCurrentServiceUserName()
        {
            var userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            var pieces = userName.Split('\\');
            if (pieces.Length == 2)
            {
                userName = pieces[1];
            }
            return userName;
        }
    }
}
