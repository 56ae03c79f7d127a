/*
 * Serves the publishing queue web part: column setup, distinct values for filters, paged item
 * lists, item details with a process log, and bulk item actions. Every call opens an
 * IPublishingQueueService client in a using block and shapes the result into anonymous objects or
 * dictionaries for JSON. Row-level rights come from two checks: an administrator flag, and
 * IsQueueItemOwner, which compares the item's RequestUserName with the current user and, on a
 * hosted configuration, also checks the user's groups against the publishing queue administrator
 * groups. Because ownership needs RequestUserName, the details and list queries always fetch that
 * column even when it is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
	// The global namespace Nebula (stream-service client) would hide the settings class otherwise.
	using Nebula = FenveTor.EnterpriseService.Common.Supports.Nebula;

	public sealed class PublishQueueApi : JsonServiceBase
	{
		#region methods that control the configuration of the publishing queue query service setup
		[JsonMethod("RESET_PUB_QUEUE_COLUMNS",
			Permissions = new EnterprisePermission[]
			{
				EnterprisePermission.Administer
			}
		)]
		public object ResetQueueColumns()
		{
			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				// The reset is done by the service; this endpoint returns success = true once the
				// call comes back.
				PublishingQueueServiceClient.Client.ResetQueueColumns();
				return new
				{
					success = true
				};
			}
		}

		[JsonMethod("SAVE_PUB_QUEUE_COLUMNS",
			Permissions = new EnterprisePermission[]
			{
				EnterprisePermission.Administer
			}
		)]
		public object SaveQueueColumns(List<QueueColumn> columns)
		{
			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				// The current user is passed along with the column list.
				PublishingQueueServiceClient.Client.SaveQueueColumns(columns, SecurityUtils.User);
				return new
				{
					success = true
				};
			}
		}

		[JsonMethod("LOAD_PUB_QUEUE_COLUMNS",
			Permissions = new EnterprisePermission[]
			{
				EnterprisePermission.Administer
			}
		)]
		public object LoadQueueColumns()
		{
			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				return new
				{
					columns = PublishingQueueServiceClient.Client.GetQueueColumns()
				};
			}
		}

		/// <summary>
		/// Retrieves a list of distinct values for a given <paramref name="columnName"/>
		/// </summary>
		[JsonMethod("LOAD_PUB_QUEUE_DISTINCT")]
		public object LoadDistinctValues(string columnName, List<QueueFilterItem> filters, int start, int limit)
		{
			// Filled through the out parameter and returned with the page so the client can page
			// through the distinct values.
			int totalCount = 0;
			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				// Only the column name is set, and the order is always ascending.
				List<QueueItemProperty> distinctList = PublishingQueueServiceClient.Client.LoadDistinctValues
										(
											new QueueColumn() { Name = columnName },
											filters,
											QueueItemOrderDirection.Ascending,
											start,
											limit,
											out totalCount
										);


				List<object> itemsList = new List<object>();
				// A null result from the service gives an empty distinctList rather than null.
				if (distinctList != null)
				{
					foreach (QueueItemProperty property in distinctList)
					{
						object itemValue = property.Value;
						// Dates are converted to server local time and sent as strings formatted
						// in the current culture, not as date values.
						if (itemValue is DateTime)
						{
							DateTime distinctDate = (DateTime)itemValue;
							//Requirement: That default timezone is Server's timezone unless the user requests other timezone explicitly.
							distinctDate = distinctDate.ToLocalTime();
							itemValue = distinctDate.ToString();
						}
						// Each value is wrapped as { DistinctValue } so every row has the same
						// shape.
						itemsList.Add(new { DistinctValue = itemValue });
					}
				}
				return new
				{
					distinctList = itemsList,
					totalCount
				};
			}
		}

		/// <summary>
		/// Returns the columns for the List of Items In The Publishing Queue and whether the user may configure them
		/// </summary>
		[JsonMethod("LOAD_PUB_QUEUE_SETTINGS")]
		public object LoadQueueAdminSettings()
		{
			// The result is returned only as canConfigureColumns; the columns are loaded whether
			// or not it passes.
			bool demandPassed = SecurityUtils.DemandPermissions
						(
							new List<FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission>()
							{
								FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission.Administer
							},
							false
						);

			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				List<QueueColumn> availableColumns = PublishingQueueServiceClient.Client.GetQueueColumns();

				return new
				{
					canConfigureColumns = demandPassed,
					columns = availableColumns
				};
			}
		}

		#endregion

		#region methods that control the publishing queue query service

		/// <summary>
		/// Retrieves the details and the process log of an Item in the publishing Queue.
		/// </summary>
		/// <param name="itemID">ItemID in the publish Queue</param>
		[JsonMethod("LOAD_PUBQ_ITEM_DETAILS")]
		public List<object> LoadPublishQueueItemDetails(int itemID)
		{
			// Requirement: Anyone with Access to Publish Queue can see details but can't retry.
			// User with Admin Roled should be able to retry Item.

			var currentUser = SecurityUtils.User;
			// Administrators see the process log of any item; everyone else sees it only for items
			// they own.
			bool isAdministrator = SecurityUtils.HasAdminAccessToPublishQueue || 
				SecurityUtils.DemandPermissions(new List<EnterprisePermission>() { EnterprisePermission.Administer }, false);

			List<object> itemDetailCollection = new List<object>();

			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				//First get available queue columns (this line is induced to isolate adicional rules)
				var availableColumns = PublishingQueueServiceClient.Client.GetQueueColumns()
					.Where(p => p.ShowInDetails || p.PreventConfigChanges || string.Equals(p.Name, "RequestUserName", StringComparison.OrdinalIgnoreCase))
					.ToList();

				//retrieve item in queue 
				int totalCount = -1;
				// The query asks for the single item whose ID equals itemID; only the first
				// returned row is read below.
				List<List<QueueItemProperty>> queueItemProperties = PublishingQueueServiceClient.Client.Search
							(
								availableColumns,
								new List<QueueFilterItem>() 
								{ 
									new QueueFilterItem() 
									{
										Name = "ID",
										Operator = QueueFilterOperatorKind.Equals,
										Value = itemID
									}
								},
								null, //use defaults
								0,
								100, //if the search should return more that 100 items there is something wrong.
								out totalCount
							);

				string requestedBy = string.Empty;

				// Only properties that map back to a column (by case-insensitive name) produce
				// detail rows.
				if (queueItemProperties != null && queueItemProperties.Count > 0)
					foreach (QueueItemProperty property in queueItemProperties[0])
					{
						QueueColumn column = availableColumns.FirstOrDefault(c => c.Name.Equals(property.Name, StringComparison.OrdinalIgnoreCase));
						if (column != null)
						{
							// isDate is false for property rows; showTime tells the client the
							// value is a DateTime.
							var value = new { columnName = column.DisplayName, isDate = false, showIcon = column.PreventConfigChanges, val = property.Value, showTime = (property.Value is DateTime) };
							
							// RequestUserName is always read for the ownership check, but its row
							// is dropped unless ShowInDetails is set.
							if(string.Equals(column.Name, "RequestUserName", StringComparison.OrdinalIgnoreCase))
							{
								requestedBy = Convert.ToString(property.Value);
								value = (column.ShowInDetails)? value : null;
							}

							if (value != null)
							{
								itemDetailCollection.Add(value);
							}
						}
					}


				//Retrieves the process Log from Publishing Queue
				string itemLog = (isAdministrator || IsQueueItemOwner(currentUser, requestedBy))? PublishingQueueServiceClient.Client.GetItemProcessLog(itemID) : "...";
				//item log could be retrieved

				//Bug 9866: Placed some checks regarding NULL and empty String
				if (string.IsNullOrEmpty(itemLog) || string.IsNullOrWhiteSpace(itemLog))
				{
					// A null, empty or whitespace log becomes empty, so no log rows are added; a
					// non-owner gets one row holding "...".
					itemLog = string.Empty;
				}
				// Splits on real line breaks and also on the literal characters
				// backslash-r-backslash-n; empty pieces are dropped.
				string[] logLines = itemLog.Split(new string[] { Environment.NewLine, @"\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				List<string> splitedLogLines = new List<string>();
				StringBuilder logEvent = new StringBuilder();

				bool hasFail = false;

				foreach (string logLine in logLines)
				{
					// A {RESTART} line closes the current event and starts a new one; the marker
					// line itself is not shown, and a {RESTART} with nothing before it adds an
					// empty entry.
					if (logLine.Contains("{RESTART}"))
					{
						splitedLogLines.Add(logEvent.ToString());
						logEvent = new StringBuilder();
					}
					else
					{
						// HTML encoding happens before the span tags are added, so only those tags
						// reach the page as markup; braces are not encoded, so {FAIL} is still
						// found.
						string logMessage = HttpContext.Current.Server.HtmlEncode(logLine);
						//bug-3292
						int failAt = logMessage.IndexOf("{FAIL}");

						// A {FAIL} at position 0 does not start the loop, so such a line keeps its
						// markers as text.
						if (failAt > 0) //bug-4780 -> when there was reason for fail this was never displayed in red since originally the {FAIL} toke string.length 0 now its greater than 1 (so we changed the condition)
						{
							// Markers alternate between opening and closing a red span (6 is the
							// marker's length); for example "x {FAIL}bad{FAIL} y" becomes "x <span
							// style='color:red'>bad</span> y". hasFail lives outside the line
							// loop, so a span opened on one line is closed by the next marker on a
							// later line.
							do
							{
								if (!hasFail)
								{
									logMessage = logMessage.Substring(0, failAt) + "<span style='color:red'>" + logMessage.Substring(failAt + 6);
									hasFail = true;
								}
								else
								{
									logMessage = logMessage.Substring(0, failAt) + "</span>" + logMessage.Substring(failAt + 6);
									hasFail = false;
								}

								failAt = logMessage.IndexOf("{FAIL}");
							} while (failAt >= 0);

						}
						// Lines of one event are joined with <br/>.
						logEvent.Append(logMessage + "<br/>");
					}
				}

				// The last event is added only if it has text.
				if (logEvent.Length > 0)
				{
					splitedLogLines.Add(logEvent.ToString());
				}

				// Log events are numbered from 1 and marked isDate = true, which sets them apart
				// from the property rows.
				for (int i = 0; i < splitedLogLines.Count; i++)
				{
					var value = new
					{
						columnName = string.Format("{0}", (i + 1)),
						isDate = true,
						showIcon = false,
						val = splitedLogLines[i]
					};

					itemDetailCollection.Add(value);
				}

			}
			return itemDetailCollection;
		}


		[JsonMethod("APPLY_PUBQUEUE_ACTION")]
		public object ApplyPublishQueueAction(int itemActionCode, List<int> itemIDCollection)
		{
			//dont do anything upon no input
			const bool success = true;

			// The same success = true result is returned whether items were acted on or skipped.
			object result = new { success };

			// Empty input returns before any service client is opened.
			if (itemIDCollection == null || !itemIDCollection.Any())
				return result;

			// The integer is cast without a range check; codes that match none of the four cases
			// below do nothing.
			QueueItemStatus action = (QueueItemStatus)itemActionCode;

			bool isAdministrator = SecurityUtils.HasAdminAccessToPublishQueue || 
				SecurityUtils.DemandPermissions(new List<EnterprisePermission>() { EnterprisePermission.Administer }, false);

			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				var currentUser = SecurityUtils.User;
				// Null when there is no current user; the service then receives a null actor name.
				string whoIsActing = currentUser?.Name;

				foreach (var itemID in itemIDCollection)
				{
					// Items are fetched one by one; unknown IDs and items the user neither owns
					// nor administers are skipped silently.
					QueueItem itemSpec = PublishingQueueServiceClient.Client.GetItemById(itemID, null);

					if (itemSpec != null && (isAdministrator || IsQueueItemOwner(currentUser, itemSpec.RequestUserName)))
						switch (action)
						{
							// Canceled cancels, Error restarts, Obsolete marks obsolete and Ok
							// removes that mark.
							case QueueItemStatus.Canceled:
								PublishingQueueServiceClient.Client.CancelItem(itemID, whoIsActing);
								break;
							case QueueItemStatus.Error:
								PublishingQueueServiceClient.Client.RestartItem(itemID, whoIsActing);
								break;
							case QueueItemStatus.Obsolete:
								PublishingQueueServiceClient.Client.MarkItemAsObsolete(itemID, whoIsActing);
								break;
							case QueueItemStatus.Ok:
								PublishingQueueServiceClient.Client.UnmarkItemAsObsolete(itemID, whoIsActing);
								break;
						}
				}
				return result;

			}
		}


		[JsonMethod("LOAD_QUEUE_ITEMS")]
		public object GetQueueItemCollection(List<QueueFilterItem> filters, string context, string sort, string dir, int start, int limit)
		{
			var currentUser = SecurityUtils.User;
			// Here only HasAdminAccessToPublishQueue counts; the Administer permission demand used
			// by the other calls is not checked.
			bool isAdministrator = SecurityUtils.HasAdminAccessToPublishQueue;

			//Func define here to avoid changing convert code
			Func<string, DateTime?> ConvertStringToDateTime = (string paramValue) =>
			{
				// Blank input gives null; a parsed value with no time of day is kept as its date,
				// and any other value is parsed in the current culture and converted to UTC.
				DateTime? retDate = null;
				if (!string.IsNullOrWhiteSpace(paramValue))
				{
					DateTime dateSent = Convert.ToDateTime(paramValue, System.Threading.Thread.CurrentThread.CurrentCulture);
					if (dateSent == dateSent.Date)
					{
						retDate = dateSent.Date;
					}
					else
					{
						retDate = Convert.ToDateTime(paramValue, System.Threading.Thread.CurrentThread.CurrentCulture).ToUniversalTime();
					}
				}
				return retDate;
			};

			using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract())
			{
				// Columns are sent by name only; the service fills in the rest.
				List<QueueColumn> columnsToRetrieve = new List<QueueColumn>();
				
				List<QueueColumn> availableColumns = PublishingQueueServiceClient.Client.GetQueueColumns();

				foreach (QueueColumn c in availableColumns)
				{
					// Visible columns are fetched, by name, and so are the columns read below: the
					// owner always, the source system when a context is given.
					if(c.Visible || string.Equals(c.Name, "RequestUserName", StringComparison.OrdinalIgnoreCase)
						|| (!string.IsNullOrWhiteSpace(context) && string.Equals(c.Name, "SourceSystemId", StringComparison.OrdinalIgnoreCase)))
						columnsToRetrieve.Add(new QueueColumn() { Name = c.Name });	
				}

				// A missing filter list is replaced so the context filter can be appended below.
				if (filters == null)
					filters = new List<QueueFilterItem>();
				foreach (QueueFilterItem fRow in filters)
				{
					// Filters naming unknown columns pass through unchanged; values for DateTime
					// columns are converted, and a null value turns into "" and then null.
					QueueColumn currentQueueColumn = availableColumns.FirstOrDefault(q => q.Name.Equals(fRow.Name, StringComparison.OrdinalIgnoreCase));

					if (currentQueueColumn != null)
					{
						if (currentQueueColumn.DataType == DataType.DateTime)
						{
							fRow.Value = (ConvertStringToDateTime(fRow.Value + string.Empty));
						}
					}
					else
					{
						continue;
					}
				}

				//order and Sort options
				List<QueueItemOrderDefinition> sortCollection = new List<QueueItemOrderDefinition>();
				//Default option if Sort is not given
				if (string.IsNullOrWhiteSpace(sort))
				{
					// With no sort given, newest requests come first.
					sortCollection.Add(new QueueItemOrderDefinition() { Direction = QueueItemOrderDirection.Descending, PropertyName = "RequestDate" });
				}
				else
				{
					// Any dir other than "asc", including null, sorts descending.
					sortCollection.Add(new QueueItemOrderDefinition()
					{
						Direction = ("asc".Equals(dir, StringComparison.OrdinalIgnoreCase)) ? QueueItemOrderDirection.Ascending : QueueItemOrderDirection.Descending,
						PropertyName = sort
					});

				}
				List<Dictionary<string, object>> retCollection = new List<Dictionary<string, object>>();
				int totalItems;

				// The context goes into the query too, so that the page and the total hold only
				// items of no source or of a source "context@...".
				if (!string.IsNullOrWhiteSpace(context))
				{
					// One OR group: SourceSystemId empty, or like context@ followed by anything.
					filters.Add(new QueueFilterItem() { ChildFilterWithOr = new List<QueueFilterItem>()
					{
						new QueueFilterItem() { Name = "SourceSystemId", Operator = QueueFilterOperatorKind.Equals, Value = string.Empty },
						new QueueFilterItem() { Name = "SourceSystemId", Operator = QueueFilterOperatorKind.Like, Value = context + "@%" }
					} });
				}

				// start and limit page the search, and totalItems comes back as the service's
				// count.
				List<List<QueueItemProperty>> searchColl = PublishingQueueServiceClient.Client.Search(columnsToRetrieve, filters, sortCollection, start, limit, out totalItems);

				foreach (var propCollection in searchColl)
				{
					Dictionary<string, object> itemObject = new Dictionary<string, object>();
					foreach (var property in propCollection)
					{
						itemObject[property.Name] = property.Value;
					}

					// Filter by context if it's the case
					if(!string.IsNullOrWhiteSpace(context))
					{
						// A second check in memory: a source like "ctx@a@b" matches the LIKE
						// filter but splits into three parts, so it is dropped and totalItems is
						// reduced by one, leaving the page short.
						string requestSource = itemObject.ContainsKey("SourceSystemId") ? itemObject["SourceSystemId"] as string : null;
						if(!string.IsNullOrWhiteSpace(requestSource))
						{
							string[] requestSourceSplit = requestSource.Split('@');
							if (requestSourceSplit.Length != 2 || !requestSourceSplit[0].Equals(context, StringComparison.OrdinalIgnoreCase))
							{
								--totalItems;
								continue;
							}
						}
					}//

					// A non-string owner value becomes null and so counts as not owned.
					string owner = itemObject.ContainsKey("RequestUserName") ? itemObject["RequestUserName"] as string : null;
					bool isOwnerOrAdmin = isAdministrator || IsQueueItemOwner(currentUser, owner);

					// Each row carries this flag so the client can decide per item whether actions
					// are offered.
					itemObject["IsOwnerOrAdmin"] = isOwnerOrAdmin;

					retCollection.Add(itemObject);
				}//end foreach

				return new { queueCollection = retCollection, totalItems = totalItems };
			}

		}

		/// <summary>
		/// Returns false for a missing user or empty request name, true for a case-insensitive name
		/// match, and otherwise, on a hosted configuration with administrator groups, true when one
		/// of the user's filtered groups has a matching name. Each group check calls the user
		/// management service, so listing items can make one call per row not matched by name.
		/// </summary>
		private static bool IsQueueItemOwner(EnterpriseUser currentUser, string requestUserName)
		{
			if (currentUser == null || string.IsNullOrEmpty(requestUserName))
				return false;

			//If Item's RequestUserName is current User (by name), it's owner
			if (requestUserName.Equals(currentUser.Name, StringComparison.OrdinalIgnoreCase))
				return true;

			//On a hosted instance, members of the publishing queue administrator groups are treated as owners
			Nebula nblConfig = Nebula.Custom;
			// The null-conditional Count is false when the group list is null, so the service is
			// not called.
			if (nblConfig.IsHosted && nblConfig.PublishingQueueAdministratorGroups?.Count > 0)
			{
				using (ServiceClientWrapper<IUserManagementService> UserManagementServiceClient = ProxyFacade.GetUserManagementClientContract())
				{
					return NebulaExtensionMethods.FilterGroupsForNebula(UserManagementServiceClient.Client.GetGroupsForUser(currentUser.BCID, false))
						.Any(x => nblConfig.PublishingQueueAdministratorGroups.Contains(x.Name, StringComparer.OrdinalIgnoreCase));
				}
			}

			// Non-hosted instances, or hosted ones with no administrator groups, grant ownership
			// by name only.
			return false;
		}

	}
	#endregion
}
