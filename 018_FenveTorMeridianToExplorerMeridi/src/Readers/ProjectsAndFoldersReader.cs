/*
 * Reads folder rows from the repository and sorts them into the sync data: plain folders go to the
 * folder table, and rows with a workflow value go to the project system and custom property
 * tables. The static column list fixes the order of the leading values of every query row, and the
 * cached indexes into it pick the id, parent, workflow and update values out of raw rows.
 * PrepareFolderTable and SetFolderDataColumns set up the tables. Read runs the folder query, and
 * AppendParentFolderToTable walks up from folders whose parents were not read. Both reading paths,
 * unless they return early with no work, end in AppendFoldersToTable, which maps the collected
 * project custom values once, after every row is handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    internal static class ProjectsAndFoldersReader
    {
        /// <summary>
        /// Builds the system columns once. Their order is the layout of the leading values of every
        /// query row and of every folder and project system record, so inserting or reordering a
        /// column shifts every cached index below.
        /// </summary>
        static ProjectsAndFoldersReader()
        {
            TableViewColumns = new List<DColumn>
            {
                new DColumn("AMID", DataType.String),
                new DColumn("CLSID", DataType.String),
                new DColumn("CommonPropertySet._INTERNALNAME", DataType.String),
                new DColumn("CommonPropertySet._DISPLAYNAME", DataType.String),
                new DColumn("_FTUPDATED", DataType.Integer),
                new DColumn("_GLOBALID", DataType.String),
                new DColumn("*XC4800880716f11d1b47b000000000000%", DataType.String),    // parent
                new DColumn("*class%.*X20562E0CDAB9492981078D9437C3B617%", DataType.String),   // project number property
                new DColumn("AMFSObjectPropertySet._CREATED", DataType.DateTime),
                new DColumn("AMFSObjectPropertySet._CREATEDBY", DataType.String),
                new DColumn("__WORKFLOW_PROJECT", DataType.String),
                new DColumn("AMProjectWorkFlowPropertySet._STATUSTEXT", DataType.String),
                new DColumn("AMProjectWorkFlowPropertySet._STATUS", DataType.Integer),
                new DColumn("AMProjectWorkFlowPropertySet._COMMENT", DataType.String),
                new DColumn("AMProjectWorkFlowPropertySet._MANAGER", DataType.String),
                new DColumn("AMProjectWorkFlowPropertySet._TODOACTION", DataType.String),
            };

            // Indexes are resolved by source property name, but AppendFolderRecord also reads the
            // folder id from position 0, which lines up only while AMID stays first.
            IndexOfAmObjectId = TableViewColumns.GetSourcePropertyIndex("AMID");
            IndexOfParentId = TableViewColumns.GetSourcePropertyIndex("*XC4800880716f11d1b47b000000000000%");
            IndexOfWorkflowDef = TableViewColumns.GetSourcePropertyIndex("__WORKFLOW_PROJECT");
            IndexOfFtUpdated = TableViewColumns.GetSourcePropertyIndex("_FTUPDATED");
        }

        public static List<DColumn> TableViewColumns { get; } 
        public static int IndexOfAmObjectId { get; }
        public static int IndexOfParentId { get; }
        public static int IndexOfWorkflowDef { get; }
        public static int IndexOfFtUpdated { get; }

        public static void Read(
            ExplorerSyncData data, 
            BCRepository repository, 
            VaultRegSettingsData vaultSettings, 
            DateTime? syncItemsChangedSince, 
            List<DColumn> tableViewColumns,
            Action<string> progress)
        {
            // The change date is passed through to the search helper, and the columns are the full
            // list returned by PrepareFolderTable; an empty result leaves every table untouched.
            var queryResult = SearchQueryUtils.ExecuteSimpleFolderQuery(repository, syncItemsChangedSince, tableViewColumns);
            if (queryResult.RowCount == 0) return;

            ReadFoldersAndProjects(data, queryResult, tableViewColumns, vaultSettings, repository);
        }

        /// <summary>
        /// Returns the system columns followed by the configured custom columns. The folder table
        /// is created only when absent, and then with just the leading system columns, because
        /// folder records never carry custom values. Each call appends one synthetic root record.
        /// </summary>
        public static List<DColumn> PrepareFolderTable(ExplorerSyncData data)
        {
            var tableViewColumns = GetColumnsForMeridianQuery(data);

            var systemColumnsCount = TableViewColumns.Count;
            if (data.FolderTable == null)
            {
                data.FolderTable = new DTable(tableViewColumns.Take(systemColumnsCount));
            }

            var rootFolderRecord = CreateRootFolderRecord(data);
            data.FolderTable.AppendRecord(rootFolderRecord);
            return tableViewColumns;
        }

        private static void ReadFoldersAndProjects(
            ExplorerSyncData data, 
            BCTableView tableView,
            List<DColumn> tableViewColumns,     
            VaultRegSettingsData vaultSettings, 
            BCRepository repository)
        {
            BCTracePerDocument.Start("ReadFolder");
            // The table view and 10000 go to the helper that turns it into rows, and those rows
            // are handled in enumeration order.
            AppendFoldersToTable(data, tableViewColumns, repository, SearchQueryUtils.GetMultipleRowColumnsCollection(tableView, 10000));
            BCTracePerDocument.Stop();
        }

        public static void AppendParentFolderToTable(
            ExplorerSyncData data, 
            BCRepository repository, 
            HashSet<string> includedFolderIds, 
            HashSet<string> missingParentFolderIds)
        {
            // A null or empty set means there are no ancestors to fetch, so no column list is
            // built and no query runs.
            if (missingParentFolderIds == null || missingParentFolderIds.Count == 0) return;

            var tableViewColumns = GetColumnsForMeridianQuery(data);

            var folderRows = GetAllRequiredFolders(repository, tableViewColumns, includedFolderIds, missingParentFolderIds);
            AppendFoldersToTable(data, tableViewColumns, repository, folderRows);
        }

        /// <summary>
        /// Lazy iterator: each repository lookup runs only as AppendFoldersToTable enumerates it,
        /// and every yielded id is added to the caller's includedFolderIds set as a side effect.
        /// Example: missing {C}, C's parent B, B's parent A already included; the iterator yields
        /// C, then B, then stops because A is in the set.
        /// </summary>
        private static IEnumerable<object[]> GetAllRequiredFolders(
            BCRepository repository, 
            List<DColumn> tableViewColumns,
            HashSet<string> includedFolderIds, 
            HashSet<string> missingParentFolderIds)
        {
            // Folder ids are matched against this internal-name property definition when each
            // single row is looked up.
            var pdefInternalName = repository.Environment.PropertySets["CommonPropertySet"].PropertyDefs["_INTERNALNAME"];

            foreach (var i in missingParentFolderIds)
            {
                var missingFolderId = i;
                for (;;)
                {
                    var row = SearchQueryUtils.GetSingleFolderRow(repository, pdefInternalName, missingFolderId, tableViewColumns);
                    if (row != null)
                    {
                        // Add returns false for an id that is already included, so its row is not
                        // yielded twice, but its parent is still followed.
                        if (includedFolderIds.Add(missingFolderId))
                        {
                            yield return row;
                        }

                        missingFolderId = row[IndexOfParentId]?.ToString();
                        // Stops at the top, where there is no parent, or at an ancestor already
                        // present. Since every yielded id enters the set, a chain of parents that
                        // loops back also ends here.
                        if (string.IsNullOrWhiteSpace(missingFolderId) || includedFolderIds.Contains(missingFolderId))
                        {
                            break;
                        }
                        continue;
                    }
                    // No row was found for this id, so the chain ends and the next missing id
                    // starts a new one.
                    break;
                }
            }
        }


        private static void AppendFoldersToTable(
            ExplorerSyncData data, 
            List<DColumn> tableViewColumns, 
            BCRepository repository, 
            IEnumerable<object[]> folderRows)
        {
            var systemColumnsCount = TableViewColumns.Count;

            var vaultSettings = data.Source.MeridianVaultSettings;
            if (data.FolderTable == null)
            {
                // Only the system columns are used, the same width PrepareFolderTable gives the
                // table.
                data.FolderTable = new DTable(TableViewColumns);
            }

            var projectTypeNamesById = new Dictionary<string, string>();
            // Maps workflow definition ids to type names. Dictionary.Add throws if two definitions
            // share an id.
            repository.Environment.ProjectDefinitions.ToList().ForEach(d => projectTypeNamesById.Add(d.ID, d.Name));

            var projectNumberPropertyName = vaultSettings.ProjectNumberProperty;
            // The value is -1 when no project number property is configured, and
            // AppendFolderRecord then stores an empty project number.
            var indexOfNumberProperty = string.IsNullOrWhiteSpace(projectNumberPropertyName)
                ? -1
                : tableViewColumns.GetSourcePropertyIndex(projectNumberPropertyName);

            var projectCustomProperties = new List<DRecord>();
            foreach (var row in folderRows)
            {
                AppendFolderRecord(
                    data,
                    tableViewColumns,
                    row,
                    projectTypeNamesById,
                    indexOfNumberProperty,
                    systemColumnsCount,
                    projectCustomProperties);
            }

            // Project custom values are mapped once, after all rows, against the custom table
            // columns set by SetFolderDataColumns.
            var preparedProjectCustomProperties = PropertyMapping.ApplyPropertyMapping(
                BusinessObjectCategory.Project,
                data.Source.Configuration,
                data.Settings,
                projectCustomProperties,
                data.ProjectData.CustomProperties.Columns);

            data.ProjectData.CustomProperties.AppendRecords(preparedProjectCustomProperties);
        }

        /// <summary>
        /// Builds a root folder with one value per system column: the configured root id, class
        /// ROOT, the data store as display name, the current UTC time for update and creation, and
        /// no parent. Other string columns get empty strings and the rest get null.
        /// </summary>
        private static DRecord CreateRootFolderRecord(ExplorerSyncData data)
        {
            var rootFolderRecord = new DRecord();
            TableViewColumns.ForEach(p =>
            {
                if (p.ColumnName.EqualsCi("AMID"))
                {
                    rootFolderRecord.AddValue(data.Source.RootFolderId);
                }
                else if (p.ColumnName.EqualsCi("CLSID"))
                {
                    rootFolderRecord.AddValue("ROOT");
                }
                else if (p.ColumnName.EqualsCi("CommonPropertySet._DISPLAYNAME"))
                {
                    rootFolderRecord.AddValue(data.Source.MeridianVault.DataStore);
                }
                else if (p.ColumnName.EqualsCi("_FTUPDATED"))
                {
                    rootFolderRecord.AddValue(DateTime.UtcNow);
                }
                else if (p.ColumnName.EqualsCi("*XC4800880716f11d1b47b000000000000%"))
                {
                    rootFolderRecord.AddValue(null);
                }
                else if (p.ColumnName.EqualsCi("AMFSObjectPropertySet._CREATED"))
                {
                    rootFolderRecord.AddValue(DateTime.UtcNow);
                }
                else if (p.DataType == DataType.String)
                {
                    rootFolderRecord.AddValue(string.Empty);
                }
                else
                {
                    rootFolderRecord.AddValue(null);
                }
            });
            return rootFolderRecord;
        }

        /// <summary>
        /// Splits a row by its workflow column. Returns the folder id for a plain folder and an
        /// empty string for a project.
        /// </summary>
        private static string AppendFolderRecord(                
            ExplorerSyncData data,
            List<DColumn> tableViewColumns, 
            object[] row, 
            Dictionary<string, string> projectTypeNamesById, 
            int indexOfNumberProperty, 
            int numberOfSystemProperties,
            List<DRecord> projectCustomProperties)
        {
            // A row counts as a project when its workflow column holds a non-empty string.
            var isSubjectFolder = new Func<object[], bool>(rr => !string.IsNullOrEmpty(rr[IndexOfWorkflowDef] as string));
            if (isSubjectFolder(row))
            {
                // Overwrites the definition id in the caller's row with the project type name
                // before the row is copied. An id missing from the map throws
                // KeyNotFoundException.
                row[IndexOfWorkflowDef] = projectTypeNamesById[(string)row[IndexOfWorkflowDef]];

                // subject as folder - add project number value if available to template record
                object projectNumber = "";
                // The check > 0 skips the -1 of an unconfigured property, and it also skips
                // position 0.
                if (indexOfNumberProperty > 0)
                {
                    projectNumber = row[indexOfNumberProperty].TrimIfString();
                }

                // N system values plus the project number make N+1, matching the TableViewColumns
                // plus ProjectNumber columns that SetFolderDataColumns sets.
                var systemRowValues = new DRecord(row.Take(numberOfSystemProperties));
                systemRowValues.AddValue(projectNumber);

                // folder update date is stored as ticks
                if (systemRowValues.Values[IndexOfFtUpdated] is DateTime updated)
                {
                    // For example, a DateTime becomes its tick count, so project records hold a
                    // long here, while folder table rows keep what the query returned.
                    systemRowValues.Values[IndexOfFtUpdated] = updated.Ticks;
                }

                data.ProjectData.SystemProperties.AppendRecord(systemRowValues);

                var customValues = new DRecord();
                // The custom record starts with the id and then takes up to tableViewColumns.Count
                // of the values after the system columns, which lines up with the AMID-keyed
                // custom columns.
                customValues.AddValue(row[0]);  // folder id
                customValues.AddValueRange(row.Skip(numberOfSystemProperties).Take(tableViewColumns.Count));
                projectCustomProperties.Add(customValues);
            }
            else
            {
                // regular folder
                var systemRowValues = new DRecord(row.Take(numberOfSystemProperties));
                // Plain folders keep only their system values; the custom values in the row are
                // dropped.
                data.FolderTable.AppendRecord(systemRowValues);
                return GetFolderId(systemRowValues);
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the project table columns to the layouts built in AppendFolderRecord: system
        /// columns plus ProjectNumber, and mapped custom columns keyed by AMID. It throws when no
        /// project custom properties are configured, and GetColumnsForMeridianQuery reads the same
        /// setting.
        /// </summary>
        internal static void SetFolderDataColumns(ExplorerSyncData data, List<DmsMetaDataDefinition> destinationProperties)
        {
            if (data.Source.Configuration.ProjectCustomProperties == null)
            {
                throw new Exception("ProjectCustomProperties");
            }

            // set the column names
            data.ProjectData.SystemProperties.SetColumns(TableViewColumns);
            data.ProjectData.SystemProperties.AddColumn(new DColumn("ProjectNumber", DataType.String));

            var preparedPropertiesForCreateFolder = PropertyMapping.GetTargetCustomProjectPropertyColumns(data, destinationProperties, "AMID");
            data.ProjectData.CustomProperties.SetColumns(preparedPropertiesForCreateFolder);
        }

        internal static string GetFolderId(DRecord folder)
        {
            // Works on folder records and project system records alike, since both start with the
            // system columns.
            return folder.GetStringValue(IndexOfAmObjectId);
        }

        /// <summary>
        /// System columns come first so the cached indexes apply to query rows. A custom column
        /// whose name matches an existing one, ignoring case, is left out; for example, a
        /// configured AMID is not queried twice.
        /// </summary>
        private static List<DColumn> GetColumnsForMeridianQuery(ExplorerSyncData data)
        {
            var tableViewColumns = new List<DColumn>();

            tableViewColumns.AddRange(TableViewColumns);
            var preparedColumns = data.Source.Configuration.ProjectCustomProperties.ToDataColumnList();
            tableViewColumns.AddRange(preparedColumns.Where(p => !tableViewColumns.Exists(c => c.ColumnName.Equals(p.ColumnName, StringComparison.OrdinalIgnoreCase))));
            return tableViewColumns;
        }
    }
}
