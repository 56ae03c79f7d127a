/*
 * Builds one asset change request from the asset tables in ExplorerSyncData and sends it through
 * the platform web API. SyncAssets runs CreateRequestData and then blocks on SendRequestAsync.
 * When ExportIncrementalFrom is 0, every remote asset is deleted first, and the code polls until
 * none remain or about 50 seconds pass. CreateRequestData records each document's id in the global
 * id mapping. It turns documents whose latest revision has a valid type into upsert items and
 * mapped obsolete objects into delete items. GetExternalIdFromAmObjectId resolves ids from the
 * mapping and, when asked, falls back to the document records in the same sync data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers;
using Platform.Web.Api.Client.Models.Requests;
// Left out: no part holds this namespace and nothing here uses it. using static FenveTor.MeridianToExplorer.Explorer.LogFacade;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud
{
	public class BcAssetRegister
	{
		/// <summary>
		/// Read both when building the request and later by GetExternalIdFromAmObjectId for its
		/// fallback lookup.
		/// </summary>
		private readonly ExplorerSyncData _data;
		private readonly IGlobalIdMappingProvider _globalIdMapping;
		private readonly IPortalUserProvider _portalUsers;
		private readonly IPlatformWebApiProvider _platformWebApi;

		public BcAssetRegister(ExplorerSyncData data,
						IGlobalIdMappingProvider globalIdMapping,
						IPortalUserProvider portalUsers,
						IPlatformWebApiProvider platformWebApi)
		{
			this._data = data;
			this._globalIdMapping = globalIdMapping;
			this._portalUsers = portalUsers;
			this._platformWebApi = platformWebApi;
		}

		public void SyncAssets()
		{
			var request = this.CreateRequestData(this._data);
			// ExportIncrementalFrom of 0 sets deleteAll. GetAwaiter().GetResult() blocks the
			// caller and rethrows the task's own exception rather than an AggregateException.
			this.SendRequestAsync(request, this._data.ExportIncrementalFrom == 0).GetAwaiter().GetResult();
		}

		private async Task SendRequestAsync(PostAssetChangesRequest request, bool deleteAll)
		{
			// This returns before any delete, so with deleteAll set and no assets, the remote
			// assets are left in place.
			if (request.Assets == null || request.Assets.Count <= 0)
			{
				return;
			}

			if (deleteAll)
			{
				// Deletion is followed by polling until the service reports zero assets, so the
				// upload does not run while old assets are still being removed.
				await this._platformWebApi.DeleteAssetsAsync();
				System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
				timer.Start();
				while (true)
				{
					// Only TotalItems is read, so a single one-item page is enough to learn
					// whether anything remains.
					var getRequest = new Platform.Web.Api.Client.Models.Requests.GetAssetsRequest
					{
						PageNumber = 0,
						PageSize = 1
					};
					var response = await this._platformWebApi.GetAssetsAsync(getRequest);
					if (response == null || response.TotalItems == 0)
					{
						break;
					}
					// This is checked after each poll, so the loop ends slightly after 50 seconds.
					// The upload then still goes ahead.
					if (timer.ElapsedMilliseconds > 50000)
					{
                        LogFacade.WriteWarning("Timeout warning. Could not cleanup assets data.");
						break;
					}
					await Task.Delay(100); // obviously do not want to overload the BC service.
				}
			}

			await this._platformWebApi.SyncAssetsAsync(request);
		}

		private static string Value2String(object value)
		{
			return Convert.ToString(value);
		}

		/// <summary>
		/// Convert.ToString of null gives an empty string, so a null or non-GUID value makes the
		/// Guid constructor throw FormatException.
		/// </summary>
		private static Guid Value2Guid(object value)
		{
			return new Guid(Value2String(value));
		}

		/// <summary>
		/// Null or unparseable values fall back to the current UTC time. Strings are parsed with
		/// the current culture.
		/// </summary>
		private static DateTime Value2DateTime(object value)
		{
			if (value == null)
			{
				return DateTime.UtcNow;
			}
			if (value is DateTime)
			{
				return (DateTime)value;
			}
			DateTime result;
			if (DateTime.TryParse(value.ToString(), out result))
			{
				return result;
			}
			return DateTime.UtcNow;
		}

		/// <summary>
		/// Matched case-insensitively, so "equipment" is accepted and stored as given. Any other
		/// type makes the asset be skipped.
		/// </summary>
		private static string[] _validTypes = new[] { "Work-Order", "Equipment", "Location" };

		private static bool IsValidTagType(string tagType)
		{
			return !string.IsNullOrWhiteSpace(tagType) && _validTypes.Contains(tagType, StringComparer.OrdinalIgnoreCase);
		}

		private PostAssetChangesRequest CreateRequestData(ExplorerSyncData data)
		{
			var assetItems = new List<PostAssetChangesRequest.AssetItem>();

			var assetDocs = data.AssetData;

			// Columns are found by name once per call. FindIndex gives -1 for an absent column,
			// and only ndxCpprTagDescription is checked for that below.
			var propertyDocsColumns = assetDocs.PropertiesPerDocument.Columns.ToList();         // AMID, etc.
			var propertyDocsRecords = assetDocs.PropertiesPerDocument.DataRecords.ToList();     // records

			int ndxPpdDocAMObjectId = propertyDocsColumns.FindIndex(c => c.ColumnName.Equals("AMID", StringComparison.OrdinalIgnoreCase));
			int ndxPpdDocGlobalId = propertyDocsColumns.FindIndex(c => c.ColumnName.Equals("AMDocumentPropertySet._GLOBALID", StringComparison.OrdinalIgnoreCase));
			int ndxPpdDocAssetNumber = propertyDocsColumns.FindIndex(c => c.ColumnName.Equals("AssetNumber", StringComparison.OrdinalIgnoreCase));
			int ndxPpdDocModDate = propertyDocsColumns.FindIndex(c => c.ColumnName.Equals("_FTUPDATED", StringComparison.OrdinalIgnoreCase));

			var sysRevColumns = assetDocs.SystemPropertiesPerRevision.Columns.ToList();
			var sysRevRecords = assetDocs.SystemPropertiesPerRevision.DataRecords.ToList();

			int ndxSpprAmObjectId = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMID", StringComparison.OrdinalIgnoreCase));
			// The revision id column; the same name is looked up in the custom-property table so
			// the two can be joined on revId.
			int ndxSpprAMVersionablePropertySetAMVersionId = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*", StringComparison.OrdinalIgnoreCase));
			int ndxSpprIsLatestRevision = sysRevColumns.FindIndex(c => c.ColumnName.Equals("IsLatestRevision", StringComparison.OrdinalIgnoreCase));
			int ndxSpprCreated = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMFSObjectPropertySet._CREATED", StringComparison.OrdinalIgnoreCase));
			int ndxSpprCreatedBy = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMFSObjectPropertySet._CREATEDBY", StringComparison.OrdinalIgnoreCase));
			int ndxSpprModified = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMFSObjectPropertySet._MODIFIED", StringComparison.OrdinalIgnoreCase));
			int ndxSpprModifiedBy = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AMFSObjectPropertySet._MODIFIEDBY", StringComparison.OrdinalIgnoreCase));
			int ndxSpprRevisionType = sysRevColumns.FindIndex(c => c.ColumnName.Equals("AssetTypeName", StringComparison.OrdinalIgnoreCase));

			var cpprColumns = assetDocs.CustomPropertiesPerRevision.Columns.ToList();
			var cpprRecords = assetDocs.CustomPropertiesPerRevision.DataRecords.ToList();

			int ndxCpprRevisionId = cpprColumns.FindIndex(c => c.ColumnName.Equals("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*", StringComparison.OrdinalIgnoreCase));
			int ndxCpprTagDescription = cpprColumns.FindIndex(c => c.ColumnName.Equals("psObject.TagDescription", StringComparison.OrdinalIgnoreCase));

			var referenceColumns = assetDocs.ReferencesPerRevision.Columns.ToList();
			var referenceRecords = assetDocs.ReferencesPerRevision.DataRecords.ToList();

			int ndxRprSourceVersionId = referenceColumns.FindIndex(c => c.ColumnName.Equals("SourceVersionID", StringComparison.OrdinalIgnoreCase));
			int ndxRprDestinationId = referenceColumns.FindIndex(c => c.ColumnName.Equals("DestinationID", StringComparison.OrdinalIgnoreCase));

			foreach (var assetRecord in propertyDocsRecords)
			{
				var amObjectId = Value2Guid(assetRecord.Values[ndxPpdDocAMObjectId]);
				var assetGlobalId = Value2String(assetRecord.Values[ndxPpdDocGlobalId]);
				// A blank global id falls back to the AMID in hyphenated "D" form, e.g.
				// "3f2504e0-4f89-11d3-9a0c-0305e82c3301".
				var assetExternalId = string.IsNullOrWhiteSpace(assetGlobalId) ? amObjectId.ToString("D") : assetGlobalId;
				var assetNumber = Value2String(assetRecord.Values[ndxPpdDocAssetNumber]);
				// _FTUPDATED is read as a 64-bit number and passed to the mapping as the
				// modification stamp.
				var modifiedOn = Convert.ToInt64(assetRecord.Values[ndxPpdDocModDate]);

				// Store Asset Id Mapping GlobalId:AmObjectId 
				_globalIdMapping.AddAsset(amObjectId, assetExternalId, modifiedOn);

				// The mapping above is already stored when a document has no latest revision and
				// is skipped here. The cast to bool throws if IsLatestRevision holds a non-boolean
				// value.
				var revRecord = sysRevRecords.FirstOrDefault(x => Value2Guid(x.Values[ndxSpprAmObjectId]).Equals(amObjectId) && (bool)x.Values[ndxSpprIsLatestRevision]);
				if (revRecord == null)
				{
					continue;
				}
				var revId = Value2String(revRecord.Values[ndxSpprAMVersionablePropertySetAMVersionId]);
				// This may be null; then Description stays unset on the item.
				var psRevRecord = cpprRecords.FirstOrDefault(x => Value2String(x.Values[ndxCpprRevisionId]).Equals(revId, StringComparison.OrdinalIgnoreCase));

				var createdOn = Value2DateTime(revRecord.Values[ndxSpprCreated]);
				// Creator and modifier names are converted to Meridian 360 user ids by the portal
				// user provider.
				var createdBy = this._portalUsers.GetMeridian360UserId(Value2String(revRecord.Values[ndxSpprCreatedBy]));
				var modifiedOnUtc = Value2DateTime(revRecord.Values[ndxSpprModified]);
				var modifiedBy = this._portalUsers.GetMeridian360UserId(Value2String(revRecord.Values[ndxSpprModifiedBy]));

				var assetItem = new PostAssetChangesRequest.AssetItem
				{
					ChangeType = PostAssetChangesRequest.ChangeType.Upsert,
					AssetNumber = assetNumber,
					ExternalId = assetExternalId,
					CreatedOn = createdOn,
					CreatedBy = createdBy,
					ModifiedOn = modifiedOnUtc,
					ModifiedBy = modifiedBy,
					Status = true
				};

				if (psRevRecord != null)
				{
					assetItem.Description = ndxCpprTagDescription >= 0 ? Value2String(psRevRecord.Values[ndxCpprTagDescription]) : string.Empty;
				}
				var type = Value2String(revRecord.Values[ndxSpprRevisionType]);
				// The type check comes after the id mapping is stored, so skipped assets can still
				// be resolved as relation targets or for deletion.
				if (!IsValidTagType(type))
				{
					LogFacade.WriteInformation("Asset " + assetItem.AssetNumber + " with invalid type " + type + " skipped.");
					continue;
				}
				assetItem.Type = type;
				// Relations are the reference rows whose SourceVersionID equals revId, ignoring
				// case. Each one copies the parent asset's created and modified values.
				assetItem.AssetRelations = referenceRecords.Where(x => Value2String(x.Values[ndxRprSourceVersionId]).Equals(revId, StringComparison.OrdinalIgnoreCase)).Select(r =>
				{
					Guid destinationAmObjectId = Value2Guid(r.Values[ndxRprDestinationId]);
					// checkSyncData lets a target with no mapping entry be resolved from the
					// document records of this same sync run.
					string destinationExternalId = GetExternalIdFromAmObjectId(destinationAmObjectId, checkSyncData: true);
					if (string.IsNullOrWhiteSpace(destinationExternalId))
					{
						LogFacade.WriteWarning(string.Format("MeridianCloud Asset Sync: GlobalId for related asset '{0}' cannot be resolved (the AMObjectId will be used).", destinationAmObjectId));
						// The fallback uses the hyphenated "D" format, the same as the asset's own
						// fallback id above, so the two ids match.
						destinationExternalId = destinationAmObjectId.ToString("D");
					}
					return new PostAssetChangesRequest.AssetRelationItem
					{
						ExternalId = destinationExternalId,
						Direction = PostAssetChangesRequest.AssetRelationDirection.EquipmentAsset,
						CreatedOn = assetItem.CreatedOn,
						CreatedBy = assetItem.CreatedBy,
						ModifiedOn = assetItem.ModifiedOn,
						ModifiedBy = assetItem.ModifiedBy
					};
				}).ToList();

				assetItems.Add(assetItem);
			}

			// Blank entries are dropped. Any other entry must parse as a GUID or the Guid
			// constructor throws.
			if (data.ObsoleteFsObjects?.Count > 0)
			{
				// Delete assets
				var idList = data.ObsoleteFsObjects.Where(p => !string.IsNullOrWhiteSpace(p))
					.Select(p => new Guid(p))
					.ToList();
				foreach (var uId in idList)
				{
					// Only the mapping is consulted, so obsolete objects with no stored external
					// id produce no delete item.
					var extId = this.GetExternalIdFromAmObjectId(uId, checkSyncData: false);
					if (!string.IsNullOrWhiteSpace(extId))
					{
						// Only ChangeType and ExternalId identify the deletion. The other fields
						// are filled with placeholder values, including a random CreatedBy.
						assetItems.Add(new PostAssetChangesRequest.AssetItem
						{
							ChangeType = PostAssetChangesRequest.ChangeType.Delete,
							ExternalId = extId,
							AssetNumber = extId, // these are not actually required fields
							Description = extId,
							Type = "Equipment",
							Status = true,
							CreatedOn = DateTime.Now,
							CreatedBy = Guid.NewGuid(),
							AssetRelations = new List<PostAssetChangesRequest.AssetRelationItem>()
						});
					}
				}
			}

			return new PostAssetChangesRequest
			{
				Assets = assetItems
			};
		}

		/// <summary>
		/// The mapping is tried first. If it gives a blank id and checkSyncData is true, the first
		/// document record with a matching AMID supplies its non-blank global id. Otherwise the
		/// mapping's result, possibly blank, is returned.
		/// </summary>
		private string GetExternalIdFromAmObjectId(Guid amObjectId, bool checkSyncData)
		{
			var externalId = _globalIdMapping.GetAssetExternalIdFromAmObjectId(amObjectId);
			if (string.IsNullOrWhiteSpace(externalId) && checkSyncData)
			{
				var documents = _data.AssetData.PropertiesPerDocument;
				int indexOfAmObjectlId = documents.GetSourcePropertyIndex("AMID");

				var documentRecord = documents.DataRecords.FirstOrDefault(r => amObjectId == r.GetGuidValue(indexOfAmObjectlId));
				if (documentRecord != null)
				{
					int indexOfGlobalId = documents.GetSourcePropertyIndex("AMDocumentPropertySet._GLOBALID");
					var globalId = documentRecord.GetStringValue(indexOfGlobalId);
					if (!string.IsNullOrWhiteSpace(globalId))
					{
						externalId = globalId;
					}
				}
			}
			return externalId;
		}
	}
}
