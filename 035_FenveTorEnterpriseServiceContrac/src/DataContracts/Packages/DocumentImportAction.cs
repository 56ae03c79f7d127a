using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Describes the kind of import actions for documents being imported
    /// </summary>
    /// <remarks>
    /// Automatic actions are assigned by the system when a match (either by 
    /// document number, document identity , header identity or other identity) is found
    /// in the source package when comparing to the destination

    /// Based on different state when comparing source package with destination file:
    /// 1. Document with revision specified in Package doesn't exist: ImportAsNew
    /// 2. Document and the exact revision does not exist in destination: ImportAsNewDerive (new revision because revision not exist in target)
    /// 3. Document exist but exact revision and document stages (retired, wip etc) do not exist in destinations: ImportAsNewDerive (new revision because document is in released stage already)
    /// 4. Document and same revision exist in destination and document is in WIP stage: UpdateExisting
    /// 5. Document is retired: CannotImport
    /// 6. Document and revision are in released stage: CannotImport
    /// </remarks>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentImportAction
    {
        /// <summary>
        /// Numbers are explicit; ImportFailed is kept at 100, apart from the action values 0 to 10,
        /// so new actions can go in between.
        /// </summary>
        [EnumMember]
        Skip = 0,
        [EnumMember]
        ImportToAlternativeFolder = 1,
        /// <summary>
        /// Updating happens when a matching document (surrogate) is found in the import package 
        /// to be imported. The document is in a editing unchanged state in destination
        /// </summary>
        [EnumMember]
        UpdateExisting = 2,
        /// <summary>
        /// The value 3 is kept between UpdateExisting and ImportAsNew; the automatic matching rules
        /// in the type remarks assign ImportAsNewDerive, not this value, for a new revision.
        /// </summary>
        [EnumMember]
        ImportAsNewRevision = 3,
        /// <summary>
        /// Signal to import a document as new. There is no matching document (by document number) in target
        /// </summary>
        [EnumMember]
        ImportAsNew = 4,
        /// <summary>
        /// Create a new revision of the existing document in target
        /// </summary>
        [EnumMember]
        ImportAsNewDerive = 5,
        /// <summary>
        /// Create a new revision of the existing document in target and delete the existing one through normal deletion procedures
        /// </summary>
        [EnumMember]
        ImportAsNewReplace = 6,
        /// <summary>
        /// This can be used when user wants to export a whole project to a new one.Project is treated as a document hence
        /// Same project can exists as new revision as well.
        /// </summary>
        [EnumMember]
        ImportAsNewProjectCopy = 7,
        /// <summary>
        /// Value 8 follows ImportAsNewProjectCopy; numbers must stay stable because they are
        /// exchanged with clients.
        /// </summary>
        [EnumMember]
        ImportAsNewVersion = 8,

        /// <summary>
        /// This is used to describe scenario where 2 document sources are imported as part of one single document.
        /// We generally use it to just record existing behavior.
        /// </summary>
        [EnumMember]
        ImportAsHybridPart = 9,

        /// <summary>
        /// Document needs to be imported as Reference in the project being imported.
        /// <remarks>Reference is the document which already existed in the target and we don't want to re-import.
        /// Instead they should be imported as reference with package.This may happen when part of the project
        /// being imported do not qualify to get import into the target.</remarks>
        /// </summary>
        [EnumMember]
        ImportAsReference = 10,


        /// <summary>
        /// Result value, not a chosen action; it is kept at 100 so that a test for a failed import
        /// does not collide with any action number.
        /// </summary>
        [EnumMember]
        ImportFailed = 100,
        // Names used by 007 (data layer).
        New = 11,
        Update = 12,
        NoAction = 13,
        ImportLower = 14,
        ImportHybridLatest = 15,
        New_KeepExisting = 16,
        // Names the package part (010) uses.
        Unknown = 20,
        UnknownError = 21,
        Error = 22,
        NotToImport = 23,
        SkipUnchanged = 24,
        ReturnOnly = 25,
        PlaceIntoProject = 26,
        PlaceIntoProject_Copy = 27,
        ConvertToRevision = 28,
        ConvertToRelease = 29,
        ConvertToVersion = 30,
        DeriveNewVersion = 31,
        ReplaceVersion = 32,
        AddSupplementalContent = 33,
        ShouldCreateNew = 34,
        ShouldCreateRevision = 35,
        ShouldCreateInAlternativeFolder = 36,
        ShouldReuse = 37,
        ShouldAddHybridPart = 38,
        UpdateOnlyOne = 39,
    }
}
