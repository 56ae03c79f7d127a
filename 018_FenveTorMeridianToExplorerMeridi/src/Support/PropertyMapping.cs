namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.MeridianToExplorer.Common;
    using FenveTor.MeridianToExplorer.Common.DataObjects;
    using FenveTor.Publisher.Metadata;

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;

    /// <summary>
    /// The property mapping.
    /// </summary>
    public static class PropertyMapping
    {
        /// <summary>
        /// The get target custom document property columns.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="destinationProperties">
        /// The destination properties.
        /// </param>
        /// <param name="idColumnName">
        /// The id column name.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<DColumn> GetTargetCustomDocPropertyColumns(
            ExplorerSyncData data,
            List<DmsMetaDataDefinition> destinationProperties,
            string idColumnName)
        {
            return GetTargetCustomPropertyColumns(
                MetadataCategory.Document,
                data,
                data.Source.Configuration.DocumentCustomProperties,
                destinationProperties,
                idColumnName);
        }

        /// <summary>
        /// The get target custom asset property columns.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="destinationProperties">
        /// The destination properties.
        /// </param>
        /// <param name="idColumnName">
        /// The id column name.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<DColumn> GetTargetCustomAssetPropertyColumns(
            ExplorerSyncData data,
            List<DmsMetaDataDefinition> destinationProperties,
            string idColumnName)
        {
            return GetTargetCustomPropertyColumns(
                MetadataCategory.Asset,
                data,
                data.Source.Configuration.AssetCustomProperties,
                destinationProperties,
                idColumnName);
        }

        /// <summary>
        /// The get target custom project property columns.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="destinationProperties">
        /// The destination properties.
        /// </param>
        /// <param name="idColumnName">
        /// The id column name.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<DColumn> GetTargetCustomProjectPropertyColumns(
            ExplorerSyncData data,
            List<DmsMetaDataDefinition> destinationProperties,
            string idColumnName)
        {
            return GetTargetCustomPropertyColumns(
                MetadataCategory.Project,
                data,
                data.Source.Configuration.ProjectCustomProperties,
                destinationProperties,
                idColumnName);
        }

        /// <summary>
        /// The get target custom property columns.
        /// </summary>
        /// <param name="category">
        /// The category.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="sourceProperties">
        /// The source properties.
        /// </param>
        /// <param name="destinationProperties">
        /// The destination properties.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// </exception>
        private static List<DColumn> GetTargetCustomPropertyColumns(
            MetadataCategory category,
            ExplorerSyncData data,
            List<DmsMetaDataDefinition> sourceProperties,
            List<DmsMetaDataDefinition> destinationProperties,
            string idColumnName)
        {
            // Get mapping for this object
            var mapping = new MetaDataMapper(new List<MetaDataMapCollection>(data.Settings.Mappings)).GetMapping(category);
            if (mapping == null)
            {
                // A missing mapping for the category is treated as fatal configuration, not as an
                // empty column set.
                throw new Exception($"No mapping for category: {category}");
            }

            // Fill columns list with given ID and target metadata field names
            var columns = new List<DColumn> { new DColumn(idColumnName, DataType.String) };

            // Get destination property values from mapped
            foreach (var destProp in destinationProperties)
            {
                // First look for the metadata in provided mapping
                bool isPropertyActive = false;
                // A mapping entry for the destination property decides whether it is active, even
                // when it is inactive and the property also appears in the source configuration.
                // Names are compared ignoring case.
                var propMap = mapping.MetaDataMaps.FirstOrDefault(p => p.Target.Name.Equals(destProp.Name, StringComparison.OrdinalIgnoreCase));
                if (propMap != null)
                {
                    isPropertyActive = propMap.Active;
                }
                else
                {
                    // if no mapping is found, look for the property in the source configuration
                    if (sourceProperties.Any(p => p.Name.Equals(destProp.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        // When there is no mapping entry, a destination property that also exists
                        // in the source configuration is included by default.
                        isPropertyActive = true;
                    }
                }

                if (isPropertyActive)
                {
                    // Columns are added in the order of the destination properties, after the Id
                    // column. With an empty destination list the result holds only the Id column.
                    columns.Add(new DColumn(destProp.Name, destProp.DataType.ToDataType()));
                }
            }

            return columns;
        }

        /// <summary>
        /// Maps values of Meridian source records to destination columns defined.
        /// </summary>
        /// <param name="cat">The business object category.</param>
        /// <param name="sourceConfiguration">The source configuration.</param>
        /// <param name="syncSettings">The sync settings.</param>
        /// <param name="sourceRecords">The source records.</param>
        /// <param name="tColumns">The destination columns.</param>
        /// <returns>The list of DRecords with mapped values</returns>
        public static List<DRecord> ApplyPropertyMapping(
            BusinessObjectCategory cat,
            MeridianVaultConfiguration sourceConfiguration,
            ExplorerSyncSettings syncSettings,
            IEnumerable<DRecord> sourceRecords,
            IEnumerable<DColumn> tColumns)
        {
            var targetColumns = tColumns.ToList();

            // Get mappings based on bus category from settings
            var category = cat == BusinessObjectCategory.Asset ? MetadataCategory.Asset :
                    cat == BusinessObjectCategory.Document ? MetadataCategory.Document : MetadataCategory.Project;

            // Any category other than Asset or Document falls through to the project properties.
            // This matches the project fallback chosen for the metadata category just above.
            var sourceColumns = cat == BusinessObjectCategory.Asset ? sourceConfiguration.AssetCustomProperties :
                                cat == BusinessObjectCategory.Document ? sourceConfiguration.DocumentCustomProperties :
                                sourceConfiguration.ProjectCustomProperties;

            // Create mapper and record bag
            var mapper = new MetaDataMapper(new List<MetaDataMapCollection>(syncSettings.Mappings));
            // Records are mapped in parallel, so the results go into a thread-safe bag. The order
            // of the returned list is not tied to the order of the source records.
            var bag = new ConcurrentBag<DRecord>();

            // For each source record, execute mapping of its original metadata (properties)
            // Store the results in the bag
            Parallel.ForEach(
                sourceRecords,
                record =>
                    {
                        // Source values are read by position: column i of the configured custom
                        // properties is taken from record value i + 1, so a record must hold the
                        // Id followed by the source properties in exactly the configured order and
                        // count, or the indexer throws or values land under the wrong property.
                        var sourceData = sourceColumns.Select((c, i) => new DmsMetaData(c, record.Values[i + 1])).ToList(); // 0 index has Id, start at 1 for source data
                        var targetData = mapper.ExecuteMapping(sourceData, category);

                        // Fill target record with results
                        var targetRecord = new DRecord();
                        targetRecord.AddValue(record.Values[0]);

                        // Column 0 of the target columns is the Id, already added above, so the
                        // mapped values start at the second column and are written in target
                        // column order. Each record must end up with exactly one value per target
                        // column for the insert to line up.
                        targetColumns.Skip(1).ToList().ForEach(p =>
                        {
                            // If property value cannot be found in target data (because mapping was not found)
                            // add a null value, otherwise, correcteness of fields cannot be guaranteed in database insertion
                            var targetDataParam = targetData.FirstOrDefault(n => n.Name.Equals(p.ColumnName, StringComparison.OrdinalIgnoreCase));
                            // A target column with no mapped value still gets a null, which keeps
                            // the positions of later values aligned with their columns.
                            targetRecord.AddValue(targetDataParam?.Value.TrimIfString());
                        });

                        bag.Add(targetRecord);
                    });

            // Return list from bag
            return bag.ToList();
        }

        /// <summary>
        /// Applies type name mapping to the records provided (original and revision records).
        /// </summary>
        /// <param name="cat">The cat.</param>
        /// <param name="mappings">The mappings.</param>
        /// <param name="systemPropertiesPerRevision">The system properties per revision.</param>
        /// <param name="indexOfTypeName">Index of the type name.</param>
        /// <returns></returns>
        public static List<DRecord> ApplyTypeNameMapping(BusinessObjectCategory cat, List<MetaDataMapCollection> mappings, List<DRecord> systemPropertiesPerRevision, int indexOfTypeName)
        {
            // Create mapper
            var mapper = new MetaDataMapper(new List<MetaDataMapCollection>(mappings));
            // Type names are mapped under the revision categories, not the base categories that
            // are used for property values.
            var category = cat == BusinessObjectCategory.Asset ? MetadataCategory.AssetRevision :
                    cat == BusinessObjectCategory.Document ? MetadataCategory.DocumentRevision : 
                    MetadataCategory.ProjectRevision;

            // Fix types in each revision record using mapping provided
            systemPropertiesPerRevision.ForEach(s =>
            {
                // Get original system property
                var origType = (string)s.Values[indexOfTypeName];
                // The records are changed in place, and the same list is returned. Every record
                // must hold a string, or null, at the type name index, or the cast throws.
                var destType = mapper.ExecuteMapTypeName(origType, category, executeSameValueMapping: true);

                // Overwrite new value found in mapping give new target system name property
                s.Values[indexOfTypeName] = destType;
            });

            return systemPropertiesPerRevision;
        }
    }
}
