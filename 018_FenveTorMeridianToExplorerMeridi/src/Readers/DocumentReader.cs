/*
 * Reads document data from a repository and finds which documents changed or were deleted since a
 * given time. The static PropertyColumns list fixes the order of values in every record that
 * ReadDocumentProperties builds. Columns from the display name onward are loaded in one batch and
 * consumed in order. The other columns are filled straight from the document objects.
 * GetModifiedDocuments and GetModifiedDocumentID pick which documents to sync, and
 * GetObsoleteFSObjects lists deleted object IDs from the server's deleted-objects view.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
	public static class DocumentReader
	{
		/// <summary>
		/// Runs once, before first use of the class. The two index properties are computed from the
		/// finished list, so they must stay after its initializer.
		/// </summary>
		static DocumentReader()
		{
			// Fast 
			PropertyColumns = new List<DColumn>
			{
				new DColumn("AMID", DataType.String),
				new DColumn("_FTUPDATED", DataType.Ticks),
				new DColumn("WorkflowLog", DataType.Text),
				new DColumn("StateChanged", DataType.Date),
				new DColumn("AMVersionablePropertySet._ISUNDERREVISION", DataType.Bool),

				// Payload
				new DColumn("DocumentNumber", DataType.String),
				new DColumn("AssetNumber", DataType.String),
				new DColumn("CommonPropertySet._DISPLAYNAME", DataType.String),
				new DColumn("AMDocumentPropertySet._GLOBALID", DataType.String),
				new DColumn("AMDocumentPropertySet.*XC4800881716f11d1b47b000000000000%", DataType.String),	// synthesize class hierarchies
				new DColumn("AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME", DataType.String),
				new DColumn("AMFSObjectPropertySet._CREATED", DataType.Date),
				new DColumn("AMFSObjectPropertySet._CREATEDBY", DataType.String),
				new DColumn("AMDocumentPropertySet._ISHYBRID", DataType.Bool),
				new DColumn("AMDocumentPropertySet._HAS_REDLINES", DataType.Bool),
				new DColumn("AMDocumentPropertySet._HAS_RENDITION_REDLINES", DataType.Bool),
				new DColumn("AMDocumentPropertySet._DOCLOCKID", DataType.String),
				new DColumn("AMRetentionControlPropertySet._EXPIRATIONDATE", DataType.Date),
				new DColumn("AMRetentionControlPropertySet._REMOVELOCALCOPY", DataType.Bool),
				new DColumn("AMRetentionControlPropertySet._RESTRICTEDACCESSDATE", DataType.Date),
				new DColumn("AMRetentionControlPropertySet._RETENTIONMODIFIED", DataType.Date),
				new DColumn("AMRetentionControlPropertySet._RETENTIONMODIFIEDBY", DataType.String),

				new DColumn("BCRenditionPropertySet._FORMAT", DataType.String),
				new DColumn("BCRenditionPropertySet._PAGELAYOUT", DataType.String),
				new DColumn("BCRenditionPropertySet._PAGESIZE", DataType.String),
				new DColumn("BCRenditionPropertySet._PAGEORIENTATION", DataType.String),
				new DColumn("BCRenditionPropertySet._RENDERCOLOR", DataType.String),
				new DColumn("BCRenditionPropertySet._PENSETTINGSFILE", DataType.String),
				new DColumn("BCRenditionPropertySet._XOD_RESOLUTION", DataType.String),

				new DColumn("AMDocumentWorkFlowPropertySet._STATUSTEXT", DataType.String),
				new DColumn("AMDocumentWorkFlowPropertySet._TODOPERSON", DataType.String),
				new DColumn("AMDocumentWorkFlowPropertySet._TODOACTION", DataType.String),
				new DColumn("AMDocumentWorkFlowPropertySet._STATUS", DataType.String),
			};
			
			ColumnIndexDisplayName = PropertyColumns.GetSourcePropertyIndex("CommonPropertySet._DISPLAYNAME");
			ColumnIndexOfTypeName = PropertyColumns.GetSourcePropertyIndex("AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME");
		}

		/// <summary>
		/// The order here is the order of values in each record. Every entry from
		/// "CommonPropertySet._DISPLAYNAME" onward is also a property name passed to
		/// LoadPropertyValues.
		/// </summary>
		public static List<DColumn> PropertyColumns { get; }

		public static int ColumnIndexDisplayName { get; }

		public static int ColumnIndexOfTypeName { get; }

		/// <summary>
		/// Prepares the row with requested document's properties
		/// </summary>
		public static DRecord ReadDocumentProperties(
			BCRepository repository, BCDocument currentDocument, BCDocument documentRevision, string documentId, VaultRegSettingsData vaultSettings, ExplorerSyncSettings syncSettings)
		{
			// With the list as written this is 7: AMID, _FTUPDATED, WorkflowLog, StateChanged,
			// _ISUNDERREVISION, DocumentNumber and AssetNumber come before it.
			var PayloadColumnIndex = PropertyColumns.FindIndex(p => p.ColumnName == "CommonPropertySet._DISPLAYNAME");
			var documentPropertyNames = new List<string>();

			// The document number and tag number properties configured for the vault are read first, when set
			if (!string.IsNullOrWhiteSpace(vaultSettings?.DocumentNumberProperty))
			{
				documentPropertyNames.Add(vaultSettings?.DocumentNumberProperty);
			}
			if (!string.IsNullOrWhiteSpace(vaultSettings?.ObjectTagNumberProperty))
			{
				documentPropertyNames.Add(vaultSettings?.ObjectTagNumberProperty);
			}

			//Adding Attribute that we have to read. whcih is defined in PropertyColumns list
			documentPropertyNames.AddRange(PropertyColumns.Skip(PayloadColumnIndex).Select( p => p.ColumnName));

			// The returned array matches documentPropertyNames by position. This holds the
			// optional vault document-number value, then the optional tag-number value, then one
			// value per payload column.
			var valueArr = BCTracePerDocument.TraceFunction("LoadPropertyValues", () => (object[])repository.LoadPropertyValues(documentRevision, documentPropertyNames));
			// A null display name becomes an empty string, so the trace and the filename-based
			// fallbacks below still work.
			var documentDisplayName = valueArr[documentPropertyNames.IndexOf("CommonPropertySet._DISPLAYNAME")]?.ToString() ?? string.Empty;

			BCTracePerDocument.Trace(documentDisplayName);

			var record = new DRecord();
			// Points at the next unread entry of valueArr. Only cases that read from valueArr
			// advance it, so it must step in the same order that documentPropertyNames was built.
			var valueIndex = 0;
			// Read once and shared by the WorkflowLog and _STATUS cases.
			var documentWorkflow = currentDocument.Workflow;

			PropertyColumns.ForEach
			(
				p => {

					switch(p.ColumnName)
					{
						// AMID and the other columns before DocumentNumber come from the arguments
						// or the document objects, not from valueArr, so they leave valueIndex
						// unchanged.
						case "AMID":
							record.AddValue(documentId);
							break;

						case "_FTUPDATED":
							BCTracePerDocument.TraceAction("GetAttribute(_FTUPDATED)", () =>
							{
								var fttstamp = currentDocument.Extendable.GetAttribute("_FTUPDATED");
								record.AddDateTimeValueAsTicks(fttstamp);
							});
							break;

						case "WorkflowLog":
							BCTracePerDocument.TraceAction("Workflow.Log", () =>
							{
								var wfLog = string.Empty;
								// If the log can't be read, the error is logged and an empty
								// string is still added, so the record keeps one value per column.
								try
								{
									wfLog = documentWorkflow.Log;
								}
								catch (Exception)
								{
									LogFacade.WriteError("Missing workflow log for " + documentDisplayName + ".", LogCategory.SyncingDocuments);
								}
								record.AddValue(wfLog);
							});
							break;

						case "AMDocumentWorkFlowPropertySet._STATUS":
							BCTracePerDocument.TraceAction("WorkflowState", () =>
							{
								var wfFlags = DocumentWorkflowFlags.WorkflowNone;
								// A null or DBNull value leaves the flags as WorkflowNone, which
								// gives a null state below.
								if (valueArr[valueIndex].DbNullAsNull() != null)
								{
									wfFlags = (DocumentWorkflowFlags)valueArr[valueIndex];
								};

								string stateRepr = null;
								// An active workflow named "Review" in state "Open" gives
								// "CWF:Review.Open". Other non-zero flags give "SDWF:" plus the
								// enum's text, and WorkflowNone leaves the value null.
								if (wfFlags.HasFlag(DocumentWorkflowFlags.CWFActive))
								{
									var wfname = documentWorkflow.WorkflowDef.Name;
									var wfstate = documentWorkflow.WorkflowState.Name;
									stateRepr = $"CWF:{wfname}.{wfstate}";
								}
								else if (wfFlags != DocumentWorkflowFlags.WorkflowNone)
								{
									// either UND waiting for discard, or waiting for obsoletion/approval (or legacy flags)
									stateRepr = $"SDWF:{wfFlags}";
								};

								// Add new workflow state to the row
								record.AddValue(stateRepr);
								valueIndex += 1;
							});
							break;

						case "AMDocumentWorkFlowPropertySet._TODOACTION":
						case "AMDocumentWorkFlowPropertySet._TODOPERSON":
							record.AddValue(valueArr[valueIndex], string.Empty);
							valueIndex += 1;
							break;

						case "StateChanged":
							// Ignored.
							record.AddValue(null);
							break;

						case "AMVersionablePropertySet._ISUNDERREVISION":
							BCTracePerDocument.TraceAction("IsUnderRevisionByAnyone", () => record.AddValue(currentDocument.Versionable.IsUnderRevisionByAnyone));
							break;

						case "DocumentNumber":
							//Assign Attribute value to the DocumentNumber proparty in Explorer 
							if (!string.IsNullOrWhiteSpace(vaultSettings?.DocumentNumberProperty))
							{
								// When configured, this is the first entry of valueArr, because
								// its property name was added to the list first.
								var v = valueArr[valueIndex].DbNullAsNull();
								record.AddValue(v.TrimIfString());
								valueIndex += 1;
							}
							else
							{ //If Document number property not defined then Document Number Stored as Document Name.
								// With no configured property, a display name of "Pump A.dwg"
								// gives "Pump A".
								record.AddValue(Path.GetFileNameWithoutExtension(documentDisplayName).Trim());
							};
							break;

						case "AssetNumber":
							//Assign Attribute value to the Asset number proparty in Explorer 
							if (!string.IsNullOrWhiteSpace(vaultSettings?.ObjectTagNumberProperty))
							{
								// Uses the slot after the document-number value when both are
								// configured, or slot 0 when only this one is.
								var r = valueArr[valueIndex].DbNullAsNull();
								record.AddValue(r.TrimIfString());
								valueIndex += 1;
							}
							else
							{ //If tag number property not defined then Asset Number Stored as Document Name.
								record.AddValue(Path.GetFileNameWithoutExtension(documentDisplayName).Trim());
							};
							break;

						case "AMDocumentPropertySet._DOCLOCKID":
							// The stored lock ID, as a string or null, is turned into a value by
							// MeridianUtils together with the repository.
							var lockedInProjectID = MeridianUtils.GetLockedInProjectID(valueArr[valueIndex].DbNullAsNull()?.ToString(), repository);
							record.AddValue(lockedInProjectID);
							valueIndex += 1;
							break;

						default:
							// Each remaining payload column takes the next loaded value and trims
							// trailing whitespace from strings. Running past the end of valueArr
							// surfaces here as "Invalid columns definitions".
							try
							{
								record.AddValue(valueArr[valueIndex].DbNullAsNull().TrimEndIfString());
								valueIndex += 1;
							}
							catch (Exception)
							{
								throw new Exception("Invalid columns definitions");
							}
							break;
					};
				}
			);

			return record;
		}

		public static IEnumerable<string> GetModifiedDocuments(DateTime? exportIncrementalFrom, string documentCollectionName, BCRepository repository, int transactionSpan)
		{
			// Runs a simple query on the named collection for changes since the given time, which
			// may be null, and returns the object IDs from the resulting table view.
			return SearchQueryUtils.GetAllObjectIdsFromTableView(
				SearchQueryUtils.ExecuteSimpleQuery(repository, documentCollectionName, exportIncrementalFrom));
		}

		/// <summary>
		/// modifiedSince -- UTC timestamp of the earliest change in.
		/// </summary>
		public static IEnumerable<string> GetModifiedDocumentID(DateTime? modifiedSince, BCRepository repository, string documentID)
		{
			var result = new List<string>();
			List<string> globalIdCollection = null;
			if (string.IsNullOrWhiteSpace(documentID))
			{
				// No documend id: Empty list is returned
				return result;
			}

			// The argument may hold several IDs separated by semicolons, for example "a;b" gives
			// "a" and "b", each checked separately.
			globalIdCollection = documentID.Split(';').ToList();

			foreach (var strGlobalId in globalIdCollection)
			{
				BCDocument doc = null;
				// Any failure to load the object as a document is swallowed and leaves doc null.
				try
				{
					doc = repository.GetFSObject(strGlobalId) as BCDocument;

				}
				catch
				{
					// Not a document ...
				}

				if (doc == null)
				{
					// When the ID is not a loadable document, a search by global ID decides which
					// IDs to add.
					result.AddRange(SearchQueryUtils.GetModifiedDocByGlobalID(repository, modifiedSince, strGlobalId));
				}
				else
				{
					// A document is kept when no time is given or its _FTUPDATED is at or after
					// modifiedSince. The comparison uses raw ticks.
					if (!modifiedSince.HasValue || ((DateTime)doc.Extendable.GetAttribute("_FTUPDATED")).Ticks >= modifiedSince.Value.Ticks)
					{
						result.Add(strGlobalId);
					}
				}
			};

			return result;
		}

		/// <summary>
		/// Returns IDs of FSO deleted after the specified baseline.
		/// </summary>
		/// <param name="baseline">
		/// The baseline from which detect deleted documents.
		/// </param>
		/// <param name="repository">
		/// Opened repository.
		/// </param>
		/// <param name="transactionSpan">
		/// Not in use.
		/// </param>
		public static IEnumerable<string> GetObsoleteFSObjects(DateTime? baseline, BCRepository repository, int transactionSpan)
		{
			var result = new List<string>();
			// A null baseline means there is no earlier sync to compare with.
			if (!baseline.HasValue)
			{
				// The very first sync: Obviously no documents could be deleted
				return result;
			}
			
			/*
			 * Getting deleted objects and their IDs, true out 2 time moments, local and remote timestamps.
			 * Use timestamps judiciously, only as approximations to reduce effort.
			 */

			var remoteTimestamp = repository.ServerTime;
			// This check is outside the try block, so this exception is not logged by the handler
			// below.
			if (remoteTimestamp <= baseline.Value)
			{
				throw new Exception("Invalid baseline value");
			}

			try
			{
				var deleteBase = baseline.Value;
				// The window starts 5 seconds before the baseline and ends 100 ms before server
				// time. For baseline 10:00:00 and server time 10:05:00, that is 09:59:55 to
				// 10:04:59.900.
				var voidRange = deleteBase.AddSeconds(-5);
				var deleteRange = remoteTimestamp.AddMilliseconds(-100);
				var tableView = repository.GetDeletedObjects(voidRange, deleteRange);

				var count = tableView.RowCount;
				var row = 0;

				// The row index advances by the batch size, at most 1000 rows per call. For 2500
				// rows this reads batches of 1000, 1000 and 500.
				for (/*entry*/; row < count; /*no iteration*/)
				{
					// Fast loop: We make 1000 GUIDs per call
					var batch = Math.Min(1000, count - row);
					var results = tableView.GetMultipleRowColumns(row, batch) as object[];

					for (var i = 0; i < batch; i += 1)
					{
						var colValues = results[i] as object[];

						// Rows that don't come back as object arrays are skipped. Otherwise the
						// first column is taken as the global ID.
						if (colValues != null)
						{
							var globalID = colValues[0].ToString();
							result.Add(globalID);
						};
					}

					row += batch;
				};

				return result;
			}
			catch (Exception ex)
			{
				// The warning gives the repository name and both times converted to UTC, then the
				// exception is rethrown to the caller.
				var msgText = "Error while detecting deleted items for {0}. \r\nServer time: {1} \r\nBase time: {2} \r\n\r\n{3}";
				LogFacade.WriteWarning(string.Format(msgText, repository.Name, remoteTimestamp.ToUniversalTime().ToString("d-M-yyyy hh:mm:ss.FFF UTC"), baseline.Value.ToUniversalTime().ToString("d-M-yyyy hh:mm:ss.FFF UTC"), ex.Message), LogCategory.Readers);
				throw;
			};

			return new List<string>();
		}
	}
}
