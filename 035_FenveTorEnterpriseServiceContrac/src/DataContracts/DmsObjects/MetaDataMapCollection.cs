/*
 * Holds the metadata maps for one MapCategory, plus two lookup lists that each tie a
 * MetadataBusinessTerm to a source or target DmsMetaDataDefinition. The Add methods replace any
 * existing entry for a term, and the Get methods return the definition of the first match, or
 * null. The XmlArrayItem attributes set the element names of list items under XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    [Serializable]
    public class MetaDataMapCollection
    {
        // default constructor
        public MetaDataMapCollection()
        {
            // All three lists start empty, so the Add and Get methods can run on a new instance
            // without null checks.
            MetaDataMaps = new List<MetaDataMap>();
            KnownSourceMetadataMaps = new List<BusinessMetadataMap>();
            KnownTargetMetadataMaps = new List<BusinessMetadataMap>();
        }

        public MetadataCategory MapCategory { get; set; }

        [XmlArrayItem("PropertyMaps")]
        public List<MetaDataMap> MetaDataMaps { get; set; }
        
        [XmlArrayItem("KnownTargetMaps")]
        public List<BusinessMetadataMap> KnownTargetMetadataMaps { get; set; }

        [XmlArrayItem("KnownSourceMaps")]
        public List<BusinessMetadataMap> KnownSourceMetadataMaps { get; set; }

        public override string ToString()
        {
            return string.Format("Count : {0}", MetaDataMaps.Count);
        }

        /// <summary>
        /// Association business terms for target
        /// </summary>
        public void AddTargetKnownMetadata(MetadataBusinessTerm mbt, DmsMetaDataDefinition def)
        {
            // Removing matches before adding means a second call for the same term replaces the
            // earlier definition instead of adding a duplicate.
            KnownTargetMetadataMaps.RemoveAll(p => p.BusinessTerm == mbt);
            KnownTargetMetadataMaps.Add(new BusinessMetadataMap
            {
                BusinessTerm = mbt, Metadata=def
            });
        }

        public void AddSourceKnownMetadata(MetadataBusinessTerm mbt, DmsMetaDataDefinition def)
        {
            KnownSourceMetadataMaps.RemoveAll(p => p.BusinessTerm == mbt);
            KnownSourceMetadataMaps.Add(new BusinessMetadataMap
            {
                BusinessTerm = mbt,
                Metadata = def
            });
        }

        public DmsMetaDataDefinition GetTargetKnownMetadata(MetadataBusinessTerm mbt)
        {
            var item =
            KnownTargetMetadataMaps.FirstOrDefault(p => p.BusinessTerm == mbt);
            // A term with no entry yields null, so callers must handle a missing definition.
            if (item == null)
            {
                return null;
            }
                
            return item.Metadata;
        }

        public DmsMetaDataDefinition GetSourceKnownMetadata(MetadataBusinessTerm mbt)
        {
            var item = KnownSourceMetadataMaps.FirstOrDefault(p => p.BusinessTerm == mbt);
            if (item == null)
            {
                return null;
            }
            return item.Metadata;
        }
    }

    [Serializable]
    public class BusinessMetadataMap
    {
        public MetadataBusinessTerm BusinessTerm { get; set; }

        public DmsMetaDataDefinition Metadata { get; set; }
    }
}
