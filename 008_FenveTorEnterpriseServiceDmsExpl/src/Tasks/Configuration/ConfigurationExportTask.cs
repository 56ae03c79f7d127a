/*
 * Collects one repository's custom metadata definitions, security setup and saved filters through
 * the explorer configuration and security services, then packs them into a zip file at the
 * requested path. ExecuteCore drives the work, passing a single StringBuilder to each
 * Get*Configuration method in turn, and each appends a counted summary section that later becomes
 * Details.txt. The security helpers fetch user categories and roles once and use them to turn
 * stored IDs into names, so the export carries names rather than IDs. Each of the three
 * configurations is written as XML into a per-run temp folder, zipped, and the folder is then
 * removed. RunInProcess offers a way to run the same task synchronously without a queued task
 * input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using Ionic.Zip;
using System.IO;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.Explorer.Common.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;


namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration
{
    /// <summary>
    /// Registers the task under this key with RepositoryConfigurationTaskInput as its input type,
    /// which is why ExecuteCore can cast InputPayload to that type without a check.
    /// </summary>
    [TaskDefinition("ES.DaldeVik.ConfigurationExportTask", typeof(RepositoryConfigurationTaskInput))]
    public sealed class ConfigurationExportTask : TaskBase
    {
        /// <summary>
        /// Reports progress at 0, 5, 90 and 100 percent. The header, then the metadata, security
        /// and filter sections are appended to details in that order, so Details.txt lists them the
        /// same way. All data is gathered before the temp folder is created, so a fetch failure
        /// throws before any temp files exist.
        /// </summary>
        protected override void ExecuteCore(TaskManagement.Tasks.ExecutionContext context)
        {
            context.Progress.ReportProgress(0, "Configuring export...");

            RepositoryConfigurationTaskInput input = (RepositoryConfigurationTaskInput)context.InputPayload;
            
            RepositoryConfigurationTaskOutput output = new RepositoryConfigurationTaskOutput();

            // The requesting user is looked up only so their name can go into the header of
            // Details.txt.
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(input.RequestedByUserID);
            // Creates the target's parent folder so that saving the zip cannot fail on a missing
            // directory.
            if (!Directory.Exists(Path.GetDirectoryName(input.Path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(input.Path));
            }

            // An old archive at the target path is removed so that the ZipFile opened below starts
            // empty rather than from the earlier file's entries.
            if (File.Exists(input.Path))
            {
                File.Delete(input.Path);
            }

            context.Progress.ReportProgress(5, "Exporting...");

            StringBuilder details = new StringBuilder();
            details.AppendLine($"Exported from repository: {input.RepositoryName}");
            details.AppendLine($"Exported by {user.Name} on {DateTime.Now}");
            details.AppendLine("");

            // These three calls share details and each appends its own section, so their order
            // sets the section order in the summary text.
            var metadata = GetMetaDataConfiguration(input.RepositoryName,details);
            var security = GetSecurityConfiguration(input.RepositoryName, details);
            var filters = GetFilterConfiguration(input.RepositoryName, details);

            context.Progress.ReportProgress(90, "Saving...");
            var zipname = input.Path;
            // Each run gets its own temp folder, so exports running at once do not share files.
            // Any existing folder of that name is wiped before writing.
            var tempDir = Path.Combine(CommonUtilities.GetTempDirectory(), "EXPORTCONFIG_" + Guid.NewGuid().ToString("N"));
            if (Directory.Exists(tempDir))
            {
                Directory.Delete(tempDir,true);
            }
            Directory.CreateDirectory(tempDir);
            var metadataname = Path.Combine(tempDir, "MetaDataConfiguration.xml");
            var securityname = Path.Combine(tempDir, "SecurityConfiguration.xml");
            var filtersname = Path.Combine(tempDir, "FilterConfiguration.xml");
            var detailsname = Path.Combine(tempDir, "Details.txt");
            try
            {
                // Each XML file and the summary are first written into the temp folder, then added
                // with "." as the archive directory so all four entries sit at the root of the
                // zip; Save writes the archive to zipname.
                using (ZipFile zip = new ZipFile(zipname))
                {
                    
                    CommonUtilities.SerializeToFile(metadata,metadataname);
                    CommonUtilities.SerializeToFile(security, securityname);
                    CommonUtilities.SerializeToFile(filters, filtersname);

                    File.WriteAllText(detailsname, details.ToString());
                    

                    zip.AddFile(metadataname, ".");
                    zip.AddFile(securityname, ".");
                    zip.AddFile(filtersname, ".");
                    zip.AddFile(detailsname, ".");
                    zip.Save();
                }

                if (!File.Exists(zipname))
                    output.Succeeded = false;
            }
            catch (Exception ex)
            {
                // A failure while writing or zipping is reported, recorded in OutputPayload as
                // unsuccessful and logged, then rethrown so the caller still sees the exception;
                // the finally block still removes the temp folder.
                context.Progress.ReportMessage(
                    $"Failed to export configuration for {input.RepositoryName}. ERROR : {ex.Message}");
                context.OutputPayload = new RepositoryConfigurationTaskOutput()
                {
                    Succeeded = false
                };
                WriteErrorToEvenLog(ex);
                throw;
            }
            finally
            {
                output.Succeeded = false;
                // Errors while deleting the temp folder are swallowed so they cannot hide the
                // original exception or fail an export that has already been saved.
                try
                {
                    if (Directory.Exists(tempDir))
                    {
                        Directory.Delete(tempDir,true);
                    }
                }
                catch
                {
                }
                
            }

            context.Progress.ReportProgress(100, $"Configuration exported to: {input.Path}");

            // This point is reached only when no exception left the try block, so the output is
            // marked successful and then published as the task's payload.
            output.Succeeded = true;

            context.OutputPayload = output;

        }

        /// <summary>
        /// Builds the task input from plain arguments and runs the task in the current process
        /// through TaskExecution.RunInProcessTasks, with UseSurrogateProcess off and an empty
        /// ImportKey.
        /// </summary>
        public static void RunInProcess(string zipFile, string repositoryName, string description="Export configuration", int requestedByUserId = -1)
        {
            // With the default of -1, or any negative ID, the export is attributed to a user named
            // "Unknown", which is created if it does not exist yet, and that user's BCID is used.
            if (requestedByUserId < 0)
            {
                requestedByUserId = PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExistsByName("Unknown").BCID;
            }

            var task = new ConfigurationExportTask();
            var there = new CustomExecutionContext(new RepositoryConfigurationTaskInput()
            {
                RepositoryName = repositoryName,
                ImportKey = string.Empty,
                Path = zipFile,
                Description = description,
                RequestedByUserID = requestedByUserId,
                UseSurrogateProcess = false
            });

            TaskExecution.RunInProcessTasks(task, there);
        }

        private MetaDataConfiguration GetMetaDataConfiguration(string repositoryName, StringBuilder details)
        {
            MetaDataConfiguration config = new MetaDataConfiguration();
            // Property definitions are cloned and then narrowed to PropertyType.Custom, so
            // built-in properties are left out. For example, ten document property definitions of
            // which three are custom give three exported entries and a count of 3 in the summary.
            config.DocumentProperties = ExplorerServerHelper.ConfigurationService.GetAllDocumentPropertyDefinitions(repositoryName).Clone();
            config.ObjectTagProperties = ExplorerServerHelper.ConfigurationService.GetAllObjectTagPropertyDefinitions(repositoryName).Clone();
            config.ProjectProperties = ExplorerServerHelper.ConfigurationService.GetAllAreaPropertyDefinitions(repositoryName).Clone();

            config.DocumentProperties = config.DocumentProperties.Where(p => p.PropertyType == PropertyType.Custom).ToList();
            config.ObjectTagProperties = config.ObjectTagProperties.Where(p => p.PropertyType == PropertyType.Custom).ToList();
            config.ProjectProperties =  config.ProjectProperties.Where(p => p.PropertyType == PropertyType.Custom).ToList();

            // Types and reference types are taken exactly as the service returns them, with no
            // filtering.
            config.DocumentTypes = ExplorerServerHelper.ConfigurationService.GetAllDocumentTypes(repositoryName);
            config.ObjectTagTypes = ExplorerServerHelper.ConfigurationService.GetAllObjectTagTypes(repositoryName);
            config.ProjectTypes = ExplorerServerHelper.ConfigurationService.GetAllProjectTypes(repositoryName);

            config.DocumentReferenceTypes = ExplorerServerHelper.ConfigurationService.GetAllDocumentReferenceTypes(repositoryName);
            config.ObjectTagReferenceTypes = ExplorerServerHelper.ConfigurationService.GetAllObjectTagReferenceTypes(repositoryName);
            
            details.AppendLine("Metadata configuration");
            details.AppendLine("");
           
            details.AppendLine($"- {config.DocumentProperties.Count} Document properties");
            details.AppendLine($"- {config.ObjectTagProperties.Count} Tag properties");
            details.AppendLine($"- {config.ProjectProperties.Count} Project properties");

            details.AppendLine($"- {config.DocumentTypes.Count} Document types");
            details.AppendLine($"- {config.ObjectTagTypes.Count} Tag types");
            details.AppendLine($"- {config.ProjectTypes.Count} Project types");
            
            details.AppendLine($"- {config.DocumentReferenceTypes.Count} Document reference types");
            details.AppendLine($"- {config.ObjectTagReferenceTypes.Count} Tag reference types");
            details.AppendLine("");


            return config;
        }

        private SecurityConfiguration GetSecurityConfiguration(string repositoryName, StringBuilder details)
        {
            SecurityConfiguration config  = new SecurityConfiguration();
            var areas = ExplorerServerHelper.ConfigurationService.GetAllSecurityAreas(repositoryName);
            var userRoles = ExplorerServerHelper.SecurityService.GetAllUserCategories(repositoryName);
            var permissionLevels = ExplorerServerHelper.SecurityService.GetRoles(repositoryName);

            // Security is exported only when the repository has exactly one security area. With
            // none or several, the summary gets a notice line and an empty SecurityConfiguration
            // is returned, although the three lists above have already been fetched.
            if (areas.Items.Count != 1)
            {
                details.AppendLine("No security configuration available");
                details.AppendLine("");
                return config;
            }

            // The ID of that single area scopes the membership, hierarchy levels, hierarchy nodes
            // and project profiles fetched below.
            var security = areas.Items[0].ID;
            // GetAllUserCategories and GetRoles fetch their data again and keep only names and
            // descriptions for export. The raw userRoles and permissionLevels lists are kept
            // separately, because the helpers below need their IDs to resolve references into
            // names.
            config.GlobalPermissions = GetGlobalPermissions(repositoryName);
            config.UserRoles = GetAllUserCategories(repositoryName);
            config.PermissionLevels = GetRoles(repositoryName);
            config.Membership = GetMembership(repositoryName,details,config,userRoles,security);
            // Only the names of the hierarchy levels are exported, in the order the service
            // returns them.
            config.DocumentHierarchyLevels = ExplorerServerHelper.SecurityService.GetSecurityPropertyLevels(repositoryName, BusinessObjectCategory.Document, security).Select(p => p.Name).ToList();
            config.ObjectTagHierarchyLevels = ExplorerServerHelper.SecurityService.GetSecurityPropertyLevels(repositoryName, BusinessObjectCategory.Tag, security).Select(p => p.Name).ToList();
            config.DocumentHierarchyNodes = GetHierarchyNodeProfiles(repositoryName, BusinessObjectCategory.Document, userRoles, permissionLevels,security,details);
            config.ObjectTagHierarchyNodes = GetHierarchyNodeProfiles(repositoryName, BusinessObjectCategory.Tag, userRoles, permissionLevels, security, details);
            config.ProjectProfiles = GetProjectProfiles(repositoryName, userRoles, permissionLevels, security);



            details.AppendLine("Security configuration");
            details.AppendLine("");
            details.AppendLine($"- {config.GlobalPermissions.Count} Global Assignments");
            details.AppendLine($"- {config.UserRoles.Count} User Roles");
            details.AppendLine($"- {config.PermissionLevels.Count} Permission Levels");
            details.AppendLine($"- {config.DocumentHierarchyLevels.Count} Document Hierarchy Levels");
            details.AppendLine($"- {config.ObjectTagHierarchyLevels.Count} Tag Hierarchy Levels");
            details.AppendLine($"- {config.DocumentHierarchyNodes.Count} Document Hierarchy Nodes");
            details.AppendLine($"- {config.ObjectTagHierarchyNodes.Count} Tag Hierarchy Nodes");
            details.AppendLine($"- {config.ProjectProfiles.Count} Project Profiles");

            details.AppendLine("");

            return config;
        }

        /// <summary>
        /// Turns each area profile entry into a name pair by matching its category ID against
        /// userRoles and its role ID against permissionLevels. An entry is dropped without notice
        /// when either ID has no match.
        /// </summary>
        private static List<RoleAssignment> GetProjectProfiles(string repositoryName, List<SecUserCategory> userRoles, List<SecRole> permissionLevels, string secAreaID)
        {
            List<RoleAssignment> assignments = new List<RoleAssignment>();

            var definitions =
                ExplorerServerHelper.SecurityService.GetAreaProfile(repositoryName,secAreaID);

            foreach (var pp in definitions)
            {
                var userRole = userRoles.FirstOrDefault(p => p.ID == pp.SecCategoryID);
                var level = permissionLevels.FirstOrDefault(p => p.ID == pp.SecRoleID);

                if (userRole != null && level != null)
                {
                    RoleAssignment assignment = new RoleAssignment(userRole.Name, level.Name);
                    assignments.Add(assignment);
                }
            }


            return assignments;

        }

        /// <summary>
        /// Unlike the other helpers, an assignment whose category ID matches no user role throws
        /// here. Because this runs inside GetSecurityConfiguration, before the try block in
        /// ExecuteCore, the exception leaves the task without that block's reporting. GroupName or
        /// UserName stays null when the assignment has no group or no user.
        /// </summary>
        private List<MembershipAssignment> GetMembership(string repositoryName, StringBuilder details, SecurityConfiguration config, List<SecUserCategory> userRoles, string secAreaID)
        {
            List<MembershipAssignment> memberships = new List<MembershipAssignment>();

            var membership =
                    ExplorerServerHelper.SecurityService.GetUserAssignment(repositoryName, secAreaID);

                foreach (var item in membership)
                {
                    MembershipAssignment assignment = new MembershipAssignment();
                    assignment.GroupName = item.Group != null ? item.Group.Name : null;
                    assignment.UserName = item.User != null ? item.User.Name : null;
                    var role = userRoles.FirstOrDefault(p => p.ID == item.SecCategoryID);
                    if (role != null)
                    {
                        assignment.UserRoleName = role.Name;
                        memberships.Add(assignment);
                    }
                    else
                    {
                        throw new Exception($"User role not found. {item.SecCategoryID}");
                    }

                }
            
            return memberships;
        }

       
        /// <summary>
        /// Only assignments made to a group are exported; assignments with a null Group are
        /// skipped.
        /// </summary>
        private List<GlobalPermissions> GetGlobalPermissions(string repositoryName)
        {
            List<GlobalPermissions> items = new List<GlobalPermissions>();
            var assignments = ExplorerServerHelper.SecurityService.GetGlobalAssignments(repositoryName);
            foreach (var assignment in assignments)
            {
                if (assignment.Group != null)
                {
                    items.Add(new GlobalPermissions(assignment.Group.Name, assignment.Permissions));
                }
            }

            return items;

        }

        /// <summary>
        /// Public and static, so other code can reuse it. It maps each user category to a name and
        /// description, in the order the service returns them.
        /// </summary>
        public static List<UserRole> GetAllUserCategories(string repositoryName)
        {
            List<UserRole> items = new List<UserRole>();
            var userRoles = ExplorerServerHelper.SecurityService.GetAllUserCategories(repositoryName);

            foreach (var role in userRoles)
            {
                UserRole userRole = new UserRole(role.Name, role.Description);
                items.Add(userRole);
            }
            return items;
        }

        /// <summary>
        /// Maps each role to a name, description and permissions, in service order.
        /// </summary>
        public static List<PermissionLevel> GetRoles (string repositoryName)
        {
            List<PermissionLevel> items = new List<PermissionLevel>();
            var permissionLevels = ExplorerServerHelper.SecurityService.GetRoles(repositoryName);
            foreach (var permissionLevel in permissionLevels)
            {
                items.Add(new PermissionLevel(permissionLevel.Name,permissionLevel.Description, permissionLevel.Permissions));
            }

            return items;
        }

        /// <summary>
        /// Produces one descriptor per profile returned for the given category and area. The
        /// descriptor copies the node's level values and the name pairs of the profile's
        /// assignments.
        /// </summary>
        private List<SecurityDescriptor> GetHierarchyNodeProfiles(string repositoryName, BusinessObjectCategory category, List<SecUserCategory> userRoles, List<SecRole> permissionLevels, string secAreaID, StringBuilder details)
        {
            List<SecurityDescriptor> descriptors = new List<SecurityDescriptor>();
            
            var levels = ExplorerServerHelper.SecurityService.GetAllProfiles(repositoryName,category, secAreaID);
            foreach (var level in levels)
            {
                SecurityDescriptor descriptor = new SecurityDescriptor();
                descriptor.LevelValues.AddRange(level.HierarchyNode.LevelValues);

                //remove unused levels
                for (int j = descriptor.LevelValues.Count - 1; j >= 0; j = descriptor.LevelValues.Count - 1)
                {
                    // The loop resets j to the last index after each removal and stops at the
                    // first non-null value from the end, so only trailing nulls are trimmed. For
                    // example, [A, B, null, null] becomes [A, B], [A, null, B] stays unchanged,
                    // and an all-null list becomes empty, which ends the loop when j reaches -1.
                    if (descriptor.LevelValues[j] == null)
                        descriptor.LevelValues.RemoveAt(j);
                    else
                        break;
                }

                
                // Assignments whose category or role ID has no match are skipped. The descriptor
                // is still added when no assignment survives.
                foreach (var assignment in level.Assignments)
                {
                    var userRole = userRoles.FirstOrDefault(p => p.ID == assignment.SecCategoryID);
                    var roleLevel = permissionLevels.FirstOrDefault(p => p.ID == assignment.SecRoleID);

                    if (userRole != null && roleLevel != null)
                    {
                        descriptor.Assignments.Add(new RoleAssignment(userRole.Name,roleLevel.Name));
                    }

                }
                descriptors.Add(descriptor);
            }
            
            return descriptors;
        }

        /// <summary>
        /// Document, tag and area queries are exported exactly as returned, and their counts are
        /// appended as the last section of the summary.
        /// </summary>
        private FilterConfiguration GetFilterConfiguration(string repositoryName, StringBuilder details)
        {
            FilterConfiguration config = new FilterConfiguration();
            config.DocumentFilters = ExplorerServerHelper.ConfigurationService.GetAllDocumentQueries(repositoryName);
            config.ObjectTagFilters = ExplorerServerHelper.ConfigurationService.GetAllObjectTagQueries(repositoryName);
            config.ProjectFilters = ExplorerServerHelper.ConfigurationService.GetAllAreaQueries(repositoryName);

            details.AppendLine("Filter configuration");
            details.AppendLine("");
            details.AppendLine($"- {config.DocumentFilters.Count} Document filters");
            details.AppendLine($"- {config.ObjectTagFilters.Count} Tag filters");
            details.AppendLine($"- {config.ProjectFilters.Count} Project filters");
            details.AppendLine("");

            return config;
        }
    }
}
