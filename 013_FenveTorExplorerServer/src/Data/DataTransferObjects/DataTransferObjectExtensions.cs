/*
 * Converts data-layer records (property definitions, document, object tag and area types,
 * reference types, import sources and query definitions) into the business-object types the
 * explorer works with, and groups type lists into ID-keyed collections. Each single-item converter
 * rejects a null argument with ArgumentNullException and builds a new target object by copying a
 * fixed set of properties. Each list converter projects through its single-item converter, so a
 * null element inside the list fails the same way. The keyed-collection builders follow a
 * different rule: they accept a null list and return an empty collection. No method keeps state,
 * so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.DataTransferObjects
{
    /// <summary>
    /// All members are extension methods, so callers write, for example,
    /// dbDocTypes.ConvertToDocumentTypeCollection() on the data-layer value.
    /// </summary>
    public static class DataTransferObjectExtensions
    {
        /// <summary>
        /// Builds a new DbPropertyDefinition and assigns it each listed property of the source, one
        /// by one.
        /// </summary>
        public static DbPropertyDefinition Clone(this DbPropertyDefinition dbPropertyDefinition)
        {
            if (null == dbPropertyDefinition) throw new ArgumentNullException("dbPropertyDefinition");

            // Seventeen properties are assigned as they stand. Any reference-typed value among
            // them is shared between the source and the copy rather than duplicated. A property of
            // DbPropertyDefinition that is not listed here is left at its default in the copy.
            DbPropertyDefinition retVal  =
                new DbPropertyDefinition()
                {
                    PropertyType = dbPropertyDefinition.PropertyType,
                    ColumnAlias = dbPropertyDefinition.ColumnAlias,
                    ColumnName = dbPropertyDefinition.ColumnName,
                    DataType = dbPropertyDefinition.DataType,
                    DisplayName = dbPropertyDefinition.DisplayName,
                    IncludeInFullTextIndex = dbPropertyDefinition.IncludeInFullTextIndex,
                    ID = dbPropertyDefinition.ID,
                    PropertyItemType = dbPropertyDefinition.PropertyItemType,
                    IsHiddenForConfigurationColumns = dbPropertyDefinition.IsHiddenForConfigurationColumns,
                    IsHiddenForConfigurationFilters = dbPropertyDefinition.IsHiddenForConfigurationFilters,
                    IsIndexed = dbPropertyDefinition.IsIndexed,
                    Length = dbPropertyDefinition.Length,
                    Name = dbPropertyDefinition.Name,
                    PropertySet = dbPropertyDefinition.PropertySet,
                    PropertySetID = dbPropertyDefinition.PropertySetID,
                    OwnerTable = dbPropertyDefinition.OwnerTable,
                    ValuePrecision = dbPropertyDefinition.ValuePrecision
                };
                
            return retVal;
        }
        
        public static PropertyDefinition ConvertToPropertyDefinition(this DbPropertyDefinition dbPropertyDefinition)
        {
            if (null == dbPropertyDefinition) throw new ArgumentNullException("dbPropertyDefinition");
            // No separate PropertyDefinition is built here: the Clone copy is returned as the
            // PropertyDefinition result. The caller therefore gets a fresh object, never the
            // source instance itself.
            return dbPropertyDefinition.Clone();
        }

        public static List<PropertyDefinition> ConvertToPropertyDefinitionCollection(this DbPropertyDefinitionCollection dbPropertyDefinitions)
        {
            if (null == dbPropertyDefinitions) throw new ArgumentNullException("dbPropertyDefinitions");
            // Select keeps the source order and ToList runs the projection at once. A two-item
            // collection thus yields a list of two clones in the same order, and a null item
            // throws during this call rather than later when the list is read.
            return dbPropertyDefinitions.Select(p => ConvertToPropertyDefinition(p)).ToList();
        }

        public static DocumentType ConvertToDocumentType(this DbDocType dbDocType)
        {
            if (null == dbDocType) throw new ArgumentNullException("dbDocType");
            // Only Name, DisplayName and GroupName are copied; every other DocumentType member
            // keeps its default value.
            DocumentType newDocType = new DocumentType()
                                          {Name = dbDocType.Name, DisplayName = dbDocType.DisplayName,};
            newDocType.GroupName = dbDocType.GroupName;
            return newDocType;
        }

        public static ObjectTagType ConvertToObjectTagType(this DbObjectTagType dbObjectTagType)
        {
            if (null == dbObjectTagType) throw new ArgumentNullException("dbObjectTagType");
            // Only Name and DisplayName carry over to the new ObjectTagType.
            var newType = new ObjectTagType()
                              {
                                  Name = dbObjectTagType.Name, 
                                  DisplayName = dbObjectTagType.DisplayName,
            };
            return newType;
        }

        public static AreaType ConvertToAreaType(this DbAreaType dbAreaType)
        {
            if (null == dbAreaType) throw new ArgumentNullException("dbAreaType");
            // Only Name and DisplayName carry over to the new AreaType.
            var newType = new AreaType()
            {
                Name = dbAreaType.Name,
                DisplayName = dbAreaType.DisplayName,
            };
            return newType;
        }

        public static List<DocumentType> ConvertToDocumentTypeCollection(this List<DbDocType> dbDocumentTypes)
        {
            if (null == dbDocumentTypes) throw new ArgumentNullException("dbDocumentTypes");
            // Produces a new list of the same length and order; an empty input gives an empty
            // list, while a null element throws from ConvertToDocumentType.
            return dbDocumentTypes.Select(p => ConvertToDocumentType(p)).ToList();
        }

        public static List<ObjectTagType> ConvertToObjectTagTypeCollection(this List<DbObjectTagType> dbObjectTagTypes)
        {
            if (null == dbObjectTagTypes) throw new ArgumentNullException("dbObjectTagTypes");
            // Same projection as the document-type list, one new ObjectTagType per element.
            return dbObjectTagTypes.Select(p => ConvertToObjectTagType(p)).ToList();
        }

        public static List<AreaType> ConvertToAreaTypeCollection(this List<DbAreaType> dbAreaTypes)
        {
            if (null == dbAreaTypes) throw new ArgumentNullException("dbAreaTypes");
            // Same projection, one new AreaType per element in list order.
            return dbAreaTypes.Select(p => ConvertToAreaType(p)).ToList();
        }

        /// <summary>
        /// Unlike the Convert...Collection methods, a null list is not an error here and yields an
        /// empty keyed collection. The source DbDocType objects are added themselves, not copies,
        /// in list order. How a repeated ID is handled depends on the keyed collection's Add.
        /// </summary>
        public static DbDocumentTypeIDKeyedCollection ConvertToKeyedCollection(this List<DbDocType> documentTypes)
        {
            DbDocumentTypeIDKeyedCollection retVal = new DbDocumentTypeIDKeyedCollection();

            if (null != documentTypes)
            {
                foreach (DbDocType type in documentTypes)
                {
                    retVal.Add(type);
                }
            }

            return retVal;
        }

        public static DbObjectTagTypeIDKeyedCollection ConvertToKeyedCollection(this List<DbObjectTagType> objectTagTypes)
        {
            // Same pattern for object tag types: a null list gives an empty collection, and the
            // original objects are stored.
            DbObjectTagTypeIDKeyedCollection retVal = new DbObjectTagTypeIDKeyedCollection();

            if (null != objectTagTypes)
            {
                foreach (DbObjectTagType type in objectTagTypes)
                {
                    retVal.Add(type);
                }
            }

            return retVal;
        }

        public static DbAreaTypeIDKeyedCollection ConvertToKeyedCollection(this List<DbAreaType> areaTypes)
        {
            // Same pattern for area types: a null list gives an empty collection, and the original
            // objects are stored.
            DbAreaTypeIDKeyedCollection retVal = new DbAreaTypeIDKeyedCollection();

            if (null != areaTypes)
            {
                foreach (DbAreaType type in areaTypes)
                {
                    retVal.Add(type);
                }
            }

            return retVal;
        }

        public static DocumentReferenceType ConvertToDocumentReferenceType(this DbDocumentReferenceType dbDocRefType)
        {
            if (null == dbDocRefType) throw new ArgumentNullException("dbDocType");
            // Besides the two names, IsPart is carried over, which the object tag reference
            // converter below does not copy.
            return new DocumentReferenceType()
            {
                Name = dbDocRefType.Name,
                DisplayName = dbDocRefType.DisplayName,
                IsPart = dbDocRefType.IsPart
            };
        }

        public static ObjectTagReferenceType ConvertToObjectTagReferenceType(this DbObjectTagReferenceType dbTagRefType)
        {
            if (null == dbTagRefType) throw new ArgumentNullException("dbDocType");
            // Only Name and DisplayName are copied.
            return new ObjectTagReferenceType()
            {
                Name = dbTagRefType.Name,
                DisplayName = dbTagRefType.DisplayName
            };
        }

        public static ImportSource ConvertToImportSource(this ImportSource dbImportSource)
        {
            if (null == dbImportSource) throw new ArgumentNullException("dbImportSource");
            // Six properties are copied into a new ImportSource, so the caller gets an instance
            // separate from the argument.
            return new ImportSource()
            {
                Name = dbImportSource.Name,
                Details = dbImportSource.Details,
                Server = dbImportSource.Server,
                StreamRootPath = dbImportSource.StreamRootPath,
                WebAccessID = dbImportSource.WebAccessID,
                WebAccessRoot = dbImportSource.WebAccessRoot
            };
        }

        public static List<DocumentReferenceType> ConvertToDocumentReferenceTypeCollection(this List<DbDocumentReferenceType> dbReferenceTypes)
        {
            if (null == dbReferenceTypes) throw new ArgumentNullException("dbReferenceTypes");
            return dbReferenceTypes.Select(p => ConvertToDocumentReferenceType(p)).ToList();
        }

        public static List<ObjectTagReferenceType> ConvertToObjectTagReferenceTypeCollection(this List<DbObjectTagReferenceType> dbReferenceTypes)
        {
            if (null == dbReferenceTypes) throw new ArgumentNullException("dbReferenceTypes");
            return dbReferenceTypes.Select(p => ConvertToObjectTagReferenceType(p)).ToList();
        }

        public static List<ImportSource> ConvertToImportSourceCollection(this List<DbImportSource> dbImportSources)
        {
            if (null == dbImportSources) throw new ArgumentNullException("dbImportSources");
            // Each element is handed to ConvertToImportSource, so the result holds new
            // ImportSource instances in list order, and a null element throws.
            return dbImportSources.Select(p => ConvertToImportSource(p)).ToList();
        }

        public static DocumentQueryDefinition ConvertToDocumentQueryDefinition(
            this DbQueryDefinition dbQueryDefinition)
        {
            if (null == dbQueryDefinition) throw new ArgumentNullException("dbQueryDefinition");
            // All eight query fields are copied as is, including the three RAW_ members, with no
            // parsing or checking of Expression. The object tag and area converters below copy the
            // same eight fields, so the three stay alike only if they are changed together.
            return new DocumentQueryDefinition()
            {
                Name = dbQueryDefinition.Name,
                DisplayName = dbQueryDefinition.DisplayName,
                Expression = dbQueryDefinition.Expression,
                IsSystemDefinedQuery = dbQueryDefinition.IsSystemDefinedQuery,
                IsTemplateQuery = dbQueryDefinition.IsTemplateQuery,
                RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = dbQueryDefinition.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
                RAW_GROUPS = dbQueryDefinition.RAW_GROUPS,
                RAW_ROWS = dbQueryDefinition.RAW_ROWS
            };
        }

        public static ObjectTagQueryDefinition ConvertToObjectTagQueryDefinition(
            this DbQueryDefinition dbQueryDefinition)
        {
            if (null == dbQueryDefinition) throw new ArgumentNullException("dbQueryDefinition");
            // Same eight fields as the document query converter, targeting
            // ObjectTagQueryDefinition.
            return new ObjectTagQueryDefinition()
            {
                Name = dbQueryDefinition.Name,
                DisplayName = dbQueryDefinition.DisplayName,
                Expression = dbQueryDefinition.Expression,
                IsSystemDefinedQuery = dbQueryDefinition.IsSystemDefinedQuery,
                IsTemplateQuery = dbQueryDefinition.IsTemplateQuery,
                RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = dbQueryDefinition.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
                RAW_GROUPS = dbQueryDefinition.RAW_GROUPS,
                RAW_ROWS = dbQueryDefinition.RAW_ROWS
            };
        }

        public static AreaQueryDefinition ConvertToAreaQueryDefinition(
            this DbQueryDefinition dbQueryDefinition)
        {
            if (null == dbQueryDefinition) throw new ArgumentNullException("dbQueryDefinition");
            // Same eight fields again, targeting AreaQueryDefinition.
            return new AreaQueryDefinition()
            {
                Name = dbQueryDefinition.Name,
                DisplayName = dbQueryDefinition.DisplayName,
                Expression = dbQueryDefinition.Expression,
                IsSystemDefinedQuery = dbQueryDefinition.IsSystemDefinedQuery,
                IsTemplateQuery = dbQueryDefinition.IsTemplateQuery,
                RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = dbQueryDefinition.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
                RAW_GROUPS = dbQueryDefinition.RAW_GROUPS,
                RAW_ROWS = dbQueryDefinition.RAW_ROWS
            };
        }

        public static List<DocumentQueryDefinition> ConvertToDocumentQueryDefinitionCollection(this List<DbQueryDefinition> dbDefinitions)
        {
            if (null == dbDefinitions) throw new ArgumentNullException("dbPropertyDefinitions");
            // One DbQueryDefinition list can feed any of the three query collection converters;
            // this one yields document queries in source order.
            return dbDefinitions.Select(p => ConvertToDocumentQueryDefinition(p)).ToList();
        }

        public static List<ObjectTagQueryDefinition> ConvertToObjectTagQueryDefinitionCollection(this List<DbQueryDefinition> dbDefinitions)
        {
            if (null == dbDefinitions) throw new ArgumentNullException("dbPropertyDefinitions");
            // Yields object tag queries from the same kind of list, in source order.
            return dbDefinitions.Select(p => ConvertToObjectTagQueryDefinition(p)).ToList();
        }

        public static List<AreaQueryDefinition> ConvertToAreaQueryDefinitionCollection(this List<DbQueryDefinition> dbDefinitions)
        {
            if (null == dbDefinitions) throw new ArgumentNullException("dbPropertyDefinitions");
            // Yields area queries from the same kind of list; a null element throws from
            // ConvertToAreaQueryDefinition.
            return dbDefinitions.Select(p => ConvertToAreaQueryDefinition(p)).ToList();
        }
    }
}
