/*
 * Builds and caches the property definitions available for documents in a Meridian repository,
 * keyed by the repository address derived from data store and machine name. On a cache miss, Get
 * opens a transaction, reads all document property rows in one batch and resolves each row's
 * property set. It then creates a definition named "Set.Property", with its type mapped by
 * setPropertyType, and finally appends drawing layout properties. Later calls for the same address
 * return the same list object without reopening the repository.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    internal class MetaDataCache
    {
        /// <summary>
        /// Entries are never removed, so property changes made in the repository after the first
        /// call for an address are not seen by this instance.
        /// </summary>
        private readonly Dictionary<string, List<DmsMetaDataDefinition>> _metaDataDefinitions = new Dictionary<string, List<DmsMetaDataDefinition>>();

        public List<DmsMetaDataDefinition> Get(string dataStoreName, string machineName)
        {
            var key = Utils.GetRepositoryAddress(dataStoreName, machineName);

            List<DmsMetaDataDefinition> metaDataDefinitions;
            // If building fails, for example on an unsupported value kind, the exception leaves
            // before the entry is stored, so the next call tries again.
            if (!_metaDataDefinitions.TryGetValue(key, out metaDataDefinitions))
            {
                metaDataDefinitions = new List<DmsMetaDataDefinition>();
                using (var repository = Utils.CreateTransaction(dataStoreName, machineName, false))
                {
                    var env = repository.Environment;

                    using (BCReadOnlyCollection<BCPropertyDef> allDocProps = env.AllDocumentProperties)
                    {
                        using (BCCollection<BCPropertySet> propSets = env.PropertySets)
                        {
                            // Fetches the column values of all rows in one call. Each element is
                            // an object array read by column position below.
                            Array allValues = allDocProps.GetMultipleRowColumns(0, -1);

                            for (int r = 0; r < allDocProps.Count; r++)
                            {
                                var values = (object[])allValues.GetValue(r);
                                // As used here, column 7 holds the property set name, 2 the
                                // property name, 3 its display name and 4 its value kind.
                                var propsetname = values[7].ToString();
                                // The set name is converted to a row index and then to the set's
                                // ID, so the set object can be opened for its name, display name
                                // and lock state.
                                int propsetindex = propSets.IndexOf(propsetname);
                                string propsetid = propSets.GetRowAMID(propsetindex);

                                using (var propSet = env.GetPropertySet(propsetid))
                                {
                                    // For set "Doc" displayed as "Document" and property "Title"
                                    // displayed as "Title", Name is "Doc.Title" and DisplayName is
                                    // "Title (Document)". Every property of a locked set is marked
                                    // read-only.
                                    var def = new DmsMetaDataDefinition
                                    {
                                        Name = string.Format("{0}.{1}", propSet.Name, values[2]),
                                        DisplayName = string.Format("{0} ({1})", values[3], propSet.DisplayName),
                                        PropertySetName = propSet.Name,
                                        PropertySetDisplayName = propSet.DisplayName,
                                        ReadOnly = propSet.Extendable.IsLocked
                                    };

                                    setPropertyType(def, (PropertyValueKind)values[4]);
                                    metaDataDefinitions.Add(def);
                                }
                            }
                        }

                        // Add some User Defined Properties which are inside the drawings
                        metaDataDefinitions.AddRange(Utils.GetDrawingLayoutProperties(repository));
                    }
                }

                _metaDataDefinitions[key] = metaDataDefinitions;
            }

            return metaDataDefinitions;
        }

        /// <summary>
        /// Maps the Meridian value kind to the contract data type. Text also gets a fixed length of
        /// 255, and both list kinds map to List. Any kind not listed throws NotSupportedException,
        /// which aborts the whole Get call.
        /// </summary>
        private static void setPropertyType(DmsMetaDataDefinition metadataDef, PropertyValueKind meridianType)
        {
            switch (meridianType)
            {
                case PropertyValueKind.TextType:
                    metadataDef.DataType = DataType.Text;
                    metadataDef.Length = 255;
                    break;

                case PropertyValueKind.IntType:
                    metadataDef.DataType = DataType.Numeric;
                    break;

                case PropertyValueKind.ObsoleteLongType:
                    metadataDef.DataType = DataType.Numeric;
                    break;

                case PropertyValueKind.RealType:
                    metadataDef.DataType = DataType.Float;
                    break;

                case PropertyValueKind.ObsoleteDecimalType:
                    metadataDef.DataType = DataType.Decimal;
                    break;

                case PropertyValueKind.ObsoleteDoubleType:
                    metadataDef.DataType = DataType.Decimal;
                    break;

                case PropertyValueKind.UserType: // ListFormatted. This is off course not a USER type
                    metadataDef.DataType = DataType.UserDefinedList;
                    break;

                case PropertyValueKind.TimeType:
                    metadataDef.DataType = DataType.Date;
                    break;

                case PropertyValueKind.CommentType:
                    metadataDef.DataType = DataType.Comment;
                    break;

                case PropertyValueKind.ListType:
                case PropertyValueKind.ObsoleteListByNumberType:
                    metadataDef.DataType = DataType.List;
                    break;

                default:
                    throw new NotSupportedException(string.Format(
                        DmsMeridianResources.NotSupported_PropertyType, meridianType));
            }
        }
    }
}
