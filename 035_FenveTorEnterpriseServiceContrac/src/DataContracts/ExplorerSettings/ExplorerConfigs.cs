using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// Full-text indexing settings of a repository, stored under their own configuration category.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class FullTextConfig : DmsConfigBase
    {
        /// <summary>Extensions that are not indexed, separated by ";".</summary>
        [DataMember]
        public string ExcludedExtensions { get; set; }

        /// <summary>Seconds allowed for indexing one document.</summary>
        [DataMember]
        public int Timeout { get; set; }

        /// <summary>When set, empty index records are cleared and rebuilt instead of kept.</summary>
        [DataMember]
        public bool ClearEmptyRecords { get; set; }

        protected override string GetConfigurationCategory()
        {
            return "EXPLORER_FULLTEXT_CONFIG";
        }

        /// <summary>A new instance on each read.</summary>
        public static FullTextConfig Default => new FullTextConfig
        {
            ExcludedExtensions = string.Empty,
            Timeout = 300,
            ClearEmptyRecords = false
        };
    }

    /// <summary>
    /// Thumbnail generation settings of a repository.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ThumbnailConfig : DmsConfigBase
    {
        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        /// <summary>Seconds allowed for one thumbnail.</summary>
        [DataMember]
        public int Timeout { get; set; }

        /// <summary>When set, empty thumbnail records are cleared and rebuilt instead of kept.</summary>
        [DataMember]
        public bool ClearEmptyRecords { get; set; }

        protected override string GetConfigurationCategory()
        {
            return "EXPLORER_THUMBNAIL_CONFIG";
        }

        public static ThumbnailConfig Default => new ThumbnailConfig
        {
            Width = 256,
            Height = 256,
            Timeout = 300,
            ClearEmptyRecords = false
        };
    }

    /// <summary>
    /// Hotspot settings of a repository.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class HotspotConfig : DmsConfigBase
    {
        protected override string GetConfigurationCategory()
        {
            return "EXPLORER_HOTSPOT_CONFIG";
        }

        public static HotspotConfig Default => new HotspotConfig();
    }

    /// <summary>
    /// Content import settings of a repository.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ImportContentConfig : DmsConfigBase
    {
        protected override string GetConfigurationCategory()
        {
            return "EXPLORER_IMPORTCONTENT_CONFIG";
        }

        /// <summary>Content comes from the vault's streams, so 008's import and removal of content do nothing.</summary>
        [DataMember]
        public bool UseMeridianStreams { get; set; }

        public static ImportContentConfig Default => new ImportContentConfig();
    }

    /// <summary>
    /// Property indexing settings of a repository database.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class IndexConfig
    {
        public IndexConfig()
        {
            MaxIndexedProperties = 0;
        }

        /// <summary>How many properties get a database index.</summary>
        [DataMember]
        public int MaxIndexedProperties { get; set; }

        /// <summary>When set, only the requested properties are indexed, not the configured ones too.</summary>
        [DataMember]
        public bool DefineIndexesManually { get; set; }
    }

    /// <summary>
    /// A production view of a repository.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ExplorerRepositoryView
    {
        [DataMember]
        public string RepositoryName { get; set; }

        [DataMember]
        public string ViewId { get; set; }

        [DataMember]
        public string SchemaDescription { get; set; }
    }
}
