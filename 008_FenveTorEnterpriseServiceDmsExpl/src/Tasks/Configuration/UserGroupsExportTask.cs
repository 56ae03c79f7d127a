/*
 * Exports all user groups, with their member user names and sub-group names, into a zip package at
 * the requested path. ExecuteCore prepares the target folder, removes any existing file and reads
 * the groups. For each group, it reads the users and sub-groups through the security data access
 * object. It then serializes the resulting definition into a temporary folder and zips that one
 * file. The three lookup helpers log and swallow database errors and return empty collections, so
 * a failed lookup yields missing data rather than a failed task; only a failure while writing the
 * package fails it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.Afx.Extensions.IO;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration
{
    [TaskDefinition("ES.DaldeVik.UserGroupsExportTask", typeof(UserGroupsTaskInput))]
    public sealed class UserGroupsExportTask : TaskBase
    {
        protected override void ExecuteCore(TaskManagement.Tasks.ExecutionContext context)
        {
            context.Progress.ReportProgress(0, "Retrieving user groups to export...");
            var input = (UserGroupsTaskInput)context.InputPayload;
            var output = new UserGroupsTaskOutput();
            // confirm directory for writing existence
            var directoryForWriting = Path.GetDirectoryName(input.Path);

            // Creates the parent folder of the output file when it is absent.
            if (!Directory.Exists(directoryForWriting))
                Directory.CreateDirectory(Path.GetDirectoryName(input.Path));

            // Any previous file at the path is removed before the zip is opened, so the package is
            // built from no earlier file.
            if (File.Exists(input.Path))
                File.Delete(input.Path);

            var details = new StringBuilder();
            details.AppendLine($"Exported user groups to {input.Path}");
            details.AppendLine("");

            context.Progress.ReportProgress(5, "Exporting user groups...");

            var definition = new ESUserGroupsDefinition();

            // Each group's BCID keys the user and sub-group lookups; only the names go into the
            // package.
            foreach (var group in GetUserGroups(details).Items)
            {
                // add information
                var item = new ESUserGroup(group);
                item.UserNames.AddRange(GetUsersForGroup(group.BCID).Items.Select(p => p.Name));
                item.SubGroupNames.AddRange(GetSubGroupsForGroup(group.BCID).Select(p => p.Name));

                // add the group to the package
                definition.Groups.Add(item);
            }

            context.Progress.ReportProgress(90, "Saving...");

            var vFilePath = input.Path;
            // A fixed temp subfolder is emptied and recreated so the serialized definition is the
            // only file staged there.
            var vExtractionDirectory = Path.Combine(CommonUtilities.GetTempDirectory(), "EXPORTUSERGROUPS");
            if(Directory.Exists(vExtractionDirectory))
                Directory.Delete(vExtractionDirectory, true);
            Directory.CreateDirectory(vExtractionDirectory);
            var vUserGroupDefinitionFile = Path.Combine(vExtractionDirectory, ESUserGroupsDefinition.FileNameToSerialize);

            // write package to file
            try
            {
                using (var vUserGroupPackageFile = new Ionic.Zip.ZipFile(vFilePath))
                {
                    CommonUtilities.SerializeToFile(definition, vUserGroupDefinitionFile);
                    // The definition file is stored under the archive path ".", where the import
                    // task looks for FileNameToSerialize after extraction.
                    vUserGroupPackageFile.AddFile(vUserGroupDefinitionFile, ".");
                    vUserGroupPackageFile.Save();
                }

                output.Succeeded = true;

                // A Save that returns without error does not settle the result; the export counts
                // as successful only if the file exists afterwards.
                if (!File.Exists(vFilePath))
                    output.Succeeded = false;
            }
            catch (Exception exception)
            {
                context.Progress.ReportMessage($"Failed to export user groups. ERROR: {exception.Message}");

                context.OutputPayload = new UserGroupsTaskOutput
                {
                    Succeeded = false
                };
                WriteErrorToEvenLog(exception);
                throw;
            }
            finally
            {
                // Errors while deleting the temp folder are ignored so they cannot replace the
                // export result or the rethrown exception.
                try
                {
                    if (Directory.Exists(vExtractionDirectory))
                        Directory.Delete(vExtractionDirectory, true);
                }
                catch
                {
                    // delete the temporary items
                }
            }

            context.Progress.ReportProgress(100, $"User groups exported to: {input.Path}");
            context.OutputPayload = output;
        }

       
        /// <summary>
        /// Requests every group in one page (offset 0, size int.MaxValue, null third argument). On
        /// error it logs and returns an empty collection, so the export then writes a package with
        /// no groups.
        /// </summary>
        EnterpriseUserGroupCollection GetUserGroups(StringBuilder details)
        {
            var groups = new EnterpriseUserGroupCollection();
            try
            {
                groups =
                    PersistanceHelper.GetDao<DbSecurityDao>()
                        .GetGroups(0, int.MaxValue, null);
            }
            catch (Exception exception)
            {
                LogFacade.WriteError($"Failed to retrieve user groups. ERROR: {exception.Message}", LogCategory.Error);
            }

            return groups;
        }

        /// <summary>
        /// On error, logs the group ID and returns an empty list, leaving that group's sub-group
        /// names empty in the package.
        /// </summary>
        List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            var groups = new List<EnterpriseUserGroup>();
            try
            {
                groups = PersistanceHelper.GetDao<DbSecurityDao>().GetSubGroupsForGroup(groupID);
            }
            catch (Exception exception)
            {
                LogFacade.WriteError($"Failed to retrieve subgroups for group {groupID}. ERROR: {exception.Message}", LogCategory.Error);
            }

            return groups;
        }

        /// <summary>
        /// Returns all users of the group in one page, or an empty collection after logging a
        /// failure, so that group's user names stay empty.
        /// </summary>
        EnterpriseUserCollection GetUsersForGroup(int groupID)
        {
            var users = new EnterpriseUserCollection();
            try
            {
                users =
                    PersistanceHelper.GetDao<DbSecurityDao>()
                        .GetUsersForGroup(groupID, 0, int.MaxValue, null);
            }
            catch (Exception exception)
            {
                LogFacade.WriteError($"Failed to retrieve users for group {groupID}. ERROR: {exception.Message}", LogCategory.Error);
            }

            return users;
        }
    }
}
