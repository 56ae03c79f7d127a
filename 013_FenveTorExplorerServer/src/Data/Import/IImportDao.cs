using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Import
{
  /// <summary>
  /// Data access for import bookkeeping: each imported document, tag and project has an import row
  /// keyed by the same ID as its repository row, carrying a GlobalID from the source, an Imported
  /// time and two flags.
  /// </summary>
  public interface IImportDao
  {

    #region General

    /// <summary>
    /// Stores the import time as ticks; a null clears it. Any category other than Document or
    /// ObjectTag writes to the project table.
    /// </summary>
    void SetUpdateTime( BusinessObjectCategory category, int itemID, System.DateTime? imported );
    /// <summary>
    /// Returns the stored ticks as a UTC DateTime, or null when no row exists or the value is null.
    /// Throws NotSupportedException for categories other than Document, ObjectTag and Project.
    /// </summary>
    System.DateTime? GetUpdateTime( BusinessObjectCategory category, int itemID );

    #region Import sources

    /// <summary>
    /// Get registered Import Source ID by name.
    /// </summary>
    /// <param name="sourceName">The name of the import source.</param>
    string GetSourceID( string sourceName );

    /// <returns>Not found, then returns null.</returns>
    DbImportSource GetImportSource( int id );

    /// <summary>
    /// Served from a per-repository cache; registering a source clears that cache.
    /// </summary>
    List<DbImportSource> GetAllImportSources();


    /// <summary>
    /// Insert or update a record into the Import Sources table.
    /// </summary>
    /// <param name="sourceName">Import source name.</param>
    /// <param name="serverName">Source repository server name.</param>
    /// <param name="streamroot">Stream root path in the source repository server.</param>
    /// <param name="webAccessRoot">Web access root url in the source repository.</param>
    /// <param name="webAccessID">Application ID for accessing the source via web services.</param>
    /// <param name="details">Details.</param>
    /// <returns>The new or updated record ID.</returns>
    string RegisterImportSource(string sourceName, string serverName, 
      string streamroot, string webAccessRoot, string webAccessID, string details);

    #endregion



    #endregion





    #region Documents

    /// <summary>
    /// Whether ImportDocumentRevision record with specified GlobalID exists.
    /// </summary>
    bool FindDocumentRevisionWithGlobalID( string globalID );


    /// <summary>
    /// Creates Document-Document references for specified incoming or outgoing reference.
    /// Document name+revision is specified in @param globalSourceRevisionID.
    /// Related document is specified in @param globalTargetDocumentID.
    /// </summary>
    /// <param name="globalSourceRevisionID">GlobalID of document revision that owns this reference.</param>
    /// <param name="globalTargetDocumentID">GlobalID of document to relate.</param>
    bool CreateDocDocReference( string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming, string name, string typeName );


    /// <summary>
    /// Usually when it's exported.
    /// </summary>
    void UpdateDocumentImportFlag( string globalID, int setFlags, int clearFlags );




    /// <summary>
    /// Find the ContentLocation for a DocRevision from the name of the server.
    /// If the server is not on the list, try to create a ContentCache node.
    /// </summary>
    ContentLocation GetContentLocation( string contentLocationName );

    #endregion


    #region Tags

    /// <summary>
    /// Whether ImportObjectTagRevision record with specified GlobalID exists.
    /// </summary>
    bool FindObjectTagRevisionWithGlobalID( string globalID );


    /// <summary>
    /// Usually when it's exported.
    /// </summary>
    void UpdateObjectTagImportFlag( string globalID, int setFlags, int clearFlags );
    #endregion



    #region Management

    /// <summary>
    /// Global IDs are compared case-insensitively here and in the other lookups.
    /// </summary>
    bool FindDocumentWithGlobalID( string globalID );
    bool FindObjectTagWithGlobalID( string globalID );

    #endregion




    #region Deletions

    /// <summary>
    /// Returns the IDs of import rows whose two flags are both set, which is the purge state.
    /// </summary>
    List<string> GetDeletedDocumentIDs();
    List<string> GetDeletedObjectTagIDs();
    List<string> GetDeletedProjectIDs();

    /// <summary>
    /// Deletes import rows whose repository row no longer exists, so it runs after the purge
    /// itself.
    /// </summary>
    void CleanUpAfterPurgingDocuments();
    void CleanUpAfterPurgingObjectTags();
    void CleanUpAfterPurgingProjects();



    /// <summary>
    /// Sets the second flag on the rows matching the given global IDs. Does nothing when sourceID
    /// is zero or negative.
    /// </summary>
    void MarkItemsAsDeletedFromSource(BusinessObjectCategory category, List<string> globalIDs, int sourceID );

    /// <summary>
    /// When onlyAutoDelete is set, only rows with the first flag set and the second flag clear are
    /// returned.
    /// </summary>
    List<string> GetAllGlobalIDsForImportSource( BusinessObjectCategory category, int sourceID, bool onlyAutoDelete );

    /// <summary>
    /// Checks which one of the ObjectStates items need an update based on counting modification time/FT Update time.
    /// </summary>
    /// <param name="sourceID">Import Source Identifier.</param>
    /// <param name="items">List of items to check.</param>
    /// <param name="taskProgress">Task progress.</param>
    /// <param name="minPercentProgress">Minimum percent progress for task.</param>
    /// <param name="maxPercentProgress">Maximum percent progress for task.</param>
    /// <param name="messageReport">Message report during progress reporting.</param>
    /// <returns>List of items that need an update, empty if none was need an update.</returns>
    List<string> CheckUpdateRequiredForItem( int sourceID, List<FSObjectState> items, ITaskProgress taskProgress, int minPercentProgress, int maxPercentProgress, string messageReport );

    /// <summary>
    /// Checks which one of the ObjectStates items need an update based on counting modification time/FT Update time.
    /// </summary>
    /// <param name="sourceID">Import Source Identifier.</param>
    /// <param name="items">List of items to check.</param>
    /// <returns>List of items that need an update, empty if none was need an update.</returns>
    List<string> CheckUpdateRequiredForProjects( int sourceID, List<FSObjectState> items );

    /// <summary>
    /// Returns the global IDs of imported folders that no folder, document, area or import source
    /// refers to.
    /// </summary>
    List<string> GetEmptyFolders();

    /// <summary>
    /// Returns how many folders were deleted.
    /// </summary>
    int DeleteEmptyFoldersByGlobalId( List<string> globalFolderIds );

    void DeleteEmptyFolders();

    void DeleteUnusedKeywords();

    void DeleteUnusedDocumentRootRecords();
    void DeleteUnusedObjectTagRootRecords();

    #endregion



    #region Other

    /// <summary>
    /// Called after document revision is updated. This is here so that deriving classes can do custom things.
    /// </summary>
    void DocumentRevisionAfterUpdate( string revisionID );

    /// <summary>
    /// Called after tag revision is updated. This is here so that deriving classes can do custom things.
    /// </summary>
    void ObjectTagRevisionAfterUpdate( string revisionID );




    /// <summary>
    /// Resolves links, then calls the after-update hook.
    /// </summary>
    void AfterImportDocumentRevision( string revisionID );
    /// <summary>
    /// Replaces the references of the revision. Does nothing unless the revision is the latest one.
    /// </summary>
    void UpdateDocumentReferencesForRevision( string revisionID, List<ExternalReference> importedReferences );
    void UpdateDocTagRelationsForDocumentRevision( string revisionID, List<string> importedRelations );
    void UpdateDocTagRelationsForObjectTagRevision( string revisionID, List<string> importedRelations );




    /// <summary>
    /// Does the same for tags as the document counterpart.
    /// </summary>
    void AfterImportObjectTagRevision( string revisionID );
    void UpdateObjectTagReferencesForRevision( string revisionID, List<ExternalReference> importedReferences );




    /// <summary>
    /// Get's the global lock for importing. 
    /// </summary>
    bool GetRepositoryLock();


    #endregion
  }
}
