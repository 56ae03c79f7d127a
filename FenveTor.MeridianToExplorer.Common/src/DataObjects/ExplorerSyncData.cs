using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// The content of one export data file: written by the vault side (MeridianExporter), read
    /// by the Explorer side (ExplorerImporter). One export is split over TotalNumberOfFiles files,
    /// numbered from 0; each file carries the settings and source of its export.
    /// </summary>
    [Serializable]
    public class ExplorerSyncData
    {
        public ExplorerSyncData()
        {
            Settings = new ExplorerSyncSettings();
            Source = new ExplorerSyncSource();
            DocumentData = new DocumentData();
            AssetData = new DocumentData();
            ProjectData = new ProjectData();
            ObsoleteFsObjects = new List<string>();
        }

        /// <summary>Vault server time (ticks, UTC) at which the export started; it names the files.</summary>
        public long ExportStartTime { get; set; }

        /// <summary>Ticks of the completed export this one continues from; 0 for a full export.</summary>
        public long ExportIncrementalFrom { get; set; }

        public int FileNumber { get; set; }

        public int TotalNumberOfFiles { get; set; }

        /// <summary>Ids of vault objects deleted since the last export.</summary>
        public List<string> ObsoleteFsObjects { get; set; }

        public ExplorerSyncSettings Settings { get; set; }

        public ExplorerSyncSource Source { get; set; }

        public DocumentData DocumentData { get; set; }

        public DocumentData AssetData { get; set; }

        public ProjectData ProjectData { get; set; }

        /// <summary>The folders; null until the folder reader makes it with its columns.</summary>
        public DTable FolderTable { get; set; }

        /// <summary>Empties the records of all tables before the next file; the columns stay.</summary>
        public void ClearExportedData()
        {
            DocumentData.Clear();
            AssetData.Clear();
            ProjectData.Clear();
            FolderTable?.Clear();
        }

        /// <summary>Writes this data as file FileNumber of its export into the folder; returns the path.</summary>
        public string WriteToFile(string folder)
        {
            Directory.CreateDirectory(folder);
            var path = FileHelper.GetFilePathOfDataFile(folder, ExportStartTime, Settings.PublishJobName, Source.MeridianVault, FileNumber);
            // Written under a temporary name first, so that a reader never sees half a file.
            var tempPath = path + ".tmp";
            using (var stream = new GZipStream(File.Create(tempPath), CompressionMode.Compress))
            {
                new BinaryFormatter().Serialize(stream, this);
            }
            if (File.Exists(path)) File.Delete(path);
            File.Move(tempPath, path);
            return path;
        }

        public static ExplorerSyncData LoadFromFile(string path)
        {
            using (var stream = new GZipStream(File.OpenRead(path), CompressionMode.Decompress))
            {
                return (ExplorerSyncData)new BinaryFormatter().Deserialize(stream);
            }
        }
    }

    /// <summary>The tables of documents, or of assets (tagged documents).</summary>
    [Serializable]
    public class DocumentData
    {
        public DocumentData()
        {
            PropertiesPerDocument = new DTable();
            SystemPropertiesPerRevision = new DTable();
            CustomPropertiesPerRevision = new DTable();
            ReferencesPerRevision = new DTable();
            ProjectCopyRelationsPerRevision = new DTable();
            ContentItemsPerRevision = new DTable();
        }

        public DTable PropertiesPerDocument { get; set; }
        public DTable SystemPropertiesPerRevision { get; set; }
        public DTable CustomPropertiesPerRevision { get; set; }
        public DTable ReferencesPerRevision { get; set; }
        public DTable ProjectCopyRelationsPerRevision { get; set; }
        public DTable ContentItemsPerRevision { get; set; }

        /// <summary>Id of the vault's root folder.</summary>
        public string RootFolderAmId { get; set; }

        public void Clear()
        {
            PropertiesPerDocument.Clear();
            SystemPropertiesPerRevision.Clear();
            CustomPropertiesPerRevision.Clear();
            ReferencesPerRevision.Clear();
            ProjectCopyRelationsPerRevision.Clear();
            ContentItemsPerRevision.Clear();
        }
    }

    /// <summary>The tables of projects (vault folders with a project workflow).</summary>
    [Serializable]
    public class ProjectData
    {
        public ProjectData()
        {
            SystemProperties = new DTable();
            CustomProperties = new DTable();
        }

        public DTable SystemProperties { get; set; }
        public DTable CustomProperties { get; set; }

        public void Clear()
        {
            SystemProperties.Clear();
            CustomProperties.Clear();
        }
    }

    /// <summary>The job settings an export was made with.</summary>
    [Serializable]
    public class ExplorerSyncSettings
    {
        public ExplorerSyncSettings()
        {
            Mappings = new List<MetaDataMapCollection>();
        }

        public string PublishJobName { get; set; }
        public bool IgnoreMissingStreams { get; set; }
        public bool AutoDelete { get; set; }
        /// <summary>Minutes by which the change query reaches back before the baseline.</summary>
        public int TransactionSpan { get; set; }
        public bool IsDataLibraySync { get; set; }
        public bool RenditionStreamOnly { get; set; }
        public bool IncludeDraftRevision { get; set; }
        public bool IncludeHistory { get; set; }
        public bool UseRenditionFileExt { get; set; }
        public bool PublishOutdatedRenditions { get; set; }
        public bool PublishRedlineData { get; set; }
        public string DocumentCollectionName { get; set; }
        public string ProjectCollectionName { get; set; }
        public List<MetaDataMapCollection> Mappings { get; set; }
    }

    /// <summary>The vault an export was read from.</summary>
    [Serializable]
    public class ExplorerSyncSource
    {
        public MeridianSpecification MeridianVault { get; set; }
        public string RootFolderId { get; set; }
        public string EdmServerVersion { get; set; }
        public string EdmServerAddress { get; set; }
        public int EdmBuildNumber { get; set; }
        public VaultRegSettingsData MeridianVaultSettings { get; set; }
        public MeridianVaultConfiguration Configuration { get; set; }
    }

    /// <summary>The vault's property definitions, types and settings that an export depends on.</summary>
    [Serializable]
    public class MeridianVaultConfiguration
    {
        public MeridianVaultConfiguration()
        {
            DocumentCustomProperties = new List<DmsMetaDataDefinition>();
            AssetCustomProperties = new List<DmsMetaDataDefinition>();
            ProjectCustomProperties = new List<DmsMetaDataDefinition>();
            DocumentTypes = new List<DmsMetaDataDefinition>();
            DocumentReferenceTypes = new List<DmsMetaDataDefinition>();
            AssetTypes = new List<string>();
            AssetReferenceTypes = new List<DmsMetaDataDefinition>();
            ProjectTypes = new List<DmsMetaDataDefinition>();
            DocumentReferenceTypesNamesByID = new Dictionary<string, string>();
            NamedMeridianSettings = new NameValueCollection();
        }

        public List<DmsMetaDataDefinition> DocumentCustomProperties { get; set; }
        public List<DmsMetaDataDefinition> AssetCustomProperties { get; set; }
        public List<DmsMetaDataDefinition> ProjectCustomProperties { get; set; }
        public List<DmsMetaDataDefinition> DocumentTypes { get; set; }
        public List<DmsMetaDataDefinition> DocumentReferenceTypes { get; set; }
        public List<string> AssetTypes { get; set; }
        public List<DmsMetaDataDefinition> AssetReferenceTypes { get; set; }
        public List<DmsMetaDataDefinition> ProjectTypes { get; set; }
        public Dictionary<string, string> DocumentReferenceTypesNamesByID { get; set; }
        public string MasterProjectCopyRefTypeName { get; set; }
        public NameValueCollection NamedMeridianSettings { get; set; }
        public bool AimsIsEnabled { get; set; }
        public string AimsAssetDocumentTypeName { get; set; }
        public string AimsAssetReferenceTypeName { get; set; }
        public string AimsAssetTypePropertyName { get; set; }
        public DmsEntityReferenceDirection AimsTagDocReferenceDirection { get; set; }
    }
}
