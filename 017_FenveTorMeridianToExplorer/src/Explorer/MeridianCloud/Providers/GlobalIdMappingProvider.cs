/*
 * Keeps the MeridianCloudSync table, which maps local document or asset GUIDs to their external
 * ids on the cloud platform, together with an FTUpdated tick value. The constructor creates the
 * table if it is missing, so construction needs a reachable database and happens before any read
 * or write. Every operation opens and closes its own connection. Writes upsert on DocumentId
 * alone, while reads filter on both DocumentId and IsAsset.
 */
using System;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    internal class GlobalIdMappingProvider : IGlobalIdMappingProvider
    {
        private readonly string ConnectionString;

        public GlobalIdMappingProvider(string connectionString)
        {
            ConnectionString = connectionString;
            // Creating the table here means later queries can assume it exists without checking.
            CreateTables();
        }

        public void AddDocument(Guid documentId, string externalId, long ftUpdatedTicks)
        {
            // AddDocument and AddAsset differ only in the IsAsset flag they pass.
            MergeIntoMeridianCloudSync(documentId, externalId, ftUpdatedTicks, isAsset: false);
        }

        public void AddAsset(Guid documentId, string externalId, long ftUpdatedTicks)
        {
            MergeIntoMeridianCloudSync(documentId, externalId, ftUpdatedTicks, isAsset: true);
        }

        public string GetDocumentExternalIdFromAmObjectId(Guid documentId)
        {
            return GetExternalIdFromAmObjectId(documentId, isAsset: false);
        }

        public string GetAssetExternalIdFromAmObjectId(Guid documentId)
        {
            return GetExternalIdFromAmObjectId(documentId, isAsset: true);
        }

        /// <summary>
        /// Upserts one mapping row. Because the key is DocumentId only, an asset and a document
        /// sharing a GUID share one row, and the later write sets IsAsset and ExternalId. A
        /// database error is logged and rethrown as PublishingException.
        /// </summary>
        private void MergeIntoMeridianCloudSync(Guid documentId, string externalId, long ftUpdatedTicks, bool isAsset)
        {
            var sql = @"
MERGE [MeridianCloudSync] as target
 USING (SELECT @DocumentId, @ExternalId, @FTUpdated, @IsAsset)
 AS source (DocumentId,ExternalId,FTUpdated,IsAsset)
 ON source.DocumentId = target.DocumentId 
 WHEN MATCHED THEN  
  UPDATE SET DocumentId=source.DocumentId,ExternalId=source.ExternalId,FTUpdated=source.FTUpdated,IsAsset=source.IsAsset
 WHEN NOT MATCHED THEN  
  INSERT (DocumentId,ExternalId,FTUpdated,IsAsset)  
  VALUES (source.DocumentId, source.ExternalId, source.FTUpdated, source.IsAsset);";

            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("DocumentId", documentId);
                    cmd.Parameters.AddWithValue("ExternalId", externalId);
                    cmd.Parameters.AddWithValue("FTUpdated", ftUpdatedTicks);
                    cmd.Parameters.AddWithValue("IsAsset", isAsset);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        LogFacade.WriteError($"MergeIntoMeridianCloudSync: {exception}");
                        throw new PublishingException("MergeIntoMeridianCloudSync failed.", exception);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no row matches or the stored id is blank. Example: after AddAsset(id,
        /// "X", t), GetDocumentExternalIdFromAmObjectId(id) returns null because the IsAsset filter
        /// does not match.
        /// </summary>
        private string GetExternalIdFromAmObjectId(Guid documentId, bool isAsset)
        {
            var externalId = string.Empty;
            var sql = @"SELECT TOP 1 ExternalId FROM MeridianCloudSync WHERE DocumentId=@DocumentId AND IsAsset=@IsAsset";

            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("DocumentId", documentId);
                    cmd.Parameters.AddWithValue("IsAsset", isAsset);
                    try
                    {
                        // ExecuteScalar returns null when there is no row, and the
                        // null-conditional keeps that null instead of throwing.
                        externalId = cmd.ExecuteScalar()?.ToString();
                    }
                    catch (Exception exception)
                    {
                        LogFacade.WriteError($"GetExternalIdFromAmObjectId: {exception}");
                        throw new PublishingException($"GetExternalIdFromAmObjectId MeridianCloudSync failed.", exception);
                    }
                }
            }

            // Null and whitespace results are both reported as unknown and returned as null, never
            // as empty.
            if (string.IsNullOrWhiteSpace(externalId))
            {
                LogFacade.WriteInformation($"Unknown ExternalId for '{documentId}'.");
                return null;
            }

            return externalId;
        }

        /// <summary>
        /// The IF NOT EXISTS guard makes this idempotent, so it can run on every construction.
        /// </summary>
        private void CreateTables()
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                const string sql = @"
IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[MeridianCloudSync]') AND type in (N'U'))
BEGIN
	CREATE TABLE MeridianCloudSync
	(
		DocumentId [uniqueidentifier] NOT NULL,
		ExternalId [nvarchar](255) NOT NULL,
		FTUpdated [bigint] NOT NULL,
		IsAsset [bit] NOT NULL,
		
		CONSTRAINT [PK_MeridianCloudSync] PRIMARY KEY CLUSTERED 
		(
		 	    DocumentId ASC
		) 
	)
END
";

                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }
}
