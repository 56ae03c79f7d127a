/*
 * Sorts custom revision property definitions into per-table column lists and drives a revision
 * custom table's import with them. GetCustomPropertiesPerTable groups the non-keyword custom
 * definitions by owner table, keeps only those found among the source columns, and logs the ones
 * it leaves out. The dictionary it returns has the shape that ImportForAllCustomTables takes: one
 * import per table, then one revision index update over the whole grouping. Keyword text
 * properties are kept apart as an ID-to-name map. The definitions and category are set once at
 * construction and shared by every method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.Import;

using DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType;

namespace FenveTor.MeridianToExplorer.Explorer.DataImport
{
    public class RevisionCustomImport
    {
        public RevisionCustomImport(List<DbPropertyDefinition> allPropertyDefinitions, BusinessObjectCategory category)
        {
            AllPropertyDefinitions = allPropertyDefinitions;
            Category = category;
        }

        protected List<DbPropertyDefinition> AllPropertyDefinitions { get; }
        protected BusinessObjectCategory Category { get; }

        public void ImportForAllCustomTables(DTable sourceTable, RevisionCustomTable targetTable,
            Dictionary<string, List<MappedDColumn>> customPropertiesPerTable)
        {
            // With no source rows, neither the per-table imports nor the revision index update
            // runs.
            if (sourceTable.RowCount == 0)
                return;

            // Import runs once per key, even for a table whose column list is empty, because the
            // grouping adds every owner table before it checks for matching source columns.
            customPropertiesPerTable.Keys.ToList().ForEach(tableName =>
            {
                targetTable.Import(sourceTable, tableName, customPropertiesPerTable[tableName]);
            });

            // This runs only after every per-table import has finished, and it receives the full
            // grouping.
            targetTable.UpdateRevisionIndex(sourceTable, customPropertiesPerTable);
        }

        /// <summary>
        /// Returns all keyword types text properties (mapped to Dictionary PropId->PropName)
        /// </summary>
        public Dictionary<int, string> GetKeywordPropertyNamesAndIds()
        {
            var result = new Dictionary<int, string>();

            // int.Parse throws if an ID is not numeric, and Add throws if two keyword properties
            // share an ID.
            this.AllPropertyDefinitions
                .Where(p =>
                    p.PropertyType == PropertyType.Custom &&
                    p.DataType == DataType.KeywordText)
                .ToList()
                .ForEach(p => result.Add(int.Parse(p.ID), p.Name));

            return result;
        }

        public Dictionary<string, List<MappedDColumn>> GetCustomPropertiesPerTable(IEnumerable<DColumn> sourceColumns)
        {
            return GroupCustomPropertiesPerTable(this.Category, this.AllPropertyDefinitions, sourceColumns);
        }

        public List<string> GetCustomTableNames()
        {
            // Names here come from OwnerTable.TableName and are made distinct ignoring case, while
            // GroupCustomPropertiesPerTable keys its tables by UnderlyingName.
            var customTableNames =
                this.AllPropertyDefinitions.Where(p =>
                        p.PropertyType == PropertyType.Custom &&
                        p.DataType != DataType.KeywordText)
                    .Select(p => p.OwnerTable.TableName).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

            if (customTableNames.Count == 0)
            { // In case with some weird setup when no custom tables found, then default one table will be checked/created
                // For example, the Project category yields "ProjectRevisionCustom".
                return new List<string>() { Category + "RevisionCustom" };
            }

            return customTableNames;
        }

        internal static Dictionary<string, List<MappedDColumn>> GroupCustomPropertiesPerTable(BusinessObjectCategory category,
            List<DbPropertyDefinition> allProperties, IEnumerable<DColumn> sourceColumns)
        {
            var excludedProperties = new List<string>();
            var sourcePropertyNames = sourceColumns.Select(p => p.ColumnName).ToList();

            var propertiesPerTable = new Dictionary<string, List<MappedDColumn>>();
            allProperties.Where(p =>
                    p.PropertyType == PropertyType.Custom &&
                    p.DataType != DataType.KeywordText)
                .ToList()
                .ForEach(p =>
                {
                    
                    // The dictionary uses the default case-sensitive comparison, so owner names
                    // that differ only in case become separate keys.
                    var tableName = p.OwnerTable.UnderlyingName;
                    if (!propertiesPerTable.ContainsKey(tableName))
                        propertiesPerTable.Add(tableName, new List<MappedDColumn>());

                    // Matching on the property name ignores case. The mapped column is built from
                    // the short column name, the converted data type and the length, and it is
                    // paired with the property name.
                    if (sourcePropertyNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                        propertiesPerTable[tableName].Add(
                            new MappedDColumn(new DColumn(p.ShortColumnName, p.DataType.ToDataType(), p.Length), p.Name));
                    else
                        excludedProperties.Add(p.Name);
                });

            if (excludedProperties.Count > 0)
            {
                // Only Project is lowercased; every other category appears in the message under
                // its enum name as is.
                string businessObjectType = category == BusinessObjectCategory.Project 
                    ? "project" : category.ToString();

                // For 3 excluded properties this reads "3 custom <category> properties are not
                // included in the import. ", followed by each name on its own line after " * ".
                string message = excludedProperties.Count == 1 ? "1 custom " + businessObjectType + " property is not included in the import. " 
                    : string.Format("{0} custom {1} properties are not included in the import. ", excludedProperties.Count, businessObjectType);
                string excluded = System.Environment.NewLine + " * " + string.Join(System.Environment.NewLine + " * ", excludedProperties.ToArray());
                LogFacade.WriteInformation(message + excluded, Logging.LogCategory.ExplorerImport);
            }

            return propertiesPerTable;
        }
    }
}
