/*
 * Builds and maintains two XML cache files in an ADDataCache folder under the application data
 * path. One maps directory group names to target groups and the other maps directory user
 * attributes to target user fields. A run fetches the groups and builds the field list from a
 * fixed table. For each section it carries target mappings over from the previous cache file if
 * that file has any mapped entries, and otherwise from the maps in the task input, then gives
 * every entry a sequential BCID. The static helpers later read the files, report when the group
 * cache was built, or rewrite the targets of entries found by BCID, and DebugLogger tags each
 * message before passing it to BCEvents.Log.
 */
namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;

    using FenveTor.Afx.Extensions.AppConfiguration;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;    
    using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
    using FenveTor.EnterpriseService.TaskManagement.Tasks;
    using FenveTor.Supports;

    /// <summary>
    /// Declares ADCacheBuildInput as the payload type, and ExecuteCore casts InputPayload to that
    /// type.
    /// </summary>
    [TaskDefinitionAttribute("ES.BCMeridian.ADCacheBuildTask", typeof(ADCacheBuildInput))]
    public sealed class ADCacheBuildTask : TaskBase
    {
        /// <summary>
        /// The build and all static readers and updaters get the path here, so they agree on the
        /// location: DataPath combined with ADDataCache\ADGroupsCache.xml, written with a literal
        /// backslash separator.
        /// </summary>
        public static string GetADGroupsCachedFilePath()
        {
            return Path.Combine(AppConfigManager.DataPath, string.Format(@"ADDataCache\{0}", "ADGroupsCache.xml"));
        }

        /// <summary>
        /// Same folder as the group cache, with only the file name differing.
        /// </summary>
        public static string GetADUserFieldsCachedFilePath()
        {
            return Path.Combine(AppConfigManager.DataPath, string.Format(@"ADDataCache\{0}", "ADUserFieldsCache.xml"));
        }
        
        protected override void ExecuteCore(ExecutionContext context)
        {
            // A payload of another type makes this cast throw InvalidCastException, while a null
            // payload passes the cast and fails when ActiveDirectory is read.
            var input = (ADCacheBuildInput)context.InputPayload;

            MicrosoftDirectorySpecification activeDirectory = input.ActiveDirectory;
            Collection<UserGroupMap> userGroupMaps = input.UserGroups;
            Collection<UserFieldMap> userFieldMaps = input.UserFields;
            
            // The completion message is reported only if both sections finish, because each
            // section rethrows its failure.
            this.ExecuteCore(context, activeDirectory, userGroupMaps, userFieldMaps);
            context.Progress.ReportMessage("Processing completed");
        }

        /// <summary>
        /// Joins the entries and adds the delimiter only once some text has built up. So ["A", "B"]
        /// gives "A |B", leading empty entries add no delimiter, and a null list, an empty list or
        /// a list of only empty strings gives "".
        /// </summary>
        internal string ListToString(List<string> list, string delimiter = " |")
        {
            string tmpStr = "";
            if (list != null && list.Count > 0)
            {
                foreach (var str in list)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        tmpStr += delimiter;
                    }
                    tmpStr += str;
                }
            }
            return tmpStr;
        }

        /// <summary>
        /// Groups are processed before fields. An exception in the group section is logged and
        /// rethrown, so the field cache is not rebuilt in that run.
        /// </summary>
        private void ExecuteCore(ExecutionContext context, MicrosoftDirectorySpecification activeDirectory, Collection<UserGroupMap> userGroupMaps, Collection<UserFieldMap> userFieldMaps)
        {
            #region Process AD Groups
            // user groups complete file path
            string completeFilePath = GetADGroupsCachedFilePath();

            string ExecutionStep = "Fetching AD groups ...";
            try
            {    
                // Progress is reported at 10, 60 and 90 on every run, and at 50 and 80 only when
                // an earlier cache file exists to be read.
                context.Progress.ReportProgress(10, ExecutionStep);
                Collection<EnterpriseUserGroup> msGroups = ServicesFacade.GetMicrosoftUserGroups(activeDirectory);

                #region preserving mapping user groups
                List<UserGroupMapStorageItem> cachedGroupList = new List<UserGroupMapStorageItem>();
                if (File.Exists(completeFilePath))
                {
                    context.Progress.ReportProgress(50, "Preserving mappings groups ...");

                    ADUserGroupsCache cachedGroupCache = SerializationHelper.XmlDeserialize<ADUserGroupsCache>(File.ReadAllText(completeFilePath));

                    // Only entries that already carry a TargetGroup are kept for carry-over. If
                    // none do, cachedGroupList stays empty and the input maps are used instead.
                    cachedGroupList = cachedGroupCache.Mappings.Where(m => m.TargetGroup != null).ToList();
                }
                #endregion

                #region adding mapping user groups
                context.Progress.ReportProgress(60, "Building cache mappings groups ...");

                DebugLogger.WriteInformation("Building cache mappings groups...");

                // The folder is created before the final write. The read above needs no folder
                // because it runs only when the file already exists.
                string filePath = Path.GetDirectoryName(completeFilePath);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                // BCIDs restart at 0 on every build and follow the name order below, so an id
                // names a position in the current file rather than a fixed group. The update
                // helpers find entries by this id.
                int BCID = 0;
                List<UserGroupMapStorageItem> newItemList = new List<UserGroupMapStorageItem>();
                // Sorting by Name with the default string comparer gives the same numbering for
                // the same set of groups.
                foreach (EnterpriseUserGroup group in msGroups.OrderBy(g => g.Name))
                {
                    UserGroupMapStorageItem item = new UserGroupMapStorageItem() { BCID = BCID++, SourceGroup = group.Name };

                    // The source of mappings is chosen once per run, not per group. For example,
                    // if the old file maps only Sales and the input maps HR, the new file maps
                    // Sales and leaves HR unmapped; with no mapped entries in the old file, HR
                    // would be mapped from the input.
                    if (cachedGroupList.Count == 0)
                    {
                        // Names are matched ignoring case and the first match is taken. A null
                        // userGroupMaps gives no match because of the null-conditional operator.
                        var existingItem = userGroupMaps?.Where(m => m.SourceGroup.Equals(group.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existingItem != null)
                        {
                            item.TargetGroup = existingItem.TargetGroup;
                        }
                    }
                    else
                    {
                        var existingItem = cachedGroupList.Where(m => m.SourceGroup.Equals(group.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existingItem != null)
                        {
                            item.TargetGroup = existingItem.TargetGroup;
                        }
                    }

                    // ListToString returns an empty string for a null or empty target list, so
                    // only mapped groups are logged.
                    if (!string.IsNullOrEmpty(ListToString(item.TargetGroup)))
                    {
                        DebugLogger.WriteInformation("   Mapping group '" + item.SourceGroup + "' => '" + ListToString(item.TargetGroup) + "' added");
                    }
                    // Every fetched group is written, mapped or not. Cached entries whose group
                    // was not fetched this time are not carried forward.
                    newItemList.Add(item);
                }

                // Created holds the build time in UTC, and IsADUserGroupsCacheBuilt returns this
                // value.
                ADUserGroupsCache cache = new ADUserGroupsCache()
                {
                    Created = DateTime.Now.ToUniversalTime(),
                    Mappings = newItemList
                };
                // The whole file is replaced by the new list.
                File.WriteAllText(completeFilePath, SerializationHelper.XmlSerialize<ADUserGroupsCache>(cache));

                DebugLogger.WriteInformation("Mapping items are written to '" + completeFilePath + "'");

                #endregion
            }
            catch (Exception ex)
            {
                // The failure is passed to WriteErrorToEvenLog before it leaves the method.
                WriteErrorToEvenLog(ex);
                throw ex;
            }
            #endregion

            #region Process User Fields
            // user fields complete file path
            completeFilePath = GetADUserFieldsCachedFilePath();
            
            try
            {
                context.Progress.ReportProgress(70, "Get AD user fields ...");                
                // The field list comes from the fixed table in GetMicrosoftUserFields, not from
                // the directory, so only the group section uses activeDirectory.
                Collection<UserFieldMapStorageItem> adAddingFieldList = GetMicrosoftUserFields();

                #region preserving mapping entuser fields
                List<UserFieldMapStorageItem> cachedFieldList = new List<UserFieldMapStorageItem>();
                if (File.Exists(completeFilePath))
                {
                    context.Progress.ReportProgress(80, "Preserving mappings fields ...");

                    ADUserFieldsMapCache cachedFieldCache = SerializationHelper.XmlDeserialize<ADUserFieldsMapCache>(File.ReadAllText(completeFilePath));

                    // As with groups, only entries with a non-null TargetField count, and an empty
                    // list falls back to the input maps.
                    cachedFieldList = cachedFieldCache.Mappings.Where(m => m.TargetField != null).ToList();
                }
                #endregion

                #region adding mapping user fields
                context.Progress.ReportProgress(90, "Building cache mappings fields ...");

                DebugLogger.WriteInformation("Building cache mappings fields...");

                string filePath = Path.GetDirectoryName(completeFilePath);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                int BCID = 0;
                List<UserFieldMapStorageItem> newItemList = new List<UserFieldMapStorageItem>();
                // Sorting by the table BCID (1 to 20) and renumbering from 0 moves every id down
                // by one. For example, NT4 Name, with table BCID 3, is stored as BCID 2.
                foreach (UserFieldMapStorageItem field in adAddingFieldList.OrderBy(f => f.BCID))
                {
                    UserFieldMapStorageItem item = new UserFieldMapStorageItem() { BCID = BCID++, SourceField = field.SourceField };
                    // The table's default target is applied first, and only if it is non-empty. A
                    // matching input or cached mapping found below then overwrites it.
                    if (!string.IsNullOrEmpty(field.TargetField))
                    {
                        item.TargetField = field.TargetField;
                    }


                    // The same once-per-run choice as for groups: input maps are consulted only
                    // when no earlier cache entry had a target.
                    if (cachedFieldList.Count == 0)
                    {
                        var existingItem = userFieldMaps?.Where(m => m.SourceField.Equals(field.SourceField, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existingItem != null)
                        {
                            item.TargetField = existingItem.TargetField;
                        }
                    }
                    else
                    {
                        var existingItem = cachedFieldList.Where(m => m.SourceField.Equals(field.SourceField, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existingItem != null)
                        {
                            item.TargetField = existingItem.TargetField;
                        }
                    }

                    if (!string.IsNullOrEmpty(item.TargetField))
                    {
                        DebugLogger.WriteInformation("   Mapping field '" + item.SourceField + "' => '" + item.TargetField + "' added");
                    }
                    newItemList.Add(item);
                }

                ADUserFieldsMapCache cache = new ADUserFieldsMapCache()
                {
                    Created = DateTime.Now.ToUniversalTime(),
                    Mappings = newItemList
                };
                File.WriteAllText(completeFilePath, SerializationHelper.XmlSerialize<ADUserFieldsMapCache>(cache));

                DebugLogger.WriteInformation("Mapping fields are written to '" + completeFilePath + "'");
                #endregion
            }
            catch (Exception ex)
            {
                WriteErrorToEvenLog(ex);
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// Builds the default field list from a fixed table of 20 directory attributes, some of
        /// them paired with a target field. The check compares EntField with null, so every row
        /// becomes an item with its table BCID, including rows whose EntField is empty; those items
        /// get an empty TargetField.
        /// </summary>
        private Collection<UserFieldMapStorageItem> GetMicrosoftUserFields()
        {
            Collection<UserFieldMapStorageItem> result = new Collection<UserFieldMapStorageItem>();

            var source = new[]
            {
                new { BCID = 1, ADField = ADUserField.ADAccountName, EntField = "" },
                new { BCID = 2, ADField = ADUserField.ADPrincipalName, EntField = "" },
                new { BCID = 3, ADField = ADUserField.ADNT4Name, EntField = EntUserField.Account },
                new { BCID = 4, ADField = ADUserField.ADDescription, EntField = EntUserField.Description },
                new { BCID = 5, ADField = ADUserField.ADFullName, EntField = EntUserField.FullName },
                new { BCID = 6, ADField = ADUserField.ADDisplayName, EntField = "" },
                new { BCID = 7, ADField = ADUserField.ADPersonalTitle, EntField = EntUserField.Title },
                new { BCID = 8, ADField = ADUserField.ADJobTitle, EntField = "" },
                new { BCID = 9, ADField = ADUserField.ADDepartment, EntField = "" },
                new { BCID = 10, ADField = ADUserField.ADCompany, EntField = "" },
                new { BCID = 11, ADField = ADUserField.ADInitials, EntField = EntUserField.Initials },
                new { BCID = 12, ADField = ADUserField.ADEMail, EntField = EntUserField.EMail },
                new { BCID = 13, ADField = ADUserField.ADOrgUnit, EntField = EntUserField.OrgUnit },
                new { BCID = 14, ADField = ADUserField.ADStreetAddress, EntField = "" },
                new { BCID = 15, ADField = ADUserField.ADPostOfficeBox, EntField = "" },
                new { BCID = 16, ADField = ADUserField.ADCity, EntField = "" },
                new { BCID = 17, ADField = ADUserField.ADState, EntField = "" },
                new { BCID = 18, ADField = ADUserField.ADPostalCode, EntField = "" },
                new { BCID = 19, ADField = ADUserField.ADCountry, EntField = "" },
                new { BCID = 20, ADField = ADUserField.ADComputedAddress, EntField = EntUserField.Address }
            };

            for (int i = 0; i < source.ToArray().Length; i++)
            {
                if (source[i].EntField != default(string))
                {
                    var item = new UserFieldMapStorageItem();
                    item.BCID = source[i].BCID;
                    item.SourceField = source[i].ADField;
                    item.TargetField = source[i].EntField;

                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// This updates existing group mappings in place. It does nothing if the cache has not been
        /// built, and any read, parse or write failure is logged and rethrown to the caller.
        /// </summary>
        public static void UpdateADUserGroupCacheItem(UserGroupMapStorageItem[] items)
        {
            string completeFilePath = GetADGroupsCachedFilePath();

            if(File.Exists(completeFilePath))
            {
                try
                {
                    ADUserGroupsCache cachedGroupCache = SerializationHelper.XmlDeserialize<ADUserGroupsCache>(File.ReadAllText(completeFilePath));
                    foreach(var item in items)
                    {
                        // Entries are matched by BCID only and the first match wins. Because a
                        // rebuild renumbers the ids, they must come from the current file.
                        var existingItem = cachedGroupCache.Mappings.Where(i => i.BCID == item.BCID).FirstOrDefault();
                        if (existingItem != null)
                        {
                            existingItem.TargetGroup = item.TargetGroup;
                        }
                    }
                    // The file is rewritten from the deserialized object, so Created keeps its
                    // original build time and unmatched entries stay as they were.
                    File.WriteAllText(completeFilePath, SerializationHelper.XmlSerialize<ADUserGroupsCache>(cachedGroupCache));
                }
                catch (Exception ex)
                {
                    DebugLogger.WriteError(ex);
                    // A null items array also ends up here, because the foreach throws
                    // NullReferenceException.
                    throw;
                }
            }
        }

        /// <summary>
        /// This updates existing field mappings by BCID. It has the same rules as the group update:
        /// it needs a built cache, failures are logged and rethrown, and unknown ids are ignored.
        /// </summary>
        public static void UpdateADUserFieldCacheItem(UserFieldMapStorageItem[] items)
        {
            string completeFilePath = GetADUserFieldsCachedFilePath();

            if (File.Exists(completeFilePath))
            {
                try
                {
                    ADUserFieldsMapCache cachedFieldCache = SerializationHelper.XmlDeserialize<ADUserFieldsMapCache>(File.ReadAllText(completeFilePath));
                    foreach(var item in items)
                    {
                        // The same BCID lookup as for groups, where a field's BCID is its table id
                        // minus one.
                        var existingItem = cachedFieldCache.Mappings.Where(i => i.BCID == item.BCID).FirstOrDefault();
                        if (existingItem != null)
                        {
                            existingItem.TargetField = item.TargetField;
                        }
                    }
                    // Only TargetField is replaced, and SourceField and Created keep the values
                    // read from the file.
                    File.WriteAllText(completeFilePath, SerializationHelper.XmlSerialize<ADUserFieldsMapCache>(cachedFieldCache));
                }
                catch (Exception ex)
                {
                    DebugLogger.WriteError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the Created value of the group cache, in UTC as the build writes it. It returns
        /// null when the file is missing or cannot be read or parsed, and it does not check the
        /// field cache.
        /// </summary>
        public static DateTime? IsADUserGroupsCacheBuilt()
        {
            string completeFilePath = GetADGroupsCachedFilePath();

            if (File.Exists(completeFilePath))
            {
                try
                {
                    ADUserGroupsCache cache = SerializationHelper.XmlDeserialize<ADUserGroupsCache>(File.ReadAllText(completeFilePath));
                    return cache.Created;
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored group mappings in file order, which is name order with BCIDs from 0
        /// upward. A missing or unreadable file gives a new empty list, so callers cannot tell
        /// these two cases apart.
        /// </summary>
        public static List<UserGroupMapStorageItem> LoadCachedGroups()
        {
            string completeFilePath = GetADGroupsCachedFilePath();

            if (File.Exists(completeFilePath))
            {
                try
                {
                    ADUserGroupsCache cachedGroupCache = SerializationHelper.XmlDeserialize<ADUserGroupsCache>(File.ReadAllText(completeFilePath));
                    return cachedGroupCache.Mappings;
                }
                catch
                { }
            }
            return new List<UserGroupMapStorageItem>();
        }

        /// <summary>
        /// Behaves the same way for the field cache, whose entries are in table order.
        /// </summary>
        public static List<UserFieldMapStorageItem> LoadCachedUserFields()
        {
            string completeFilePath = GetADUserFieldsCachedFilePath();

            if (File.Exists(completeFilePath))
            {
                try
                {
                    ADUserFieldsMapCache cachedFieldCache = SerializationHelper.XmlDeserialize<ADUserFieldsMapCache>(File.ReadAllText(completeFilePath));
                    return cachedFieldCache.Mappings;
                }
                catch
                { }
            }
            return new List<UserFieldMapStorageItem>();
        }
    }

    /// <summary>
    /// Wraps BCEvents.Log so that every message gets the "AD SYNC: " prefix and the MethodDetails
    /// category; the public methods differ only in priority.
    /// </summary>
    public static class DebugLogger
    {
        private static void DebugWriteLog(object message, FenveTor.Logging.LogPriority priority)
        {
            // String concatenation calls ToString on the object, so an exception passed to
            // WriteError is logged with its full text, and a null message leaves only the prefix.
            message = "AD SYNC: " + message;
            FenveTor.Logging.BCEvents.Log.WriteLog(message, FenveTor.Logging.LogCategory.MethodDetails, priority);
        }
        public static void WriteInformation(object message)
        {
            DebugWriteLog(message, FenveTor.Logging.LogPriority.Information);
        }
        public static void WriteWarning(object message)
        {
            DebugWriteLog(message, FenveTor.Logging.LogPriority.Warning);
        }
        public static void WriteError(object message)
        {
            DebugWriteLog(message, FenveTor.Logging.LogPriority.Error);
        }
    }


    /// <summary>
    /// Display names of directory attributes, stored as SourceField and matched ignoring case
    /// against input and cached maps. Renaming one means existing mappings for that attribute no
    /// longer carry over.
    /// </summary>
    internal class ADUserField
    {
        public const string ADAccountName = "Account Name";
        public const string ADPrincipalName = "Principal Name";
        public const string ADNT4Name = "NT4 Name";
        public const string ADDescription = "Description";
        public const string ADFullName = "Full Name";
        public const string ADDisplayName = "Display Name";
        public const string ADPersonalTitle = "Personal Title";
        public const string ADJobTitle = "Job Title";
        public const string ADDepartment = "Department";
        public const string ADCompany = "Company";
        public const string ADInitials = "Initials";
        public const string ADEMail = "EMail";
        public const string ADOrgUnit = "Organization Unit";
        public const string ADStreetAddress = "Street Address";
        public const string ADPostOfficeBox = "Post Office Box";
        public const string ADCity = "City";
        public const string ADState = "State";
        public const string ADPostalCode = "Postal Code";
        public const string ADCountry = "Country";
        public const string ADComputedAddress = "Computed Address";
    }

    /// <summary>
    /// Target field names used as defaults in GetMicrosoftUserFields, which the build writes into
    /// the field cache as TargetField.
    /// </summary>
    internal class EntUserField
    {
        public const string Account = "Account";
        public const string FullName = "Full Name";
        public const string Description = "Description";
        public const string Title = "Title";
        public const string EMail = "Email Address";
        public const string Address = "Address";
        public const string Initials = "Initials";
        public const string Department = "Department";
        public const string OrgUnit = "Organization Unit";
    }
}
