using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Skipped indicates why a document (or data value) needs to be skipped during import packageselection
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ImportSkipped
    {
        /// <summary>
        /// None means no skip for the selection.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Selective means to skip only this selection (it is not necessary to skip other selections of the same document)
        /// </summary>
        [EnumMember]
        Selective,
        /// <summary>
        /// Only None is numbered, as 0; the rest count up in declaration order, so inserting a
        /// reason shifts every later one.
        /// </summary>
        [EnumMember]
        RevisionConflict,
        [EnumMember]
        ValidationFailed,
        [EnumMember]
        MissingDependencies,
        /// <summary>
        /// DataInconsistency means the document is unable to import due to possible data corruption (a property value I.e. is null)
        /// </summary>
        [EnumMember]
        DataInconsistency,
        /// <summary>
        /// Locked means locked (it is not editable) document
        /// </summary>
        [EnumMember]
        Locked,
        /// <summary>
        /// NoContent, DocumentExists and the error reasons after it rely on declaration order for
        /// their values.
        /// </summary>
        [EnumMember]
        NoContent,
        [EnumMember]
        DocumentExists,
        /// <summary>
        /// A scanning error occurred while scanning files in the package
        /// </summary>
        [EnumMember]
        ScanningError,
        /// <summary>
        /// ImportError sits between ScanningError and ConfigurationError; keep the order to keep
        /// the exchanged numbers.
        /// </summary>
        [EnumMember]
        ImportError,
        /// <summary>
        /// A configuration error occurred while scanning files in the package
        /// </summary>
        [EnumMember]
        ConfigurationError,
        [EnumMember]
        ScriptError,
        /// <summary>
        /// Mapping error occurs when creating appropriate data (I.e. document type) in the target
        /// based on scripting configuration
        /// </summary>
        [EnumMember]
        MappingError,
        /// <summary>
        /// Document has invalid reference from the project and hence cannot be imported in the target system
        /// </summary>
        [EnumMember]
        InvalidReference,
        // Names the package part (010) uses.
        MissingDependency = MissingDependencies,
        ValidationError = ValidationFailed,
        NoStatus = 20,
        Unkown = 21,
        Error = 22,
        Examined = 23,
        UserSelected = 24,
        CannotReadContentFile = 25,
        CannotUpdateProperties = 26,
        ContentMissing = 27,
        MissingContent = 28,
        FailedMappingScript = 29,
        FailedMappingScriptValidation = 30,
        FolderOrArchiveNotAccessible = 31,
        InvalidDocument = 32,
        InvalidMeridianData = 33,
        NotHybrid = 34,
        NothingToDo = 35,
        SkippedMissingReference = 36,
        TargetProjectNotFound = 37,
        UnhandledException = 38,
        UnresolvedExternalDocument = 39,
    }
}
