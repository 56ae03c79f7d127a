/*
 * Builds the property map for one metadata category, pairing each target DMS property with a
 * source property or with a saved delta map. Property definitions come from
 * GetPropertyDefinitions, which picks the tag or area definitions for Meridian-family services and
 * the document definitions otherwise. It returns an empty list when the service or spec is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Services.DmsManagement.Supports
{
    internal partial class MapSupport
    {
        /// <summary>
        /// Builds the UI list of one category: a map for every target property of the category,
        /// taken from the delta where the delta holds one for that target, else mapped to the
        /// source property of the same name. Delta maps whose target is not listed stay as they are.
        /// </summary>
        private static MetaDataMapCollection CreatePropertyMap(MetadataCategory category, IGenericDmsService sourceService, IGenericDmsService targetService, DmsSpecification srcSpec, DmsSpecification targetSpec, List<MetaDataMapCollection> deltaMapColl)
        {
            var result = new MetaDataMapCollection { MapCategory = category };
            // A null delta list counts as empty; every delta collection of this category is
            // flattened into one working list.
            var deltaMaps = (deltaMapColl ?? new List<MetaDataMapCollection>())
                .Where(c => c.MapCategory == category).SelectMany(c => c.MetaDataMaps).ToList();
            var sourceProperties = GetPropertyDefinitions(category, sourceService, srcSpec);

            foreach (var target in GetPropertyDefinitions(category, targetService, targetSpec))
            {
                // Names are matched ignoring case, so a delta map for "title" serves the target
                // property "Title".
                var map = deltaMaps.FirstOrDefault(m => string.Equals(m.Target.Name, target.Name, StringComparison.OrdinalIgnoreCase));
                if (map != null)
                {
                    // Each matched map is removed so it is used for one target only, and whatever
                    // is left is exactly the unmatched maps. For example, targets A and B with
                    // delta maps b and X give [new map for A, b, X].
                    deltaMaps.Remove(map);
                }
                else
                {
                    var source = sourceProperties.FirstOrDefault(p => string.Equals(p.Name, target.Name, StringComparison.OrdinalIgnoreCase));
                    // When no source property shares the target's name, the map gets an empty
                    // definition as its source.
                    map = new MetaDataMap(source ?? new DmsMetaDataDefinition(), target, SourceMetadataCategory.Simple);
                }
                result.MetaDataMaps.Add(map);
            }
            result.MetaDataMaps.AddRange(deltaMaps);
            return result;
        }

        private static List<DmsMetaDataDefinition> GetPropertyDefinitions(MetadataCategory category, IGenericDmsService service, DmsSpecification spec)
        {
            List<DmsMetaDataDefinition> definitions = null;
            if (service != null && spec != null)
            {
                var familyService = service as IMeridianFamilyDmsService;
                // TagProperty and Area use the family-specific calls only on an
                // IMeridianFamilyDmsService; on any other service they fall back to the document
                // property definitions.
                if (category == MetadataCategory.TagProperty && familyService != null)
                    definitions = familyService.GetObjectTagPropertyDefinitions(spec);
                else if (category == MetadataCategory.Area && familyService != null)
                    definitions = familyService.GetAreaPropertyDefinitions(spec);
                else
                    definitions = service.GetDocumentPropertyDefinitions(spec);
            }
            // A null result, or a missing service or spec, becomes an empty list, so callers can
            // enumerate without null checks.
            return definitions ?? new List<DmsMetaDataDefinition>();
        }
    }
}
