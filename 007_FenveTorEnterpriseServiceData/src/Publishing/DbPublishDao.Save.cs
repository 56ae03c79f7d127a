/*
 * Saves a publishing configuration by first packing its scalar settings into one UTF-8
 * data-contract blob, then writing the job row and its child rows on a single connection and
 * transaction. The local delegates run and findID share that connection and transaction. Each one
 * builds its command by letting a parameter delegate add values and return placeholders, which are
 * formatted into the SQL text. The job row is looked up by Name and inserted or updated, and its
 * ID is written back to the configuration. The four child tables are then cleared for that ID and
 * refilled from the configuration's lists. Any exception rolls back everything done so far and is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.Supports;

namespace FenveTor.EnterpriseService.Data.Publishing
{
    public abstract partial class DbPublishDao
    {
        /// <summary>
        /// Writes a configuration in the form GetPublishingConfiguration reads it back: the job row
        /// (found by Name, else inserted), then its source/target systems, rendering links, post
        /// rendition data and metadata maps, replaced as a whole. One statement per command, so the
        /// same code runs on every provider; all of it in one transaction.
        /// </summary>
        protected void SaveConfiguration(PublishingConfiguration pc)
        {
            // Settings that have no column of their own in BCPublishJob are gathered here and
            // stored together as the PublishData blob, so adding a setting means adding it both to
            // PublishData and to this initializer.
            var data = new PublishData
            {
                DocumentLocation = pc.DocumentLocation,
                DocumentName = pc.DocumentName,
                DocumentType = pc.DocumentType,
                DocumentTypeName = pc.DocumentTypeName,
                RootFolderPath = pc.RootFolderPath,
                DocumentNamePropertyName = pc.DocumentNamePropertyName,
                DocumentNameExpression = pc.DocumentNameExpression,
                DocumentPathPropertyName = pc.DocumentPathPropertyName,
                DocumentTypePropertyName = pc.DocumentTypePropertyName,
                PageColorPropertyName = pc.PageColorPropertyName,
                PageMediaSizePropertyName = pc.PageMediaSizePropertyName,
                PageOrientationPropertyName = pc.PageOrientationPropertyName,
                PageRangePropertyName = pc.PageLayoutPropertyName,
                PenStylePropertyName = pc.PenStylePropertyName,
                RenderCommandPropertyName = pc.RenderCommandPropertyName,
                MaxRetryCount = pc.MaxRetryCount,
                MaxItemProcessCount = pc.MaxItemProcessCount,
                TryNextRenderOnRetryLimit = pc.TryNextRenderOnRetryLimit,
                EntityGroup = pc.EntityGroup,
                EnableMerge = pc.EnableMerge,
                CommonJobSettings = pc.CommonJobSettings,
                IncrementalPublishingSettings = pc.IncrementalPublishingSettings,
                MerdianAdaptorSettings = pc.MerdianAdaptorSettings,
                FileSystemAdaptorSettings = pc.FileSystemAdaptorSettings,
                SharePointAdaptorSettings = pc.SharePointAdaptorSettings,
                ProjectPortalAdaptorSettings = pc.ProjectPortalAdaptorSettings,
                DocumentumAdaptorSettings = pc.DocumentumAdaptorSettings,
                NotificationSettings = pc.NotificationSettings,
                JobExportToProjectSettings = pc.JobExportToProjectSettings,
                ExecuteOnItemAdd = pc.ExecuteOnItemAdd,
                ExecuteOnItemRestart = pc.ExecuteOnItemRestart,
                TargetClusterName = pc.TargetClusterName,
                CollectStatistics = pc.CollectStatistics,
                UpdateJobType = pc.UpdateJobType,
                ExtractHotspotsAtAll = pc.ExtractHotspotsAtAll,
                ExtractHotspotsIfNew = pc.ExtractHotspotsIfNew,
                InvokeHotspotEvent = pc.InvokeHotspotEvent,
            };
            // Serialized once, before the connection opens, so the same byte array is bound
            // whether the job row is inserted or updated.
            var publishData = Encoding.UTF8.GetBytes(SerializationHelper.SerializeDataContract(data));

            using (var connection = CreateAndOpenDbConnection())
            {
                // Every command below is created with this tx, so the commit or the rollback at
                // the end covers the job row and all child rows together.
                var tx = RetryPolicy.Execute(connection.BeginTransaction);
                try
                {
                    // Executes one non-query on the shared connection and transaction. addParams
                    // adds the parameters to the command and returns their placeholders, and
                    // string.Format substitutes them by position, so element 0 fills {0} and so
                    // on; a placeholder number beyond the array length makes string.Format throw a
                    // FormatException.
                    Action<string, Func<IDbCommand, object[]>> run = (sql, addParams) =>
                    {
                        using (var cmd = CreateDbCommand(connection, tx, -1))
                        {
                            cmd.CommandText = string.Format(sql, addParams(cmd));
                            cmd.ExecuteNonQuery();
                        }
                    };
                    // Returns the job's ID, or -1 when no row has this Name (null or DBNull from
                    // ExecuteScalar). The caller uses the -1 to choose between insert and update;
                    // for example, a configuration saved for the first time gets -1 and takes the
                    // INSERT path.
                    Func<int> findID = () =>
                    {
                        using (var cmd = CreateDbCommand(connection, tx, -1))
                        {
                            cmd.CommandText = string.Format("SELECT ID FROM BCPublishJob WHERE Name = {0}", AddParameterWithValue(cmd, "PName", pc.Name));
                            var id = cmd.ExecuteScalar();
                            // Convert.ToInt32 accepts whichever numeric type the provider returns
                            // for the ID column.
                            return id == null || id == DBNull.Value ? -1 : Convert.ToInt32(id);
                        }
                    };

                    // Shared by both the INSERT and the UPDATE, so the array order must stay Name,
                    // SourceCategory, TargetCategory, PublishData, Behavior, DisplayName, IsActive
                    // to match {0}..{6}. A null DisplayName is stored as an empty string, and
                    // IsActive as 1 or 0.
                    Func<IDbCommand, object[]> jobParams = cmd => new object[]
                    {
                        AddParameterWithValue(cmd, "PName", pc.Name),
                        AddParameterWithValue(cmd, "PSourceCategory", pc.SourceDmsCategory.ToString()),
                        AddParameterWithValue(cmd, "PTargetCategory", pc.TargetDmsCategory.ToString()),
                        AddBlobParameterWithValue(cmd, "PPublishData", publishData),
                        AddParameterWithValue(cmd, "PBehavior", pc.Behavior.ToString()),
                        AddParameterWithValue(cmd, "PDisplayName", pc.DisplayName ?? string.Empty),
                        AddParameterWithValue(cmd, "PIsActive", pc.IsActive ? 1 : 0),
                    };

                    // The insert returns nothing, so a new row's generated ID is read back by Name
                    // with a second lookup, which keeps the code free of provider-specific
                    // identity retrieval.
                    var configID = findID();
                    if (configID < 0)
                    {
                        run("INSERT INTO BCPublishJob (Name, SourceCategory, TargetCategory, PublishData, Behavior, DisplayName, IsActive) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6})", jobParams);
                        configID = findID();
                    }
                    else
                    {
                        // Name is only the key in the WHERE clause ({0}), so an existing job keeps
                        // its row and ID, and child rows still refer to it.
                        run("UPDATE BCPublishJob SET SourceCategory = {1}, TargetCategory = {2}, PublishData = {3}, Behavior = {4}, DisplayName = {5}, IsActive = {6} WHERE Name = {0}", jobParams);
                    }
                    // The ID is handed back to the caller as a string on the configuration itself.
                    pc.DbRowID = configID.ToString();

                    // All child rows of this job are removed before being rewritten, so the result
                    // mirrors the lists exactly. For example, dropping one target system from
                    // pc.TargetSystems removes its BCPublishJobDms row instead of leaving it
                    // behind.
                    foreach (var table in new[] { "BCPublishRenderLink", "BCPublishJobDms", "BCPostRenditionConfig", "BCMetadataMap" })
                    {
                        run("DELETE FROM " + table + " WHERE ConfigID = {0}", cmd => new object[] { AddParameterWithValue(cmd, "PConfigID", configID) });
                    }

                    // Sources and targets are merged into one list, with a flag that becomes
                    // IsSource (1 for sources, 0 for targets), so one insert loop writes both
                    // kinds.
                    var systems = new List<Tuple<bool, DmsSpecification>>();
                    systems.AddRange(pc.SourceSystems.Select(p => Tuple.Create(true, p)));
                    systems.AddRange(pc.TargetSystems.Select(p => Tuple.Create(false, p)));
                    foreach (var system in systems)
                    {
                        string name, d1, d2, d3, d4, d5, d6;
                        // Splits the specification into a name and six data strings, which fill
                        // the Name and Data1–Data6 columns.
                        system.Item2.ConvertDmsSpecification2Parts(out name, out d1, out d2, out d3, out d4, out d5, out d6);
                        run("INSERT INTO BCPublishJobDms (ConfigID, IsSource, Category, Name, Data1, Data2, Data3, Data4, Data5, Data6) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9})",
                            cmd => new object[]
                            {
                                AddParameterWithValue(cmd, "PConfigID", configID),
                                AddParameterWithValue(cmd, "PIsSource", system.Item1 ? 1 : 0),
                                AddParameterWithValue(cmd, "PCategory", system.Item2.Category.ToString()),
                                AddParameterWithValue(cmd, "PDmsName", name),
                                AddParameterWithValue(cmd, "PData1", d1),
                                AddParameterWithValue(cmd, "PData2", d2),
                                AddParameterWithValue(cmd, "PData3", d3),
                                AddParameterWithValue(cmd, "PData4", d4),
                                AddParameterWithValue(cmd, "PData5", d5),
                                AddParameterWithValue(cmd, "PData6", d6),
                            });
                    }

                    // Links are read back in ID order, so inserting them in list order keeps it.
                    foreach (var renderName in pc.RenderingConfigurationNames)
                    {
                        // The link is resolved by rendering-configuration name through
                        // INSERT…SELECT. A name with no matching BCRenderingConfiguration row
                        // inserts nothing and raises no error; a name matching several rows
                        // inserts one link per match.
                        run("INSERT INTO BCPublishRenderLink (ConfigID, RenderEngineID) SELECT {0}, ID FROM BCRenderingConfiguration WHERE Name = {1}",
                            cmd => new object[] { AddParameterWithValue(cmd, "PConfigID", configID), AddParameterWithValue(cmd, "PRenderName", renderName) });
                    }

                    // The post-rendition configuration is optional; when it is null, no row is
                    // written, and the earlier delete leaves the table empty for this job.
                    if (pc.PostRenderingConfig != null)
                    {
                        var postData = Encoding.UTF8.GetBytes(SerializationHelper.SerializeDataContract(pc.PostRenderingConfig));
                        run("INSERT INTO BCPostRenditionConfig (ConfigID, Data) VALUES ({0}, {1})",
                            cmd => new object[] { AddParameterWithValue(cmd, "PConfigID", configID), AddBlobParameterWithValue(cmd, "PData", postData) });
                    }

                    // Each collection contributes its MapCategory to every row of its maps; each
                    // map becomes one BCMetadataMap row.
                    foreach (var collection in pc.MetadataMaps)
                    {
                        foreach (var map in collection.MetaDataMaps)
                        {
                            // A missing source or target is replaced by an empty definition so the
                            // property reads below do not fail; its columns then get that empty
                            // definition's values.
                            var source = map.Source ?? new DmsMetaDataDefinition();
                            var target = map.Target ?? new DmsMetaDataDefinition();
                            // HasExpression is 1 only for maps of category Custom; RawExpression
                            // and ValueSeparator are written for every map regardless.
                            run("INSERT INTO BCMetadataMap (ConfigID, IsActive, MetadataCategory, HasExpression, SourceName, SourceDisplayName, SourceGroupName, SourceGroupDisplayName, TargetName, TargetDisplayName, TargetGroupName, TargetGroupDisplayName, CUSTOMEXPRESSION, SEPARATOR) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13})",
                                cmd => new object[]
                                {
                                    AddParameterWithValue(cmd, "PConfigID", configID),
                                    AddParameterWithValue(cmd, "PIsActive", map.Active ? 1 : 0),
                                    AddParameterWithValue(cmd, "PCategory", collection.MapCategory.ToString()),
                                    AddParameterWithValue(cmd, "PHasExpression", map.Category == SourceMetadataCategory.Custom ? 1 : 0),
                                    AddParameterWithValue(cmd, "PSourceName", source.Name),
                                    AddParameterWithValue(cmd, "PSourceDisplayName", source.DisplayName),
                                    AddParameterWithValue(cmd, "PSourceGroupName", source.PropertySetName),
                                    AddParameterWithValue(cmd, "PSourceGroupDisplayName", source.PropertySetDisplayName),
                                    AddParameterWithValue(cmd, "PTargetName", target.Name),
                                    AddParameterWithValue(cmd, "PTargetDisplayName", target.DisplayName),
                                    AddParameterWithValue(cmd, "PTargetGroupName", target.PropertySetName),
                                    AddParameterWithValue(cmd, "PTargetGroupDisplayName", target.PropertySetDisplayName),
                                    AddParameterWithValue(cmd, "PExpression", map.RawExpression),
                                    AddParameterWithValue(cmd, "PSeparator", map.ValueSeparator),
                                });
                        }
                    }

                    // Commit is retried through the same RetryPolicy used to begin the
                    // transaction.
                    RetryPolicy.Execute(() => tx.Commit());
                }
                catch (Exception)
                {
                    // Undoes the job row and any child rows already written in this save; throw
                    // then rethrows the original exception with its stack trace.
                    tx.Rollback();
                    throw;
                }
            }
        }
    }
}
