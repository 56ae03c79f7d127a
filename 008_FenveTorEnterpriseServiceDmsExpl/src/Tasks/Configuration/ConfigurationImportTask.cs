/*
 * Imports a repository's configuration from a zip archive holding three XML documents: metadata,
 * filters (queries) and security. ExecuteCore gets the archive either from a stored user setting
 * named by ImportKey or from a file path, and writes an audit record. It then extracts the archive
 * into a temporary folder after checking every entry path, and loads the three documents. The
 * three parts are applied in a fixed order: metadata, then filters, then security. Afterwards the
 * running application is restarted and the primary service is asked to reset its caches. Metadata
 * and filter steps add only what is missing by case-insensitive name, except in hosted mode, while
 * security is cleared and rebuilt. Lines about skipped entries are gathered into a report that is
 * returned in the task output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using FenveTor.Afx.Extensions;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Packages;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using static FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Explorer.Common.Configurations;
using static FenveTor.ExplorerServer.DaldeVik;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration
{
	/// <summary>
	/// The attribute registers the task under this id with RepositoryConfigurationTaskInput as its
	/// payload type; ExecuteCore casts InputPayload to that type without checking it.
	/// </summary>
	[TaskDefinition("ES.DaldeVik.ConfigurationImportTask", typeof(RepositoryConfigurationTaskInput))]
	public sealed class ConfigurationImportTask : TaskBase
	{
		/// <summary>
		/// On success OutputPayload holds Succeeded = true and the report text. If a step fails
		/// after the audit record is written, OutputPayload is replaced with a failed result and
		/// the exception is rethrown. A missing archive throws before the payload is touched.
		/// </summary>
		protected override void ExecuteCore(ExecutionContext context)
		{
			context.Progress.ReportProgress(0, "Starting import...");
			var request = (RepositoryConfigurationTaskInput)context.InputPayload;
			var taskResult = new RepositoryConfigurationTaskOutput();

			string repositoryName = request.RepositoryName;
			// Collects "Ignored ..." lines from the membership, global-permission and
			// project-profile steps; it becomes taskResult.Report.
			var report = new StringBuilder();
			string zipFile = string.Empty;

			// Extract
			var localPath = Path.Combine(CommonUtilities.GetTempDirectory(), "UNPACKED");
			// The unpack folder is wiped before use so that files from an earlier run cannot be
			// deserialized as part of this archive; the finally block deletes it again.
			if (Directory.Exists(localPath))
				Directory.Delete(localPath, true);

			Directory.CreateDirectory(localPath);

			var auditActor = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(request.RequestedByUserID);
			// A non-empty ImportKey means the archive is a stored user setting that must first be
			// written to a fixed temp file. An empty key means request.Path already names a zip on
			// disk, which is what RunInProcess supplies.
			if (!string.IsNullOrEmpty(request.ImportKey))
			{
				zipFile = Path.Combine(CommonUtilities.GetTempDirectory(), "Config_Import.zip");
				// Removing any earlier file first means the existence check below reflects only
				// this write.
				if (File.Exists(zipFile))
					File.Delete(zipFile);

				try
				{
					ExplorerServerHelper.PreferenceService.WriteUserSettingToFile(request.RequestedByUserID, request.ImportKey, zipFile, true);
				}
				catch (Exception)
				{
					if (File.Exists(zipFile))
						File.Delete(zipFile);
				}
			}
			else
			{
				zipFile = request.Path;
			}

			var metaDataFilePath = Path.Combine(localPath, "MetaDataConfiguration.xml");
			var securityFilePath = Path.Combine(localPath, "SecurityConfiguration.xml");
			var filterFilePath = Path.Combine(localPath, "FilterConfiguration.xml");
			var detailsPath = Path.Combine(localPath, "Details.txt");

			// Both archive sources meet here. A missing file stops the task before anything is
			// audited, extracted or changed.
			if (!File.Exists(zipFile))
				throw new FileNotFoundException(zipFile);

			AuditTrailManager atMgr = new AuditTrailManager();
			// The audit record is committed before extraction, so it is stored even when
			// extraction or any import step later fails.
			atMgr.AppendRecord(new AuditRecord(AuditActionType.ConfigurationImported,
					repositoryName, auditActor, zipFile));
			atMgr.Commit(PersistanceHelper.GetAuditTrail());

			try
			{
				context.Progress.ReportProgress(5, "Extracting configuration...");

				// The archive is disposed right after extraction; everything after this reads only
				// the unpacked XML files.
				using (var zip = new Ionic.Zip.ZipFile(zipFile))
				{
					ExtractArchive(zip, localPath);
				}

				// The three documents must sit at the archive root under these exact names. They
				// are loaded while the unpack folder still exists, because the finally block
				// deletes it.
				var metaDataConfig = CommonUtilities.DeserializeFromFile<MetaDataConfiguration>(metaDataFilePath);
				var securityConfig = CommonUtilities.DeserializeFromFile<SecurityConfiguration>(securityFilePath);
				var filterConfig = CommonUtilities.DeserializeFromFile<FilterConfiguration>(filterFilePath);

				// Import METADATA
				context.Progress.ReportProgress(10, "Importing metadata...");
				// Metadata reports its own progress from 11 to 22 inside the 10–25 slot. Security
				// reports from 36 to 80 inside the 30–95 slot, so the percentages keep rising.
				ImportMetaDataConfiguration(repositoryName, metaDataConfig, report, context);

				// Import FILTERS (Queries)
				context.Progress.ReportProgress(25, "Importing filters...");
				ImportFilterConfiguration(repositoryName, filterConfig);

				// Import SECURITY
				context.Progress.ReportProgress(30, "Importing security settings...");
				ImportSecurityConfiguration(repositoryName, securityConfig, report, context);

				context.Progress.ReportProgress(95, "Finalizing import...");

				context.Progress.ReportProgress(98, "Restarting Explorer Server.");
				// The restart runs only when the application reports itself running. It comes
				// after every import step and before the cache reset.
				if (Application.IsRunning)
				{
					Application.Restart(true);
				}

				// The client wrapper is disposed by the using block. ResetCache is asked for
				// InboundOnly on the primary service.
				using (var cli = Catalog.GetServiceClientInPrimaryES<IDaldeVikConfiguration>())
				{
					cli.Client.ResetCache(ResetCacheRequestDirection.InboundOnly);
				}
			}
			catch (Exception ex)
			{
				// The message names the repository and the exception text. The new output drops
				// any report collected so far, and `throw;` keeps the original stack trace.
				context.Progress.ReportMessage(string.Format("Failed to import configuration to {0}. ERROR : {1}", request.RepositoryName, ex.Message));
				context.OutputPayload = new RepositoryConfigurationTaskOutput() { Succeeded = false };
				WriteErrorToEvenLog(ex);
				throw;
			}
			finally
			{

				// Cleanup errors are swallowed so they cannot replace the exception being rethrown
				// or turn a finished import into a failure.
				try
				{
					if (Directory.Exists(localPath))
						Directory.Delete(localPath, true);
				} catch { };
			}

			// Reached only when no step threw.
			context.Progress.ReportProgress(100, string.Format("Configuration imported to: {0}", request.RepositoryName));

			taskResult.Succeeded = true;
			taskResult.Report = report.ToString();
			context.OutputPayload = taskResult;
		}

		/// <summary>
		/// Checks all entries before extracting any. Example: with a base of D:\work\UNPACKED\, an
		/// entry "../x.xml" resolves to D:\work\x.xml, fails the prefix test and throws
		/// InvalidDataException, so nothing is written.
		/// </summary>
		private static void ExtractArchive(Ionic.Zip.ZipFile zip, string targetDirectory)
		{
			// The trailing separator keeps a sibling such as D:\work\UNPACKED2\a from passing the
			// prefix test. Trimming first avoids a doubled separator when targetDirectory already
			// ends with one.
			var basePath = Path.GetFullPath(targetDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

			foreach (var entry in zip.Entries)
			{
				var entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
				if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
					throw new InvalidDataException(string.Format("Archive entry '{0}' lies outside the extraction folder.", entry.FileName));
			}

			// This second pass runs only when every entry passed the first, so a bad entry
			// anywhere leaves the folder empty.
			foreach (var entry in zip.Entries)
			{
				entry.Extract(targetDirectory);
			}
		}

		/// <summary>
		/// Builds the task input from a zip path and runs this task in-process through
		/// TaskExecution.RunInProcessTasks with a CustomExecutionContext. Failures propagate as
		/// ExecuteCore throws them.
		/// </summary>
		public static void RunInProcess(string zipFile, string repositoryName,
			string description = "Update import profiles", int requestedByUserId = -1)
		{
			// Any negative id, including the default -1, is replaced by the BCID of the user named
			// "Unknown"; EnsureUserExistsByName is called to supply that user.
			if (requestedByUserId < 0)
				requestedByUserId = PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExistsByName("Unknown").BCID;

			var task = new ConfigurationImportTask();
			// The empty ImportKey makes ExecuteCore read the archive directly from zipFile instead
			// of from a stored setting.
			var taskInput = new RepositoryConfigurationTaskInput { RepositoryName = repositoryName, ImportKey = string.Empty, Path = zipFile,
				Description = description, RequestedByUserID = requestedByUserId, UseSurrogateProcess = false };

			var context = new CustomExecutionContext(taskInput);
			TaskExecution.RunInProcessTasks(task, context);
		}

		/// <summary>
		/// Handles document, object-tag and project (area) queries with the same rules.
		/// System-defined queries in the import are skipped. A name that is not present is created.
		/// A name already present is updated only when hosted, and left untouched otherwise.
		/// </summary>
		private static void ImportFilterConfiguration(string repositoryName, FilterConfiguration filterConfig)
		{
			// The hosted flag is read once and applies to all three query kinds.
			var isHosted = FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsHosted;

			if (filterConfig.DocumentFilters != null)
			{
				// The existing list is fetched once and never refreshed. Two imported entries
				// sharing a new name therefore both take the create path.
				var existingQueries = ExplorerServerHelper.ConfigurationService.GetAllDocumentQueries(repositoryName);
				foreach (var filter in filterConfig.DocumentFilters)
				{
					if (!filter.IsSystemDefinedQuery)
					{
						// Example: an existing "MyDocs" matches an imported "mydocs". When not
						// hosted, that entry is skipped. When hosted, it is sent as an update.
						bool exists = existingQueries.Exists(p => p.Name.Equals(filter.Name, StringComparison.OrdinalIgnoreCase));
						if (!exists || isHosted)
						{
							// A fresh definition is built rather than sending the imported one.
							// IsSystemDefinedQuery is forced to false and only the listed fields
							// are carried over.
							var newQuery = new DocumentQueryDefinition
							{
								Name = filter.Name,
								DisplayName = filter.DisplayName,
								Expression = filter.Expression,
								IsSystemDefinedQuery = false,
								IsTemplateQuery = filter.IsTemplateQuery,
								RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = filter.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
								RAW_GROUPS = filter.RAW_GROUPS,
								RAW_ROWS = filter.RAW_ROWS
							};

							if (exists)
								ExplorerServerHelper.ConfigurationService.UpdateDocumentQuery(repositoryName, newQuery);
							else
								ExplorerServerHelper.ConfigurationService.CreateDocumentQuery(repositoryName, newQuery);
						}
					}
				}
			}

			// Same rules as the document queries, using the object-tag query calls.
			if (filterConfig.ObjectTagFilters != null)
			{
				var existingQueries = ExplorerServerHelper.ConfigurationService.GetAllObjectTagQueries(repositoryName);
				foreach (var filter in filterConfig.ObjectTagFilters)
				{
					if (!filter.IsSystemDefinedQuery)
					{
						bool exists = existingQueries.Exists(p => p.Name.Equals(filter.Name, StringComparison.OrdinalIgnoreCase));
						if (!exists || isHosted)
						{
							var newQuery = new ObjectTagQueryDefinition
							{
								Name = filter.Name,
								DisplayName = filter.DisplayName,
								Expression = filter.Expression,
								IsSystemDefinedQuery = false,
								IsTemplateQuery = filter.IsTemplateQuery,
								RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = filter.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
								RAW_GROUPS = filter.RAW_GROUPS,
								RAW_ROWS = filter.RAW_ROWS
							};

							if (exists)
								ExplorerServerHelper.ConfigurationService.UpdateObjectTagQuery(repositoryName, newQuery);
							else
								ExplorerServerHelper.ConfigurationService.CreateObjectTagQuery(repositoryName, newQuery);
						}
					}
				}
			}

			// ProjectFilters map to area queries, with the same existence and hosted rules.
			if (filterConfig.ProjectFilters != null)
			{
				var existingQueries = ExplorerServerHelper.ConfigurationService.GetAllAreaQueries(repositoryName);
				foreach (var filter in filterConfig.ProjectFilters)
				{
					if (!filter.IsSystemDefinedQuery)
					{
						bool exists = existingQueries.Exists(p => p.Name.Equals(filter.Name, StringComparison.OrdinalIgnoreCase));
						if (!exists || isHosted)
						{
							var newQuery = new AreaQueryDefinition
							{
								Name = filter.Name,
								DisplayName = filter.DisplayName,
								Expression = filter.Expression,
								IsSystemDefinedQuery = false,
								IsTemplateQuery = filter.IsTemplateQuery,
								RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = filter.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
								RAW_GROUPS = filter.RAW_GROUPS,
								RAW_ROWS = filter.RAW_ROWS
							};

							if (exists)
								ExplorerServerHelper.ConfigurationService.UpdateAreaQuery(repositoryName, newQuery);
							else
								ExplorerServerHelper.ConfigurationService.CreateAreaQuery(repositoryName, newQuery);
						}
					}
				}
			}
		}
	

		/// <summary>
		/// Runs eight steps in order: clear, user roles, permission levels, membership, global
		/// permissions, document hierarchy, tag hierarchy and project profiles. Each step wraps its
		/// failure in an Exception naming the step, with the cause as InnerException. The first
		/// failure stops the rest and leaves the earlier steps applied, including the clearing.
		/// </summary>
		private static void ImportSecurityConfiguration(string repositoryName, SecurityConfiguration securityConfig, StringBuilder details, ExecutionContext context)
		{
			// Every security change is made against this root area. Its string ID is later parsed
			// to int for membership and hierarchy nodes.
			string rootAreaID = ExplorerServerHelper.ConfigurationService.GetSecurityRootArea(repositoryName).ID;

			try
			{
				context.Progress.ReportProgress(36, "Remove existing security...");
				// Clearing comes first so that the import rebuilds the security settings rather
				// than merging them with old assignments.
				ClearSettings(repositoryName, rootAreaID);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to clear security settings.", ex);
			}

			try
			{
				context.Progress.ReportProgress(37, "Importing User Roles permissions...");
				// User roles and permission levels must be created before the lists below are
				// read; otherwise new names would not resolve in the later lookups.
				ImportUserRoles(repositoryName, securityConfig);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update User Roles", ex);
			}

			try
			{
				context.Progress.ReportProgress(38, "Importing Permission Levels Roles permissions...");
				ImportPermissionLevels(repositoryName, securityConfig);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update Permission Levels", ex);
			}

			// Read once, after the creation steps. All later steps resolve names against these
			// lists, so a role that failed to be created is reported or dropped as unknown.
			var allUserRoles = ExplorerServerHelper.SecurityService.GetAllUserCategories(repositoryName);
			var allPermissionLevels = ExplorerServerHelper.SecurityService.GetRoles(repositoryName);

			try
			{
				context.Progress.ReportProgress(40, "Importing membership...");
				ImportMembership(repositoryName, securityConfig, rootAreaID, allUserRoles, details);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update user role membership", ex);
			}

			try
			{
				context.Progress.ReportProgress(45, "Importing global permissions...");
				ImportGlobalPermissions(repositoryName, securityConfig, details);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update Global Permissions", ex);
			}

			try
			{
				context.Progress.ReportProgress(50, "Importing Document security...");
				// Document and object-tag hierarchies share ImportHierarchy; the category selects
				// which level and node lists are used.
				ImportHierarchy(repositoryName, BusinessObjectCategory.Document, securityConfig, rootAreaID, allUserRoles, allPermissionLevels);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update document security hierarchy", ex);
			}

			try
			{
				context.Progress.ReportProgress(70, "Importing Object Tag security...");
				ImportHierarchy(repositoryName, BusinessObjectCategory.ObjectTag, securityConfig, rootAreaID, allUserRoles, allPermissionLevels);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update tag security hierarchy", ex);
			}

			try
			{
				context.Progress.ReportProgress(80, "Importing project security...");
				ImportProjectProfiles(repositoryName, securityConfig, rootAreaID, allUserRoles, allPermissionLevels, details);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed update the project security", ex);
			}
		}

		/// <summary>
		/// Sends an empty profile for the area and empty document and object-tag property-level
		/// lists. It then calls DeleteRole for every permission level and also for every user
		/// category, each list fetched fresh from the service.
		/// </summary>
		private static void ClearSettings(string repositoryName, string areaID)
		{
			ExplorerServerHelper.SecurityService.UpdateSecurityAreaProfile(repositoryName, areaID, new List<SecRoleAssignment>());

			ExplorerServerHelper.SecurityService.UpdateSecurityPropertyLevels(repositoryName,
				BusinessObjectCategory.Document, areaID, new List<string>(), null);

			ExplorerServerHelper.SecurityService.UpdateSecurityPropertyLevels(repositoryName,
				BusinessObjectCategory.ObjectTag, areaID, new List<string>(), null);

			foreach(var role in ExplorerServerHelper.SecurityService.GetRoles(repositoryName))
			{
				ExplorerServerHelper.SecurityService.DeleteRole(repositoryName, role.ID);
			}

			foreach (var usrCategory in ExplorerServerHelper.SecurityService.GetAllUserCategories(repositoryName))
			{
				ExplorerServerHelper.SecurityService.DeleteRole(repositoryName, usrCategory.ID);
			}
		}

		/// <summary>
		/// Builds one assignment per membership entry that resolves. Each entry needs a known user
		/// role and at least one known group or user. Unknown names each add a report line, and the
		/// whole list is sent in a single call.
		/// </summary>
		private static void ImportMembership(string repositoryName, SecurityConfiguration securityConfig, string areaID, 
			List<SecUserCategory> allUserRoles, StringBuilder details)
		{

			var userAssignments = new List<EnterpriseUserAssigment>();
			var userMgmt = Catalog.GetService<IUserManagementService>();

			if (securityConfig.Membership != null)
			{
				foreach (var item in securityConfig.Membership)
				{
					EnterpriseUserGroup group = null;
					EnterpriseUser user = null;
					SecUserCategory role = null;

					if (!string.IsNullOrEmpty(item.GroupName))
					{
						group = userMgmt.GetGroupByName(item.GroupName);
						if (group == null)
							details.AppendLine(string.Format("Ignored membership for unknown group '{0}'.", item.GroupName));
					}

					if (!string.IsNullOrEmpty(item.UserName))
					{
						user = userMgmt.GetUserByName(item.UserName);
						if (user == null)
							details.AppendLine(string.Format("Ignored membership for unknown user '{0}'.", item.UserName));
					}

					// A null or empty role name matches nothing, because string.Equals with a null
					// argument returns false, so it is reported as unknown.
					role = allUserRoles.FirstOrDefault(p => p.Name.Equals(item.UserRoleName, StringComparison.OrdinalIgnoreCase));

					if (role == null)
						details.AppendLine(string.Format("Ignored membership for unknown role '{0}'.", item.UserRoleName));

					if (role != null)
					{
						// When both the group and the user resolve, they go into the same
						// assignment rather than two.
						if (group != null || user != null)
						{
							var newItem = new EnterpriseUserAssigment();
							// int.Parse throws FormatException if the root area ID is not numeric.
							// That only happens when at least one assignment is built.
							newItem.AreaID = int.Parse(areaID);
							newItem.Group = group;
							newItem.User = user;
							newItem.SecCategoryID = role.ID;
							userAssignments.Add(newItem);
						}
					}
				}
			}

			// Sent even when Membership is null, in which case the list is empty.
			ExplorerServerHelper.SecurityService.UpdateUserAssignmentForArea(repositoryName, areaID, userAssignments, true);
		}

		/// <summary>
		/// Replaces the root area's profile with pairs of user role and permission level. When
		/// ProjectProfiles is null the call is skipped, so the profile stays as ClearSettings left
		/// it.
		/// </summary>
		private static void ImportProjectProfiles(string repositoryName, SecurityConfiguration securityConfig, string areaID,
			List<SecUserCategory> allUserRoles, List<SecRole> allPermissionLevels, StringBuilder details)
		{

			if (securityConfig.ProjectProfiles != null)
			{
				List<SecRoleAssignment> newAssignments = new List<SecRoleAssignment>();

				foreach (var item in securityConfig.ProjectProfiles)
				{
					// -1 marks "not resolved". An empty name leaves it at -1 without adding a
					// report line, while an unknown name adds one.
					int permissionLevelID = -1;
					int roleID = -1;

					if (!string.IsNullOrEmpty(item.PermissionLevelName))
					{
						var role = allPermissionLevels.FirstOrDefault(p => p.Name.Equals(item.PermissionLevelName, StringComparison.OrdinalIgnoreCase));

						if (role != null)
							permissionLevelID = role.ID;
						else
							details.AppendLine(string.Format("Ignored assignment for unknown Permission Level '{0}'.", item.PermissionLevelName));
					}

					if (!string.IsNullOrEmpty(item.UserRoleName))
					{
						var role = allUserRoles.FirstOrDefault(p => p.Name.Equals(item.UserRoleName, StringComparison.OrdinalIgnoreCase));

						if (role != null)
							roleID = role.ID;
						else
							details.AppendLine(string.Format("Ignored membership for unknown role '{0}'.", item.UserRoleName));
					}

					// Example: level "Editor" resolves to 3 and role "Staff" to 7, giving
					// SecRoleID 3 and SecCategoryID 7. If either stays -1, the entry is dropped.
					if (permissionLevelID >= 0 && roleID >= 0)
					{
						var assignment = new SecRoleAssignment
						{
							SecCategoryID = roleID,
							SecRoleID = permissionLevelID
						};

						newAssignments.Add(assignment);
					}
				}

				ExplorerServerHelper.SecurityService.UpdateSecurityAreaProfile(repositoryName, areaID, newAssignments);
			}
		}

		/// <summary>
		/// Sets the property levels for the category, then sends each node's profile. The node
		/// lists are ignored when the level list is null.
		/// </summary>
		private static void ImportHierarchy(string repositoryName, BusinessObjectCategory category, SecurityConfiguration securityConfig, string areaID,
			List<SecUserCategory> allUserRoles, List<SecRole> allPermissionLevels)
		{
			var docHierarchyLevels = securityConfig.DocumentHierarchyLevels;
			var docHierarchyNodes = securityConfig.DocumentHierarchyNodes;

			// Any category other than ObjectTag uses the document lists.
			if (category == BusinessObjectCategory.ObjectTag)
			{
				docHierarchyLevels = securityConfig.ObjectTagHierarchyLevels;
				docHierarchyNodes = securityConfig.ObjectTagHierarchyNodes;
			}

			if (docHierarchyLevels != null)
			{
				ExplorerServerHelper.SecurityService.UpdateSecurityPropertyLevels(repositoryName,
					category, areaID, docHierarchyLevels, null);

				if (docHierarchyNodes != null)
				{
					foreach (var item in docHierarchyNodes)
					{
						// Each node is sent as non-inherited, tied to the root area and category,
						// with its level values copied.
						var items = new HierarchyNodeProfile();
						items.Inherited = false;
						items.HierarchyNode.LevelValues.AddRange(item.LevelValues);
						items.HierarchyNode.AreaID = int.Parse(areaID);
						items.HierarchyNode.Category = category;

						foreach (var assignment in item.Assignments)
						{
							// Assignments whose permission level or user role name does not
							// resolve are dropped without a report line. A node can therefore be
							// sent with no assignments.
							var permissionLevel = allPermissionLevels.FirstOrDefault(p => p.Name.Equals(assignment.PermissionLevelName, StringComparison.OrdinalIgnoreCase));
							var userRole = allUserRoles.FirstOrDefault(p => p.Name.Equals(assignment.UserRoleName, StringComparison.OrdinalIgnoreCase));

							if (permissionLevel != null && userRole != null)
							{
								var newItem = new SecRoleAssignment
								{
									SecRoleID = permissionLevel.ID,
									SecCategoryID = userRole.ID
								};

								items.Assignments.Add(newItem);
							}
						}

						// One service call per node, in import order.
						ExplorerServerHelper.SecurityService.UpdateProfileForHierarchyNode(repositoryName, items, null);
					}
				}
			}
		}

		/// <summary>
		/// Creates each named permission level that is missing by case-insensitive name, with its
		/// description and permissions. Entries with empty names are skipped. The existing list is
		/// fetched once, so duplicate new names are each sent to CreateRole.
		/// </summary>
		private static void ImportPermissionLevels(string repositoryName, SecurityConfiguration securityConfig)
		{
			if (securityConfig.PermissionLevels != null)
			{
				var existingLevels = ExplorerServerHelper.SecurityService.GetRoles(repositoryName);
				foreach (var pl in securityConfig.PermissionLevels)
				{
					if (!string.IsNullOrEmpty(pl.Name))
					{
						bool exists = existingLevels.Exists(p => p.Name.Equals(pl.Name, StringComparison.OrdinalIgnoreCase));
						if (!exists)
							ExplorerServerHelper.SecurityService.CreateRole(repositoryName, pl.Name, pl.Description, pl.Permissions);
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as ImportPermissionLevels, for user categories, which this file calls user
		/// roles.
		/// </summary>
		private static void ImportUserRoles(string repositoryName, SecurityConfiguration securityConfig)
		{
			if (securityConfig.UserRoles != null)
			{
				var existingRoles = ExplorerServerHelper.SecurityService.GetAllUserCategories(repositoryName);
				foreach (var ur in securityConfig.UserRoles)
				{
					if (!string.IsNullOrEmpty(ur.Name))
					{
						bool exists = existingRoles.Exists(p => p.Name.Equals(ur.Name, StringComparison.OrdinalIgnoreCase));
						if (!exists)
							ExplorerServerHelper.SecurityService.CreateUserCategory(repositoryName, ur.Name, ur.Description);
					}
				}
			}
		}

		/// <summary>
		/// Merges group-based global permissions. Entries without a group name are skipped, and an
		/// unknown group adds a report line. The service update runs only if at least one
		/// assignment was added.
		/// </summary>
		private static void ImportGlobalPermissions(string repositoryName, SecurityConfiguration securityConfig, StringBuilder details)
		{
			var userMgmt = Catalog.GetService<IUserManagementService>();

			if (securityConfig.GlobalPermissions != null)
			{
				var isHosted = FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsHosted;

				// When hosted, the merge starts from an empty list, so the import's assignments
				// replace the existing ones. When not hosted, existing assignments are kept and
				// only groups not yet present are added.
				var existingGlobals = isHosted ? new List<EnterpriseGlobalAssigment>() 
					: ExplorerServerHelper.SecurityService.GetGlobalAssignments(repositoryName);

				bool changed = false;

				foreach (var item in securityConfig.GlobalPermissions)
				{
					if (!string.IsNullOrEmpty(item.GroupName))
					{
						// When hosted the list starts empty, so a match can only come from an
						// earlier entry in this import. Example: two entries for "Admins" leave
						// only the second one's permissions.
						var existing = existingGlobals.FirstOrDefault(p => p.Group.Name.Equals(item.GroupName, StringComparison.OrdinalIgnoreCase));

						if (existing == null || isHosted)
						{
							if (existing != null)
								existingGlobals.Remove(existing);

							var group = userMgmt.GetGroupByName(item.GroupName);
							if (group != null)
							{
								var membership = new EnterpriseGlobalAssigment();
								membership.Group = group;
								membership.Permissions.AddRange(item.Permissions);
								existingGlobals.Add(membership);
								changed = true;
							}
							else
							{
								details.AppendLine(string.Format("Ignored global permissions for unknown group '{0}'.", item.GroupName));
							}
						}
					}
				}

				if (changed)
					ExplorerServerHelper.SecurityService.UpdateGlobalAssignment(repositoryName, existingGlobals);
			}
		}

		/// <summary>
		/// Creates missing custom properties for documents, tags and projects, then missing types,
		/// then missing reference types. Each step compares against names fetched just before it
		/// runs.
		/// </summary>
		private static void ImportMetaDataConfiguration(string repositoryName, MetaDataConfiguration metaDataConfig, StringBuilder details,
			ExecutionContext context)
		{
			context.Progress.ReportProgress(11, "Importing document properties...");
			var docPropDefs = ExplorerServerHelper.ConfigurationService.GetAllDocumentPropertyDefinitions(repositoryName);
			ImportPropertyDefinitions(repositoryName, BusinessObjectCategory.Document, metaDataConfig.DocumentProperties, docPropDefs);

			context.Progress.ReportProgress(13, "Importing tag properties...");
			var tagPropDefs = ExplorerServerHelper.ConfigurationService.GetAllObjectTagPropertyDefinitions(repositoryName);
			ImportPropertyDefinitions(repositoryName, BusinessObjectCategory.ObjectTag, metaDataConfig.ObjectTagProperties, tagPropDefs);

			context.Progress.ReportProgress(15, "Importing project properties...");
			var areaPropDefs = ExplorerServerHelper.ConfigurationService.GetAllAreaPropertyDefinitions(repositoryName);
			ImportPropertyDefinitions(repositoryName, BusinessObjectCategory.Area, metaDataConfig.ProjectProperties, areaPropDefs);

			context.Progress.ReportProgress(17, "Importing document types...");
			var existingDocTypes = ExplorerServerHelper.ConfigurationService.GetAllDocumentTypes(repositoryName).Select(p => p.Name).ToList();
			// The concrete type lists are cast to ItemTypeBase so that one ImportTypes serves all
			// three categories.
			var toCreateDocTypes = metaDataConfig.DocumentTypes.Select(p => (ItemTypeBase)p).ToList();
			ImportTypes(repositoryName, BusinessObjectCategory.Document, toCreateDocTypes, existingDocTypes);

			context.Progress.ReportProgress(18, "Importing tag types...");
			var existingTagTypes = ExplorerServerHelper.ConfigurationService.GetAllObjectTagTypes(repositoryName).Select(p => p.Name).ToList();
			var toCreateTagTypes = metaDataConfig.ObjectTagTypes.Select(p => (ItemTypeBase)p).ToList();
			ImportTypes(repositoryName, BusinessObjectCategory.ObjectTag, toCreateTagTypes, existingTagTypes);

			context.Progress.ReportProgress(19, "Importing project types...");
			var existingProTypes = ExplorerServerHelper.ConfigurationService.GetAllProjectTypes(repositoryName).Select(p => p.Name).ToList();
			var toCreateProTypes = metaDataConfig.ProjectTypes.Select(p => (ItemTypeBase)p).ToList();
			ImportTypes(repositoryName, BusinessObjectCategory.Area, toCreateProTypes, existingProTypes);

			context.Progress.ReportProgress(20, "Importing document reference types...");
			var existingDocRefTypes = ExplorerServerHelper.ConfigurationService.GetAllDocumentReferenceTypes(repositoryName).Select(p => p.Name).ToList();
			// Reference types are passed as ConfigurationItem; ImportReferenceTypes casts document
			// items back to DocumentReferenceType to read IsPart.
			var toCreateRefTypes = metaDataConfig.DocumentReferenceTypes.Select(p => (ConfigurationItem)p).ToList();
			ImportReferenceTypes(repositoryName, BusinessObjectCategory.Document, toCreateRefTypes, existingDocRefTypes);

			context.Progress.ReportProgress(22, "Importing tag reference types...");
			var existingTagRefTypes = ExplorerServerHelper.ConfigurationService.GetAllObjectTagReferenceTypes(repositoryName).Select(p => p.Name).ToList();
			var toCreateTagRefTypes = metaDataConfig.ObjectTagReferenceTypes.Select(p => (ConfigurationItem)p).ToList();
			ImportReferenceTypes(repositoryName, BusinessObjectCategory.ObjectTag, toCreateTagRefTypes, existingTagRefTypes);
		}

		/// <summary>
		/// Only properties of type CustomProperty whose name is not already defined, compared
		/// case-insensitively, are created. Other property types in the import are ignored.
		/// </summary>
		private static void ImportPropertyDefinitions(string repositoryName, BusinessObjectCategory category, 
			List<PropertyDefinition> propertyDefinitions, List<PropertyDefinition> existingPropDefs)
		{
			if (propertyDefinitions != null)
			{
				foreach (var item in propertyDefinitions)
				{
					if (item.PropertyType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.CustomProperty &&
						!existingPropDefs.Exists(p => p.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase)))
					{
						// A new definition is built from selected fields. IsIndexed is always
						// false whatever the import says.
						var newItem = new PropertyDefinition
						{
							Name = item.Name,
							DisplayName = item.DisplayName,
							DataType = item.DataType,
							IncludeInFullTextIndex = item.IncludeInFullTextIndex,
							IsIndexed = false,
							Length = item.Length,
							PropertyType = item.PropertyType,
							ValuePrecision = item.ValuePrecision
						};

						// The property set is passed through the PropertySet constructor rather
						// than assigned directly.
						newItem.PropertySet = new PropertySet(item.PropertySet);

						switch (category)
						{
							case BusinessObjectCategory.Document:
								ExplorerServerHelper.ConfigurationService.CreateCustomDocumentProperty(repositoryName, newItem);
								break;

							case BusinessObjectCategory.ObjectTag:
								ExplorerServerHelper.ConfigurationService.CreateCustomObjectTagProperty(repositoryName, newItem);
								break;

							case BusinessObjectCategory.Area:
								ExplorerServerHelper.ConfigurationService.CreateCustomAreaProperty(repositoryName, newItem);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates each type whose name is not already present, using the creation call for the
		/// category. Any category other than the three handled here does nothing.
		/// </summary>
		private static void ImportTypes(string repositoryName, BusinessObjectCategory category, List<ItemTypeBase> types, List<string> existingTypeNames)
		{
			if (types != null)
			{
				foreach (var item in types)
				{
					if (!existingTypeNames.Exists(p => p.Equals(item.Name, StringComparison.OrdinalIgnoreCase)))
					{
						switch (category)
						{
							case BusinessObjectCategory.Document:
								ExplorerServerHelper.ConfigurationService.CreateDocumentType(repositoryName, item.Name, item.DisplayName);
								break;

							case BusinessObjectCategory.ObjectTag:
								ExplorerServerHelper.ConfigurationService.CreateObjectTagType(repositoryName, item.Name, item.DisplayName);
								break;

							case BusinessObjectCategory.Area:
								ExplorerServerHelper.ConfigurationService.CreateProjectType(repositoryName, item.Name, item.DisplayName);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates missing reference types for documents and object tags only; the switch has no
		/// Area case. For documents, an item that is not a DocumentReferenceType makes the cast
		/// throw InvalidCastException.
		/// </summary>
		private static void ImportReferenceTypes(string repositoryName, BusinessObjectCategory category, List<ConfigurationItem> propertyDefinitions, List<string> existingTypeNames)
		{
			if (propertyDefinitions != null)
			{
				foreach (var item in propertyDefinitions)
				{
					if (!existingTypeNames.Exists(p => p.Equals(item.Name, StringComparison.OrdinalIgnoreCase)))
					{
						switch (category)
						{
							case BusinessObjectCategory.Document:
								ExplorerServerHelper.ConfigurationService.CreateDocumentReferenceType(repositoryName, item.Name, item.DisplayName, ((DocumentReferenceType)item).IsPart);
								break;

							case BusinessObjectCategory.ObjectTag:
								ExplorerServerHelper.ConfigurationService.CreateObjectTagReferenceType(repositoryName, item.Name, item.DisplayName);
								break;
						}
					}
				}
			}
		}
	}
}
