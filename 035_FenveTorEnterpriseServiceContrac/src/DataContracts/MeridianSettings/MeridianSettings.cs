using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData;
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings
{
    /// <summary>
    /// Auto-rendering settings
    /// </summary>
    [Serializable]
    public class AutoRenderingSettings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoRenderingSettings()
        {
            // Defaults to no auto-rendering; MaximumPerJob starts at zero and this type sets no
            // meaning for that value.
            AutoRender = false;
            MissingRenditionsOnly = false;
            MaximumPerJob = 0;
        }

        /// <summary>
        /// Auto-render when doc content is changed?
        /// </summary>
        public bool AutoRender { get; set; }

        /// <summary>
        /// Auto-render missing renditions only (no updated docs)?
        /// </summary>
        public bool MissingRenditionsOnly { get; set; }

        /// <summary>
        /// Max auto-rendered (converted) files per job
        /// </summary>
        public long MaximumPerJob { get; set; }
    }

    /// <summary>
    /// Meridian DMS-level settings mapped in AppSettings.config.
    /// </summary>
    [Serializable]
    public class MeridianDmsSettings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MeridianDmsSettings()
        {
            IgnoreMissingContent = false;
            // Starts at the largest UInt32 value, about 4.29 billion, even though the property is
            // a long and could hold more.
            MaxWorkflowLogSize = UInt32.MaxValue;
            // The span defaults to 5; the unit is not set by this type.
            TransactionSpan = 5;

            // Created here so settings code can read ExplorerSync fields without a null check on a
            // new instance.
            ExplorerSync = new ExplorerSync();
        }

        /// <summary>
        /// Wheter to ignore missing content in packages or not.
        /// </summary>
        public bool IgnoreMissingContent { get; set; }

        /// <summary>
        /// Max size of workflow log.
        /// </summary>
        public long MaxWorkflowLogSize { get; set; }

        /// <summary>
        /// Transaction span.
        /// </summary>
        public int TransactionSpan { get; set; }

        public ExplorerSync ExplorerSync { get; set; }

        /// <summary>
        /// Automatic rendering of outdated renditions (read by the vault module's source adapter, 009).
        /// </summary>
        public Rendering Rendering { get; set; }
	}

    /// <summary>
    ///  Data Vault Settings
    /// </summary>
    [Serializable]
    public class ExplorerSync
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ExplorerSync()
        {
            // Defaults: batch sync on, 10000 items per data file, 8 export threads, no archiving
            // and no manual import; an empty DataFolder means no folder is set.
            EnableBatchSynchronization = true;
            ItemsPerFile = 10000;
            DataFolder = string.Empty;
            ArchiveDataFiles = false;
            NumberOfThreads = 8;
            ManualImport = false;
            Confirmed = false;
        }

        /// <summary>
        /// This is metadata for a UI
        /// </summary>
        public bool Confirmed { get; set; }

        public bool EnableBatchSynchronization { get; set; }

        /// <summary>
        /// This property indicates the number of items that should be saved in one file.
        /// </summary>
        public int ItemsPerFile { get; set; }
        
        /// <summary>
        /// This property indicates where a path of a folder in which Data files should be moved
        /// </summary>
        public string DataFolder { get; set; }
        
        /// <summary>
        /// This property indicates whether Data files should be archived. If True, the destination 
        /// archive files should be stored in the Data Vault Content Archive.
        /// </summary>
        public bool ArchiveDataFiles { get; set; }
        
        /// <summary>
        /// This property indicates the number of threads used to export objects from Meridian repository.
        /// </summary>
        public int NumberOfThreads { get; set; }
        
        /// <summary>
        /// This property indicates whether service should try import files manually, 
        /// not by using native API for this.
        /// </summary>
        public bool ManualImport { get; set; }
    }

    /// <summary>
    /// Folders in doc content to be extracted. 
    /// Filled from the MeridianService.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public sealed class ExtractRedlinesResult
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtractRedlinesResult()
        {
            // Shares its setup with the deserialization hook so FilePaths is never null on a new
            // instance.
            OnDeserializing();
        }

        /// <summary>
        /// Returns a filter collection of all folders to be extracted from a file.
        /// </summary>
        [DataMember]
        public Collection<string> FilePaths { get; set; }

        /// <summary>
        /// Whether or not the file is <see cref="PackageContentFormat.COMPOUND"/>.
        /// </summary>
        [DataMember]
        public bool IsCompoundFile { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors, so without this hook FilePaths could
        /// stay null when the message omits it.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            // The collection is replaced on each call, so any paths set before deserialization are
            // dropped.
            FilePaths = new Collection<string>();
        }
    }

    /// <summary>
    /// Meridian client context.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class MeridianClientContext
    {
        /// <summary>
        /// Specification of the DMS vault that was clicked on
        /// </summary>
        [DataMember]
        public MeridianSpecification Vault { get; set; }

        /// <summary>
        /// Machine name of PC that webpage within IE is running on
        /// </summary>
        [DataMember]
        public string FullMachineName { get; set; }

        /// <summary>
        /// IP address of PC that webpage within IE is running on
        /// </summary>
        [DataMember]
        public string IPv4Address { get; set; }

        /// <summary>
        /// Active Directory User Name of IE user
        /// </summary>
        [DataMember]
        public string FullUserName { get; set; }

        /// <summary>
        /// Authentication info
        /// </summary>
        [DataMember]
        public MeridianAuthenticationType Authentication { get; set; }

        /// <summary>
        /// Host name of the server we're running on
        /// </summary>
        [DataMember]
        public string ESMachineName { get; set; }

        /// <summary>
        /// Port used for incoming connections
        /// </summary>
        [DataMember]
        public int ESPort { get; set; }

        /// <summary>
        /// EPS runs under this identity
        /// </summary>
        [DataMember]
        public string ESUPN { get; set; }

        /// <summary>
        /// A data member with no default set here, so it is false unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool NoImpersonation { get; set; }

        public override string ToString()
        {
            // Produces "user@machine: vault" and leaves out the "@machine" part when no machine
            // name is given.
            return $"{FullUserName}{(string.IsNullOrEmpty(FullMachineName)?"": "@"+FullMachineName)}: {Vault}";
        }
    }

    /// <summary>
    /// Vault-level property names stored under their own configuration category.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class VaultRegSettingsData : DmsConfigBase
    {
        [DataMember]
        public string DocumentNumberProperty { get; set; }

        [DataMember]
        public string ObjectTagNumberProperty { get; set; }

        [DataMember]
        public string ProjectNumberProperty { get; set; }

        [DataMember]
        public string TransmittalDocType { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private const string SETTINGS_CATEGORY = "VAULT_EXTENDED_CONFIG";

        /// <summary>
        /// Selects which configuration category the base class reads and writes for this type.
        /// </summary>
        protected override string GetConfigurationCategory()
        {
            return SETTINGS_CATEGORY;
        }

        /// <summary>
        /// Returns a new instance on each read, so a caller can change the result without affecting
        /// other callers; all names start empty rather than null.
        /// </summary>
        public static VaultRegSettingsData Default => new VaultRegSettingsData
        {
            DocumentNumberProperty = string.Empty,
            ObjectTagNumberProperty = string.Empty,
            ProjectNumberProperty = string.Empty,
            TransmittalDocType = string.Empty
        };
    }

    /// <summary>
    /// Portal settings stored under their own configuration category.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class Meridian360Settings : DmsConfigBase
    {
        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private const string SETTINGS_CATEGORY = "IXMEFEN_EXTENDED_CONFIG";

        [DataMember]
        public string ExplorerRepositoryName { get; set; }
        [DataMember]
        public string ProxyAddress { get; set; }
        [DataMember]
        public string ProxyUserName { get; set; }
        /// <summary>
        /// Held as a plain string and marked DataMember, so it travels with the rest of the
        /// contract when serialized.
        /// </summary>
        [DataMember]
        public string ProxyUserPassword { get; set; }
        [DataMember]
        public Meridian360Portal Portal { get; set; }

        /// <summary>
        /// Keeps these settings apart from the vault category in shared storage.
        /// </summary>
        protected override string GetConfigurationCategory()
        {
            return SETTINGS_CATEGORY;
        }
    }
}
