/*
 * Converts metadata map collections between the full list the UI edits and a reduced delta list,
 * and back. ConvertUIToDeltaVersion walks each category collection and keeps only maps that carry
 * information, then sorts each collection. Non-raw maps are kept when both names are set and the
 * map is inactive, is a multi-value map with a separator, or has differing source and target
 * names; raw maps are kept when they have an expression. ConvertDeltaToUIVersion builds one
 * collection per metadata category through CreatePropertyMap, passing the delta list to every
 * call. It adds extra categories only when both services are Meridian-family services.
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
        /// The output has one collection per input collection, in input order, and each keeps its
        /// MapCategory.
        /// </summary>
        internal static List<MetaDataMapCollection> ConvertUIToDeltaVersion(IGenericDmsService sourceService, IGenericDmsService targetService, DmsSpecification srcSpec, DmsSpecification targetSpec, List<MetaDataMapCollection> uiMapColl)
        {
            // OrderBy PropertySet/DisplayName
            List<MetaDataMapCollection> mapCollection = new List<MetaDataMapCollection>();
            foreach (MetaDataMapCollection collection in uiMapColl)
            {
                MetaDataMapCollection newCollection = new MetaDataMapCollection { MapCategory = collection.MapCategory };
                foreach (MetaDataMap map in collection.MetaDataMaps)
                {
                    bool isTargetHasValue = !string.IsNullOrWhiteSpace(map.Target.Name);
                    bool isSourceHasValue = !string.IsNullOrWhiteSpace(map.Source.Name);
                    bool hasExp = !string.IsNullOrWhiteSpace(map.RawExpression);
                    // The comparison ignores case, so source "Title" and target "title" count as
                    // the same mapping, and an active plain map between them is dropped from the
                    // delta.
                    bool isSameMapping = string.Equals(map.Target.Name, map.Source.Name, StringComparison.OrdinalIgnoreCase);

                    // A non-raw map must have both a source and a target name; a map missing
                    // either is dropped whatever its other settings.
                    if (map.Category != SourceMetadataCategory.Raw)
                    {
                        if (isTargetHasValue && isSourceHasValue)
                        {
                            // Inactive maps are kept even when the source and target names match.
                            if (map.Active == false)
                            {
                                newCollection.MetaDataMaps.Add(map);
                                continue;
                            }
                            else if ((map.Source.DataType == DataType.MultiValueString || map.Target.DataType == DataType.MultiValueString))
                            {
                                // A multi-value map with no separator is not kept here and falls
                                // through to the name comparison below.
                                if (!string.IsNullOrWhiteSpace(map.ValueSeparator))
                                {
                                    newCollection.MetaDataMaps.Add(map);
                                    continue;
                                }
                            }
                            if (!isSameMapping)
                                newCollection.MetaDataMaps.Add(map);
                        }
                    }
                    else
                    {
                        // Raw maps are judged only by their expression; their names are not
                        // checked.
                        if (hasExp)
                            newCollection.MetaDataMaps.Add(map);
                    }
                }
                // The second OrderBy re-sorts the whole list by target DisplayName. Because LINQ
                // ordering is stable, PropertySetDisplayName only decides the order among maps
                // with equal DisplayName.
                newCollection.MetaDataMaps = newCollection.MetaDataMaps.OrderBy(p => p.Target.PropertySetDisplayName).OrderBy(p => p.Target.DisplayName).ToList();
                mapCollection.Add(newCollection);
            }

            return mapCollection;
        }

        /// <summary>
        /// Collections come back in a fixed order: AllProperties first, then the seven categories
        /// listed below when both services are Meridian-family.
        /// </summary>
        internal static List<MetaDataMapCollection> ConvertDeltaToUIVersion(IGenericDmsService sourceService, IGenericDmsService targetService, DmsSpecification srcSpec, DmsSpecification targetSpec, List<MetaDataMapCollection> deltaMapColl)
        {
            List<MetaDataMapCollection> retVal = new List<MetaDataMapCollection>();

            retVal.Add(CreatePropertyMap(MetadataCategory.AllProperties, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));

            // If either service is not Meridian-family, the result holds only the AllProperties
            // collection.
            if (sourceService is IMeridianFamilyDmsService && targetService is IMeridianFamilyDmsService)
            {
                retVal.Add(CreatePropertyMap(MetadataCategory.RenditionProperty, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
                retVal.Add(CreatePropertyMap(MetadataCategory.TagProperty, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
                retVal.Add(CreatePropertyMap(MetadataCategory.Area, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));

                retVal.Add(CreatePropertyMap(MetadataCategory.SharedInternal, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
                retVal.Add(CreatePropertyMap(MetadataCategory.SharedPublic, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
                retVal.Add(CreatePropertyMap(MetadataCategory.SharedExternal, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
                retVal.Add(CreatePropertyMap(MetadataCategory.SecureInternal, sourceService, targetService, srcSpec, targetSpec, deltaMapColl));
            }

            return retVal;
        }
    }
}
