/*
 * Keeps lookup tables in a SQL Server configuration database in step with lists supplied by the
 * caller. Each Synchronize method opens its own connection and asks DoesTheTableExist whether the
 * target table is in the dbo schema, creating it when allowed. It then rewrites the rows inside a
 * transaction. Flat, facility and document-classification lists are compared in memory with the
 * stored rows and, only when they differ, deleted and reinserted in pages of PageSize rows.
 * Hierarchical and custom lists mark all rows Dirty, MERGE each page and delete rows left Dirty,
 * while options are upserted by name and never removed.
 */
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace FenveTor.EnterpriseService.Data.LookupLists
{
    public abstract partial class DbLookupListsDao : DbBaseDao
    {
        /// <summary>
        /// Result row type of MergeSimpleLookupList: an action text plus a label and code for the
        /// inserted side and for the deleted side, all public string fields with no logic of their
        /// own.
        /// </summary>
        public class MergeLookupListItem
        {
            public string Action;
            public string LabelInserted;
            public string CodeInserted;
            public string LabelDeleted;
            public string CodeDeleted;
        }

        /// <summary>
        /// The six table names that GetLookupTables probes, in the order its result keeps.
        /// SynchronizeSimpleLookupList has column definitions for only the first five;
        /// BCMeridianFacility is handled by SynchronizeFacilityLookupList.
        /// </summary>
        private static readonly String[] tableNames = new String[] {
            "BCMeridianDocClassification",
            "BCMeridianDocDiscipline",
            "BCMeridianReleasePurpose",
            "BCMeridianOrganization",
            "BCMeridianBusinessUnit",
            "BCMeridianFacility"
            };

        /// <summary>
        /// Rows per batched command in every paged insert or MERGE loop below. Each page gets a
        /// fresh command, so parameter suffixes restart at 0. A page carries at most 100 rows'
        /// parameters, e.g. up to 1000 on the facility tables at ten parameters per row.
        /// </summary>
        private const int PageSize = 100;

        /// <summary>
        /// Only passes the facade to the base class; the type is abstract, so this runs when a
        /// derived DAO is constructed.
        /// </summary>
        protected DbLookupListsDao(DaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Left to derived classes, like the document type and project type members below; the sync
        /// methods in this class do not call any of them.
        /// </summary>
        public abstract List<MergeLookupListItem> MergeSimpleLookupList(SimpleLookupListScheme schema, Dictionary<string, string> items, bool withSource);

        public abstract void UpdateDocumentTypeProperties(List<DocumentTypePropertyItem> dtpItems);
        public abstract List<DocumentTypePropertyItem> GetDocumentTypeProperties();

        public abstract List<DocumentTypeItem> GetDocumentTypes();

        public abstract void UpdateProjectTypeIsEnable(Dictionary<String, bool> items);

        /// <summary>
        /// Asks the server whether dbo.&lt;tableName&gt; exists as a user table (object type 'U').
        /// OBJECT_ID gives NULL otherwise, so the CASE yields 1 or 0. The name is passed as a
        /// parameter and the 'dbo.' prefix is joined server-side. Callers inside a transaction pass
        /// it so the check runs on that transaction, while GetLookupTables passes null.
        /// </summary>
        private bool DoesTheTableExist(IDbConnection connection, IDbTransaction tx, String tableName)
        {
            using (var command = CreateDbCommand(connection, tx))
            {
                var tableNameParam = AddParameterWithValue(command, "tableName", tableName);
                // tableNameParam is the parameter's placeholder text as returned by
                // AddParameterWithValue, embedded into the SQL rather than the name itself.
                command.CommandText = $"SELECT CASE WHEN OBJECT_ID('dbo.' + {tableNameParam}, 'U') IS NOT NULL THEN 1 ELSE 0 END";

                // The CASE only produces the int literals 1 and 0, so the scalar unboxes straight
                // to int.
                int flag = (int)command.ExecuteScalar();

                return flag != 0;
            }
        }

        /// <summary>
        /// Returns the subset of tableNames present in the database, keeping the array order. For
        /// example, if only BCMeridianOrganization and BCMeridianFacility exist, the result is
        /// those two in that order. One connection serves all six checks and no transaction is
        /// opened.
        /// </summary>
        public List<string> GetLookupTables()
        {
            var tables = new List<string>();
            using (var connection = CreateAndOpenDbConnection())
            {
                foreach (var tableName in tableNames)
                {
                    if (DoesTheTableExist(connection, null, tableName))
                    {
                        tables.Add(tableName);
                    }
                }
            }
            return tables;
        }

        /// <summary>
        /// Syncs a two-column label/code table. lookupListItems maps code to label, the same shape
        /// the stored rows are loaded into below. A missing table is created only when createTables
        /// is true and the name is one of five hard-coded cases; otherwise a warning is logged and
        /// nothing is written. Rows are replaced wholesale only when the stored set differs from
        /// the incoming one, all inside one transaction committed at the end.
        /// </summary>
        public void SynchronizeSimpleLookupList(SimpleLookupListScheme lookupList, Dictionary<string, string> lookupListItems, bool createTables = true)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var tx = connection.BeginTransaction())
            {
                if (!DoesTheTableExist(connection, tx, lookupList.TableName))
                {
                    // Stays empty when createTables is false or no case below matches the table
                    // name, and an empty value leads to the skip branch.
                    var createColumnsStmt = "";
                    if (createTables)
                    {
                        // CREATE TABLE uses these fixed column names, while the SELECT and INSERT
                        // below use the scheme's LabelColumnName and CodeColumnName. The two must
                        // agree for a freshly created table to be read and filled.
                        // BusinessUnitCode is the only nullable code column here.
                        if (lookupList.TableName.Equals("BCMeridianDocClassification")) { createColumnsStmt = "[Classification] nvarchar(255) NOT NULL, [ClassificationCode] nvarchar(255) NOT NULL"; }
                        else if (lookupList.TableName.Equals("BCMeridianDocDiscipline")) { createColumnsStmt = "[Discipline] nvarchar(255) NOT NULL, [DisciplineCode] nvarchar(255) NOT NULL"; }
                        else if (lookupList.TableName.Equals("BCMeridianReleasePurpose")) { createColumnsStmt = "[Purpose] nvarchar(255) NOT NULL, [PurposeCode] nvarchar(255) NOT NULL"; }
                        else if (lookupList.TableName.Equals("BCMeridianOrganization")) { createColumnsStmt = "[Organization] nvarchar(255) NOT NULL, [OrganizationCode] nvarchar(255) NOT NULL"; }
                        else if (lookupList.TableName.Equals("BCMeridianBusinessUnit")) { createColumnsStmt = "[BusinessUnit] nvarchar(255) NOT NULL, [BusinessUnitCode] nvarchar(255) NULL"; }
                    }
                    if (!String.IsNullOrEmpty(createColumnsStmt))
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = $"CREATE TABLE [{lookupList.TableName}] ({createColumnsStmt});";
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The lookup table {lookupList.TableName} did not exist in configuration DB, created.", LogCategory.General);
                        }
                    }
                    else
                    {
                        LogFacade.WriteWarning($"The lookup table {lookupList.TableName} does not exist in configuration DB, synchronization was skipped.", LogCategory.General);
                        // Returning inside the using blocks disposes the transaction without a
                        // commit; nothing has been written at this point.
                        return;
                    }
                }

                // Keyed by code like lookupListItems, so both sides compare by key. Dictionary.Add
                // throws if two stored rows share a code, which ends the sync with the transaction
                // uncommitted.
                var existingLookupListItems = new Dictionary<String, String>();
                using (var command = CreateDbCommand(connection, tx))
                {
                    // Table and column names are interpolated into the text; GetOrdinal below
                    // looks the columns up by the same scheme names.
                    command.CommandText = $"SELECT {lookupList.LabelColumnName}, {lookupList.CodeColumnName} FROM {lookupList.TableName}";

                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var label = GetString(dataReader, dataReader.GetOrdinal(lookupList.LabelColumnName), string.Empty);
                            var code = GetString(dataReader, dataReader.GetOrdinal(lookupList.CodeColumnName), string.Empty);
                            existingLookupListItems.Add(code, label);
                        }
                    }
                }
                // A change is a different count, or a stored code whose incoming label differs or
                // is absent. Keys are unique and counts are equal on the second path, so matching
                // every stored code with the same label means the sets are identical. For example,
                // stored {A:Alpha, B:Beta} against incoming {A:Alpha, C:Gamma} fails on B and
                // triggers the rewrite.
                var shouldUpdate = false;
                if (lookupListItems.Count != existingLookupListItems.Count)
                {
                    shouldUpdate = true;
                }
                else
                {
                    foreach (var existingItem in existingLookupListItems)
                    {
                        var existingItemCode = existingItem.Key;
                        var existingItemLabel = existingItem.Value;

                        if (!lookupListItems.ContainsKey(existingItemCode))
                        {
                            shouldUpdate = true;
                            break;
                        }
                        // The ContainsKey check above has already broken out for a missing code,
                        // so this indexer cannot throw.
                        var xlsItemLabel = lookupListItems[existingItemCode];
                        if (existingItemLabel != xlsItemLabel)
                        {
                            shouldUpdate = true;
                            break;
                        }
                    }
                }

                // The rewrite deletes every row and reinserts the full incoming set. With an empty
                // incoming set the table is just emptied and no update is logged.
                if (shouldUpdate)
                {
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        var batch = new StringBuilder();
                        // The delete runs as its own command before any insert page, on the same
                        // transaction.
                        batch.AppendLine($"DELETE FROM {lookupList.TableName};");

                        command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                        command.ExecuteNonQuery();
                    }

                    if (lookupListItems.Count > 0)
                    {
                        // Pages of PageSize items. For 250 items, pages 0, 1 and 2 hold 100, 100
                        // and 50 rows, and the loop ends once 3 * 100 is no longer below 250. The
                        // do-while always runs one page, which the Count > 0 check above allows.
                        int pageIndex = 0;
                        do
                        {
                            var batch = new StringBuilder();
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                var index = 0;
                                // Each page re-enumerates the dictionary and skips the items of
                                // the earlier pages.
                                foreach (var lookupListItem in lookupListItems.Skip(pageIndex * PageSize).Take(PageSize))
                                {
                                    // Parameter names carry the per-page index, so Value0/Key0 to
                                    // Value99/Key99 are unique within one command. The label is
                                    // bound as Value and the code as Key.
                                    var paramV = AddParameterWithValue(command, string.Format("Value{0}", index), lookupListItem.Value);
                                    var paramK = AddParameterWithValue(command, string.Format("Key{0}", index), lookupListItem.Key);
                                    // One INSERT statement per row, all in one batch text; only
                                    // the values are parameters, the table and column names are
                                    // interpolated.
                                    batch.AppendLine($"INSERT INTO {lookupList.TableName} ({lookupList.LabelColumnName}, {lookupList.CodeColumnName}) VALUES ({paramV},{paramK});");

                                    index++;
                                }

                                command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                                command.ExecuteNonQuery();

                                // Incremented inside the using so the loop condition already
                                // counts the page just written.
                                pageIndex++;
                            }
                        } while (pageIndex * PageSize < lookupListItems.Count);

                        LogFacade.WriteInformation($"The lookup table {lookupList.TableName} updated ({lookupListItems.Count} items).", LogCategory.General);
                    }
                }

                // Commits the optional creation, the delete and all insert pages together, or only
                // the read when nothing changed.
                tx.Commit();
            }
        }

        /// <summary>
        /// Same check-then-replace flow as SynchronizeSimpleLookupList, for the fixed
        /// BCMeridianFacility table with a label and a code column for each of five levels. Items
        /// are compared as whole rows, field by field. The identity Id column plays no part in the
        /// comparison.
        /// </summary>
        public void SynchronizeFacilityLookupList(List<FacilityLookupListItem> lookupListItems, bool createTables = true)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var tx = connection.BeginTransaction())
            {
                if (!DoesTheTableExist(connection, tx, "BCMeridianFacility"))
                {
                    var createColumnsStmt = "";
                    if (createTables)
                    {
                        // With createTables true the column list is always set, so the skip branch
                        // is reached only when createTables is false. Label columns are NOT NULL
                        // and code columns nullable.
                        createColumnsStmt = "[Id] int NOT NULL IDENTITY PRIMARY KEY, [Region] nvarchar(255) NOT NULL, [RegionCode] nvarchar(255) NULL, [Plant] nvarchar(255) NOT NULL, [PlantCode] nvarchar(255) NULL, [Area] nvarchar(255) NOT NULL, [AreaCode] nvarchar(255) NULL, [Unit] nvarchar(255) NOT NULL, [UnitCode] nvarchar(255) NULL, [System] nvarchar(255) NOT NULL, [SystemCode] nvarchar(255) NULL";
                    }
                    if (!String.IsNullOrEmpty(createColumnsStmt))
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = $"CREATE TABLE [BCMeridianFacility] ({createColumnsStmt});";
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The lookup table BCMeridianFacility did not exist in configuration DB, created.", LogCategory.General);
                        }

                    }
                    else
                    {
                        LogFacade.WriteWarning($"The lookup table BCMeridianFacility does not exist in configuration DB, synchronization was skipped.", LogCategory.General);
                        return;
                    }
                }

                // Each row becomes an item with all ten fields; SELECT * also returns Id, but it
                // is not kept.
                var existingLookupListItems = new List<FacilityLookupListItem>();
                using (var command = CreateDbCommand(connection, tx))
                {
                    command.CommandText = "SELECT * FROM BCMeridianFacility";
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var region = GetString(dataReader, dataReader.GetOrdinal("Region"), string.Empty);
                            var regionCode = GetString(dataReader, dataReader.GetOrdinal("RegionCode"), string.Empty);
                            var plant = GetString(dataReader, dataReader.GetOrdinal("Plant"), string.Empty);
                            var plantCode = GetString(dataReader, dataReader.GetOrdinal("PlantCode"), string.Empty);
                            var area = GetString(dataReader, dataReader.GetOrdinal("Area"), string.Empty);
                            var areaCode = GetString(dataReader, dataReader.GetOrdinal("AreaCode"), string.Empty);
                            var unit = GetString(dataReader, dataReader.GetOrdinal("Unit"), string.Empty);
                            var unitCode = GetString(dataReader, dataReader.GetOrdinal("UnitCode"), string.Empty);
                            var system = GetString(dataReader, dataReader.GetOrdinal("System"), string.Empty);
                            var systemCode = GetString(dataReader, dataReader.GetOrdinal("SystemCode"), string.Empty);
                            existingLookupListItems.Add(new FacilityLookupListItem() { Region = region, RegionCode = regionCode, Plant = plant, PlantCode = plantCode, Area = area, AreaCode = areaCode, Unit = unit, UnitCode = unitCode, System = system, SystemCode = systemCode });
                        }
                    }
                }
                // Equal counts, plus an exact ten-field match in the incoming list for every
                // stored row, counts as unchanged. Exists searches linearly for each stored row,
                // so 1000 rows means up to a million lambda calls.
                var shouldUpdate = false;
                if (lookupListItems.Count != existingLookupListItems.Count)
                {
                    shouldUpdate = true;
                }
                else
                {
                    foreach (var existingLookupListItem in existingLookupListItems)
                    {
                        if (!lookupListItems.Exists((x) =>
                            (x.Region == existingLookupListItem.Region) &&
                            (x.RegionCode == existingLookupListItem.RegionCode) &&
                            (x.Plant == existingLookupListItem.Plant) &&
                            (x.PlantCode == existingLookupListItem.PlantCode) &&
                            (x.Area == existingLookupListItem.Area) &&
                            (x.AreaCode == existingLookupListItem.AreaCode) &&
                            (x.Unit == existingLookupListItem.Unit) &&
                            (x.UnitCode == existingLookupListItem.UnitCode) &&
                            (x.System == existingLookupListItem.System) &&
                            (x.SystemCode == existingLookupListItem.SystemCode)))
                        {
                            shouldUpdate = true;
                            break;
                        }
                    }
                }

                if (shouldUpdate)
                {
                    // Full replace: delete all rows, then insert the incoming list in pages. The
                    // identity column hands out new Id values, so stored Ids change on every
                    // rewrite.
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        var batch = new StringBuilder();
                        batch.AppendLine("DELETE FROM BCMeridianFacility;");

                        command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                        command.ExecuteNonQuery();
                    }

                    if (lookupListItems.Count > 0)
                    {
                        int pageIndex = 0;
                        do
                        {
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                var batch = new StringBuilder();
                                var index = 0;
                                // List paging, e.g. 230 items give pages of 100, 100 and 30. Each
                                // of the ten parameter names takes the row index as suffix,
                                // running from region0 up to systemCode99 on a full page.
                                foreach (var lookupListItem in lookupListItems.Skip(pageIndex * PageSize).Take(PageSize))
                                {
                                    var region = AddParameterWithValue(command, string.Format("region{0}", index), lookupListItem.Region);
                                    var regionCode = AddParameterWithValue(command, string.Format("regionCode{0}", index), lookupListItem.RegionCode);
                                    var plant = AddParameterWithValue(command, string.Format("plant{0}", index), lookupListItem.Plant);
                                    var plantCode = AddParameterWithValue(command, string.Format("plantCode{0}", index), lookupListItem.PlantCode);
                                    var area = AddParameterWithValue(command, string.Format("area{0}", index), lookupListItem.Area);
                                    var areaCode = AddParameterWithValue(command, string.Format("areaCode{0}", index), lookupListItem.AreaCode);
                                    var unit = AddParameterWithValue(command, string.Format("unit{0}", index), lookupListItem.Unit);
                                    var unitCode = AddParameterWithValue(command, string.Format("unitCode{0}", index), lookupListItem.UnitCode);
                                    var system = AddParameterWithValue(command, string.Format("system{0}", index), lookupListItem.System);
                                    var systemCode = AddParameterWithValue(command, string.Format("systemCode{0}", index), lookupListItem.SystemCode);

                                    // Id is omitted from the column list, so the identity column
                                    // numbers each inserted row.
                                    var sql = $"INSERT INTO BCMeridianFacility (Region, RegionCode, Plant, PlantCode, Area, AreaCode, Unit, UnitCode, System, SystemCode) VALUES ({region},{regionCode},{plant},{plantCode},{area},{areaCode},{unit},{unitCode},{system},{systemCode});";
                                    batch.AppendLine(sql);

                                    index++;
                                }

                                command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                                command.ExecuteNonQuery();
                                pageIndex++;
                            }
                        } while (pageIndex * PageSize < lookupListItems.Count);

                        LogFacade.WriteInformation($"The lookup table {"BCMeridianFacility"} updated ({lookupListItems.Count} items).", LogCategory.General);
                    }
                }

                // Creation, delete and every insert page commit together.
                tx.Commit();
            }
        }

        /// <summary>
        /// Same flow as SynchronizeFacilityLookupList, over BCMeridianFacilityClassification with
        /// region, plant, building, floor and room levels. This table is not in tableNames, so
        /// GetLookupTables never reports it.
        /// </summary>
        public void SynchronizeFacilityClassificationLookupList(List<FacilityClassificationLookupListItem> lookupListItems, bool createTables = true)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var tx = connection.BeginTransaction())
            {
                if (!DoesTheTableExist(connection, tx, "BCMeridianFacilityClassification"))
                {
                    var createColumnsStmt = "";
                    if (createTables)
                    {
                        // Only createTables false leaves this empty and leads to the skip branch.
                        createColumnsStmt = "[Id] int NOT NULL IDENTITY PRIMARY KEY, [Region] nvarchar(255) NOT NULL, [RegionCode] nvarchar(255) NULL, [Plant] nvarchar(255) NOT NULL, [PlantCode] nvarchar(255) NULL, [Building] nvarchar(255) NOT NULL, [BuildingCode] nvarchar(255) NULL, [Floor] nvarchar(255) NOT NULL, [FloorCode] nvarchar(255) NULL, [Room] nvarchar(255) NOT NULL, [RoomCode] nvarchar(255) NULL";
                    }
                    if (!String.IsNullOrEmpty(createColumnsStmt))
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = $"CREATE TABLE [BCMeridianFacilityClassification] ({createColumnsStmt});";
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The lookup table BCMeridianFacilityClassification did not exist in configuration DB, created.", LogCategory.General);
                        }

                    }
                    else
                    {
                        LogFacade.WriteWarning($"The lookup table BCMeridianFacilityClassification does not exist in configuration DB, synchronization was skipped.", LogCategory.General);
                        return;
                    }
                }

                // Loaded rows drop the Id column, so the comparison runs over the ten label and
                // code fields only.
                var existingLookupListItems = new List<FacilityClassificationLookupListItem>();
                using (var command = CreateDbCommand(connection, tx))
                {
                    command.CommandText = $"SELECT * FROM BCMeridianFacilityClassification";

                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var region = GetString(dataReader, dataReader.GetOrdinal("Region"), string.Empty);
                            var regionCode = GetString(dataReader, dataReader.GetOrdinal("RegionCode"), string.Empty);
                            var plant = GetString(dataReader, dataReader.GetOrdinal("Plant"), string.Empty);
                            var plantCode = GetString(dataReader, dataReader.GetOrdinal("PlantCode"), string.Empty);
                            var building = GetString(dataReader, dataReader.GetOrdinal("Building"), string.Empty);
                            var buildingCode = GetString(dataReader, dataReader.GetOrdinal("BuildingCode"), string.Empty);
                            var floor = GetString(dataReader, dataReader.GetOrdinal("Floor"), string.Empty);
                            var floorCode = GetString(dataReader, dataReader.GetOrdinal("FloorCode"), string.Empty);
                            var room = GetString(dataReader, dataReader.GetOrdinal("Room"), string.Empty);
                            var roomCode = GetString(dataReader, dataReader.GetOrdinal("RoomCode"), string.Empty);
                            existingLookupListItems.Add(new FacilityClassificationLookupListItem() { Region = region, RegionCode = regionCode, Plant = plant, PlantCode = plantCode, Building = building, BuildingCode = buildingCode, Floor = floor, FloorCode = floorCode, Room = room, RoomCode = roomCode });
                        }
                    }
                }
                // Unchanged means equal counts and an exact ten-field match for each stored row;
                // any other outcome rewrites the whole table.
                var shouldUpdate = false;
                if (lookupListItems.Count != existingLookupListItems.Count)
                {
                    shouldUpdate = true;
                }
                else
                {
                    foreach (var existingLookupListItem in existingLookupListItems)
                    {
                        if (!lookupListItems.Exists((x) =>
                            (x.Region == existingLookupListItem.Region) &&
                            (x.RegionCode == existingLookupListItem.RegionCode) &&
                            (x.Plant == existingLookupListItem.Plant) &&
                            (x.PlantCode == existingLookupListItem.PlantCode) &&
                            (x.Building == existingLookupListItem.Building) &&
                            (x.BuildingCode == existingLookupListItem.BuildingCode) &&
                            (x.Floor == existingLookupListItem.Floor) &&
                            (x.FloorCode == existingLookupListItem.FloorCode) &&
                            (x.Room == existingLookupListItem.Room) &&
                            (x.RoomCode == existingLookupListItem.RoomCode)))
                        {
                            shouldUpdate = true;
                            break;
                        }
                    }
                }

                if (shouldUpdate)
                {
                    // The delete and the paged reinsert share one transaction. If any page throws,
                    // disposing the uncommitted transaction rolls back and the old rows stay in
                    // place.
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        var batch = new StringBuilder();
                        batch.AppendLine("DELETE FROM BCMeridianFacilityClassification;");

                        command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                        command.ExecuteNonQuery();
                    }

                    if (lookupListItems.Count > 0)
                    {
                        int pageIndex = 0;
                        do
                        {
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                var batch = new StringBuilder();
                                var index = 0;
                                // Ten parameters per row, suffixed with the row index within the
                                // page, e.g. building0 through roomCode99 on a full page.
                                foreach (var lookupListItem in lookupListItems.Skip(pageIndex * PageSize).Take(PageSize))
                                {
                                    var region = AddParameterWithValue(command, string.Format("region{0}", index), lookupListItem.Region);
                                    var regionCode = AddParameterWithValue(command, string.Format("regionCode{0}", index), lookupListItem.RegionCode);
                                    var plant = AddParameterWithValue(command, string.Format("plant{0}", index), lookupListItem.Plant);
                                    var plantCode = AddParameterWithValue(command, string.Format("plantCode{0}", index), lookupListItem.PlantCode);
                                    var building = AddParameterWithValue(command, string.Format("building{0}", index), lookupListItem.Building);
                                    var buildingCode = AddParameterWithValue(command, string.Format("buildingCode{0}", index), lookupListItem.BuildingCode);
                                    var floor = AddParameterWithValue(command, string.Format("floor{0}", index), lookupListItem.Floor);
                                    var floorCode = AddParameterWithValue(command, string.Format("floorCode{0}", index), lookupListItem.FloorCode);
                                    var room = AddParameterWithValue(command, string.Format("room{0}", index), lookupListItem.Room);
                                    var roomCode = AddParameterWithValue(command, string.Format("roomCode{0}", index), lookupListItem.RoomCode);

                                    // Id is omitted, so the identity column numbers each row.
                                    var sql = $"INSERT INTO BCMeridianFacilityClassification (Region, RegionCode, Plant, PlantCode, Building, BuildingCode, Floor, FloorCode, Room, RoomCode) VALUES ({region},{regionCode},{plant},{plantCode},{building},{buildingCode},{floor},{floorCode},{room},{roomCode});";

                                    batch.AppendLine(sql);

                                    index++;
                                }

                                command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                                command.ExecuteNonQuery();
                                pageIndex++;
                            }
                        } while (pageIndex * PageSize < lookupListItems.Count);

                        LogFacade.WriteInformation($"The lookup table {"BCMeridianFacilityClassification"} updated ({lookupListItems.Count} items).", LogCategory.General);
                    }
                }

                // Commits creation, delete and inserts as one unit.
                tx.Commit();
            }
        }

        /// <summary>
        /// Same flow for BCMeridianDocumentClassification: discipline and classification label/code
        /// pairs plus ParentDocumentTypeName, compared field by field. This table is not in
        /// tableNames either.
        /// </summary>
        public void SynchronizeDocumentClassificationLookupList(List<DocumentClassificationLookupListItem> lookupListItems, bool createTables = true)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var tx = connection.BeginTransaction())
            {
                if (!DoesTheTableExist(connection, tx, "BCMeridianDocumentClassification"))
                {
                    var createColumnsStmt = "";
                    if (createTables)
                    {
                        // ParentDocumentTypeName and both code columns are nullable; Discipline
                        // and Classification are NOT NULL.
                        createColumnsStmt = "[Id] int NOT NULL IDENTITY PRIMARY KEY, [Discipline] nvarchar(255) NOT NULL, [DisciplineCode] nvarchar(255) NULL, [Classification] nvarchar(255) NOT NULL, [ClassificationCode] nvarchar(255) NULL, [ParentDocumentTypeName] nvarchar(255) NULL";
                    }
                    if (!String.IsNullOrEmpty(createColumnsStmt))
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = $"CREATE TABLE [BCMeridianDocumentClassification] ({createColumnsStmt});";
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The lookup table BCMeridianDocumentClassification did not exist in configuration DB, created.", LogCategory.General);
                        }

                    }
                    else
                    {
                        LogFacade.WriteWarning($"The lookup table BCMeridianDocumentClassification does not exist in configuration DB, synchronization was skipped.", LogCategory.General);
                        return;
                    }
                }

                var existingLookupListItems = new List<DocumentClassificationLookupListItem>();
                using (var command = CreateDbCommand(connection, tx))
                {
                    command.CommandText = $"SELECT * FROM BCMeridianDocumentClassification";
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var discipline = GetString(dataReader, dataReader.GetOrdinal("Discipline"), string.Empty);
                            var disciplineCode = GetString(dataReader, dataReader.GetOrdinal("DisciplineCode"), string.Empty);
                            var classification = GetString(dataReader, dataReader.GetOrdinal("Classification"), string.Empty);
                            var classificationCode = GetString(dataReader, dataReader.GetOrdinal("ClassificationCode"), string.Empty);
                            var ParentDocumentTypeName = GetString(dataReader, dataReader.GetOrdinal("ParentDocumentTypeName"), string.Empty);
                            existingLookupListItems.Add(new DocumentClassificationLookupListItem() { Discipline = discipline, DisciplineCode = disciplineCode, Classification = classification, ClassificationCode = classificationCode, ParentDocumentTypeName = ParentDocumentTypeName });
                        }
                    }
                }
                // Five-field comparison. Equal counts and a match for each stored row skip the
                // rewrite.
                var shouldUpdate = false;
                if (lookupListItems.Count != existingLookupListItems.Count)
                {
                    shouldUpdate = true;
                }
                else
                {
                    foreach (var existingLookupListItem in existingLookupListItems)
                    {
                        if (!lookupListItems.Exists((x) =>
                            (x.Discipline == existingLookupListItem.Discipline) &&
                            (x.DisciplineCode == existingLookupListItem.DisciplineCode) &&
                            (x.Classification == existingLookupListItem.Classification) &&
                            (x.ClassificationCode == existingLookupListItem.ClassificationCode) &&
                            (x.ParentDocumentTypeName == existingLookupListItem.ParentDocumentTypeName)))
                        {
                            shouldUpdate = true;
                            break;
                        }
                    }
                }

                if (shouldUpdate)
                {
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        var batch = new StringBuilder();
                        // Clears the table before the paged reinsert on the same transaction.
                        batch.AppendLine("DELETE FROM BCMeridianDocumentClassification;");

                        command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                        command.ExecuteNonQuery();
                    }

                    if (lookupListItems.Count > 0)
                    {
                        int pageIndex = 0;
                        do
                        {
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                var batch = new StringBuilder();
                                var index = 0;
                                // Five parameters per row, suffixed with the row index within the
                                // page.
                                foreach (var lookupListItem in lookupListItems.Skip(pageIndex * PageSize).Take(PageSize))
                                {
                                    var discipline = AddParameterWithValue(command, string.Format("discipline{0}", index), lookupListItem.Discipline);
                                    var disciplineCode = AddParameterWithValue(command, string.Format("disciplineCode{0}", index), lookupListItem.DisciplineCode);
                                    var classification = AddParameterWithValue(command, string.Format("classification{0}", index), lookupListItem.Classification);
                                    var classificationCode = AddParameterWithValue(command, string.Format("classificationCode{0}", index), lookupListItem.ClassificationCode);
                                    var parentDocumentTypeName = AddParameterWithValue(command, string.Format("parentDocumentTypeName{0}", index), lookupListItem.ParentDocumentTypeName);

                                    // Id is not listed, so the identity column fills it.
                                    var sql = $"INSERT INTO BCMeridianDocumentClassification (Discipline, DisciplineCode, Classification, ClassificationCode, ParentDocumentTypeName) VALUES ({discipline},{disciplineCode},{classification},{classificationCode},{parentDocumentTypeName});";

                                    batch.AppendLine(sql);

                                    index++;
                                }

                                command.CommandText = DaoFacade.WrapCommandText(batch.ToString());
                                command.ExecuteNonQuery();
                                pageIndex++;
                            }
                        } while (pageIndex * PageSize < lookupListItems.Count);

                        LogFacade.WriteInformation($"The lookup table {"BCMeridianDocumentClassification"} updated ({lookupListItems.Count} items).", LogCategory.General);
                    }
                }

                // Commits creation, delete and inserts together.
                tx.Commit();
            }
        }

        /// <summary>
        /// Syncs a table whose columns come from definition.ItemNames. Each name N gives a label
        /// column [N] and a code column [NCode], and all code columns together form the primary
        /// key. Each record is a list of LookupListItem whose Name picks the column. Rows are
        /// updated in place by MERGE and stale ones removed through a Dirty flag, instead of
        /// delete-all-and-insert.
        /// </summary>
        public void SynchronizeHierarchicalLookupList(List<List<LookupListItem>> records, LookupListDefinition definition, bool createTables = true)
        {
            using (var connection = CreateAndOpenDbConnection())
            {
                using (var tx = connection.BeginTransaction())
                {
                    if (!DoesTheTableExist(connection, tx, definition.TableName))
                    {
                        if (createTables)
                        {
                            // For example, ItemNames [Region, Plant] give columns [Region],
                            // [RegionCode], [Plant] and [PlantCode], plus [Dirty], with the key
                            // ([RegionCode], [PlantCode]). Codes are limited to 50 characters and
                            // labels to 255.
                            string columns = string.Join(", ", definition.ItemNames.Select(lb => $"[{lb}] nvarchar(255) not null, [{lb}Code] nvarchar(50) not null"));
                            string pkColumns = string.Join(", ", definition.ItemNames.Select(lb => $"[{lb}Code]"));
                            var sql = $@"create table [{definition.TableName}] (
    {columns},
    [Dirty] bit default(0),
    constraint [PK_{definition.TableName}] primary key nonclustered ({pkColumns})
);
";
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                command.CommandType = CommandType.Text;
                                command.CommandText = DaoFacade.WrapCommandText(sql);
                                command.ExecuteNonQuery();
                                LogFacade.WriteInformation($"The lookup table {definition.TableName} did not exist in configuration DB, created.", LogCategory.General);
                            }
                        }
                        else
                        {
                            LogFacade.WriteWarning($"The lookup table {definition.TableName} does not exist in configuration DB, synchronization was skipped.", LogCategory.General);
                            // Disposing the uncommitted transaction on return; nothing has been
                            // written.
                            return;
                        }
                    }

                    // Table creation commits on its own, so it stays even if the data transaction
                    // below fails.
                    tx.Commit();
                }

                // An empty record list returns before any marking, so existing rows are kept
                // rather than cleared.
                if (records.Count <= 0)
                {
                    return;
                }

                using (var tx = connection.BeginTransaction())
                {
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        // Mark phase: every row starts as stale. Rows the MERGE matches are reset
                        // to 0, and new rows take the column default 0. Only rows missing from
                        // records stay at 1 for the final delete.
                        var sql = $"update [{definition.TableName}] Set [Dirty] = 1;";
                        command.CommandText = DaoFacade.WrapCommandText(sql);
                        command.ExecuteNonQuery();
                    }

                    // Column texts for the MERGE, built once. For [Region, Plant], methodCols is
                    // '[Region], [RegionCode], [Plant], [PlantCode]' and methodJoinOn is
                    // '(t.[RegionCode] = s.[RegionCode]) and (t.[PlantCode] = s.[PlantCode])'.
                    // methodUpdateSet is 't.[Region] = s.[Region], t.[Plant] = s.[Plant]', and
                    // methodInsertCols lists the same four columns prefixed with s.
                    string methodCols = string.Join(", ", definition.ItemNames.Select(name => $"[{name}], [{name}Code]"));
                    string methodJoinOn = string.Join(" and ", definition.ItemNames.Select(name => $"(t.[{name}Code] = s.[{name}Code])"));
                    string methodUpdateSet = string.Join(", ", definition.ItemNames.Select(name => $"t.[{name}] = s.[{name}]"));
                    string methodInsertCols = string.Join(", ", definition.ItemNames.Select(name => $"s.[{name}], s.[{name}Code]"));

                    // Same paging as above, written as a for loop. records is already known to be
                    // non-empty here, so at least one page runs.
                    for (int pageIndex = 0; pageIndex * PageSize < records.Count; pageIndex++)
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            var batch = new StringBuilder();
                            int ii = 0;
                            foreach (var rec in records.Skip(pageIndex * PageSize).Take(PageSize))
                            {
                                // Rows are comma-separated entries of a single VALUES list, not
                                // separate statements.
                                if (ii > 0)
                                {
                                    batch.AppendLine(",");
                                }

                                var rowParameters = string.Join(", ", definition.ItemNames.Select(name =>
                                {
                                    // Every ItemName must appear in the record, matched
                                    // case-insensitively. First throws InvalidOperationException
                                    // when one is missing, and items with other names are ignored.
                                    // Parameter names join the item name and row index, e.g.
                                    // Region0 and RegionCode0.
                                    var nameItem = rec.First(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                                    var label = AddParameterWithValue(command, $"{name}{ii}", nameItem.Label);
                                    var code = AddParameterWithValue(command, $"{name}Code{ii}", nameItem.Code);
                                    return label + ", " + code;
                                }));
                                // One parenthesised row whose values follow the methodCols order,
                                // label then code for each name.
                                batch.Append("(" + rowParameters + ")");
                                ii++;
                            }
                            var valuesQuery = batch.ToString();

                            // Matches on the code columns only. A changed label updates the row in
                            // place, while a changed code is inserted as a new row and leaves the
                            // old one Dirty for deletion. Duplicate code tuples within one page
                            // make MERGE hit a target row more than once, which SQL Server rejects
                            // with an error.
                            var sql = $@"merge [{definition.TableName}] t
using
(
    select * from
    (
        values
{valuesQuery}
    ) d({methodCols})
) s
on {methodJoinOn}
when matched then
    update set {methodUpdateSet}, t.[Dirty] = 0
when not matched by target then
    insert ({methodCols})
    values ({methodInsertCols})
;
";
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                        }
                    }
                    // Logs the total record count once, after all pages.
                    LogFacade.WriteInformation($"The lookup table {definition.TableName} updated ({records.Count} records).", LogCategory.General);

                    using (var command = CreateDbCommand(connection, tx))
                    {
                        // Sweep phase: removes every row that no record matched, in the same
                        // transaction as the marking and merging.
                        var sql = $"delete [{definition.TableName}] where [Dirty] = 1;";
                        command.CommandText = DaoFacade.WrapCommandText(sql);
                        command.ExecuteNonQuery();
                    }

                    // Marking, merging and sweeping commit together.
                    tx.Commit();
                }
            }
        }

        /// <summary>
        /// Keeps one shared table of name/label/code triples for several small lists, keyed on all
        /// three columns. The table is always created when missing, and that creation commits in
        /// its own transaction before the data is touched.
        /// </summary>
        public void SynchronizeCustomSimpleLookupLists(List<LookupListItem> records)
        {
            using (var connection = CreateAndOpenDbConnection())
            {
                using (var tx = connection.BeginTransaction())
                {
                    if (!DoesTheTableExist(connection, tx, "BCMeridianLookups"))
                    {
                        // Label and Code are both part of the key, so within one lookup the same
                        // label can appear with several codes and the reverse.
                        var sql = $@"create table [BCMeridianLookups] (
    [Lookup] nvarchar(50) not null, [Label] nvarchar(255) not null, [Code] nvarchar(50) not null,
    [Dirty] bit default(0),
    constraint [PK_BCMeridianLookups] primary key clustered ([Lookup], [Label], [Code])
);
";
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The lookup table BCMeridianLookups did not exist in configuration DB, created.", LogCategory.General);
                        }

                        // The commit happens only when the table was created. When it already
                        // exists, this first transaction is disposed with nothing written.
                        tx.Commit();
                    }
                }

                using (var tx = connection.BeginTransaction())
                {
                    // An empty input clears every row here, which the hierarchical sync does not
                    // do.
                    if (records.Count <= 0)
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            var sql = "delete [BCMeridianLookups];";
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            // Marks all rows stale before merging; matched rows are reset below
                            // and the rest are swept.
                            var sql = $"update [BCMeridianLookups] set [Dirty] = 1;";
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                        }

                        // PageSize paging over the list, e.g. 150 records run pages 0 and 1 with
                        // 100 and 50 rows.
                        for (int pageIndex = 0; (pageIndex * PageSize) < records.Count; pageIndex++)
                        {
                            using (var command = CreateDbCommand(connection, tx))
                            {
                                var batch = new StringBuilder();
                                var ii = 0;
                                foreach (var rec in records.Skip(pageIndex * PageSize).Take(PageSize))
                                {
                                    if (ii > 0)
                                    {
                                        batch.AppendLine(",");
                                    }

                                    // rec.Name selects which lookup the row belongs to.
                                    var lookupParam = AddParameterWithValue(command, string.Format("Lookup{0}", ii), rec.Name);
                                    var labelParam = AddParameterWithValue(command, string.Format("Label{0}", ii), rec.Label);
                                    var codeParam = AddParameterWithValue(command, string.Format("Code{0}", ii), rec.Code);
                                    batch.Append("(" + lookupParam + ", " + labelParam + ", " + codeParam + ")");
                                    ii++;
                                }
                                var valuesQuery = batch.ToString();

                                // The whole triple is the join key, so a matched row only gets
                                // Dirty reset. A changed label or code inserts a new row and the
                                // old one is swept below. For example, stored (Color, Red, R) with
                                // incoming (Color, Crimson, R) ends with only the Crimson row.
                                var sql = $@"merge [BCMeridianLookups] t
using
(
    select * from
    (
        values
{valuesQuery}
    ) d([Lookup], [Label], [Code])
) s
on (t.[Lookup] = s.[Lookup]) and (t.[Label] = s.[Label]) and (t.[Code] = s.[Code])
when matched then
    update set t.[Dirty] = 0
when not matched by target then
    insert ([Lookup], [Label], [Code])
    values (s.[Lookup], s.[Label], s.[Code])
;
";

                                command.CommandText = DaoFacade.WrapCommandText(sql);
                                command.ExecuteNonQuery();
                            }
                        }
                        LogFacade.WriteInformation($"The lookup table {"BCMeridianLookups"} updated ({records.Count} records).", LogCategory.General);

                        using (var command = CreateDbCommand(connection, tx))
                        {
                            // Sweep: deletes rows no incoming triple matched.
                            var sql = "delete [BCMeridianLookups] where [Dirty] = 1;";
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                        }
                    }

                    // Commits either the clear or the mark, merge and sweep sequence.
                    tx.Commit();
                }
            }
        }

        /// <summary>
        /// Upserts named option values into BCMeridianOptions, one row per dictionary key. Values
        /// are bound as object parameters into a sql_variant column. Options missing from the
        /// dictionary are left untouched, since no Dirty flag or delete is used.
        /// </summary>
        public void SynchronizeCustomOptions(Dictionary<string, object> options)
        {
            using (var connection = CreateAndOpenDbConnection())
            {
                using (var tx = connection.BeginTransaction())
                {
                    if (!DoesTheTableExist(connection, tx, "BCMeridianOptions"))
                    {
                        // Name is the only key and may be up to 550 characters; Value has no NOT
                        // NULL and so accepts NULL.
                        var sql = $@"create table [BCMeridianOptions] (
    [Name] nvarchar(550) not null, [Value] sql_variant
    constraint [PK_BCMeridianOptions] primary key clustered ([Name])
);
";
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                            LogFacade.WriteInformation($"The table BCMeridianOptions did not exist in configuration DB, created.", LogCategory.General);
                        }

                        tx.Commit();
                    }
                }

                // With an empty dictionary the loop runs no page and an empty transaction is
                // committed.
                using (var tx = connection.BeginTransaction())
                {
                    for (int pageIndex = 0; (pageIndex * PageSize) < options.Count; pageIndex++)
                    {
                        using (var command = CreateDbCommand(connection, tx))
                        {
                            var batch = new StringBuilder();
                            var ii = 0;
                            // Same PageSize paging over dictionary entries as the other methods.
                            foreach (var rec in options.Skip(pageIndex * PageSize).Take(PageSize))
                            {
                                if (ii > 0)
                                {
                                    batch.AppendLine(",");
                                }

                                // Names are dictionary keys, so they are unique within a page and
                                // each MERGE target row is matched at most once.
                                var lookupParam = AddParameterWithValue(command, string.Format("Name{0}", ii), rec.Key);
                                var labelParam = AddParameterWithValue(command, string.Format("Value{0}", ii), rec.Value);
                                batch.Append("(" + lookupParam + ", " + labelParam + ")");
                                ii++;
                            }
                            var valuesQuery = batch.ToString();

                            // A matched name gets the new value and an unmatched name is inserted;
                            // rows absent from the source are not touched.
                            var sql = $@"merge [BCMeridianOptions] t
using
(
    select * from
    (
        values
{valuesQuery}
    ) d([Name], [Value])
) s
on (t.[Name] = s.[Name])
when matched then
    update set t.[Value] = s.[Value]
when not matched by target then
    insert ([Name], [Value])
    values (s.[Name], s.[Value])
;
";

                            command.CommandText = DaoFacade.WrapCommandText(sql);
                            command.ExecuteNonQuery();
                        }
                        // This log call sits inside the page loop, so it is written once per page,
                        // each time with the full option count.
                        LogFacade.WriteInformation($"The table {"BCMeridianOptions"} updated ({options.Count} records).", LogCategory.General);
                    }
                    // All pages commit together.
                    tx.Commit();
                }
            }
        }
    }
}
