using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Publisher.Metadata
{
    /// <summary>
    /// Applies a job's metadata maps: source property values to target properties, and source
    /// type or property names to target names.
    /// </summary>
    public class MetaDataMapper
    {
        private readonly List<MetaDataMapCollection> _mappings;

        public MetaDataMapper(IEnumerable<MetaDataMapCollection> mappings)
        {
            _mappings = (mappings ?? Enumerable.Empty<MetaDataMapCollection>()).Where(m => m != null).ToList();
        }

        /// <summary>
        /// The map collection of the category, or null.
        /// </summary>
        public MetaDataMapCollection GetMapping(MetadataCategory category)
        {
            return _mappings.FirstOrDefault(m => m.MapCategory == category);
        }

        /// <summary>
        /// Maps the source values: each active map of the category whose source is among the
        /// values gives the value to its target.
        /// </summary>
        public List<DmsMetaData> ExecuteMapping(IEnumerable<DmsMetaData> sourceData, MetadataCategory category)
        {
            var result = new List<DmsMetaData>();
            var mapping = GetMapping(category);
            if (mapping == null || sourceData == null)
                return result;

            var values = sourceData.Where(d => d != null && d.MetaData != null && !string.IsNullOrEmpty(d.Name)).ToList();
            foreach (var map in mapping.MetaDataMaps.Where(m => m.Active && m.Source != null && m.Target != null))
            {
                var source = values.FirstOrDefault(d => string.Equals(d.Name, map.Source.Name, StringComparison.OrdinalIgnoreCase));
                if (source != null)
                    result.Add(new DmsMetaData(map.Target, source.Value));
            }
            return result;
        }

        /// <summary>
        /// Maps a source name (type or property) to its target name with the maps of the
        /// category. An unmapped name gives itself when <paramref name="executeSameValueMapping"/>
        /// is set, else null. <paramref name="ignoreCase"/> compares names without case;
        /// <paramref name="activeOnly"/> skips inactive maps.
        /// </summary>
        public string ExecuteMapTypeName(string sourceName, MetadataCategory category, bool executeSameValueMapping = false, bool ignoreCase = true, bool activeOnly = true)
        {
            if (sourceName == null)
                return null;

            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var mapping = GetMapping(category);
            var map = mapping == null ? null : mapping.MetaDataMaps.FirstOrDefault(m =>
                (!activeOnly || m.Active) && m.Source != null && m.Target != null && string.Equals(m.Source.Name, sourceName, comparison));
            if (map != null)
                return map.Target.Name;

            return executeSameValueMapping ? sourceName : null;
        }
    }
}
