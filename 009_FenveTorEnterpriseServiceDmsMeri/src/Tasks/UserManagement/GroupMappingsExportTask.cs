/*
 * Exports the cached AD group mappings to a zip archive at the requested path. ExecuteCore first
 * prepares the destination by creating its folder and removing any old file, then loads the cached
 * groups through ADCacheBuildTask and keeps only those with at least one target group. It
 * serializes them into a scratch folder under the temp directory and zips that single file into
 * the destination. The scratch folder is deleted whatever happens, and a zip failure is reported,
 * logged, recorded as a failed output and rethrown.
 */
namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement
{
    using System;
    using System.IO;
    using System.Text;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.Dms;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
    using FenveTor.EnterpriseService.Common.Supports;
    using FenveTor.EnterpriseService.Data.Security;
    using FenveTor.EnterpriseService.Data;

    using FenveTor.EnterpriseService.ServerUtility.Persistance;
    using FenveTor.EnterpriseService.TaskManagement.Tasks;
    using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
    using FenveTor.MeridianToExplorer.Meridian;
    using FenveTor.EnterpriseService.Data.UserPreferences;
    using FenveTor.EnterpriseService.Common;


    /// <summary>
    /// Represents a IDMWebService_Task for the GroupMappings Export 
    /// </summary>
    [TaskDefinition("ES.DaldeVik.GroupMappingsExportTask", typeof(GroupMappingsTaskInput))]
    public sealed class GroupMappingsExportTask : TaskBase
    {
        /// <summary>
        /// Executes a IDMWebService_Task
        /// </summary>
        /// <param name="context">The context</param>
        protected override void ExecuteCore(ExecutionContext context)
        {
            // The payload is cast directly, so a payload of another type throws
            // InvalidCastException before any file is touched.
            var input = (GroupMappingsTaskInput)context.InputPayload;
            var output = new GroupMappingsTaskOutput();


            var directory = Path.GetDirectoryName(input.Path);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory); // create the directory if it is does not exist
            }
            // An existing file is deleted so nothing from an earlier export remains at the path
            // the archive is written to.
            if (File.Exists(input.Path))
            {
                File.Delete(input.Path);
            }

            context.Progress.ReportProgress(0, "Retrieving AD group mappings to export...");

            StringBuilder logBuilder = new StringBuilder();
            logBuilder.AppendLine(string.Format("Exported AD group mappings to {0}", input.Path));
            logBuilder.AppendLine("");

            context.Progress.ReportProgress(25, "Exporting AD group mappings...");
            List<UserGroupMapStorageItem> groups = Dms.Meridian.Tasks.UserManagement.ADCacheBuildTask.LoadCachedGroups();

            Collection<UserGroupMap> groupsToExport = new Collection<UserGroupMap>();
            // Mappings whose TargetGroup is null or empty are left out, so a cache of 10 groups
            // with 3 mapped writes just those 3.
            foreach (UserGroupMapStorageItem group in groups)
            {                
                if (group.TargetGroup != null && group.TargetGroup.Count() > 0)
                {
                    groupsToExport.Add(
                        new UserGroupMap() { SourceGroup = group.SourceGroup,
                            TargetGroup = group.TargetGroup });
                }
            }

            context.Progress.ReportProgress(90, "Saving...");
            
            string exportPath = input.Path;
            // The scratch folder has a fixed name, so it is wiped and recreated on every run to
            // drop leftovers from an earlier export.
            string tempRootDir = Path.Combine(CommonUtilities.GetTempDirectory(), "GROUPMAPPINGSEXPORT");

            if (Directory.Exists(tempRootDir))
            {
                Directory.Delete(tempRootDir, true);
            }

            Directory.CreateDirectory(tempRootDir);

            // The file takes the name UserGroupMap.FileNameToSerialize, which is the name the
            // import task reads after extracting.
            string tempZipFile = Path.Combine(tempRootDir, UserGroupMap.FileNameToSerialize);
            CommonUtilities.SerializeToFile<Collection<UserGroupMap>>(groupsToExport,
                tempZipFile);

            try
            {
                using (var zip = new Ionic.Zip.ZipFile(exportPath))
                {
                    // The file is added at the archive root ("."), so extracting the archive puts
                    // it directly in the target folder.
                    zip.AddFile(tempZipFile, ".");
                    zip.Save();
                }

                // Success is set only after Save returns, and is reversed if the archive cannot be
                // found on disk afterwards.
                output.Succeeded = true;

                //verify the file exist..
                if (!File.Exists(exportPath))
                {
                    output.Succeeded = false;
                }
            }
            catch (Exception ex)
            {
                context.Progress.ReportMessage(string.Format("Failed to export AD group mappings. ERROR: {0}", ex.Message));
                // The failure payload is set before rethrowing, so the caller sees Succeeded =
                // false even though the exception propagates.
                context.OutputPayload = new GroupMappingsTaskOutput()
                {
                    Succeeded = false
                };
                this.WriteErrorToEvenLog(ex);

                throw;
            }
            finally
            {
                // Cleanup errors are swallowed so they cannot hide the original exception or fail
                // an export that already finished.
                try
                {
                    if (Directory.Exists(tempRootDir))
                    {
                        Directory.Delete(tempRootDir, true);
                    }
                }
                catch { }
            }

            context.Progress.ReportProgress(100, string.Format("AD group mappings exported to: {0}", input.Path));
            // Reached only when no exception was thrown; output may still carry Succeeded = false
            // from the existence check.
            context.OutputPayload = output;
        }
    }
}
