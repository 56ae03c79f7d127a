/*
 * Imports user groups and their user memberships from a zip package holding a serialized
 * ESUserGroupsDefinition, the form the export task writes. The package comes either from a stored
 * user setting named by ImportKey, written to a temporary zip, or from a file path. Every entry is
 * checked to stay inside a temporary extraction folder before anything is extracted. The
 * definition is then deserialized, and ImportUserGroups creates each group before adding existing
 * users to all groups that list them. Failures set a failed payload, are logged and rethrown; the
 * extraction folder is removed in both cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration
{
    [TaskDefinition("ES.DaldeVik.UserGroupsImportTask", typeof(UserGroupsTaskInput))]
    public sealed class UserGroupsImportTask : TaskBase
    {
        protected override void ExecuteCore(TaskManagement.Tasks.ExecutionContext context)
        {
            context.Progress.ReportProgress(0, "Starting import...");
            var input = (UserGroupsTaskInput)context.InputPayload;
            var output = new UserGroupsTaskOutput();
            var details = new StringBuilder();
            var vPackageFile = string.Empty;
            // The fixed temp folder is cleared and recreated so files left from an earlier run
            // cannot be read as part of this package.
            var vExtractionDirectory = Path.Combine(CommonUtilities.GetTempDirectory(), "UNPACKED");
            if (Directory.Exists(vExtractionDirectory))
                Directory.Delete(vExtractionDirectory, true);
            Directory.CreateDirectory(vExtractionDirectory);

            var dao = PersistanceHelper.GetDao<Data.Security.DbSecurityDao>();
            var requestedByUser = dao.GetUserByID(input.RequestedByUserID);

            if (!String.IsNullOrEmpty(input.ImportKey))
            {
                vPackageFile = Path.Combine(CommonUtilities.GetTempDirectory(), "UserGroups_Import.zip");

                if (File.Exists(vPackageFile))
                    File.Delete(vPackageFile);

                try
                {
                    // Writes the stored setting named by ImportKey to the temp zip. An error here
                    // is swallowed after any partial file is removed, and then surfaces as the
                    // FileNotFoundException below.
                    ExplorerServerHelper.PreferenceService.WriteUserSettingToFile(input.RequestedByUserID, input.ImportKey,
                        vPackageFile, true);
                }
                catch (Exception)
                {
                    if (File.Exists(vPackageFile))
                        File.Delete(vPackageFile);
                }
            }
            else
            {
                vPackageFile = input.Path;
            }

            // confirm file for reading existence
            if (!File.Exists(vPackageFile))
                throw new FileNotFoundException(vPackageFile);

            try
            {
                context.Progress.ReportProgress(5, "Extracting user groups...");

                using (var vUserGroupPackageFile = new Ionic.Zip.ZipFile(vPackageFile))
                {
                    // All entries are validated before ExtractAll runs, so a single entry that
                    // resolves outside the folder rejects the whole package and nothing is
                    // extracted.
                    foreach (var entry in vUserGroupPackageFile.Entries)
                    {
                        if (!IsInsideDirectory(vExtractionDirectory, entry.FileName))
                            throw new InvalidDataException($"Package entry '{entry.FileName}' points outside the extraction folder.");
                    }

                    vUserGroupPackageFile.ExtractAll(vExtractionDirectory);
                }

                var definition = CommonUtilities.DeserializeFromFile<ESUserGroupsDefinition>(
                    Path.Combine(vExtractionDirectory, ESUserGroupsDefinition.FileNameToSerialize));

                ImportUserGroups(definition, details, context);
            }
            catch (Exception exception)
            {
                context.Progress.ReportMessage($"Failed to import user groups from {input.Path}. ERROR : {exception.Message}");
                context.OutputPayload = new UserGroupsTaskOutput
                {
                    Succeeded = false
                };
                WriteErrorToEvenLog(exception);
                throw;
            }
            finally
            {
                // delete the temporary items
                try
                {
                    if (Directory.Exists(vExtractionDirectory))
                        Directory.Delete(vExtractionDirectory, true);
                }
                catch
                {
                }
            }

            context.Progress.ReportProgress(100, $"User groups imported");

            // Success is set only after extraction, deserialization and import have all finished
            // without an exception.
            output.Succeeded = true;
            context.OutputPayload = output;
        }

        /// <summary>
        /// Resolves both paths to full form with trailing separators trimmed, then accepts the
        /// folder itself or anything beneath it. Appending the separator before StartsWith keeps a
        /// sibling such as C:\Temp\UNPACKED2 from matching C:\Temp\UNPACKED. The comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string entryName)
        {
            var root = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var target = Path.GetFullPath(Path.Combine(root, entryName)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            return target.Equals(root, StringComparison.OrdinalIgnoreCase)
                || target.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private void ImportUserGroups(ESUserGroupsDefinition userGroupsDef, StringBuilder details, TaskManagement.Tasks.ExecutionContext context)
        {
            context.Progress.ReportProgress(11, "Importing user groups...");
            var dao = PersistanceHelper.GetDao<Data.Security.DbSecurityDao>();

            // Maps each upper-cased user name to the IDs of every imported group that lists it, so
            // each user is looked up and updated once, however many groups contain them.
            var groupUserDictionary = new Dictionary<string, List<int>>();
            foreach (var group in userGroupsDef.Groups)
            {
                var groupID = dao.ImportUserGroup(group.Name, group.DisplayName, group.Description);

                // A group ID of zero or less means no usable group was produced, so that group's
                // members are skipped.
                if (groupID <= 0) continue;

                // loop through users
                foreach (var username in group.UserNames)
                {
                    if (string.IsNullOrWhiteSpace(username)) continue;

                    // Upper-casing merges names that differ only by case; a name listed twice in
                    // one group adds that group ID twice.
                    var searchKey = username.ToUpper();

                    if (!groupUserDictionary.ContainsKey(searchKey))
                        groupUserDictionary.Add(searchKey, new List<int>());

                    groupUserDictionary[searchKey].Add(groupID);
                }
            }

            // update the users groups collection
            if (groupUserDictionary.Keys.Count > 0)
            {
                int ctr = 0;
                var count = groupUserDictionary.Keys.Count;

                foreach (var key in groupUserDictionary.Keys)
                {
                    // The lookup uses the upper-cased key; users that are not found are skipped
                    // without error.
                    var user = dao.GetUserByName(key);

                    if (user != null)
                    {
                        var ky = key.ToUpper();

                        // get user group collection
                        var groups = groupUserDictionary[ky];

                        // All of the user's collected group IDs are added in a single call.
                        dao.AddUserToUserGroups(user.BCID, groups);
                    }

                    //report progress every 5 percent
                    var index = Convert.ToInt32(Math.Min(99, (20 + (ctr++) * (80.0 / count))));

                    // Progress runs from 20 toward 99 across users, is rounded by Convert.ToInt32
                    // and is reported only on multiples of 5. With 4 users the values are 20, 40,
                    // 60 and 80, all reported; with 3 they are 20, 47 and 73, and only 20 is
                    // reported.
                    if (index % 5 == 0)
                        context.Progress.ReportProgress(index, "Importing group membership...");
                }
            }
        }
    }
}
