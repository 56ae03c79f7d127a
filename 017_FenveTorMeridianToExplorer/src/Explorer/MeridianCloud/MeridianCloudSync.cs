/*
 * Pushes Explorer sync data to the Meridian Cloud portal, but only for hosted installations.
 * SyncToMeridianCloud looks up the portal tenancy and its configuration through the WCF service
 * catalog. It then builds one set of providers, where the document register and the asset register
 * share the same GlobalIdMappingProvider, PortalUserProvider and PlatformWebApiProvider. Documents
 * sync before assets, and each step has its own custom flag. A failure in either step is logged
 * and rethrown as PublishingException, so a document failure also skips the asset step.
 * CloudContentProvider uploads revision content to blob storage under an id derived from the
 * stream name, and FacilityLookupProvider maps region and plant labels to codes held in the
 * BCMeridianFacility table.
 */
using System;
using System.Data.SqlClient;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers;
using Microsoft.WindowsAzure.Storage.Blob;
using Platform.Web.Api.Client;
using Platform.Web.Api.Client.Interfaces;
#pragma warning disable 0618

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud
{
    public static class MeridianCloudSync
    {
        /// <summary>
        /// Runs the cloud sync for one repository's sync data. It returns silently when not hosted,
        /// and throws when the portal tenancy cannot be resolved.
        /// </summary>
        public static void SyncToMeridianCloud(RepositoryDescriptor repository, ExplorerSyncData data)
        {
            var custom = Nebula.Custom;
            // The hosted check comes before any service call, so non-hosted installations never
            // reach the portal.
            if (!custom.IsHosted)
            {
                return;
            }

            // Meridian Portal Service
            IBCMeridian360Service service = Wcf.Catalog.GetService<IBCMeridian360Service>();
            // A null tenancy stops the sync before any provider is built or any table is created.
            Meridian360Specification tenancy = service.GetTenancy(string.Empty);
            if (tenancy == null)
            {
                throw new InvalidOperationException("Meridian Portal tenant was not found.");
            }

            //Get Tenant configuration from Portal subdomain.
            Meridian360TenantConfiguration configuration = service.GetTenantConfiguration(tenancy.TenancySubDomain);

            //Providers
            var globalMapping = new GlobalIdMappingProvider(repository.ConnectionString);
            var userProvider = new PortalUserProvider();
            var tenant = new TenantDetailProvider();
            var propertyProvider = new PortalPropertyProvider();
            // The content provider writes nothing through the id mapping itself; it only holds the
            // same instance that the register uses.
            var contentProvider = new CloudContentProvider(service, globalMapping);
            var docTypeProvider = new PortalDocumentTypeProvider();
            // The platform provider asks the tenant provider for its auth token on every call, so
            // the token is never fixed at construction.
            var platformProvider = new PlatformWebApiProvider(configuration.PlatformWebApiUrl, tenant);
            // The folder provider reads the folder table from the same sync data that the
            // registers process.
            var folderProvider = new FolderDataProvider(data);
            var facilityProvider = new FacilityLookupProvider();

            //Sync Documents
            if (custom.EnableDocumentCloudSync)
            {
                try
                {
                    var documents = new BCDocumentRegister(
                        data, globalMapping, userProvider, propertyProvider, contentProvider, docTypeProvider, platformProvider, folderProvider, facilityProvider);

                    documents.SyncDocuments();
                }
                catch (Exception exception)
                {
                    LogFacade.WriteError($"Meridian Cloud document sync failed! {exception}");
                    // The original exception is kept as the inner exception, and the exception is
                    // thrown after logging, so the asset step below does not run.
                    throw new PublishingException("Meridian Cloud document sync failed!", exception);
                }
            }

            //Sync Assets
            if (custom.EnableAssetCloudSync)
            {
                try
                {
                    // The asset register needs only the id mapping, users and the platform API;
                    // the document-specific providers are not passed.
                    var asset = new BcAssetRegister(data, globalMapping, userProvider, platformProvider);
                    asset.SyncAssets();
                }
                catch (Exception exception)
                {
                    LogFacade.WriteError($"Meridian Cloud asset sync failed! {exception}");
                    throw new PublishingException("Meridian Cloud asset sync failed!", exception);
                }
            }
        }
    }
}

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    /// <summary>
    /// Uploads a revision's content stream to portal blob storage and returns the blob id. The
    /// portal grants write access per blob.
    /// </summary>
    internal class CloudContentProvider : ICloudContentProvider
    {
        private readonly IGlobalIdMappingProvider _globalMapping;
        private readonly IBCMeridian360Service _meridianService;

        /// <summary>
        /// Routes the progress messages of the upload path to the information log.
        /// </summary>
        private readonly Action<string> _log = (message) =>
        {
            LogFacade.WriteInformation(message);
        };

        public CloudContentProvider(IBCMeridian360Service meridianService, IGlobalIdMappingProvider globalMapping)
        {
            _meridianService = meridianService ?? throw new ArgumentNullException(nameof(meridianService));
            _globalMapping = globalMapping ?? throw new ArgumentNullException(nameof(globalMapping));
        }

        /// <summary>
        /// Derives the blob id from the stream name and returns at once if that blob already
        /// exists. Otherwise it copies the stream to a local read-only file, asks the portal for a
        /// write URI plus SAS token, and uploads the file. It returns the same id either way.
        /// </summary>
        public async System.Threading.Tasks.Task<string> UploadRevisionContentToContentService(Guid revisionId, string streamName, string fileName, long fileSize)
        {
            var fileId = CalculateFileId(streamName);

            // Because the id is derived from the stream name, uploading the same stream again is a
            // no-op that still returns a usable id.
            if (_meridianService.BlobExists(fileId))
            {
                _log("Content file already exists. " + fileId);
                return fileId;
            }

            _log("Download meridian stream. StreamName: " + streamName);
            // The stream is materialised as a local file because the upload below reads from a
            // file path.
            var localFile = AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(streamName, fileSize);

            // Meridian Portal Service
            BlobReference writeUri = _meridianService.GetBlobWriteAccess(fileId);

            _log("CloudBlockBlob:  " + writeUri.Uri);
            // Appending the SAS token makes the URI self-authorising, so the blob client needs no
            // storage account credentials.
            var blob = new CloudBlockBlob(new Uri(writeUri.Uri + writeUri.SasToken));

            var justFile = System.IO.Path.GetFileName(localFile);
            // Escaping keeps the header value URI-safe. Example: "My Plan.pdf" becomes
            // "My%20Plan.pdf" in the content-disposition.
            var disposition = new System.Net.Mime.ContentDisposition
            {
                FileName = Uri.EscapeUriString(justFile)
            };

            // Set the blob's content-disposition and MIME type.
            blob.Properties.ContentDisposition = disposition.ToString();
            blob.Properties.ContentType = "application/octet-stream";

            _log($"Upload file to content server. {fileId}. {localFile}: {System.IO.File.Exists(localFile)}");

            // The upload completes before the id is returned, so callers awaiting this method can
            // rely on the blob existing.
            await blob.UploadFromFileAsync(localFile);
            return fileId;
        }

        /// <summary>
        /// Builds a blob name from a stream name. It throws ArgumentException for null, empty or
        /// whitespace input.
        /// </summary>
        private string CalculateFileId(string streamName)
        {
            if (string.IsNullOrWhiteSpace(streamName))
            {
                throw new ArgumentException("UploadRevisionContentToContentService: stream name is required.");
            }

            // Trimming first keeps outer spaces from turning into underscores. Example: " A\B/My
            // File " becomes "A_B_My_File", and the id becomes "MCSync_A_B_My_File".
            var cleanStreamName = streamName
                .Trim()
                .Replace("\\", "_")
                .Replace("/", "_")
                .Replace(" ", "_");

            var fileId = "MCSync_" + cleanStreamName;

            // Azure blob names are limited to 1024 characters, so long ids are replaced with a
            // 39-character id. That id uses a fresh GUID on each call, so the same long stream
            // name gives a different id each time.
            if (fileId.Length >= 1024)
            {
                fileId = $"MCSync_{Guid.NewGuid():N}";
            }
            return fileId;
        }
    }

    /// <summary>
    /// Translates facility region and plant labels into codes by querying the BCMeridianFacility
    /// table. When no code is found, it falls back to the label itself.
    /// </summary>
    internal class FacilityLookupProvider : IFacilityLookupProvider
    {
        /// <summary>
        /// The connection string is read from configuration on every access instead of being
        /// cached.
        /// </summary>
        private string ConnectionString
        {
            get
            {
                return AppConfigManager.GetConfiguration<DbConnectionConfig>(null).ConnectionString;
            }
        }

        /// <summary>
        /// Returns empty for a blank label and the looked-up code otherwise. If the lookup yields a
        /// blank code, it logs the miss and returns the label untrimmed.
        /// </summary>
        public string GetCodeForRegion(string regionLabel)
        {
            if (string.IsNullOrWhiteSpace(regionLabel))
            {
                return string.Empty;
            }

            // GetCode returns the trimmed label itself when no row matches, so the check below
            // only catches rows whose code is blank.
            var regionCode = GetCode(regionLabel, "Region");
            if (string.IsNullOrWhiteSpace(regionCode))
            {
                LogFacade.WriteError($"Region Code for '{regionLabel}' was not found in BCMeridianFacility.");
                return regionLabel;
            }

            return regionCode;
        }

        public string GetCodeForPlant(string plantLabel)
        {
            if (string.IsNullOrWhiteSpace(plantLabel))
            {
                return string.Empty;
            }

            var plantCode = GetCode(plantLabel, "Plant");
            if (string.IsNullOrWhiteSpace(plantCode))
            {
                LogFacade.WriteError($"Plant Code for '{plantLabel}' was not found in BCMeridianFacility.");
                return plantLabel;
            }

            return plantCode;
        }

        private string GetCode(string label, string column)
        {
            if (string.IsNullOrWhiteSpace(label))
            {
                return string.Empty;
            }

            var sql = @"SELECT TOP 1 " + column + @"Code FROM BCMeridianFacility WHERE " + column + "=@label";
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("label", label.Trim());
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // A NULL code makes GetString throw, and the catch below logs the
                                // exception and rethrows it.
                                return reader.GetString(0);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        LogFacade.WriteError($"Failed to query BCMeridianFacility. {exception}");
                        throw;
                    }
                }
            }

            // With no matching row, the trimmed label stands in for the code. Example: " North "
            // returns "North".
            LogFacade.WriteError($"Code for '{label}' was not found in BCMeridianFacility.");
            return label.Trim();
        }
    }
}
