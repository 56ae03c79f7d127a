using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Identifies the operation state of an import operation
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ImportPackageState
    {
        /// <summary>
        /// Notifying the surrogate process that a package has been received in one 
        /// import point
        /// </summary>
        [EnumMember]
        Received,
        /// <summary>
        /// Import operation started scanning the files in the package
        /// </summary>
        [EnumMember]
        Scanning,
        /// <summary>
        /// Import operation finished scanning the files in the package
        /// </summary>
        [EnumMember]
        Scanned,
        /// <summary>
        /// The states are implicit and run in processing order, Received being 0; the two failure
        /// states come last, so comparisons by number do not follow success order past Closed.
        /// </summary>
        [EnumMember]
        ReadyForImport,
        /// <summary>
        /// Import operation started importing scanned files
        /// </summary>
        [EnumMember]
        Importing,
        /// <summary>
        /// Import operation completed its final stage
        /// </summary>
        [EnumMember]
        Imported,
        /// <summary>
        /// Closed, ScanningFailed and ImportFailed follow Imported; adding a state in the middle
        /// would shift these stored values.
        /// </summary>
        [EnumMember]
        Closed,
        [EnumMember]
        ScanningFailed,
        [EnumMember]
        ImportFailed,
        // Names used by 007 (data layer).
        Uploading,
        UploadFailed,
        ScanningPending,
        ImportCompleted,
        // Names the meridian proxy (016) uses.
        Completed = ImportCompleted,
        // Names the package part (010) uses; same value where they mean the same (its service
        // and its tasks come from two versions).
        NotStartedYet = Received,
        Prepared = NotStartedYet,
        ScanningPackage = Scanning,
        ScanningComplete = Scanned,
        Approved = ReadyForImport,
        WaitingConversion = Approved,
        ImportComplete = ImportCompleted,
        Failed = 13,
        ScannedWithErrors = Failed,
        ReImporting = 14,
        ReadyForIndexation = ReImporting,
        Removing = 15,
    }
}
