/*
 * Imports AD group mappings from a zip produced by the export task and merges them into the cached
 * group mappings. ExecuteCore gets the archive either from a stored user setting, when ImportKey
 * is set, or from the given path. It checks that every entry stays inside a scratch folder under
 * the temp directory, extracts the archive, deserializes the mapping collection and hands it to
 * ImportGroupMappingsImpl. That method keeps only mappings whose source group is already cached,
 * creates their target groups through DbSecurityDao and writes the accepted mappings back via
 * ADCacheBuildTask.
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
    using FenveTor.MeridianProxy;
    using FenveTor.EnterpriseService.Data.Security;
    using FenveTor.EnterpriseService.Data;


    using FenveTor.EnterpriseService.TaskManagement.Tasks;
    using FenveTor.EnterpriseService.ServerUtility.Persistance;
    using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

    using FenveTor.MeridianToExplorer.Meridian;
    using FenveTor.EnterpriseService.Data.UserPreferences;


    /// <summary>
    /// Represents a IDMWebService_Task for the GroupMappings Import 
    /// </summary>
    [TaskDefinition("ES.DaldeVik.GroupMappingsImportTask", typeof(GroupMappingsTaskInput))]
    public sealed class GroupMappingsImportTask: TaskBase
    {
        /// <summary>
        /// Executes a IDMWebService_Task
        /// </summary>
        /// <param name="context">The context</param>
        protected override void ExecuteCore(ExecutionContext context)
        {
            context.Progress.ReportProgress(0, "Starting AD groups mapping import...");

            var input = (GroupMappingsTaskInput)context.InputPayload;
            var output = new GroupMappingsTaskOutput();

            StringBuilder logBuilder = new StringBuilder();
            string importPath = string.Empty;
            // The scratch folder has a fixed name, so it is deleted and recreated first to keep
            // files from an earlier run out of this import.
            string extractTo = Path.Combine(CommonUtilities.GetTempDirectory(), "UNPACKED");

            if (Directory.Exists(extractTo))
            {
                Directory.Delete(extractTo, true);
            }

            Directory.CreateDirectory(extractTo);

            // A non-empty ImportKey takes precedence over Path, and Path is then used only in the
            // failure message.
            if (!string.IsNullOrEmpty(input.ImportKey))
            {
                //importing from the DB
                importPath = Path.Combine(CommonUtilities.GetTempDirectory(), "GroupMappings_Import.zip");

                // An old temp archive is removed so that a failed write below cannot leave stale
                // data that would then be imported.
                if (File.Exists(importPath))
                {
                    File.Delete(importPath);
                }

                //save the value to a file
                try
                {
                    // Any failure to write the setting is swallowed and the partial file deleted,
                    // so the existence check below turns that failure into a
                    // FileNotFoundException.
                    DbUserPreferencesDao userPrefsDao = PersistanceHelper.GetDao<DbUserPreferencesDao>();
                    userPrefsDao.WriteUserSettingToFile(input.ImportKey, input.RequestedByUserID, importPath, true);
                }
                catch (Exception)
                {
                    //ignore the error and check if file exist..

                    if (File.Exists(importPath))
                        File.Delete(importPath);
                }

            }
            else
            {
                importPath = input.Path;
            }

            // A missing file ends the task here, before the try block, so no failure payload or
            // event-log entry is produced for it.
            if (!File.Exists(importPath))
            {
                throw new FileNotFoundException(importPath);
            }

            try
            { 
                context.Progress.ReportProgress(5, "Extracting AD groups mapping...");

                Collection<UserGroupMap> groups;

                using (var zip = new Ionic.Zip.ZipFile(importPath))
                {
                    // The root gets a trailing separator so the prefix test below cannot match a
                    // sibling folder whose name merely begins with the same text, such as
                    // UNPACKED2.
                    string extractRoot = Path.GetFullPath(extractTo);
                    if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        extractRoot += Path.DirectorySeparatorChar;
                    }

                    // Every entry is checked before anything is extracted, so an archive with one
                    // entry resolving outside the folder, through ..\ segments or an absolute
                    // path, is rejected whole with InvalidDataException.
                    foreach (var entry in zip.Entries)
                    {
                        string entryTarget = Path.GetFullPath(Path.Combine(extractRoot, entry.FileName));
                        if (!entryTarget.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidDataException(string.Format("Archive entry '{0}' is outside of the extraction folder.", entry.FileName));
                        }
                    }

                    zip.ExtractAll(extractTo);
                }

                // Only the file named UserGroupMap.FileNameToSerialize is read; any other
                // extracted entries are discarded with the folder.
                groups = CommonUtilities.DeserializeFromFile<Collection<UserGroupMap>>(Path.Combine(extractTo, UserGroupMap.FileNameToSerialize));
                this.ImportGroupMappingsImpl(groups, logBuilder, context);

            }
            catch (Exception e)
            {
                context.Progress.ReportMessage(string.Format("Failed to import AD groups mapping from {0}. ERROR : {1}", input.Path, e.Message));
                // The failure payload is set before rethrowing so callers see Succeeded = false
                // alongside the exception.
                context.OutputPayload = new GroupMappingsTaskOutput()
                {
                    Succeeded = false
                };
                this.WriteErrorToEvenLog(e);

                throw;
            }
            finally
            {
                // Cleanup failures are swallowed so they do not replace the original exception.
                try
                {
                    if (Directory.Exists(extractTo))
                    {
                        Directory.Delete(extractTo, true);
                    }
                }
                catch { }
            }

            context.Progress.ReportProgress(100, string.Format("AD groups mapping imported"));

            output.Succeeded = true;
            context.OutputPayload = output;
        }
        
        /// <summary>
        /// Returns the accepted mappings as storage items, each carrying the BCID of the cached
        /// group it matched.
        /// </summary>
        private List<UserGroupMapStorageItem> ImportGroupMappingsImpl(Collection<UserGroupMap> mappings, StringBuilder details, ExecutionContext context)
        {
            context.Progress.ReportProgress(11, "Importing groups mapping...");

            DbSecurityDao dao = PersistanceHelper.GetDao<DbSecurityDao>();
            List<UserGroupMapStorageItem> importResults = new List<UserGroupMapStorageItem>();
            // The cache is loaded once, and each incoming mapping is compared against it by
            // SourceGroup, ignoring case, using only the first match.
            List<UserGroupMapStorageItem> existings = Dms.Meridian.Tasks.UserManagement.ADCacheBuildTask.LoadCachedGroups();

            foreach (UserGroupMap d in mappings)
            {
                // Mappings without targets are skipped, and so is any mapping whose source group
                // has no cached match, since the inner loop then adds nothing.
                if (d.TargetGroup == null)
                    continue;

                foreach(UserGroupMapStorageItem e in existings)
                {
                    if (e.SourceGroup.Equals(d.SourceGroup, StringComparison.OrdinalIgnoreCase))
                    {
                        //make sure that all targets exists, for each matching mappings...
                        List<string> targets = new List<string>();
                        foreach(var target in d.TargetGroup)
                        {
                            if (string.IsNullOrWhiteSpace(target))
                                continue;

                            // Each non-blank target is imported as a user group and kept only when
                            // ImportUserGroup returns zero or more: for targets ["A", " ", "B"]
                            // where B returns -1, only ["A"] survives.
                            if (dao.ImportUserGroup(target, target, string.Empty) >= 0)
                            {
                                targets.Add(target);
                            }
                        }
                        // If no target survived, the break leaves this mapping out of the results
                        // entirely.
                        if (targets.Count() <= 0)
                            break;//nothing to do...

                        // The incoming list is cleared and replaced by the filtered list, so the
                        // mapping object passed in now holds only the accepted targets.
                        d.TargetGroup.Clear();
                        d.TargetGroup = targets;

                        //we found a matching one.. fix it
                        UserGroupMapStorageItem newGroup = new UserGroupMapStorageItem() { BCID = e.BCID, SourceGroup = d.SourceGroup, TargetGroup = d.TargetGroup };
                        importResults.Add(newGroup);
                        break;
                    }
                }
            }

            // The cache is rewritten only when at least one mapping was accepted.
            if (importResults.Count() > 0)
            {
                //and re write the cache file..
                FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement.ADCacheBuildTask
                    .UpdateADUserGroupCacheItem(importResults.ToArray());
            }

            return importResults;
        }

    }

}
