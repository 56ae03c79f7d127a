/*
 * Loads, deletes and hands off saving of publishing job configurations kept in the BCPublishJob
 * table and its child tables, which are keyed by ConfigID. Reads go through
 * GetPublishingConfiguration. It first reads the job rows and collects their IDs in a list kept
 * parallel to the result list. Follow-up queries then attach source and target DMS rows, rendering
 * configuration links and post-rendition data to the configuration at the matching position. Core
 * settings come from a UTF-8 data-contract blob deserialized into the nested PublishData class,
 * and metadata maps are read per job only on a deep load. RemoveByName runs the queue updates, the
 * job and child row deletes and the incremental-data delete on one connection and transaction,
 * committing once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Publishing.Incremental;
using FenveTor.EnterpriseService.Data.Supports;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Supports;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Data.Publishing
{
    /// <summary>
    /// The dao class for persisting the <see cref="T:PublishingConfiguration"/>.
    /// </summary>
    public abstract partial class DbPublishDao : DbBaseDao
    {
        /// <summary>
        /// Saves the publishing configuration to the database.
        /// </summary>
        /// <param name="pc">The publishing configuration.</param>
        protected abstract void SaveCore(PublishingConfiguration pc);

        /// <summary>
        /// Initializes a new instance of the <see cref="DbPublishDao"/> class.
        /// </summary>
        /// <param name="facade">The dao facade.</param>
        protected DbPublishDao(DaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Updates a publishing configuration. The name of the configuration is
        /// checked for its uniqueness. If the configuration is kindda new one for
        /// the system, then pushes a new record. Otherwise updates it.
        /// </summary>
        /// <param name="pc">The publishing configuration.</param>
        public void Save(PublishingConfiguration pc)
        {
            // Only a null configuration is rejected here; every other rule, including how a new
            // record is told from an existing one, is left to the derived class's SaveCore.
            if (pc == null)
                throw new ArgumentNullException("pc");

            SaveCore(pc);
        }

        /// <summary>
        /// Gets the configuration by its name (for now).
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The publishing configuration on the database returned.</returns>
        /// <param name="deepLoad">if set to <c>true</c> [deep load].</param>
        public PublishingConfiguration GetByName(string name, bool deepLoad = false)
        {
            // Delegates to GetByNameCore, which tries the job name first and then the display
            // name, so one lookup serves both and returns null when neither matches.
            return GetByNameCore(name, deepLoad);
        }

        /// <summary>
        /// Gets all saved configurations on the related database.
        /// </summary>
        /// <returns>The publishing configurations on the database returned.</returns>
        /// <param name="deepLoad">if set to <c>true</c> [deep load].</param>
        public List<PublishingConfiguration> GetAll(bool deepLoad = false)
        {
            // Delegates to GetAllCore; with deepLoad each configuration also gets its metadata
            // maps, at the cost of one extra query per job.
            return GetAllCore(deepLoad);
        }

        /// <summary>
        /// Get all rows by the target system
        /// </summary>
        /// <param name="targetName">Name of the target.</param>
        /// <returns></returns>
        public List<PublishingConfiguration> GetJobsForTarget(string targetName)
        {
            // Reads every configuration without deep loading and filters in memory, so the result
            // carries source and target systems but no metadata maps. A job is kept when any of
            // its target systems has the given name, compared ignoring case; "Archive" matches a
            // target named "ARCHIVE".
            return GetAllCore(false)
                .Where(p => p.TargetSystems.Any(t => t.Name.Equals(targetName, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// Gets the name of the master repository.
        /// </summary>
        /// <returns></returns>
        public List<string> GetMasterRepositoryNames()
        {
            // Returns the distinct names of non-source (IsSource = 0) DMS rows whose category is
            // Documentum, belonging to jobs whose behavior is Explorer; the list is empty when no
            // such row exists.
            return GetTargetRepositoryNamesCore(PublishBehavior.Explorer, DmsCategory.Documentum);
        }

        /// <summary>
        /// Removes the item with the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="removeType">How the pending queue items are handled.</param>
        public void RemoveByName(string name, PendingItemRemoveKind removeType)
        {
            // The lookup also falls back to the display name, but the queue, the configuration
            // rows and the incremental data are then addressed by the name found on the job.
            // RemoveByNameCore also receives the name found on the job.
            var job = GetByName(name);

            // An unknown name is a no-op: no connection is opened and no exception is raised.
            if (job == null) return;

            using (var connection = CreateAndOpenDbConnection())
            {
                // The same transaction goes to the queue command, RemoveByNameCore and the
                // incremental dao, so the queue changes, the configuration delete and the
                // incremental delete are committed or rolled back together.
                var tx = connection.BeginTransaction();
                try
                {
                    // Cancel or remove the pending publishing jobs to the queue
                    using (var cmd = CreateDbCommand(connection, tx, -1))
                    {
                        // Both statements built below use these two parameters within a single
                        // command, so the job name and the display name are bound once and reused.
                        var pJobName = AddParameterWithValue(cmd, "JobName", job.Name);
                        var pNewJobName = AddParameterWithValue(cmd, "JobDisplayName", job.DisplayName);

                        var sb = new StringBuilder();
                        // Pending items are those not yet processed, canceled or obsolete. Cancel
                        // flags them as canceled and keeps them, and Remove deletes them. Any
                        // other kind leaves pending items as they are, so only the rename below
                        // runs.
                        switch (removeType)
                        {
                            case PendingItemRemoveKind.Cancel:
                                sb.AppendFormat(
                                    "UPDATE BCPublishingQueue SET \"Canceled\" = 1 WHERE \"JobName\" = {0} AND \"Processed\" = 0 AND \"Canceled\" = 0 AND \"Obsolete\" = 0;",
                                    pJobName);
                                break;
                            case PendingItemRemoveKind.Remove:
                                sb.AppendFormat(
                                    "DELETE FROM BCPublishingQueue WHERE \"JobName\" = {0} AND \"Processed\" = 0 AND \"Canceled\" = 0 AND \"Obsolete\" = 0;",
                                    pJobName);
                                break;
                            default:
                                break;
                        }

                        // Change the job names to ones with display names
                        sb.AppendFormat("UPDATE BCPublishingQueue SET \"JobName\" = {1} WHERE \"JobName\" = {0};",
                            pJobName,
                            pNewJobName
                        );

                        // The optional cancel or delete and the rename go out as one batch, with
                        // the rename last. Afterwards the canceled rows and any already processed
                        // rows carry the display name, while deleted rows are gone. For a job
                        // named "J1" with display name "Daily", the remaining queue rows with
                        // JobName "J1" end with JobName "Daily".
                        cmd.CommandText = DaoFacade.WrapCommandText(sb.ToString());
                        cmd.ExecuteNonQuery();
                    }

                    // Runs inside the transaction, after the queue batch, so a failure in the
                    // later incremental delete also restores the job row and its child rows.
                    RemoveByNameCore(connection, tx, job.Name);

                    // Remove any incremental items but the configuration itself.
                    DaoFacade.GetDao<DbIncrementalPublishingDao>().RemoveDataForJobCore(connection, tx, job.Name);

                    // Commit is reached only after the queue batch, the configuration delete and
                    // the incremental delete have all returned without an exception.
                    tx.Commit();
                }
                catch (Exception)
                {
                    // Any failure undoes every step made on this transaction, and the original
                    // exception is rethrown with its stack intact, so the caller sees the error
                    // and the job stays in place.
                    tx.Rollback();
                    throw;
                }
            }
        }
        #region Core Methods

        /// <summary>
        /// Gets the configuration by its name (for now).
        /// </summary>
        /// <returns>The publishing configuration on the database returned.</returns>
        /// <param name="name">The name.</param>
        /// <param name="deepLoad"> The flag to indicate whether to load all the related data* </param>
        protected virtual PublishingConfiguration GetByNameCore(string name, bool deepLoad = false)
        {
            // The query filters by Name in the database, and the result is checked again ignoring
            // case. When several rows match, the first one in the Behavior-then-Name order of
            // GetPublishingConfiguration wins.
            var ret = GetPublishingConfiguration("Name", name, deepLoad)
                .FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (ret != null)
            {
                return ret;
            }

            // Reached only when no job name matched. The same argument is then tried against
            // DisplayName, so a name that is also another job's display name resolves to the job
            // with that name.
            ret = GetPublishingConfiguration("DisplayName", name, deepLoad)
                .FirstOrDefault(p => p.DisplayName.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (ret != null)
            {
                return ret;
            }

            // Null means neither column matched; RemoveByName treats this as nothing to remove.
            return null;
        }

        /// <summary>
        /// Gets all saved configurations on the related database.
        /// </summary>
        /// <param name="deepLoad">if set to <c>true</c> [deep load].</param>
        protected virtual List<PublishingConfiguration> GetAllCore(bool deepLoad = false)
        {
            // An empty filter column makes GetPublishingConfiguration skip the WHERE clause, so
            // all jobs are read, ordered by Behavior and then by Name.
            return GetPublishingConfiguration(string.Empty, null, deepLoad);
        }

        /// <summary>
        /// Gets the name of the target repository.
        /// </summary>
        /// <returns></returns>
        protected List<string> GetTargetRepositoryNamesCore(PublishBehavior behavior, DmsCategory category)
        {
            var result = new List<string>();

            ExecuteCommand(cmd =>
            {
                // The enum names are written into the SQL text as literals, so the columns must
                // hold enum names. For Explorer and Documentum the condition reads
                // JOB.Behavior='Explorer' AND DMS.Category='Documentum'. DISTINCT folds a target
                // used by several jobs into a single name.
                cmd.CommandText = string.Format(
                    "SELECT DISTINCT DMS.Name FROM BCPublishJob JOB\r\nJOIN BCPublishJobDms DMS ON DMS.ConfigID=JOB.ID \r\nWHERE DMS.IsSource=0 AND JOB.Behavior='{0}' AND DMS.Category='{1}'",
                    behavior.ToString(),
                    category.ToString()
                );

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL name comes back as an empty string and is still added to the
                        // list.
                        var name = GetString(reader, 0, string.Empty);
                        result.Add(name);
                    }
                }
            }, -1);

            return result;
        }
        #endregion

        #region Private, Protected Methods

        /// <summary>
        /// Reads the configurations from the database, optionally filtered
        /// by a column value.
        /// </summary>
        /// <param name="filterColumn">The column to filter on; empty for no filter.</param>
        /// <param name="filterValue">The value of the filter column.</param>
        /// <param name="deepLoad">if set to <c>true</c> [deep load].</param>
        /// <returns>Read items</returns>
        private List<PublishingConfiguration> GetPublishingConfiguration(
            string filterColumn, string filterValue, bool deepLoad = false)
        {
            // configurations and listIDs grow in step, through ReadPublishConfigFromReader and the
            // loop below, so position i in listIDs holds the database ID of configurations[i].
            // Every later query here relies on that pairing.
            var configurations = new List<PublishingConfiguration>();
            var listIDs = new List<int>();

            #region Read Bulk Data

            ExecuteCommand(cmd =>
            {
                var sb = new StringBuilder();

                // ReadPublishConfigFromReader reads these columns by position (Name 0,
                // SourceCategory 1, TargetCategory 2, ID 6, PublishData 7, Behavior 8, DisplayName
                // 9, IsActive 10), so changing the order of this list changes what it reads.
                sb.AppendFormat(
                    " SELECT Name,SourceCategory,TargetCategory,SourceData,TargetData,Name,ID,PublishData,Behavior, DisplayName, IsActive FROM BCPublishJob "
                );
                // The column name goes into the SQL text as given, while the value is bound as a
                // parameter. filterColumn must therefore be a real BCPublishJob column; in this
                // class it is only Name or DisplayName.
                if (!string.IsNullOrEmpty(filterColumn))
                {
                    var pName = AddParameterWithValue(cmd, "PRM", filterValue);
                    sb.AppendFormat(
                     " WHERE {0}={1} ", filterColumn, pName);
                }
                // This order becomes the order of GetAll's result, and it decides which row
                // FirstOrDefault picks in GetByNameCore.
                sb.AppendFormat(" ORDER BY BCPublishJob.Behavior, BCPublishJob.Name");

                cmd.CommandText = sb.ToString();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // With deepLoad set, this call runs its own metadata-map query for each
                        // row read here, which adds one query per configuration.
                        var rootItem = ReadPublishConfigFromReader(listIDs, reader, deepLoad);
                        configurations.Add(rootItem);
                    }
                }
            }, -1);

            #endregion

            #region Read Source/Target DMSss

            // Read in old way for now...
            if (listIDs.Count > 0)
            {
                // Skipped when no job was read, since an empty IN () list is not valid SQL. The
                // IDs are integers joined by commas, so 3, 7 and 12 give IN (3,7,12).
                ExecuteCommand(cmd =>
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat(
                        " SELECT ConfigID,IsSource,Category,Name,Data1,Data2,Data3,Data4,Data5,Data6 FROM BCPublishJobDms WHERE ConfigID IN ({0})",
                        string.Join(",", listIDs.ToArray())
                    );
                    cmd.CommandText = sb.ToString();

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Ordinals are looked up once by name, so the column order of this query
                        // can change without touching the loop.
                        var ordinalConfigID = reader.GetOrdinal("ConfigID");
                        var ordinalIsSource = reader.GetOrdinal("IsSource");
                        var ordinalCategory = reader.GetOrdinal("Category");
                        var ordinalName = reader.GetOrdinal("Name");
                        var ordinalData1 = reader.GetOrdinal("Data1");
                        var ordinalData2 = reader.GetOrdinal("Data2");
                        var ordinalData3 = reader.GetOrdinal("Data3");
                        var ordinalData4 = reader.GetOrdinal("Data4");
                        var ordinalData5 = reader.GetOrdinal("Data5");
                        var ordinalData6 = reader.GetOrdinal("Data6");

                        while (reader.Read())
                        {
                            var configID = GetInt32(reader, ordinalConfigID, -1);
                            // IndexOf maps the row's ConfigID back to the configuration read with
                            // that ID. With listIDs [3, 7, 12], a row for ConfigID 7 gives index 1
                            // and is attached to configurations[1]. Rows whose ID is not in the
                            // list are ignored, and a NULL ConfigID reads as -1.
                            var index = listIDs.IndexOf(configID);
                            if (index >= 0 && index < configurations.Count)
                            {
                                var isSource = GetBoolean(reader, ordinalIsSource, false);
                                // A NULL Category defaults to FileSystem before the conversion.
                                var category = GetEnumValue(reader, ordinalCategory, DmsCategory.FileSystem);
                                var name = GetString(reader, ordinalName, string.Empty);
                                var data1 = GetString(reader, ordinalData1, string.Empty);
                                var data2 = GetString(reader, ordinalData2, string.Empty);
                                var data3 = GetString(reader, ordinalData3, string.Empty);
                                var data4 = GetString(reader, ordinalData4, string.Empty);
                                var data5 = GetString(reader, ordinalData5, string.Empty);
                                var data6 = GetString(reader, ordinalData6, string.Empty);

                                // Builds a DMS specification from the category, the name and the
                                // six generic data columns; a null result drops the row without an
                                // error.
                                var dms = ConversionHelper.Convert2DmsSpecification(category, name, data1, data2, data3, data4, data5, data6);

                                if (dms != null)
                                {
                                    // IsSource decides between SourceSystems and TargetSystems.
                                    // Entries are appended in reader order, and this query sets no
                                    // ORDER BY.
                                    if (isSource)
                                    {
                                        configurations[index].SourceSystems.Add(dms);
                                    }
                                    else
                                    {
                                        configurations[index].TargetSystems.Add(dms);
                                    }
                                }
                            }
                        }
                    }
                }, -1);
            }
            #endregion

            #region [-- Load Rendering Configuration Links --]

            // Runs for any non-empty result. The ID list here is built from the DbRowID strings
            // rather than from listIDs, which hold the same IDs.
            if (configurations.Count > 0)
            {
                ExecuteCommand(cmd =>
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in configurations)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(item.DbRowID);
                    }

                    var cmdText = new StringBuilder();
                    // The inner join returns only links whose RenderEngineID matches a rendering
                    // configuration, ordered by link ID.
                    cmdText.AppendFormat(" SELECT BCPublishRenderLink.ConfigID, BCRenderingConfiguration.NAME, BCPublishRenderLink.ID FROM BCRenderingConfiguration INNER JOIN " +
                                         " BCPublishRenderLink ON BCRenderingConfiguration.ID=BCPublishRenderLink.RenderEngineID" +
                                         " WHERE BCPublishRenderLink.ConfigID IN ({0}) ORDER by BCPublishRenderLink.ID ", sb.ToString());

                    cmd.CommandText = cmdText.ToString();
                    var renderLinks = new List<Tuple<int, string>>();

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var configID = GetInt32(reader, 0, -1);
                            var renderConfigName = GetString(reader, 1, string.Empty);
                            renderLinks.Add(new Tuple<int, string>(configID, renderConfigName));
                        }
                    }

                    // Each configuration collects the names of all links carrying its ID, in
                    // link-ID order. For links (ID 1, config 7, "A") and (ID 2, config 7, "B"),
                    // job 7 gets ["A", "B"]. DbRowID is converted back to an integer for the
                    // comparison.
                    foreach (var item in configurations)
                    {
                        foreach (var render in renderLinks)
                        {
                            if (Convert.ToInt32(item.DbRowID) == render.Item1)
                            {
                                item.RenderingConfigurationNames.Add(render.Item2);
                            }
                        }
                    }
                }, -1);
            }
            #endregion

            #region Read Post Rendition Config

            if (listIDs.Count > 0)
            {
                // (configuration ID as text, deserialized settings) pairs are collected first and
                // attached to the configurations after the reader is closed.
                var rawData = new List<Tuple<string, PostRenderingConfiguration>>();
                ExecuteCommand(cmd =>
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat(
                        " SELECT ConfigID, Data FROM BCPostRenditionConfig WHERE ConfigID IN ({0})",
                        string.Join(",", listIDs.ToArray())
                    );
                    cmd.CommandText = sb.ToString();

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A NULL Data column is not a byte array, so bin becomes null. Such
                            // rows and empty arrays are skipped, and the configuration keeps its
                            // PostRenderingConfig unchanged.
                            byte[] bin = (reader[1] as byte[] != null) ? (byte[])reader[1] : null;

                            if (bin != null && bin.Length > 0)
                            {
                                // The blob is UTF-8 text holding a data-contract serialization of
                                // PostRenderingConfiguration.
                                var postRendItem = SerializationHelper.DeserializeDataContract<PostRenderingConfiguration>(Encoding.UTF8.GetString(bin));
                                var id = GetInt32(reader, reader.GetOrdinal("ConfigID"), -1);
                                rawData.Add(new Tuple<string, PostRenderingConfiguration>(id.ToString(), postRendItem));
                            }
                        }
                    }
                }, -1);

                if (rawData.Count > 0)
                {
                    foreach (var pc in configurations)
                    {
                        // The match uses the string form of the ID, the same form
                        // ReadPublishConfigFromReader stores in DbRowID. When several rows share a
                        // ConfigID, the first one read wins.
                        var tuple = rawData.FirstOrDefault(p => p.Item1.Equals(pc.DbRowID, StringComparison.OrdinalIgnoreCase));
                        if (tuple != null)
                        {
                            pc.PostRenderingConfig = tuple.Item2;
                        }
                    }
                }
            }
            #endregion

            return configurations;
        }

        /// <summary>
        /// Reads data from the reader and fill the parameters
        /// configuration.
        /// </summary>
        /// <param name="listIDs"></param>
        /// <param name="reader">The reader.</param>
        /// <param name="deepLoad">if set to <c>true</c> [deep load].</param>
        protected PublishingConfiguration ReadPublishConfigFromReader(List<int> listIDs, IDataReader reader, bool deepLoad)
        {
            // Fills one configuration from the current BCPublishJob row only; the caller advances
            // the reader.
            var ret = new PublishingConfiguration();

            ret.Name = GetString(reader, 0, string.Empty);
            ret.SourceDmsCategory = ReadDmsCategory(reader, 1);
            ret.TargetDmsCategory = ReadDmsCategory(reader, 2);

            // A NULL IsActive reads as false.
            ret.IsActive = GetBoolean(reader, 10, false);

            // Read Configuration data
            var pubData = ((reader[7] as byte[]) != null) ? (byte[])reader[7] : null;
            // Without a PublishData blob, the settings below stay at the defaults of a new
            // PublishingConfiguration. With one, each value is copied over from the deserialized
            // PublishData.
            if (pubData != null)
            {
                // Deserialization runs the OnDeserializing callback of PublishData first, so
                // settings objects missing from the stored XML come back as new empty instances
                // instead of null.
                var data = SerializationHelper.DeserializeDataContract<PublishData>(
                    Encoding.UTF8.GetString(pubData)
                );

                ret.DocumentLocation = data.DocumentLocation;
                ret.DocumentName = data.DocumentName;
                ret.DocumentType = data.DocumentType;
                ret.DocumentTypeName = data.DocumentTypeName;
                ret.RootFolderPath = data.RootFolderPath;

                ret.DocumentNamePropertyName = data.DocumentNamePropertyName;
                ret.DocumentNameExpression = data.DocumentNameExpression;
                ret.DocumentPathPropertyName = data.DocumentPathPropertyName;
                ret.DocumentTypePropertyName = data.DocumentTypePropertyName;
                ret.PageColorPropertyName = data.PageColorPropertyName;
                ret.PageMediaSizePropertyName = data.PageMediaSizePropertyName;
                ret.PageOrientationPropertyName = data.PageOrientationPropertyName;
                ret.PageLayoutPropertyName = data.PageRangePropertyName;
                ret.PenStylePropertyName = data.PenStylePropertyName;
                ret.RenderCommandPropertyName = data.RenderCommandPropertyName;

                ret.MaxRetryCount = data.MaxRetryCount;
                ret.MaxItemProcessCount = data.MaxItemProcessCount;
                ret.TryNextRenderOnRetryLimit = data.TryNextRenderOnRetryLimit;

                ret.EntityGroup = data.EntityGroup;
                ret.EnableMerge = data.EnableMerge;
                ret.CommonJobSettings = data.CommonJobSettings;
                ret.IncrementalPublishingSettings = data.IncrementalPublishingSettings;
                ret.MerdianAdaptorSettings = data.MerdianAdaptorSettings;

                ret.FileSystemAdaptorSettings = data.FileSystemAdaptorSettings;
                ret.SharePointAdaptorSettings = data.SharePointAdaptorSettings;
                ret.ProjectPortalAdaptorSettings = data.ProjectPortalAdaptorSettings;
                ret.DocumentumAdaptorSettings = data.DocumentumAdaptorSettings;

                ret.NotificationSettings = data.NotificationSettings;
                ret.JobExportToProjectSettings = data.JobExportToProjectSettings;
                ret.ExecuteOnItemAdd = data.ExecuteOnItemAdd;
                ret.ExecuteOnItemRestart = data.ExecuteOnItemRestart;
                ret.TargetClusterName = data.TargetClusterName;
                ret.CollectStatistics = data.CollectStatistics;
                ret.UpdateJobType = data.UpdateJobType;
                ret.ExtractHotspotsAtAll = data.ExtractHotspotsAtAll;
                ret.ExtractHotspotsIfNew = data.ExtractHotspotsIfNew;
                ret.InvokeHotspotEvent = data.InvokeHotspotEvent;
            }

            // Behavior is assigned only when the text parses. A NULL column yields "Undefined",
            // and on a parse failure ret keeps its default Behavior. Enum.TryParse also accepts
            // numeric text, so "2" maps to the member with that value.
            PublishBehavior behavior = PublishBehavior.Undefined;
            if (Enum.TryParse(
                GetString(reader, 8, PublishBehavior.Undefined.ToString()), out behavior))
            {
                ret.Behavior = behavior;
            }

            ret.DisplayName = GetString(reader, 9, string.Empty);

            // The ID is added to listIDs even when NULL (as -1), so that listIDs stays aligned
            // with the configurations list the caller appends to.
            var rowID = GetInt32(reader, 6, -1);   // RowID for other tables
            listIDs.Add(rowID);
            // Kept as a string: other code in this class compares it as text or converts it back
            // with Convert.ToInt32.
            ret.DbRowID = rowID.ToString();

            // Read Metadata Maps
            if (deepLoad)
            {
                // Deep loading issues one BCMetadataMap query per configuration, with the row ID
                // bound as a parameter.
                var metaDataMaps = new Dictionary<MetadataCategory, List<MetaDataMap>>();
                ExecuteCommand(cmd =>
                {
                    var pRowId = AddParameterWithValue(cmd, "RowIdParam", rowID);
                    cmd.CommandText = string.Format("SELECT IsActive, MetadataCategory, HasExpression, SourceName, SourceDisplayName, SourceGroupName, SourceGroupDisplayName, TargetName, TargetDisplayName, TargetGroupName, TargetGroupDisplayName, CUSTOMEXPRESSION, SEPARATOR  FROM BCMetadataMap WHERE ConfigID = {0}", pRowId);

                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            #region [-- READ 1 --]
                            var m_isActive = GetBoolean(r, 0, false);

                            var m_categoryDb = MetadataCategory.Active;
                            // When the text does not parse, Enum.TryParse sets the out value to
                            // the enum's zero value, replacing the Active value assigned above.
                            Enum.TryParse<MetadataCategory>(
                                GetString(r, 1, MetadataCategory.Active.ToString()),
                                out m_categoryDb);
                            var m_hasExpressionDb = GetBoolean(r, 2, false);

                            var m_sourceProperty = GetString(r, 3, string.Empty);
                            var m_sourceNameDisplay = GetString(r, 4, string.Empty);
                            var m_sourceGroupName = GetString(r, 5, string.Empty);
                            var m_sourceGroupDisplay = GetString(r, 6, string.Empty);
                            var m_targetProperty = GetString(r, 7, string.Empty);
                            var m_targetNameDisplay = GetString(r, 8, string.Empty);
                            var m_targetGroupName = GetString(r, 9, string.Empty);
                            var m_targetGroupDisplay = GetString(r, 10, string.Empty);
                            var m_rawExpressionDb = GetString(r, 11, string.Empty);
                            var m_valueSeparatorDb = GetString(r, 12, string.Empty);

                            var m_target = new DmsMetaDataDefinition(m_targetProperty, m_targetNameDisplay, m_targetGroupName, m_targetGroupDisplay);
                            var m_source = new DmsMetaDataDefinition(m_sourceProperty, m_sourceNameDisplay, m_sourceGroupName, m_sourceGroupDisplay);
                            // HasExpression selects the map's source kind, Custom when true and
                            // Active when false; RawExpression and ValueSeparator are copied
                            // either way.
                            var m_metaDataMap = new MetaDataMap(m_source, m_target, ((m_hasExpressionDb) ? SourceMetadataCategory.Custom : SourceMetadataCategory.Active))
                            {
                                Active = m_isActive,
                                RawExpression = m_rawExpressionDb,
                                ValueSeparator = m_valueSeparatorDb,
                            };
                            #endregion

                            // Maps are grouped by their metadata category, keeping row order
                            // within each group.
                            if (!metaDataMaps.ContainsKey(m_categoryDb))
                            {
                                metaDataMaps.Add(m_categoryDb, new List<MetaDataMap>());
                            }
                            metaDataMaps[m_categoryDb].Add(m_metaDataMap);
                        }

                    }
                }, -1);

                if (metaDataMaps.Keys.Count > 0)
                {
                    // One MetaDataMapCollection is added for each category present. The
                    // collections follow Dictionary enumeration order, which is not a specified
                    // order.
                    foreach (var metaType in metaDataMaps.Keys)
                    {
                        var mm = new MetaDataMapCollection()
                        {
                            MapCategory = metaType,
                            MetaDataMaps = metaDataMaps[metaType],
                        };

                        ret.MetadataMaps.Add(mm);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes the item with the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connection">Database connection in use.</param>
        /// <param name="tx">Transaction.</param>
        protected void RemoveByNameCore(IDbConnection connection, IDbTransaction tx, string name)
        {
            // All statements share one parameter and run as one batch on the caller's connection
            // and transaction, so they commit or roll back together with the rest of RemoveByName.
            using (var cmd = CreateDbCommand(connection, tx, -1))
            {
                var param = AddParameterWithValue(cmd, "PName", name);

                var sb = new StringBuilder();

                // Each child delete finds its rows through a subquery on BCPublishJob.Name, so the
                // children must go while the job row still exists. Deleting the job row first
                // would leave these subqueries empty and the child rows in place.
                sb.AppendFormat(" DELETE from BCPublishRenderLink where BCPublishRenderLink.ConfigID IN (SELECT ID from BCPublishJob WHERE BCPublishJob.Name = {0} ) ;", param);
                sb.AppendFormat(" DELETE from BCPublishJobDms where BCPublishJobDms.ConfigID IN (SELECT ID from BCPublishJob WHERE BCPublishJob.Name = {0} ) ;", param);
                sb.AppendFormat(" DELETE from BCPostRenditionConfig where BCPostRenditionConfig.ConfigID IN (SELECT ID from BCPublishJob WHERE BCPublishJob.Name = {0} ) ;", param);
                sb.AppendFormat(" DELETE from BCMetadataMap where BCMetadataMap.ConfigID IN (SELECT ID from BCPublishJob WHERE BCPublishJob.Name = {0} ) ;", param);

                // This commands must be at the end.
                sb.AppendFormat(" DELETE from BCPublishJob where Name = {0};", param);


                cmd.CommandText = DaoFacade.WrapCommandText(sb.ToString());
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        /// <summary>
        /// Clone for serialization
        /// </summary>
        [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
        sealed protected class PublishData
        {
            /// <summary>
            /// New instances start with the same non-null settings objects that the deserialization
            /// callback creates.
            /// </summary>
            public PublishData()
            {
                this.OnDeserializing();
            }

            /// <summary>
            /// Property names become the element names in the stored blob, so renaming or removing
            /// a DataMember changes how existing rows are read back.
            /// </summary>
            [DataMember]
            public DocumentNameKind DocumentName { get; set; }
            [DataMember]
            public DocumentLocationKind DocumentLocation { get; set; }
            [DataMember]
            public DocumentTypeKind DocumentType { get; set; }
            [DataMember]
            public string DocumentTypeName { get; set; }
            [DataMember]
            public string RootFolderPath { get; set; }
            [DataMember]
            public string DocumentNamePropertyName { get; set; }
            [DataMember]
            public string DocumentNameExpression { get; set; }
            [DataMember]
            public string DocumentPathPropertyName { get; set; }
            [DataMember]
            public string DocumentTypePropertyName { get; set; }
            [DataMember]
            public string PageMediaSizePropertyName { get; set; }
            [DataMember]
            public string PageOrientationPropertyName { get; set; }
            [DataMember]
            public string PageRangePropertyName { get; set; }
            [DataMember]
            public string PenStylePropertyName { get; set; }
            [DataMember]
            public string PageColorPropertyName { get; set; }
            [DataMember]
            public string RenderCommandPropertyName { get; set; }

            [DataMember]
            public DmsEntityGroup EntityGroup { get; set; }
            [DataMember]
            public int MaxRetryCount { get; set; }
            [DataMember]
            public bool TryNextRenderOnRetryLimit { get; set; }
            [DataMember]
            public CommonJobSettings CommonJobSettings { get; set; }

            [DataMember]
            public Contracts.DataContracts.Publishing.Meridian.MerdianAdaptorSettings MerdianAdaptorSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.FileSystem.FileSystemAdaptorSettings FileSystemAdaptorSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.SharePoint.SharePointAdaptorSettings SharePointAdaptorSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.ProjectPortal.ProjectPortalAdaptorSettings ProjectPortalAdaptorSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.Documentum.DocumentumAdaptorSettings DocumentumAdaptorSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Notifications.NotificationSettings NotificationSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.JobExportToProjectSettings JobExportToProjectSettings { get; set; }
            [DataMember]
            public Contracts.DataContracts.Publishing.Explorer.IncrementalPublishingSettings IncrementalPublishingSettings { get; set; }

            [DataMember]
            public string TargetClusterName { get; set; }

            [DataMember]
            public bool ExecuteOnItemAdd { get; set; }
            [DataMember]
            public bool CollectStatistics { get; set; }
            [DataMember]
            public bool ExecuteOnItemRestart { get; set; }

            [DataMember]
            public bool EnableMerge { get; set; }
            [DataMember]
            public int MaxItemProcessCount { get; set; }

            [DataMember]
            public int UpdateJobType { get; set; }
            [DataMember]
            public bool ExtractHotspotsAtAll { get; set; }
            [DataMember]
            public bool ExtractHotspotsIfNew { get; set; }
            [DataMember]
            public bool InvokeHotspotEvent { get; set; }

            /// <summary>
            /// The data-contract serializer calls this before any member values are read, and it
            /// does not run the constructor, so deserialized instances get their defaults here.
            /// </summary>
            [OnDeserializing]
            private void OnDeserializing(StreamingContext context)
            {
                this.OnDeserializing();
            }

            /// <summary>
            /// Gives every nested settings object a fresh empty instance. Members present in the
            /// data then replace them, while missing ones stay non-null.
            /// </summary>
            private void OnDeserializing()
            {
                this.CommonJobSettings = new CommonJobSettings();
                this.MerdianAdaptorSettings = new Contracts.DataContracts.Publishing.Meridian.MerdianAdaptorSettings();
                this.FileSystemAdaptorSettings = new Contracts.DataContracts.Publishing.FileSystem.FileSystemAdaptorSettings();
                this.SharePointAdaptorSettings = new Contracts.DataContracts.Publishing.SharePoint.SharePointAdaptorSettings();
                this.ProjectPortalAdaptorSettings = new Contracts.DataContracts.Publishing.ProjectPortal.ProjectPortalAdaptorSettings();
                this.DocumentumAdaptorSettings = new Contracts.DataContracts.Publishing.Documentum.DocumentumAdaptorSettings();
                this.NotificationSettings = new Contracts.DataContracts.Notifications.NotificationSettings();
                this.IncrementalPublishingSettings = new Contracts.DataContracts.Publishing.Explorer.IncrementalPublishingSettings();
                this.JobExportToProjectSettings = new Contracts.DataContracts.Publishing.JobExportToProjectSettings();
            }
        }
    }
}
