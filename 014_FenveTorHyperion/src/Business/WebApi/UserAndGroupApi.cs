/*
 * Serves the JSON endpoints of the user, group and site administration pages, and the setup and
 * running of directory user synchronisation. Each public method is registered through a JsonMethod
 * attribute with the permissions it requires. Most of them run their body through InvokeAsync,
 * which moves the work to a pool thread and carries the request's HttpContext along. Every service
 * call opens its own ProxyFacade client inside a using block. After changing users, groups or
 * sites, a method calls ClearUserAndGroupCache so that later reads do not serve stale membership
 * data. Group and field mappings are read from a cache kept by the configuration service; they are
 * filtered and paged here or injected into sync runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using FenveTor.EnterpriseService.Common.Supports;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Feeds;
using FenveTor.Hyperion.LocalDtos.JsonWrapper.PeopleAndGroups;
using FenveTor.Hyperion.LocalDtos.Security;
using FenveTor.Hyperion.Supports;
using FenveTor.ExplorerServer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.Afx.Extensions.AppConfiguration;
using static FenveTor.ExplorerServer.DaldeVik;

namespace FenveTor.Hyperion.Business.WebApi
{
	// The global namespace Nebula (stream-service client) would hide the settings class otherwise.
	using Nebula = FenveTor.EnterpriseService.Common.Supports.Nebula;

	/// <summary>
	/// Holds no instance fields. All state lives in the remote services, the application cache and
	/// the current HttpContext, so requests only share data through those.
	/// </summary>
	public class UserAndGroupApi : JsonServiceBase
	{
		/// <summary>
		/// Returns the whole group-mapping cache list from the configuration service in one call.
		/// The client is disposed when the using ends. GetUserGroupMap sorts and filters the
		/// returned list in place.
		/// </summary>
		private static List<UserGroupMapStorageItem> GetADUserGroupsFromCache()
		{
			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
				return client.Client.GetADUserGroupsCache();
		}

		/// <summary>
		/// Field counterpart of GetADUserGroupsFromCache: returns the complete field-mapping cache
		/// in one call, with no filtering applied.
		/// </summary>
		private static List<UserFieldMapStorageItem> GetADUserFieldsFromCache()
		{
			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
				return client.Client.GetADUserFieldsCache();
		}

		/// <summary>
		/// Turns cached group storage items into UserGroupMap entries for a sync run. Only items
		/// with a non-null TargetGroup are kept. An item whose TargetGroup is an empty list is
		/// still copied, so this test is looser than the "mapped" test in GetUserGroupMap.
		/// </summary>
		private static Collection<UserGroupMap> GetGroupMappingsFromCache()
		{
			var groups = GetADUserGroupsFromCache();
			var groupMappings = new Collection<UserGroupMap>();
			foreach(var group in groups)
			{
				// Skips sources that were never mapped; a null target would otherwise reach the
				// sync configuration as a map to nothing.
				if(group.TargetGroup != null)
				{
					groupMappings.Add(new UserGroupMap() { SourceGroup = group.SourceGroup, TargetGroup = group.TargetGroup });
				}
			}
			return groupMappings;
		}

		/// <summary>
		/// Same conversion for field mappings, keeping only items whose TargetField is not null.
		/// Unlike SaveADSyncConfiguration, it does not check SourceField for blanks.
		/// </summary>
		private static Collection<UserFieldMap> GetFieldMappingsFromCache()
		{
			var fields = GetADUserFieldsFromCache();
			var fieldMappings = new Collection<UserFieldMap>();
			foreach(var field in fields)
			{
				if(field.TargetField != null)
				{
					fieldMappings.Add(new UserFieldMap() { SourceField = field.SourceField, TargetField = field.TargetField });
				}
			}
			return fieldMappings;
		}

		/// <summary>
		/// Lists directory groups for the picker. When hosted, it asks the Azure directory service.
		/// Otherwise it reads the first stored sync configuration and queries that directory. Any
		/// failure is logged and yields an empty list rather than an error. The result is sorted by
		/// name and includes the server name used (ADUrl).
		/// </summary>
		[JsonMethod("LOAD_ADGROUPS", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> LoadADGroupNames(string nameFilter)
		{
			return await InvokeAsync(() =>
			{
				var groups = new Collection<EnterpriseUserGroup>();
				// Stays empty in the hosted branch, when no configuration is stored, and when a
				// failure occurs before the server is read.
				var azureAD = "";

				try
				{
					if(Nebula.Custom.IsHosted)
					{
						// The hosted branch passes null as the filter, so nameFilter has no effect
						// when hosted.
						using (var client = ProxyFacade.GetServiceClientContract<IMicrosoftAzureDirectoryService>(orderTimeout: 20))
							groups = client.Client.GetUserGroups(null);
					}
					else
					{
						UserSyncConfiguration us = null;

						using (var client = ProxyFacade.GetServiceClientContract<IUserSyncConfigurationService>(orderTimeout: 20))
						{
							var configs = client.Client.GetConfigurations();
							// Only the first stored configuration is used. With none stored,
							// groups stays the empty collection and no directory call is made.
							if(configs != null && configs.Count > 0)
							{
								us = configs[0];
							}
						}

						if(us != null)
						{
							// Reported back as ADUrl so the page can show which server the groups
							// came from.
							azureAD = us.ActiveDirectory.Server;

							// The stored configuration is converted to its client DTO, and that
							// DTO's directory spec is converted back to the server form that
							// GetUserGroups takes.
							var client = UserSyncConfigurationDto.ToClient(us);
							using (var proxy = ProxyFacade.GetServiceClientContract<IMicrosoftDirectoryService>(orderTimeout: 20))
								groups = proxy.Client.GetUserGroups(MSDirectorySpecDto.ToServer(client.ActiveDirectory), nameFilter);
						}
					}
				}
				catch(Exception ex)
				{
					// The exception is swallowed after logging. groups keeps whatever it held when
					// the failure happened, which is the empty collection unless a directory call
					// had already returned.
					LogFacade.WriteError(ex, Logging.LogCategory.Admin);
				}

				// Guards against a service returning null, so the loop and Count below always work
				// on a collection.
				if(groups == null)
				{
					groups = new Collection<EnterpriseUserGroup>();
				}
				var groupJsonColl = new List<GroupJsonDto>();
				foreach(var group in groups)
				{
					var t = GroupJsonDto.ToClient(group);
					groupJsonColl.Add(t);
				}
				// Ordinal, case-insensitive sort: for example, "admins" sorts before "Backup",
				// whereas a plain ordinal compare would put "Backup" first.
				groupJsonColl.Sort((x, y) =>
				{
					return String.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
				});
				// Count equals the number of groups returned, because the list is neither filtered
				// nor paged here.
				return new { Groups = groupJsonColl, Count = groups.Count, ADUrl = azureAD };
			});
		}

		/// <summary>
		/// Saves an uploaded group-mapping file under a per-user key and returns that key. The
		/// client must then pass the key to IMPORT_GROUP_MAPPINGS to run the import. Only
		/// HttpException is caught; any other exception propagates to the caller.
		/// </summary>
		[JsonMethod("UPLOAD_GROUP_MAPPINGS_TO_IMPORT", new[] { EnterprisePermission.UserAndGroupManagement })]
		public object UploadGroupMappingsImportFile()
		{
			HttpPostedFile userPostedFile = null;
			string tmpPath = System.IO.Path.Combine(CommonUtilities.GetTempDirectory(), Guid.NewGuid().ToString());
			string errorMessage = string.Empty;
			try
			{
				// The key is derived from the authenticated user's name. For a user named admin it
				// is CACHE_GROUP_MAPPINGS_IMPORT_USER_NAME_admin, so each user has exactly one
				// import slot.
				var importKey = string.Format("CACHE_GROUP_MAPPINGS_IMPORT_USER_NAME_{0}", HttpContext.Current.User.Identity.Name);

				// The client must post the file under the form field name "file".
				userPostedFile = HttpContext.Current.Request.Files["file"];

				// A missing or zero-length upload skips the save and returns Success false with an
				// empty Errors string.
				if(userPostedFile != null && userPostedFile.ContentLength > 0)
				{
					// The posted stream is disposed as soon as the preference service has stored
					// its contents.
					using (var inputStream = userPostedFile.InputStream)
					{
						AdminFacade.PreferenceService.SaveFileAsUserSetting(importKey, inputStream);
					}

					return new { Success = true, ImportKey = importKey, Errors = string.Empty };
				}
			}
			catch(HttpException ex)
			{
				errorMessage = ex.Message;
			}

			return new { Success = false, Errors = errorMessage ?? string.Empty };
		}

		/// <summary>
		/// Starts the import on the configuration service. It uses the key returned by
		/// UPLOAD_GROUP_MAPPINGS_TO_IMPORT, the current user's ID and the caller's description, and
		/// returns the service's TaskToken unchanged.
		/// </summary>
		[JsonMethod("IMPORT_GROUP_MAPPINGS", new[] { EnterprisePermission.UserAndGroupManagement })]
		public TaskToken GetImportGroupMappingsRespond(string taskDescription, string importKey)
		{
			TaskToken token = null;

			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
			{
				token = client.Client.ImportGroupMappings(importKey, SecurityUtils.UserID, taskDescription);
			}
			return token;
		}

		/// <summary>
		/// Runs a sync immediately. The mappings sent by the client are replaced with the mapped
		/// entries from the cache, the DTO is converted to the server form, and only that
		/// configuration's Name is passed to CopyMicrosoftDirectoryUsers. The service's result is
		/// returned as is.
		/// </summary>
		[JsonMethod("EXEC_ADSYNC", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> ExecuteSyncTask(UserSyncConfigurationDto spec)
		{
			return await InvokeAsync(() =>
			{
				// Overwrites whatever mappings arrived in the request, so the cache is the single
				// source of mappings for the run.
				spec.GroupMappings = GetGroupMappingsFromCache();
				spec.FieldMappings = GetFieldMappingsFromCache();
				using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
				{
					var userSync = UserSyncConfigurationDto.ToServer(spec);
					return client.Client.CopyMicrosoftDirectoryUsers(userSync.Name);
				}
			});
		}

		/// <summary>
		/// Scheduled counterpart of EXEC_ADSYNC. It injects the cached mappings in the same way,
		/// then asks the task scheduler to run the converted configuration in-process under the
		/// given trigger.
		/// </summary>
		[JsonMethod("SCHEDULE_ADSYNC", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> ExecuteSyncTask(UserSyncConfigurationDto spec, TriggerDto trigger)
		{
			return await InvokeAsync(() =>
			{
				spec.GroupMappings = GetGroupMappingsFromCache();
				spec.FieldMappings = GetFieldMappingsFromCache();

				// Must run before the trigger is handed to the scheduler, because the same trigger
				// object is what gets sent.
				ScheduleApi.ProcessUIDates(trigger);

				using (var client = ProxyFacade.GetTaskSchedulerClientContract())
				{
					var userSync = UserSyncConfigurationDto.ToServer(spec);
					// ExecProcessModel.AppDomain selects how the scheduler hosts the run; the
					// scheduler's return value is passed back to the client.
					return client.Client.ScheduleUserSyncTask(userSync, trigger, ExecProcessModel.AppDomain);
				}
			});
		}

		/// <summary>
		/// Tests a directory connection and gathers status for the settings page. When hosted, it
		/// checks Azure consent; otherwise it validates the supplied spec. On success it builds an
		/// unsaved template configuration. It also reports whether the group cache has been built,
		/// the auth configuration and the Azure AD sync configuration. Any exception turns the
		/// whole result into IsValid false with the exception's message.
		/// </summary>
		[JsonMethod("CHECK_AD_CONFIGURATION", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> CheckADConfig(MSDirectorySpecDto mdSpec)
		{
			return await InvokeAsync(() =>
			{
				UserSyncConfiguration us = null;
				var isValid = false;
				var errorMessage = "";
				DateTime? lastRun = null;
				// SSO-AzureAD
				AuthConfiguration ac = null;
				AzureAdSyncConfiguration aad = null;
				try
				{
					if(Nebula.Custom.IsHosted)
					{
						using (var client = ProxyFacade.GetServiceClientContract<IMicrosoftAzureDirectoryService>(orderTimeout: 20))
						{
							isValid = client.Client.IsValidAd();
							if(!isValid)
								throw new Exception("Failed to get access to Azure active directory. Make sure that consent is granted.");
						}
					}
					else
					{
						using (var client = ProxyFacade.GetServiceClientContract<IMicrosoftDirectoryService>(orderTimeout: 20))
							isValid = client.Client.IsValidAD(MSDirectorySpecDto.ToServer(mdSpec));
					}

					if(isValid)
					{
						// The template is only returned to the client, not saved; it starts with
						// empty mapping collections.
						us = new UserSyncConfiguration
						{
							ActiveDirectory = MSDirectorySpecDto.ToServer(mdSpec),
							GroupMappings = new Collection<UserGroupMap>(),
							FieldMappings = new Collection<UserFieldMap>(),
							Name = typeof(UserSyncConfiguration).Name
						};
						isValid = true;
					}

					// SSO-AzureAD
					using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
						lastRun = client.Client.IsADUserGroupsCacheBuilt();

					// Read even when validation failed, as long as nothing threw. The page
					// therefore gets the auth settings alongside an invalid result.
					ac = AppConfigManager.GetConfiguration<AuthConfiguration>();

					using (var proxy = ProxyFacade.GetAzureAdConfigurationClientContract())
						aad = proxy.Client.GetConfiguration();
				}
				catch(Exception ex)
				{
					// Reached from any step in the try. A failure while reading the cache status
					// or the configurations also reports IsValid false, even after the directory
					// itself checked out.
					LogFacade.WriteError(ex, Logging.LogCategory.Admin);
					isValid = false;
					errorMessage = ex.Message;
				}

				// AdConfig is the conversion of null when validation failed. LastRunDate becomes
				// DateTime.MinValue when there is no cache, and HasCache tells the two cases
				// apart.
				return new
				{
					IsValid = isValid,
					ErrorMessage = errorMessage,
					AdConfig = UserSyncConfigurationDto.ToClient(us),
					HasCache = lastRun.HasValue,
					LastRunDate = lastRun.GetValueOrDefault(DateTime.MinValue),
					AuthConfig = ac,
					AzureAdSyncConfig = aad
				};
			});
		}

		/// <summary>
		/// Loads the stored sync settings for the page: the first stored configuration, the cache
		/// build time, that configuration's schedule history, and the auth and Azure AD sync
		/// configurations. There is no try/catch, so any service failure surfaces through the
		/// awaited task.
		/// </summary>
		[JsonMethod("LOAD_ADSYNC_CONFIG", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> GetADSyncConfiguration()
		{
			return await InvokeAsync(() =>
			{
				UserSyncConfiguration us = null;
				List<ScheduleSpecDto> schedules = new List<ScheduleSpecDto>();

				using (var client = ProxyFacade.GetServiceClientContract<IUserSyncConfigurationService>(orderTimeout: 20))
				{
					var configs = client.Client.GetConfigurations();
					if(configs != null && configs.Count > 0)
					{
						// Only the first configuration is used; with none stored, Config is the
						// conversion of null and Histories stays empty.
						us = configs[0];
					}
				}

				DateTime? lastRun = null;

				// The nullable time is null when no group cache exists; it drives HasCache below.
				using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
					lastRun = client.Client.IsADUserGroupsCacheBuilt();

				if(us != null)
				{
					// History is looked up by configuration name, so it follows whatever name was
					// stored.
					using (var proxy = ProxyFacade.GetServiceClientContract<IUserSyncConfigurationService>(orderTimeout: 20))
						schedules.AddRange(proxy.Client.LoadScheduleHistory(us.Name));
				}

				// SSO-AzureAD
				var ac = AppConfigManager.GetConfiguration<AuthConfiguration>();

				AzureAdSyncConfiguration aad = null;
				using (var client = ProxyFacade.GetAzureAdConfigurationClientContract())
					aad = client.Client.GetConfiguration();

				// Here LastRunDate stays nullable, whereas CHECK_AD_CONFIGURATION substitutes
				// DateTime.MinValue.
				return new
				{
					Histories = schedules,
					Config = UserSyncConfigurationDto.ToClient(us),
					HasCache = lastRun.HasValue,
					LastRunDate = lastRun,
					AuthConfig = ac,
					AzureAdSyncConfig = aad
				};
			});
		}

		/// <summary>
		/// Saves sync settings. On premises the directory spec is first sent to IsValidAD. Mapping
		/// rows lacking a source or a target are then dropped, and the cleaned DTO is converted and
		/// saved. The result is always Success true unless a call throws.
		/// </summary>
		[JsonMethod("SAVE_ADSYNC_CONFIG", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> SaveADSyncConfiguration(UserSyncConfigurationDto usConfig)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetServiceClientContract<IUserSyncConfigurationService>(orderTimeout: 20))
				{
					// Skipped when hosted, since the on-premises directory service is not used
					// there; an exception from IsValidAD aborts the save.
					if(!Nebula.Custom.IsHosted)
					{
						using (var proxy = ProxyFacade.GetServiceClientContract<IMicrosoftDirectoryService>(orderTimeout: 20))
							proxy.Client.IsValidAD(MSDirectorySpecDto.ToServer(usConfig.ActiveDirectory));
					}

					if(usConfig.GroupMappings != null)
					{
						var validMaps = new Collection<UserGroupMap>();
						foreach(var uGroup in usConfig.GroupMappings)
						{
							// A row is kept only if it has both a non-blank source and a non-null
							// target. For example, {SourceGroup " ", TargetGroup [x]} and
							// {SourceGroup "Sales", TargetGroup null} are both dropped.
							if(!string.IsNullOrWhiteSpace(uGroup.SourceGroup) && uGroup.TargetGroup != null)
								validMaps.Add(uGroup);
						}
						// A null GroupMappings stays null; only a non-null collection is replaced
						// by its cleaned copy.
						usConfig.GroupMappings = validMaps;
					}

					if(usConfig.FieldMappings != null)
					{
						var validMaps = new Collection<UserFieldMap>();
						foreach(var uField in usConfig.FieldMappings)
						{
							// Same rule as for groups: a blank SourceField or a null TargetField
							// removes the row.
							if(!string.IsNullOrWhiteSpace(uField.SourceField) && uField.TargetField != null)
								validMaps.Add(uField);
						}
						usConfig.FieldMappings = validMaps;
					}

					client.Client.SaveConfiguration(UserSyncConfigurationDto.ToServer(usConfig));
				}
				return new { Success = true };
			});
		}

		/// <summary>
		/// Asks the configuration service to build the group cache for the named configuration;
		/// only spec's Name reaches the service.
		/// </summary>
		[JsonMethod("BUILD_AD_CACHE", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> BuildADCacheTask(UserSyncConfigurationDto spec)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
				{
					var userSync = UserSyncConfigurationDto.ToServer(spec);
					return client.Client.GetUserGroupsCache(userSync.Name);
				}
			});
		}

		/// <summary>
		/// Returns the raw group-mapping cache with no filtering. Unlike GetGroupMappingsFromCache,
		/// unmapped entries are included.
		/// </summary>
		[JsonMethod("GET_AD_USERGROUPS", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> BuildADCacheTask()
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
				{
					return client.Client.GetADUserGroupsCache();
				}
			});
		}

		/// <summary>
		/// Writes edited group-mapping rows back to the configuration service cache. User and group
		/// caches are not cleared here.
		/// </summary>
		[JsonMethod("UPDATE_GROUP_MAPPINGS", new[] { EnterprisePermission.UserAndGroupManagement })]
		public object UpdateUserGroupMap(UserGroupMapStorageItem[] item)
		{
			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
			{
				client.Client.UpdateADUserGroupCacheItem(item);
				return new { Success = true };
			}
		}

		/// <summary>
		/// Returns one page of cached group mappings. Blank start and limit default to 0 and 25;
		/// non-numeric text makes Convert.ToInt32 throw. The order is sort, then filter, then page,
		/// and Count is taken after filtering. For example, start "50" with a blank limit returns
		/// filtered rows 51 to 75.
		/// </summary>
		[JsonMethod("GET_GROUP_MAPPINGS", new[] { EnterprisePermission.UserAndGroupManagement })]
		public object GetUserGroupMap(string start, string limit, string filter, bool mappedFirst)
		{
			var strStart = string.IsNullOrEmpty(start) ? "0" : start;
			var strLimit = string.IsNullOrEmpty(limit) ? "25" : limit;
			var s = Convert.ToInt32(strStart);
			var l = Convert.ToInt32(strLimit);

			var groupMaps = GetADUserGroupsFromCache();

			if(mappedFirst)
			{
				//Sorting maps to show the mapped first.
				bool sortTargetAsc = false;
				// With sortTargetAsc false, entries that have targets sort before those that do
				// not, and each half is ordered by SourceGroup. For example, mapped "Sales" comes
				// before unmapped "Admins".
				groupMaps.Sort((x, y) =>
				{
					// A null target list and an empty target list both count as unmapped.
					bool xTargetIsEmpty = x.TargetGroup == null || x.TargetGroup.Count == 0;
					bool yTargetIsEmpty = y.TargetGroup == null || y.TargetGroup.Count == 0;
					if(xTargetIsEmpty)
					{
						if(!yTargetIsEmpty)
						{
							if(!sortTargetAsc)
								return 1;
							else
								return -1;
						}
						else
						{
							// string.CompareTo is culture-sensitive, so source ordering follows
							// the server's current culture.
							return x.SourceGroup.CompareTo(y.SourceGroup);
						}
					}
					else
					{
						if(yTargetIsEmpty)
						{
							if(!sortTargetAsc)
								return -1;
							else
								return 1;
						}
						else
						{
							return x.SourceGroup.CompareTo(y.SourceGroup);
						}
					}
				});
			}

			if(!string.IsNullOrEmpty(filter))
			{
				// Case-insensitive substring match against the source name or any of the target
				// names. A filter of "fin" matches source "Finance" and also a row whose target
				// list contains "FinanceUsers".
				groupMaps = groupMaps.Where(g => g.SourceGroup.Contains(filter, StringComparison.OrdinalIgnoreCase) || (g.TargetGroup != null && g.TargetGroup.Exists(n => n.Contains(filter, StringComparison.OrdinalIgnoreCase)))).ToList();
			}

			// Skip and Take are lazy: the page is enumerated when the response is serialised, from
			// the already filtered list.
			var grps = groupMaps.Skip(s).Take(l);
			return new { Count = groupMaps.Count, Groups = grps };
		}

		/// <summary>
		/// Writes edited field-mapping rows back to the cache; user and group caches are not
		/// cleared.
		/// </summary>
		[JsonMethod("UPDATE_FIELD_MAPPINGS", new[] { EnterprisePermission.UserAndGroupManagement })]
		public object UpdateUserFieldMap(UserFieldMapStorageItem[] item)
		{
			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
			{
				client.Client.UpdateADUserFieldCacheItem(item);
				return new { Success = true };
			}
		}

		/// <summary>
		/// Field counterpart of GET_FIELD_MAPPINGS paging. It uses the same start and limit
		/// defaults but has no mapped-first sort, and TargetField is matched as a single string.
		/// </summary>
		[JsonMethod("GET_FIELD_MAPPINGS", new[] { EnterprisePermission.UserAndGroupManagement })]
		public object GetUserFieldMapRecords(string start, string limit, string filter)
		{
			var strStart = string.IsNullOrEmpty(start) ? "0" : start;
			var strLimit = string.IsNullOrEmpty(limit) ? "25" : limit;
			var s = Convert.ToInt32(strStart);
			var l = Convert.ToInt32(strLimit);

			var fieldMaps = GetADUserFieldsFromCache();

			if(!string.IsNullOrEmpty(filter))
			{
				fieldMaps = fieldMaps.Where(f => f.SourceField.Contains(filter, StringComparison.OrdinalIgnoreCase) || (f.TargetField != null && f.TargetField.Contains(filter, StringComparison.OrdinalIgnoreCase))).ToList();
			}

			var fields = fieldMaps.Skip(s).Take(l);
			return new { Count = fieldMaps.Count, Maps = fields };
		}

		/// <summary>
		/// Checks a Windows account name. Blank input returns immediately, without a thread hop.
		/// Otherwise the name is resolved to SID information. It counts as valid only if found and
		/// not a group, and a valid account is then checked against registered users.
		/// </summary>
		[JsonMethod("WIN32VALIDATION", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> ValidateWindowsAccount(string INPUT)
		{
			if(string.IsNullOrWhiteSpace(INPUT))
				return new
				{
					IsValid = false,
					ParsedInput = new WinIdentityInfo(),
					Exists = false,
					ExistingUser = string.Empty
				};

			return await InvokeAsync(() =>
			{
				var win32Account = NTGroupWin32.GetWin32SIDInfo(INPUT);
				// Groups resolve too but are rejected here; only user accounts are valid input.
				var isValid = win32Account != null && !win32Account.IsGroup;
				var wi = new WinIdentityInfo();
				// Name and Sid are copied only for a valid account. Otherwise wi stays empty and
				// no registered-user lookup is made.
				if(isValid)
				{
					wi.Name = win32Account.Name;
					wi.Sid = win32Account.Sid;
				}

				var exist = false;
				EnterpriseUser existUser = null;

				if(isValid)
				{
					using (var client = ProxyFacade.GetUserManagementClientContract())
					{
						var u = client.Client.GetRegisteredUserForWID(wi);
						if(u != null)
						{
							existUser = u;
							exist = true;
						}
					}
				}

				// ParsedInput is the raw resolution result here, which may be null or a group; the
				// blank-input path returns an empty WinIdentityInfo instead.
				return new
				{
					IsValid = isValid,
					ParsedInput = win32Account,
					Exists = exist,
					ExistingUser = existUser
				};
			});
		}

		/// <summary>
		/// Deletes users one by one and keeps going after a failure. Success is true only when
		/// every TryDeleteUser succeeded, and Partial is true when any failed. For example, ids [3,
		/// 7] with 7 failing, or with both failing, give Success false and Partial true.
		/// </summary>
		[JsonMethod("DELETEUSER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> DeleteUser(List<int> IDColl)
		{
			// Read on the request thread before the work moves to the pool.
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var allRemoved = true;
					var someRemoved = false;
					foreach(var id in IDColl)
					{
						if(client.Client.TryDeleteUser(id, currentUserBCID) == false)
						{
							someRemoved = true;
							allRemoved = false;
						}
					}

					// Runs once after the loop, whether or not anything was removed.
					ClearUserAndGroupCache();

					return new { Success = allRemoved, Partial = someRemoved };
				}
			});
		}

		/// <summary>
		/// Deletes groups in order. An exception from any call stops the loop and skips the cache
		/// clear; otherwise the result is always Success true.
		/// </summary>
		[JsonMethod("DELETEGROUP", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> DeleteGroup(List<int> IDColl)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					foreach(var id in IDColl)
					{
						client.Client.DeleteGroup(id, currentUserBCID);
					}
					ClearUserAndGroupCache();

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Site counterpart of DELETEGROUP, with the same all-or-exception behaviour. Here the user
		/// ID is read inside the pool-thread work.
		/// </summary>
		[JsonMethod("DELETESITE", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> DeleteSite(List<int> IDColl)
		{
			return await InvokeAsync(() =>
			{
				var currentUserBCID = SecurityUtils.UserID;
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					foreach(var id in IDColl)
					{
						client.Client.DeleteSite(id, currentUserBCID);
					}
					ClearUserAndGroupCache();
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Creates or updates a user. Before saving, the default account is moved to the end of
		/// AssociatedAccounts; for example, [A, B, C] with default A becomes [B, C, A]. A BCID of 0
		/// or less means create. The reordered list is what CreateUser and UpdateUser receive.
		/// </summary>
		[JsonMethod("SAVEUSER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> SaveUser(UserJsonDto DATA)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					UserJsonDto user = null;
					var enterpriseUser = UserJsonDto.ToServer(DATA);
					// AssociatedAccounts must not be null here. Nothing is reordered when there is
					// no default name or it is already last.
					if(!string.IsNullOrEmpty(enterpriseUser.DefaultAccountName) && DATA.AssociatedAccounts.Count > 0 && DATA.AssociatedAccounts.Last().Name != enterpriseUser.DefaultAccountName)
					{
						// When no account has the default name, the list is left unchanged.
						var indx = DATA.AssociatedAccounts.FirstOrDefault(a => a.Name == enterpriseUser.DefaultAccountName);
						if(indx != null)
						{
							DATA.AssociatedAccounts.Remove(indx);
							DATA.AssociatedAccounts.Add(indx);
						}
					}
					if(DATA.BCID <= 0)
					{
						var enterpriseUserCreated = client.Client.CreateUser(enterpriseUser, currentUserBCID, DATA.AssociatedAccounts);
						// The requested flag is copied onto the created user before forms
						// authentication is applied and before conversion, so the response
						// reflects the request.
						enterpriseUserCreated.AllowFormsAuthentication = enterpriseUser.AllowFormsAuthentication;
						SecurityUtils.EnableFormsAuthentication(enterpriseUserCreated, enterpriseUser.AllowFormsAuthentication);
						user = UserJsonDto.ToClient(enterpriseUserCreated);
					}
					else
					{
						client.Client.UpdateUser(enterpriseUser, currentUserBCID, DATA.AssociatedAccounts);
						SecurityUtils.EnableFormsAuthentication(enterpriseUser, enterpriseUser.AllowFormsAuthentication);
						// On update, the request DTO itself (with the reordered accounts) is
						// returned rather than a fresh read.
						user = DATA;
					}

					ClearUserAndGroupCache();

					return user;
				}
			});
		}

		/// <summary>
		/// Same create-or-update pattern for groups. A BCID of 0 or less creates a group, and the
		/// response is built from CreateGroup's result; on update, the request DTO is echoed back.
		/// </summary>
		[JsonMethod("SAVEGROUP", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> SaveGroup(GroupJsonDto DATA)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var groupJsonDto = DATA;
					GroupJsonDto savedGroup = null;
					if(groupJsonDto.BCID <= 0)
					{
						savedGroup = GroupJsonDto.ToClient(client.Client.CreateGroup(GroupJsonDto.ToServer(DATA), currentUserBCID));
					}
					else
					{
						client.Client.UpdateGroup(GroupJsonDto.ToServer(DATA), currentUserBCID);
						savedGroup = groupJsonDto;
					}
					ClearUserAndGroupCache();
					return savedGroup;
				}
			});
		}

		/// <summary>
		/// Create-or-update for sites, using the EnterpriseSite contract directly with no DTO
		/// conversion.
		/// </summary>
		[JsonMethod("SAVESITE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> SaveSite(EnterpriseSite DATA)
		{
			return await InvokeAsync(() =>
			{
				var currentUserBCID = SecurityUtils.UserID;
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					EnterpriseSite savedSite = null;
					if(DATA.BCID <= 0)
					{
						savedSite = client.Client.CreateSite(DATA, currentUserBCID);
					}
					else
					{
						client.Client.UpdateSite(DATA, currentUserBCID);
						savedSite = DATA;
					}
					ClearUserAndGroupCache();

					return savedSite;
				}
			});
		}

		/// <summary>
		/// Returns a server-paged, server-sorted list of groups and carries no permission list. dir
		/// equal to "ASC" in any case means ascending; anything else, including null, means
		/// descending. FilterGroupsForNebula runs after paging, so a page can hold fewer than limit
		/// groups while Count stays the server's ActualCount.
		/// </summary>
		[JsonMethod("LOAD_GROUPS", IsAsync = true)]
		public async Task<object> LoadGroups(string nameFilter, int start, int limit, string sort, string dir)
		{
			return await InvokeAsync(() =>
			{
				EnterpriseUserGroupCollection coll = null;
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					coll = client.Client.GetGroupsFilteredAndSorted(start, limit, sort, "ASC".Equals(dir, StringComparison.OrdinalIgnoreCase), nameFilter);
				}

				var count = coll.ActualCount;

				return new
				{
					Groups = coll.Items.FilterGroupsForNebula().Select(GroupJsonDto.ToClient).ToList(),
					Count = count
				};
			});
		}

		/// <summary>
		/// Server-paged site list using the same sort-direction rule as LOAD_GROUPS; sites are
		/// returned without further filtering.
		/// </summary>
		[JsonMethod("LOAD_SITES", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> LoadSites(string nameFilter, int start, int limit, string sort, string dir)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var sites = client.Client.GetSites(start, limit, sort, "ASC".Equals(dir, StringComparison.OrdinalIgnoreCase), nameFilter);
					return new
					{
						Sites = sites.Items,
						Count = sites.ActualCount
					};
				}
			});
		}

		/// <summary>
		/// Like LOAD_SITES, but the service restricts the list using the current user's ID.
		/// </summary>
		[JsonMethod("LOAD_SITES_FOR_ADMIN", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> LoadSitesForAdmin(string nameFilter, int start, int limit, string sort, string dir)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var sites = client.Client.GetSitesForAdmin(SecurityUtils.UserID, start, limit, sort, "ASC".Equals(dir, StringComparison.OrdinalIgnoreCase), nameFilter);
					return new
					{
						Sites = sites.Items,
						Count = sites.ActualCount
					};
				}
			});
		}

		/// <summary>
		/// Synchronous, and guarded by SystemAccess rather than user management. It requests every
		/// site: start 0, limit Int32.MaxValue, no sort column, ascending, no filter.
		/// </summary>
		[JsonMethod("LOAD_SITES_FOR_REPOSITORY", new[] { EnterprisePermission.SystemAccess }, IsAsync = false)]
		public object LoadSitesForRepository()
		{
			using (var client = ProxyFacade.GetUserManagementClientContract())
			{
				EnterpriseSiteCollection eSites = client.Client.GetSites(0, Int32.MaxValue, null, true, null);
				return new
				{
					Sites = eSites.Items,
					Count = eSites.ActualCount
				};
			}
		}

		/// <summary>
		/// Returns a page of users for the list view. It fetches the page, loads associated
		/// accounts for all its IDs in one call, and marks a user online when any of those accounts
		/// appears among live account names. It also resolves creator and modifier names through a
		/// per-request memo.
		/// </summary>
		[JsonMethod("LOAD_PEOPLE", IsAsync = true)]
		public async Task<object> LoadUsers(string nameFilter, int start, int limit, string sort, string dir)
		{
			return await InvokeAsync(() =>
			{
				// The memo lives only for this request, so repeated creator or modifier IDs on one
				// page cost one service call each. Users not found are not stored and are looked
				// up again.
				Dictionary<int, EnterpriseUser> methodLocalCache = new Dictionary<int, EnterpriseUser>();
				Func<int, EnterpriseUser> loadUserById = new Func<int, EnterpriseUser>((bcID) =>
				{
					// IDs of 0 or less return null without any service call.
					if(bcID > 0)
					{
						if(!methodLocalCache.ContainsKey(bcID))
						{
							using (var client = ProxyFacade.GetUserManagementClientContract())
							{
								var user = client.Client.GetUserByID(bcID);
								if(user != null)
								{
									methodLocalCache[bcID] = user;
								}
							}
						}

						if(methodLocalCache.ContainsKey(bcID))
							return methodLocalCache[bcID];
					}
					return null;
				});

				var userJsonDtoColl = new List<UserJsonDto>();
				EnterpriseUserCollection eUsers = null;
				List<List<WinIdentityInfo>> allWindowsAccounts = new List<List<WinIdentityInfo>>();
				// A single snapshot of live account names is taken for the whole page.
				var liveUsers = LiveUsers.GetAccountNames();

				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					eUsers = client.Client.GetUsersFilteredAndSorted(start, limit, sort, "ASC".Equals(dir, StringComparison.OrdinalIgnoreCase), nameFilter);
					// The lists are read by position below, so the i-th list is taken to belong to
					// the i-th user.
					allWindowsAccounts = client.Client.GetAssociatedAccounts(eUsers.Items.Select(p => p.BCID).ToList());
				}

				// Filtering runs after the server paged the results, so the page may shrink while
				// Count still comes from ActualCount.
				var nebulaUsers = eUsers.Items.FilterUsersForNebula();
				var i = 0;
				foreach(EnterpriseUser user in nebulaUsers)
				{
					var userJsonDto = UserJsonDto.ToClient(user);
					if(user != null)
					{
						List<WinIdentityInfo> userAccounts = null;

						// Accounts are used only when the service returned exactly one list per
						// paged user; otherwise online status is left unset.
						if(allWindowsAccounts != null && allWindowsAccounts.Count == eUsers.Items.Count)
							userAccounts = allWindowsAccounts[i++];

						if(userAccounts != null)
						{
							foreach(var wi in userAccounts)
							{
								// Case-insensitive name match; the first match sets the flag and
								// stops the scan.
								if(liveUsers.Exists(p => p.Equals(wi.Name, StringComparison.OrdinalIgnoreCase)))
								{
									userJsonDto.ClientOnlyOnlineStatus = true;
									break;
								}
							}
						}

						if(user.CreatedByUserID > 0)
						{
							var cUser = loadUserById(user.CreatedByUserID);
							if(cUser != null)
								userJsonDto.ClientOnlyCreatedUser = cUser.Name;
						}
						if(user.ModifiedByUserID > 0)
						{
							var mUser = loadUserById(user.ModifiedByUserID);
							if(mUser != null)
								userJsonDto.ClientOnlyModifiedUser = mUser.Name;
						}
					}
					userJsonDtoColl.Add(userJsonDto);
				}
				return new { Users = userJsonDtoColl, Count = eUsers.ActualCount };
			});
		}

		/// <summary>
		/// Loads one user for the edit form. It adds associated accounts, online status, and the
		/// manager, creator and modifier display names, using the same per-request memo as
		/// LOAD_PEOPLE.
		/// </summary>
		[JsonMethod("LOAD_USER_EDITMODE", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> LoadUserEdit(int BCID)
		{
			return await InvokeAsync(() =>
			{
				Dictionary<int, EnterpriseUser> methodLocalCache = new Dictionary<int, EnterpriseUser>();
				Func<int, EnterpriseUser> loadUserById = new Func<int, EnterpriseUser>((bcID) =>
				{
					if(bcID > 0)
					{
						if(!methodLocalCache.ContainsKey(bcID))
						{
							using (var client = ProxyFacade.GetUserManagementClientContract())
							{
								var loadedUser = client.Client.GetUserByID(bcID);
								if(loadedUser != null)
								{
									methodLocalCache[bcID] = loadedUser;
								}
							}
						}
						if(methodLocalCache.ContainsKey(bcID))
							return methodLocalCache[bcID];
					}
					return null;
				});

				EnterpriseUser user = null;
				List<List<WinIdentityInfo>> allWindowsAccounts = new List<List<WinIdentityInfo>>();
				var liveUsers = LiveUsers.GetAccountNames();

				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					user = client.Client.GetUserByID(BCID);
					allWindowsAccounts = client.Client.GetAssociatedAccounts(new List<int> { user.BCID });
				}
				var userJsonDto = UserJsonDto.ToClient(user);

				if(user != null)
				{
					List<WinIdentityInfo> userAccounts = null;
					// Only the first list is used, because exactly one ID was requested.
					if(allWindowsAccounts != null && allWindowsAccounts.Count > 0)
						userAccounts = allWindowsAccounts[0];

					if(userAccounts != null)
					{
						foreach(var wi in userAccounts)
						{
							if(liveUsers.Exists(p => p.Equals(wi.Name, StringComparison.OrdinalIgnoreCase)))
							{
								userJsonDto.ClientOnlyOnlineStatus = true;
								break;
							}
						}
						// AssociatedAccounts is replaced only when an account list came back;
						// otherwise the DTO keeps whatever ToClient produced.
						userJsonDto.AssociatedAccounts = userAccounts;
					}

					// IDs of 0 or less mean no manager, so no lookup is made.
					if(user.ManagerID > 0)
					{
						var manageUser = loadUserById(user.ManagerID);
						if(manageUser != null)
							userJsonDto.ManagerDisplayName = manageUser.Name;
					}

					if(user.CreatedByUserID > 0)
					{
						var cUser = loadUserById(user.CreatedByUserID);
						if(cUser != null)
							userJsonDto.ClientOnlyCreatedUser = cUser.Name;
					}
					if(user.ModifiedByUserID > 0)
					{
						var mUser = loadUserById(user.ModifiedByUserID);
						if(mUser != null)
							userJsonDto.ClientOnlyModifiedUser = mUser.Name;
					}
				}
				return userJsonDto;
			});
		}

		/// <summary>
		/// Loads one group by fetching every group (0 to Int32.MaxValue) and picking the matching
		/// BCID. When none matches, null is passed to ToClient.
		/// </summary>
		[JsonMethod("LOAD_GROUP_EDITMODE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> LoadGroupEdit(int BCID)
		{
			return await InvokeAsync(() =>
			{
				EnterpriseUserGroup group = null;
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					group = client.Client.GetGroups(0, Int32.MaxValue, null)
						.Items.FirstOrDefault(p => p.BCID == BCID);
				}
				return GroupJsonDto.ToClient(group);
			});
		}

		/// <summary>
		/// Returns the site contract exactly as the service supplies it.
		/// </summary>
		[JsonMethod("LOAD_SITE_EDITMODE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> LoadSiteEdit(int BCID)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					return client.Client.GetSiteByID(BCID);
				}
			});
		}

		/// <summary>
		/// Clears the user's security token and maps the boolean result to a fixed description
		/// string.
		/// </summary>
		[JsonMethod("CLEAR_USER_SECURITY_TOKEN", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> ClearUserSecurityToken(UserJsonDto DATA)
		{
			return await InvokeAsync(() =>
			{
				var result = SecurityUtils.ClearSecurityToken(UserJsonDto.ToServer(DATA));
				return new { Success = result, Description = (result ? "Success" : "Failed to remove user security token.") };
			});
		}

		/// <summary>
		/// Group counterpart of CLEAR_USER_SECURITY_TOKEN.
		/// </summary>
		[JsonMethod("CLEAR_GROUP_SECURITY_TOKEN", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> ClearGroupSecurityToken(GroupJsonDto DATA)
		{
			return await InvokeAsync(() =>
			{
				var result = SecurityUtils.ClearSecurityToken(GroupJsonDto.ToServer(DATA));
				return new { Success = result, Description = (result ? "Success" : "Failed to clear group security tokens.") };
			});
		}

		/// <summary>
		/// Switches forms authentication for a group. The response is always "Success" unless the
		/// call throws.
		/// </summary>
		[JsonMethod("UPDATE_FORMS_AUTHENTICATION_FOR_GROUP", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> EnableFormsAuthentication(GroupJsonDto DATA, bool enable)
		{
			return await InvokeAsync(() =>
			{
				SecurityUtils.EnableFormsAuthentication(GroupJsonDto.ToServer(DATA), enable);
				return new { Description = "Success" };
			});
		}

		/// <summary>
		/// The Nebula filter runs before counting, so Count matches the groups actually returned.
		/// </summary>
		[JsonMethod("LOAD_USER_GROUPS", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> GetUserGroups(int DATA)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var groups = client.Client.GetGroupsForUser(DATA, false).FilterGroupsForNebula();
					return new { Groups = groups, Count = groups.Count };
				}
			});
		}

		/// <summary>
		/// Only Items is replaced by the filtered list; the collection's other properties come back
		/// from the service unchanged.
		/// </summary>
		[JsonMethod("LOAD_GROUP_MEMBERS", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> GetGroupMembers(int DATA, int start, int limit)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var users = client.Client.GetUsersFromGroup(DATA, start, limit, null);

					users.Items = users.Items.FilterUsersForNebula();

					return users;
				}
			});
		}

		/// <summary>
		/// Returns a page of the site's admin group members. A missing site or an AdminGroupID of 0
		/// or less yields an empty collection, because the lifted comparison with null is false.
		/// </summary>
		[JsonMethod("LOAD_SITE_ADMINS", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> GetSiteAdmins(int DATA, int start, int limit)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(DATA);
					if(site?.AdminGroupID > 0)
					{
						return client.Client.GetUsersFromGroup(site.AdminGroupID, start, limit, null);
					}
					else
					{
						return new EnterpriseUserCollection();
					}
				}
			});
		}

		/// <summary>
		/// Same as LOAD_SITE_ADMINS, but reads the site's member group via UserGroupID.
		/// </summary>
		[JsonMethod("LOAD_SITE_MEMBERS", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> GetSiteMembers(int DATA, int start, int limit)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(DATA);
					if(site?.UserGroupID > 0)
					{
						return client.Client.GetUsersFromGroup(site.UserGroupID, start, limit, null);
					}
					else
					{
						return new EnterpriseUserCollection();
					}
				}
			});
		}

		/// <summary>
		/// Returns a page of the groups attached to the site; a missing site or a BCID of 0 or less
		/// yields an empty collection.
		/// </summary>
		[JsonMethod("LOAD_SITE_GROUPS", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> GetSiteGroups(int DATA, int start, int limit)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(DATA);
					if(site?.BCID > 0)
					{
						return client.Client.GetSiteGroups(site.BCID, start, limit, null, true, null);
					}
					else
					{
						return new EnterpriseUserGroupCollection();
					}
				}
			});
		}

		/// <summary>
		/// Adds users to a group. Whether the caller has full management rights is computed here
		/// and passed to the service with the current user's ID.
		/// </summary>
		[JsonMethod("ADD_USERS_TO_GROUP", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> AddUsersIntoGroup(int GROUPID, List<int> USERIDCOLL)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					bool hasUserFullManagementPF = SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator();
					client.Client.AssignUsersIntoGroup(GROUPID, USERIDCOLL, currentUserBCID, hasUserFullManagementPF);
					ClearUserAndGroupCache();
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Mirror of ADD_USERS_TO_GROUP: assigns groups to one user, with the same full-management
		/// flag.
		/// </summary>
		[JsonMethod("ADD_GROUPS_TO_USER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> AddGroupsIntoUser(int USERID, List<int> GROUPIDCOLL)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					bool hasUserFullManagementPF = SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator();
					client.Client.AssignGroupsForUser(USERID, GROUPIDCOLL, currentUserBCID, hasUserFullManagementPF);
					ClearUserAndGroupCache();
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Adds users to the site's admin group. If the site is missing or has no admin group,
		/// nothing is changed or cleared, but Success true is still returned.
		/// </summary>
		[JsonMethod("ADD_ADMINS_TO_SITE", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> AddAdminsToSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site?.AdminGroupID > 0)
					{
						var currentUserBCID = SecurityUtils.UserID;
						bool hasGroupFullManagementPF = SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator();
						client.Client.AssignUsersIntoGroup(site.AdminGroupID, ITEMIDCOLL, currentUserBCID, hasGroupFullManagementPF);
						ClearUserAndGroupCache();
					}

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Same as ADD_ADMINS_TO_SITE, but targets the site's member group (UserGroupID).
		/// </summary>
		[JsonMethod("ADD_MEMBERS_TO_SITE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.GroupManagement }, IsAsync = true)]
		public async Task<object> AddMembersToSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site?.UserGroupID > 0)
					{
						var currentUserBCID = SecurityUtils.UserID;
						bool hasGroupFullManagementPF = SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator();
						client.Client.AssignUsersIntoGroup(site.UserGroupID, ITEMIDCOLL, currentUserBCID, hasGroupFullManagementPF);
						ClearUserAndGroupCache();
					}

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// The site only has to exist here, with no BCID check. A missing site still returns
		/// Success true with no change.
		/// </summary>
		[JsonMethod("ADD_GROUPS_TO_SITE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> AddGroupsToSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site != null)
					{
						var currentUserBCID = SecurityUtils.UserID;
						bool hasGroupFullManagementPF = SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator();
						client.Client.AddGroupsToSite(site.BCID, ITEMIDCOLL, currentUserBCID, hasGroupFullManagementPF);
						ClearUserAndGroupCache();
					}

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Removes users from a group and clears the caches; it returns Success true unless a call
		/// throws.
		/// </summary>
		[JsonMethod("REMOVE_USERS_FROM_GROUP", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> RemoveUsersFromGroup(int GROUPID, List<int> USERIDCOLL)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					client.Client.RemoveUsersFromGroup(GROUPID, USERIDCOLL, currentUserBCID);
					ClearUserAndGroupCache();
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Mirror of REMOVE_USERS_FROM_GROUP: removes groups from one user.
		/// </summary>
		[JsonMethod("REMOVE_GROUPS_FROM_USER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> RemoveGroupsFromUser(int USERID, List<int> GROUPIDCOLL)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					client.Client.RemoveGroupsForUser(USERID, GROUPIDCOLL, currentUserBCID);
					ClearUserAndGroupCache();
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Removes users from the admin group. As with the add methods, a missing site or admin
		/// group returns Success true without change.
		/// </summary>
		[JsonMethod("REMOVE_ADMINS_FROM_SITE", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> RemoveAdminsFromSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site?.AdminGroupID > 0)
					{
						var currentUserBCID = SecurityUtils.UserID;
						client.Client.RemoveUsersFromGroup(site.AdminGroupID, ITEMIDCOLL, currentUserBCID);
						ClearUserAndGroupCache();
					}

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Removes users from the site's member group, with the same silent success when there is
		/// none.
		/// </summary>
		[JsonMethod("REMOVE_MEMBERS_FROM_SITE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.GroupManagement }, IsAsync = true)]
		public async Task<object> RemoveMembersFromSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site?.UserGroupID > 0)
					{
						var currentUserBCID = SecurityUtils.UserID;
						client.Client.RemoveUsersFromGroup(site.UserGroupID, ITEMIDCOLL, currentUserBCID);
						ClearUserAndGroupCache();
					}

					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Detaches groups from the site; a missing site or a BCID of 0 or less returns Success
		/// true without change.
		/// </summary>
		[JsonMethod("REMOVE_GROUPS_FROM_SITE", new[] { EnterprisePermission.UserAndGroupManagement, EnterprisePermission.SiteManagement }, IsAsync = true)]
		public async Task<object> RemoveGroupsFromSite(int SITEID, List<int> ITEMIDCOLL)
		{
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					var site = client.Client.GetSiteByID(SITEID);
					if(site?.BCID > 0)
					{
						var currentUserBCID = SecurityUtils.UserID;
						client.Client.RemoveGroupsFromSite(site.BCID, ITEMIDCOLL, currentUserBCID);
						ClearUserAndGroupCache();
					}
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Sets a user's manager. Caches are not cleared after this change.
		/// </summary>
		[JsonMethod("CHANGE_USER_MANAGER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> SaveUserManager(int USERID, int MANAGERID)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					client.Client.SaveUserManager(USERID, MANAGERID, currentUserBCID);
					return new { Success = true };
				}
			});
		}

		[JsonMethod("REMOVE_USER_MANAGER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = true)]
		public async Task<object> DeleteUserManager(int USERID)
		{
			var currentUserBCID = SecurityUtils.UserID;
			return await InvokeAsync(() =>
			{
				using (var client = ProxyFacade.GetUserManagementClientContract())
				{
					// A null manager ID clears the manager through the same service call.
					client.Client.SaveUserManager(USERID, null, currentUserBCID);
					return new { Success = true };
				}
			});
		}

		/// <summary>
		/// Synchronous lookup through the Application, which ClearUserAndGroupCache also clears.
		/// </summary>
		[JsonMethod("GET_USER", new[] { EnterprisePermission.UserAndGroupManagement }, IsAsync = false)]
		public object GetUserById(int USERID)
		{
			return Application.GetEnterpriseUserById(USERID);
		}

		#region ClearCache
		/// <summary>
		/// Called after each change to users, groups or sites in this class. It is not called after
		/// mapping updates, manager changes, token clearing or forms-authentication changes.
		/// </summary>
		private void ClearUserAndGroupCache()
		{
			//These two methods will clear all the references to both the 
			//site cache and user & group cache.
			Application.ClearCache();

			using (var client = ProxyFacade.GetBCMeridianConfigClientContract())
			{
				client.Client.ResetUserGroupsCache();
			}
		}

		/// <summary>
		/// Runs action on a pool thread while keeping the request's HttpContext available to it.
		/// Exceptions thrown by action surface through the returned task to the awaiting caller.
		/// </summary>
		private Task<object> InvokeAsync(Func<object> action)
		{
			// Must be read on the request thread: on a pool thread HttpContext.Current would be
			// null, and code inside action reads the request through it.
			HttpContext context = HttpContext.Current;
			return Task.Run(() =>
			{
				HttpContext.Current = context;
				return action();
			});
		}
		#endregion
	}
}
