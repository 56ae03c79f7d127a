/*
 * Keeps the import bookkeeping for the explorer repository. It records per-item import times and
 * Flag1/Flag2 states in the ImportDocument, ImportObjectTag and ImportArea tables, lists import
 * sources, detects changed items, marks and purges deletions, and rebuilds references and
 * relations for imported revisions. Simple lookups and updates run SQL directly through the
 * inherited helpers, while dialect- and schema-specific work is left to abstract *Core members of
 * a derived class. The import source list is cached per repository name and dropped whenever a
 * source is registered. For a revision, the Update* methods delete and recreate its links after a
 * latest-revision check, and the AfterImport*Revision methods run the resolution hooks in a fixed
 * order before the after-update hook.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Import
{
  /// <summary>
  /// The public members add caching, latest-revision checks, tracing, batching or error translation
  /// around the abstract *Core members that a derived class implements.
  /// </summary>
  public abstract class DbImportDao : RelationalBaseDao, IImportDao
  {
    /// <summary>
    /// CreateDocDocReference compares an InvalidOperationException's message with this exact text
    /// and returns false on a match, so a derived CreateDocDocReferenceCore must throw with this
    /// string to signal a missing source or target.
    /// </summary>
    public const string SourceOrTargetNotFoundErrorMessage = "Source or target relation not found.";

    /// <summary>
    /// Supplies the document and object tag reference type lists that turn imported reference type
    /// names into numeric type IDs.
    /// </summary>
    private FenveTor.ExplorerServer.Data.Configurations.IApplicationConfigurationDao _configurationDao;
    protected IAreaDao AreaDao;
    /// <summary>
    /// Used to check that a document revision is the latest one and to map document global IDs to
    /// internal IDs.
    /// </summary>
    private FenveTor.ExplorerServer.Data.Documents.IDocumentDao _documentDao;
    /// <summary>
    /// Same role as _documentDao, for object tags.
    /// </summary>
    private FenveTor.ExplorerServer.Data.ObjectTags.IObjectTagDao _objectTagDao;

    protected DbImportDao( IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator,
      FenveTor.ExplorerServer.Data.Configurations.IApplicationConfigurationDao configurationDao, FenveTor.ExplorerServer.Data.Areas.IAreaDao areaDao, 
      FenveTor.ExplorerServer.Data.Documents.IDocumentDao documentDao, FenveTor.ExplorerServer.Data.ObjectTags.IObjectTagDao objectTagDao ) 
      : base(facade, logger, cacheProvider, dbUtil, validator)
    {
      this._configurationDao = configurationDao;
      this.AreaDao = areaDao;
      this._documentDao = documentDao;
      this._objectTagDao = objectTagDao;
    }


    /// <summary>
    /// Stores the time as DateTime.Ticks in a 64-bit column, or DBNull when imported is null, which
    /// GetUpdateTime reads back as null. Document and ObjectTag have their own tables, and every
    /// other category is written to ImportArea.
    /// </summary>
    public void SetUpdateTime( BusinessObjectCategory category, int itemID, System.DateTime? imported )
    {
      var parameters = CreateDbParameters();
      // The parameter name returned by AddWithValue is spliced into the SQL text, so the
      // placeholder syntax follows the provider.
      var idParmName = parameters.AddWithValue( "itemid", itemID ).ParameterName;
      var impValue = "";
      if (imported.HasValue)
      {
        impValue = parameters.AddWithValue( "imported", imported.Value.Ticks ).ParameterName;
      }
      else
      {
        impValue = parameters.AddWithValue( "imported", System.DBNull.Value ).ParameterName;
      }

      if (category == BusinessObjectCategory.Document)
      {
        ExecuteNonQuery( CommandType.Text, string.Format("UPDATE ImportDocument SET Imported={0} WHERE ID={1}", impValue,idParmName), parameters );
      }
      else if (category == BusinessObjectCategory.ObjectTag)
      {
        ExecuteNonQuery( CommandType.Text, string.Format("UPDATE ImportObjectTag SET Imported={0} WHERE ID={1}", impValue,idParmName), parameters );
      }
      else
      {
        ExecuteNonQuery( CommandType.Text, string.Format("UPDATE ImportArea SET Imported={0} WHERE ID={1}",impValue, idParmName), parameters );
      }
    }

    /// <summary>
    /// Reads the Imported ticks written by SetUpdateTime for the item's import row.
    /// </summary>
    public System.DateTime? GetUpdateTime( BusinessObjectCategory category, int itemID )
    {
      object dbValue = null;

      var parameters = CreateDbParameters();
      var idParmName = parameters.AddWithValue( "itemid", itemID ).ParameterName;

      if (category == BusinessObjectCategory.Document)
      {
        dbValue = ExecuteScalar( CommandType.Text, string.Format("SELECT Imported FROM ImportDocument WHERE ID={0}",idParmName), parameters );
      }
      else if (category == BusinessObjectCategory.ObjectTag)
      {
        dbValue = ExecuteScalar( CommandType.Text, string.Format( "SELECT Imported FROM ImportObjectTag WHERE ID={0}", idParmName ), parameters );
      }
      else if (category == BusinessObjectCategory.Project)
      {
        dbValue = ExecuteScalar( CommandType.Text, string.Format( "SELECT Imported FROM ImportArea WHERE ID={0}", idParmName ), parameters );
      }
      else
      {
        // Only Document, ObjectTag and Project are accepted here; any other category throws
        // instead of reading ImportArea.
        throw new System.NotSupportedException( category.ToString() );
      }

      // No matching row makes ExecuteScalar return null, and a NULL column returns DBNull; both
      // give null.
      if (dbValue != null && dbValue != System.DBNull.Value)
      {
        // The stored ticks are rebuilt with Kind Utc whatever kind the DateTime had when written,
        // so a local time written with SetUpdateTime comes back with the same ticks but labelled
        // UTC.
        return new System.DateTime( System.Convert.ToInt64( dbValue ), System.DateTimeKind.Utc );
      }

      return null;
    }

    /// <summary>
    /// The match is case-insensitive because both the parameter and the column are upper-cased.
    /// Convert.ToString turns a null or DBNull result into an empty string, so an unknown name
    /// returns "" rather than null.
    /// </summary>
    public string GetSourceID( string sourceName )
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue( "p0", sourceName.ToUpper() );

      var query = "SELECT ID FROM ImportSource WHERE UPPER(Name)=" + Util.Var( "p0" );

      return System.Convert.ToString( ExecuteScalar(CommandType.Text, query, parameters) );
    }

    public DbImportSource GetImportSource( int id )
    {
      // Import source IDs are strings, so the int is compared as its decimal text; no match gives
      // null through FirstOrDefault.
      return this.GetAllImportSources().FirstOrDefault( p => p.ID == id.ToString() );      
    }

    public System.Collections.Generic.List<DbImportSource> GetAllImportSources()
    {
      // The key includes the repository name, so each repository gets its own cached list.
      var cacheKey = CacheConstants.Key_ImportSource_Template( Util.RepositoryName );

      var cachedValue = Cache.Get<System.Collections.Generic.List<DbImportSource>>( cacheKey );
      if (cachedValue == null)
      {
        // On a cache miss the list is loaded once from the derived class and stored for later
        // calls.
        cachedValue = GetAllImportSourcesCore();
        Cache.Add( cacheKey, cachedValue );
      }

      return cachedValue;
    }

    public string RegisterImportSource( string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details )
    {
      var cacheKey = CacheConstants.Key_ImportSource_Template( Util.RepositoryName );
      // The cached list is removed before the write, so the next GetAllImportSources call reloads
      // and includes the new or changed source.
      Cache.Remove( cacheKey );

      return RegisterImportSourceCore( sourceName, serverName, streamroot, webAccessRoot, webAccessID, details );
    }






    /// <summary>
    /// Runs one prepared call to the CheckDocTagState database function per item, reusing the same
    /// command and only rebinding values. An item is current only when the function returns exactly
    /// 1; null, DBNull or any other number adds its global ID to the result. Progress is reported
    /// at minPercentProgress at the start and at most every five minutes during the loop, then at
    /// maxPercentProgress at the end.
    /// </summary>
    public System.Collections.Generic.List<string> CheckUpdateRequiredForItem( int sourceID, List<FSObjectState> items, ITaskProgress taskProgress, int minPercentProgress, int maxPercentProgress, string messageReport )
    {
      System.Collections.Generic.List<string> needToUpdateItem = new System.Collections.Generic.List<string>();

      using (var cmd = CreateCommand())
      {
        var parameters = CreateDbParameters();
        // All parameters get their types and sizes before Prepare; the values given here are
        // placeholders that are overwritten for each item.
        IDbDataParameter globalID = parameters.AddWithValue( Util.Var( "globalID" ), "" );
        globalID.DbType = System.Data.DbType.String;
        globalID.Size = 255;

        IDbDataParameter sourceParam = parameters.AddWithValue( Util.Var( "sourceID" ), 0 );
        sourceParam.DbType = System.Data.DbType.Int32;

        IDbDataParameter revisionNumber = parameters.AddWithValue( Util.Var( "revisionNumber" ), "" );
        revisionNumber.DbType = System.Data.DbType.String;
        revisionNumber.Size = 255;

        IDbDataParameter lastModified = parameters.AddWithValue( Util.Var( "lastModified" ), System.DateTime.UtcNow );
        lastModified.DbType = System.Data.DbType.DateTime;
        
        IDbDataParameter imported = parameters.AddWithValue( Util.Var( "imported" ),  0);
        imported.DbType = System.Data.DbType.Int64;

        cmd.CommandType = System.Data.CommandType.Text;
        // Util builds the provider-specific call text, and the argument order must match the
        // function's parameter order.
        cmd.CommandText = Util.CreateFunctionCall( "CheckDocTagState", new[] { globalID.ParameterName, sourceParam.ParameterName, revisionNumber.ParameterName, lastModified.ParameterName, imported.ParameterName } );
        parameters.AssociateToCommand( cmd );
        cmd.Prepare();

        // The next progress deadline is five minutes ahead on the local clock; cancellation is
        // only checked once that deadline has passed.
        var reportProgress = System.DateTime.Now.AddMinutes(5);
        if (taskProgress != null)
        {
          taskProgress.ReportProgress(minPercentProgress, messageReport);
        }

        foreach (var item in items)
        {
          // Items with a null or blank global ID are skipped and never reported as needing an
          // update.
          if (!string.IsNullOrWhiteSpace( item.GlobalID ))
          {
            ((IDbDataParameter)cmd.Parameters[globalID.ParameterName]).Value = item.GlobalID;
            ((IDbDataParameter)cmd.Parameters[sourceParam.ParameterName]).Value = sourceID;
            ((IDbDataParameter)cmd.Parameters[revisionNumber.ParameterName]).Value = item.RevisionNumber;

            // Two seconds are taken off the modification time before it is passed to the function.
            var modTime = item.Modified.AddSeconds(-2);
            // naive adjustment to SQL SERVER Time which has resolution of around 3.3ml sec
            if (Util.RepositoryConfig.Provider == DbProviderCategory.SQLServer)
            {
              // On SQL Server the time is clamped into the SqlDateTime range, because a DateTime
              // outside it cannot be sent as a datetime parameter.
              if( modTime <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
              {
                modTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
              }
              else if( modTime >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
              {
                modTime = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
              }
            }

            ((IDbDataParameter)cmd.Parameters[lastModified.ParameterName]).Value = modTime;
            ((IDbDataParameter)cmd.Parameters[imported.ParameterName]).Value = item.FTUpdated.Ticks;
            // Only parameter values change between iterations, so the prepared statement is reused
            // for every item.
            object countValue = cmd.ExecuteScalar();

            // Example: the function returns 0 or 2 for an item, so its global ID is listed; only a
            // result of 1 leaves it out.
            if( countValue == null || System.DBNull.Value == countValue || System.Convert.ToInt32(countValue) != 1 )
            {
              needToUpdateItem.Add( item.GlobalID );
            }
          }


          if (taskProgress != null && System.DateTime.Now > reportProgress)
          {
            // Prevent task session from being timed-out due to inactivity
            if (taskProgress.CancellationPending)
            {
              // On cancellation the IDs gathered so far are returned, and the final
              // maxPercentProgress report is not made.
              return needToUpdateItem;
            }

            // The same minimum percentage is reported again, which keeps the task active without
            // advancing the shown percentage.
            taskProgress.ReportProgress(minPercentProgress, messageReport);
            reportProgress = System.DateTime.Now.AddMinutes(5);
          }
        }

        if (taskProgress != null)
        {
          taskProgress.ReportProgress(maxPercentProgress, messageReport);
        }
      }
      return needToUpdateItem;
    }

    /// <summary>
    /// Uses one prepared count query on ImportArea per item. A project is current only when exactly
    /// one import row has its global ID and an Imported value equal to FTUpdated.Ticks. There is no
    /// progress reporting or cancellation here.
    /// </summary>
    public System.Collections.Generic.List<string> CheckUpdateRequiredForProjects( int sourceID, List<FSObjectState> items )
    {
      System.Collections.Generic.List<string> needToUpdateItem = new System.Collections.Generic.List<string>();

      using (var cmd = CreateCommand())
      {
        var parameters = CreateDbParameters();
        IDbDataParameter globalID = parameters.AddWithValue( Util.Var( "globalID" ), "" );
        globalID.DbType = System.Data.DbType.String;
        globalID.Size = 255;

        IDbDataParameter imported = parameters.AddWithValue( Util.Var( "imported" ), 0 );
        imported.DbType = System.Data.DbType.Int64;

        cmd.CommandType = System.Data.CommandType.Text;
        // The ticks must match exactly, so an FTUpdated that differs from the stored value by a
        // single tick puts the project in the result.
        cmd.CommandText = string.Format( "SELECT COUNT(ID) FROM ImportArea AI WHERE GlobalID={0} AND Imported={1}", globalID.ParameterName, imported.ParameterName );
        parameters.AssociateToCommand( cmd );
        cmd.Prepare();

        foreach (var item in items)
        {
          if (!string.IsNullOrWhiteSpace( item.GlobalID ))
          {
            ((IDbDataParameter)cmd.Parameters[globalID.ParameterName]).Value = item.GlobalID;
            ((IDbDataParameter)cmd.Parameters[imported.ParameterName]).Value = item.FTUpdated.Ticks;
            object countValue = cmd.ExecuteScalar();

            if (countValue == null || System.DBNull.Value == countValue || System.Convert.ToInt32(countValue) != 1)
            {
              needToUpdateItem.Add( item.GlobalID );
            }
          }
        }

      }
      return needToUpdateItem;
    }

    /// <summary>
    /// The join with DocumentRevision means an ImportDocumentRevision row whose revision row is
    /// gone is not counted. The global ID is compared upper-cased on both sides, and a null scalar
    /// result gives false.
    /// </summary>
    public virtual bool FindDocumentRevisionWithGlobalID( string globalID )
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue( "p1", globalID.ToUpper() );

      var query = "SELECT Count(*) FROM DocumentRevision item, ImportDocumentRevision imp "
        + "WHERE item.ID=imp.ID AND UPPER(imp.GlobalID) = " + Util.Var("p1");

      var obj = ExecuteScalar( CommandType.Text, query, parameters );
      int value = 0;
      if (obj != null)
      {
        value = System.Convert.ToInt32( obj );
      }
      else
        return false;


      return value > 0;
    }


    /// <summary>
    /// Same lookup as FindDocumentRevisionWithGlobalID, against the object tag revision tables.
    /// </summary>
    public virtual bool FindObjectTagRevisionWithGlobalID( string globalID )
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue( "p1", globalID.ToUpper() );

      var query = "SELECT Count(*) FROM ObjectTagRevision item, ImportObjectTagRevision imp "
        + "WHERE item.ID=imp.ID AND UPPER(imp.GlobalID) = " + Util.Var("p1");

      var obj = ExecuteScalar( CommandType.Text, query, parameters );
      int value = 0;
      if (obj != null)
      {
        value = System.Convert.ToInt32( obj );
      }
      else
        return false;


      return value > 0;
    }


    /// <summary>
    /// Same lookup at document level: an ImportDocument row counts only if its Document row still
    /// exists.
    /// </summary>
    public bool FindDocumentWithGlobalID( string globalID )
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue( "p1", globalID.ToUpper() );

      var query = "SELECT Count(*) FROM Document item, ImportDocument imp "
        + "WHERE item.ID=imp.ID AND UPPER(imp.GlobalID) = " + Util.Var("p1");

      var obj = ExecuteScalar( CommandType.Text, query, parameters );
      int value = 0;
      if (obj != null)
      {
        value = System.Convert.ToInt32( obj );
      }
      else
        return false;


      return value > 0;
    }


    /// <summary>
    /// Same lookup at object tag level, joined to ObjectTag.
    /// </summary>
    public bool FindObjectTagWithGlobalID( string globalID )
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue( "p1", globalID.ToUpper() );

      var query = "SELECT Count(*) FROM ObjectTag item, ImportObjectTag imp "
        + "WHERE item.ID=imp.ID AND UPPER(imp.GlobalID) = " + Util.Var("p1");

      var obj = ExecuteScalar( CommandType.Text, query, parameters );
      int value = 0;
      if (obj != null)
      {
        value = System.Convert.ToInt32( obj );
      }
      else
        return false;


      return value > 0;
    }

    /// <summary>
    /// Returns false instead of throwing in two cases: the source revision has not been imported
    /// yet, or the derived class reports a missing source or target through
    /// SourceOrTargetNotFoundErrorMessage.
    /// </summary>
    public bool CreateDocDocReference( string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming, string name, string typeName )
    {
      // source document must be imported
      if (!FindDocumentRevisionWithGlobalID(globalSourceRevisionID))
      {
        return false;
      }

      try
      {
        CreateDocDocReferenceCore( globalSourceRevisionID, globalTargetDocumentID, isIncoming, name, typeName );
        return true;
      }
      catch (System.InvalidOperationException e)
      {
        // Only the exact message text is swallowed; any other InvalidOperationException is
        // rethrown, and the bare throw keeps its stack trace.
        if ( SourceOrTargetNotFoundErrorMessage.Equals(e.Message) )
        {
          return false;
        }
        throw;
      }
    }

    public List<string> GetDeletedDocumentIDs()
    {
      // Both flags set is the purge state described in SetImportFlags; the IDs are returned as
      // strings.
      var query = "SELECT ID FROM ImportDocument WHERE Flag1=1 AND Flag2=1";

      return this.QueryWithRowMapperDelegate( CommandType.Text, query
        , delegate( System.Data.IDataReader dataReader, int rowNum ) { return Util.GetIDAsString(dataReader, 0); } ).ToList();
    }
    public List<string> GetDeletedObjectTagIDs()
    {
      var query = "SELECT ID FROM ImportObjectTag WHERE Flag1=1 AND Flag2=1";

      return this.QueryWithRowMapperDelegate( CommandType.Text, query
        , delegate( System.Data.IDataReader dataReader, int rowNum ) { return Util.GetIDAsString( dataReader, 0 ); } ).ToList();
    }
    public List<string> GetDeletedProjectIDs()
    {
      var query = "SELECT ID FROM ImportArea WHERE Flag1=1 AND Flag2=1";

      return this.QueryWithRowMapperDelegate( CommandType.Text, query
        , delegate( System.Data.IDataReader dataReader, int rowNum ) { return Util.GetIDAsString( dataReader, 0 ); } ).ToList();
    }
    public void CleanUpAfterPurgingDocuments()
    {
      // Run after the Document rows are purged; it removes import rows left without a Document, so
      // they drop out of GetDeletedDocumentIDs.
      ExecuteNonQuery( CommandType.Text, "DELETE FROM ImportDocument WHERE ID NOT IN (SELECT ID FROM Document) ");
    }
    public void CleanUpAfterPurgingObjectTags()
    {
      ExecuteNonQuery( CommandType.Text, "DELETE FROM ImportObjectTag WHERE ID NOT IN (SELECT ID FROM ObjectTag)");
    }
    public void CleanUpAfterPurgingProjects()
    {
      ExecuteNonQuery( CommandType.Text, "DELETE FROM ImportArea WHERE ID NOT IN (SELECT ID FROM Area)" );
    }


    /// <summary>
    /// Update Flag2 in the specified table, for specified global ids.
    /// </summary>
    public void MarkItemsAsDeletedFromSource( BusinessObjectCategory category, List<string> globalIDs, int sourceID )
    {
      // A zero or negative source ID returns without touching any row.
      if (sourceID <= 0)
      {
        return;
      }

      // Sets both how many GLID placeholders the prepared UPDATE has and how many global IDs each
      // execution handles.
      var BATCHSIZE = 50;

      bool distinctSource = true;
      using (var cmd = CreateCommand())
      {
        // The returned parameter collection is not used; the count query needs no parameters.
        CreateDbParameters();
        cmd.CommandText = "SELECT Count(*) FROM ImportSource";
        cmd.CommandType = CommandType.Text;

        // With more than one registered source, the UPDATE is limited to items whose main row
        // belongs to sourceID; with zero or one source, matching on the global ID alone is enough.
        distinctSource = System.Convert.ToInt32( cmd.ExecuteScalar() ) > 1;
      }
      if (distinctSource)
      {
        string sqlUpdate = null;
        switch (category)
        {
          case BusinessObjectCategory.Document:
            // {0} becomes the list of GLID placeholders and {1} the source ID placeholder. Global
            // IDs are compared upper-cased to match the ToUpperInvariant values bound in
            // MarkItemsAsDeletedCore.
            sqlUpdate = "UPDATE ImportDocument SET Flag2=1 WHERE UPPER(GlobalID) IN ({0}) AND ID IN (SELECT ID FROM Document WHERE Document.ID=ImportDocument.ID AND Document.ImportSourceID={1})";
            break;
          case BusinessObjectCategory.ObjectTag:
            sqlUpdate = "UPDATE ImportObjectTag SET Flag2=1 WHERE UPPER(GlobalID) IN ({0}) AND ID IN (SELECT ID FROM ObjectTag WHERE ObjectTag.ID=ImportObjectTag.ID AND ObjectTag.ImportSourceID={1})";
            break;
          case BusinessObjectCategory.Project:
            sqlUpdate = "UPDATE ImportArea SET Flag2=1 WHERE UPPER(GlobalID) IN ({0}) AND ID IN (SELECT ID FROM Area WHERE Area.ID=ImportArea.ID AND Area.ImportSourceID={1})";
            break;
        }


        // For a category other than the three cases, sqlUpdate stays null, and string.Format in
        // MarkItemsAsDeletedCore throws ArgumentNullException.
        this.MarkItemsAsDeletedCore( globalIDs, sourceID, BATCHSIZE, sqlUpdate, true );
      }
      else
      {
        string sqlUpdate = null;
        switch (category)
        {
          case BusinessObjectCategory.Document:
            sqlUpdate = "UPDATE ImportDocument SET Flag2=1 WHERE UPPER(GlobalID) IN ({0})";
            break;
          case BusinessObjectCategory.ObjectTag:
            sqlUpdate = "UPDATE ImportObjectTag SET Flag2=1 WHERE UPPER(GlobalID) IN ({0})";
            break;
          case BusinessObjectCategory.Project:
            sqlUpdate = "UPDATE ImportArea SET Flag2=1 WHERE UPPER(GlobalID) IN ({0})";
            break;
        }

        this.MarkItemsAsDeletedCore( globalIDs, sourceID, BATCHSIZE, sqlUpdate, false );
      }


    }

    /// <summary>
    /// Builds one prepared UPDATE with BATCHSIZE placeholders and runs it once per slice of
    /// globalIDs. Example: 120 IDs with a batch size of 50 give runs at offsets 0, 50 and 100, and
    /// the last run binds 20 real IDs plus 30 padding slots. An empty list runs nothing.
    /// </summary>
    private void MarkItemsAsDeletedCore( List<string> globalIDs, int sourceID, int BATCHSIZE, string sqlUpdate, bool addSourceID )
    {
      using (var cmd = CreateCommand())
      {
        var parameters = CreateDbParameters();

        // create GLID params
        var idNames = new System.Collections.Generic.List<string>();
        for (int i = 0; i < BATCHSIZE; ++i)
        {
          // The placeholders are named GLID1 through GLID50 in the provider's variable syntax, and
          // the names are kept in idNames to be looked up again when binding.
          var name = Util.Var( string.Format( "GLID{0}", i + 1 ) );
          idNames.Add( name );

          IDbDataParameter glid = parameters.AddWithValue( name, "" );
          glid.DbType = DbType.String;
          glid.Size = 255;
        }

        string sourceParamName = "";
        if (addSourceID)
        {
          IDbDataParameter srcId = parameters.AddWithValue( Util.Var( "SourceID" ), sourceID );
          srcId.DbType = DbType.Int32;

          // The command text, including the placeholder list, is fixed once before Prepare; only
          // values change per batch.
          cmd.CommandText = string.Format( sqlUpdate, string.Join( ",", idNames ), srcId.ParameterName );
          sourceParamName = srcId.ParameterName;
        }
        else
        {
          cmd.CommandText = string.Format( sqlUpdate, string.Join( ",", idNames ) );
        }
        cmd.CommandType = CommandType.Text;

        parameters.AssociateToCommand( cmd );
        cmd.Prepare();

        // loop based on BATCHSIZE
        for (int i = 0; i < globalIDs.Count; i += BATCHSIZE)
        {
          try
          {
            for (int j = 0; j < BATCHSIZE; ++j)
            {
              int gidIndex = i + j;
              IDbDataParameter prm = (IDbDataParameter)cmd.Parameters[idNames[j]];
              if (gidIndex < globalIDs.Count)
              {
                // Invariant upper-casing matches the UPPER(GlobalID) comparison in the statement.
                prm.Value = globalIDs[gidIndex].ToUpperInvariant();
              }
              else
              {
                // Padding slots repeat the first global ID, so the fixed-size IN list never has
                // empty slots, and a repeated value matches no extra rows.
                prm.Value = globalIDs[0];
              }
            }

            if (addSourceID)
            {
              ((IDbDataParameter)cmd.Parameters[sourceParamName]).Value = sourceID;
            }

            // Each batch is its own statement, so batches that ran before a failure are not undone
            // here.
            cmd.ExecuteNonQuery();
          }
          catch (System.Exception)
          {
            // Logs the failing batch offset, the total ID count and the SQL template, then
            // rethrows the original exception.
            LogFacade.WriteError( string.Format( "MarkItemsAsDeleted failed : {0} {1} \n\n{2}", i, globalIDs.Count, sqlUpdate ), LogCategory.ResourceAccess );
            throw;
          }
        }
      }
    }

    /// <summary>
    /// Lists the non-blank global IDs of import rows whose main row belongs to sourceID. With
    /// onlyAutoDelete, only rows with Flag1=1 and Flag2=0 are kept. Projects also require
    /// Area.IsProject=1.
    /// </summary>
    public List<string> GetAllGlobalIDsForImportSource( BusinessObjectCategory category, int sourceID, bool onlyAutoDelete )
    {
      var result = new System.Collections.Generic.List<string>();

      string query = null;
      switch (category)
      {
        case BusinessObjectCategory.Document:
          query = string.Format(
            "SELECT GlobalID FROM ImportDocument INNER JOIN Document ON ImportDocument.ID=Document.ID\r\n" +
            "WHERE NOT ImportDocument.GlobalID IS NULL AND Document.ImportSourceID={0} {1} ",
            sourceID, onlyAutoDelete ? "AND ImportDocument.Flag1=1 AND ImportDocument.Flag2=0 " : ""
          );
          break;
        case BusinessObjectCategory.ObjectTag:
          query = string.Format(
            "SELECT GlobalID FROM ImportObjectTag INNER JOIN ObjectTag ON ImportObjectTag.ID=ObjectTag.ID\r\n" +
            "WHERE NOT ImportObjectTag.GlobalID IS NULL AND ObjectTag.ImportSourceID={0} {1} ",
            sourceID, onlyAutoDelete ? "AND ImportObjectTag.Flag1=1 AND ImportObjectTag.Flag2=0 " : ""
          );
          break;
        case BusinessObjectCategory.Project:
          query = string.Format(
            "SELECT GlobalID FROM ImportArea INNER JOIN Area ON ImportArea.ID=Area.ID\r\n" +
            "WHERE NOT ImportArea.GlobalID IS NULL AND Area.ImportSourceID={0} {1} AND Area.IsProject=1",
            sourceID, onlyAutoDelete ? "AND ImportArea.Flag1=1 AND ImportArea.Flag2=0 " : ""
            );
          break;
      }

      // For a category other than the three cases, query is still null when it is assigned to the
      // command.
      using (var cmd = CreateCommand())
      {
        cmd.CommandText = query;
        cmd.CommandType = CommandType.Text;

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            // SQL already excludes NULL global IDs; this also drops empty and whitespace-only
            // values.
            if (!reader.IsDBNull( 0 ))
            {
              var glid = reader.GetString( 0 );
              if (!string.IsNullOrWhiteSpace( glid ))
              {
                result.Add( glid );
              }
            }
          }
        }
      }

      return result;
    }





    public void UpdateDocumentImportFlag(string globalID, int setFlags, int clearFlags)
    {
      // true selects the ImportDocument table in SetImportFlags.
      SetImportFlags(true, globalID, setFlags, clearFlags);
    }

    public void UpdateObjectTagImportFlag(string globalID, int setFlags, int clearFlags)
    {
      // false selects the ImportObjectTag table in SetImportFlags.
      SetImportFlags(false, globalID, setFlags, clearFlags);
    }

    /// <summary>
    /// Bit 1 of setFlags or clearFlags targets Flag1 and bit 2 targets Flag2, and setting wins when
    /// a bit is in both masks. Example: setFlags 2 and clearFlags 1 give Flag1=0 and Flag2=1 on
    /// every row with that global ID. With neither bit in either mask, no SQL runs.
    /// </summary>
    protected virtual void SetImportFlags(bool forDocuments, string globalID, int setFlags, int clearFlags)
    {
      //  1 2
      // 00 normal
      // 01 on error - don't process, don't remove local
      // 10 ForUpdate discrepancies, remove/update local
      // 11 on Purge, remove local
      string columnNames = forDocuments ? " ImportDocument" : "ImportObjectTag";
      var parameters = CreateDbParameters();

      System.Text.StringBuilder query = new System.Text.StringBuilder();
      query.AppendFormat("UPDATE {0} SET ", columnNames);

      bool commaAppended = false;
      // The set mask is checked before the clear mask, which is why setting wins.
      if ( (setFlags & 1) == 1 )
      {
        parameters.AddWithValue("pflag1", 1);
        query.AppendFormat("Flag1={0} ", Util.Var("pflag1"));
        commaAppended = true;
      }
      else if ((clearFlags & 1) == 1)
      {
        parameters.AddWithValue("pflag1", 0);
        query.AppendFormat("Flag1={0} ", Util.Var("pflag1"));
        commaAppended = true;
      }

      if ((setFlags & 2) == 2)
      {
        parameters.AddWithValue("pflag2", 1);
        // A comma is added only when Flag1 was already written, which keeps the SET list valid.
        query.AppendFormat("{0}Flag2={1} ", commaAppended ? ", " : "", Util.Var("pflag2"));
      }
      else if ((clearFlags & 2) == 2)
      {
        parameters.AddWithValue("pflag2", 0);
        query.AppendFormat("{0}Flag2={1} ", commaAppended ? ", " : "", Util.Var("pflag2"));
      }
      else if (!commaAppended)
      {
        return;
      }

      parameters.AddWithValue("p1", globalID.ToUpper());
      // The global ID is matched case-insensitively, so every import row with that ID is updated.
      query.AppendFormat(" WHERE UPPER(GlobalID)={0}", Util.Var("p1") );


      ExecuteNonQuery(CommandType.Text, query.ToString(), parameters );
    }


    /// <summary>
    /// Called after document revision is updated. This is here so that deriving classes can do custom things.
    /// </summary>
    public void DocumentRevisionAfterUpdate( string revisionID )
    {
      // The actual work is done by the derived class's DocumentRevisionAfterUpdateCore.
      DocumentRevisionAfterUpdateCore( revisionID );
    }

    /// <summary>
    /// Called after tag revision is updated. This is here so that deriving classes can do custom things.
    /// </summary>
    public void ObjectTagRevisionAfterUpdate( string revisionID )
    {
      // The actual work is done by the derived class's ObjectTagRevisionAfterUpdateCore.
      ObjectTagRevisionAfterUpdateCore( revisionID );
    }


    /// <summary>
    /// Document reference hooks. In the create hook, a referencedDocumentID of -1 means the
    /// target's global ID did not resolve to a document, and the global ID is still passed.
    /// </summary>
    protected abstract void ResolveExternalReferencesForNewDocumentCore( string revisionID );

    protected abstract void ResolveReferencesForNewDocRevisionCore( string revisionID );

    protected abstract void DeleteReferencesToCurrentRevisionsForDocumentCore( string revisionID );

    protected abstract void CreateReferencesForDocumentCore( string revisionID, int referencedDocumentID, string referencedGlobalID,
      int referenceTypeID, string name, ReferenceDirection direction );


    /// <summary>
    /// Object tag reference hooks; -1 again means the referenced tag's global ID did not resolve.
    /// </summary>
    protected abstract void ResolveExternalReferencesForNewObjectTagCore( string revisionID );

    protected abstract void ResolveReferencesForNewTagRevisionCore( string revisionID );

    protected abstract void DeleteReferencesToCurrentRevisionsForObjectTagCore( string revisionID );

    protected abstract void CreateReferencesForObjectTagCore( string revisionID, int referencedTagID, string referencedTagGlobalID,
      int referenceTypeID, string name, ReferenceDirection direction );


    /// <summary>
    /// Document-to-tag relation hooks. CreateRelationsForDocumentCore receives -1 as tagID when the
    /// tag's global ID was not found.
    /// </summary>
    protected abstract void ResolveExternalRelationsForNewDocumentCore( string revisionID );

    protected abstract void ResolveRelationsForNewDocRevisionCore( string revisionID );

    protected abstract void DeleteRelationsToCurrentRevisionsForDocumentCore( string revisionID );

    protected abstract void CreateRelationsForDocumentCore( string docRevisionID, int tagID, string tagGlobalID );


    /// <summary>
    /// Tag-side relation hooks. relatedDocumentID is -1 when the document's global ID was not
    /// found.
    /// </summary>
    protected abstract void ResolveExternalRelationsForNewObjectTagCore( string revisionID );

    protected abstract void ResolveRelationsForNewTagRevisionCore( string revisionID );

    protected abstract void DeleteRelationsToCurrentRevisionsForObjectTagCore( string revisionID );

    protected abstract void CreateRelationsForObjectTagCore( string tagRevisionID, int relatedDocumentID, string docGlobalID );



    /// <summary>
    /// A null or empty name gives an Unknown location with empty strings. Otherwise the name must
    /// match exactly one registered import source, ignoring case.
    /// </summary>
    public ContentLocation GetContentLocation( string contentLocationName )
    {
      if (string.IsNullOrEmpty( contentLocationName ))
      {
        return new ContentLocation
        {
          ContentLocationType = FenveTor.Explorer.Common.BusinessObjects.ContentLocationType.Unknown,
          DisplayName = string.Empty,
          Name = string.Empty,
          Server = string.Empty,
          RootPath = string.Empty
        };
      }

      DbImportSource source = null;

      // Single throws InvalidOperationException when no source, or more than one source, has this
      // name.
      source = this.GetAllImportSources().Single( p => p.Name.Equals( contentLocationName, System.StringComparison.OrdinalIgnoreCase ) );

      // Name and DisplayName repeat the argument, while Server and RootPath come from the matched
      // import source.
      ContentLocation contentLocation = new ContentLocation
      {
        ContentLocationType = FenveTor.Explorer.Common.BusinessObjects.ContentLocationType.ReferencedServer,
        DisplayName = contentLocationName,
        Name = contentLocationName,
        Server = source.Server,
        RootPath = source.StreamRootPath
      };

      return contentLocation;
    }



    /// <summary>
    /// Runs the external reference and relation resolution first, then this revision's own
    /// reference and relation resolution, and last the after-update hook. Each step runs through
    /// Tracer.TraceAction under the label shown.
    /// </summary>
    public void AfterImportDocumentRevision( string revisionID )
    {
      const int enableReferenceResolution = 1;

      if (enableReferenceResolution != 0)
      {
        // resolving links ------------------------
        GALDALIA.Tracer.TraceAction( "ResolveExternalReferences", () => this.ResolveExternalReferencesForNewDocumentCore( revisionID ) );
        GALDALIA.Tracer.TraceAction( "ResolveExternalRelations", () => this.ResolveExternalRelationsForNewDocumentCore( revisionID ) );
      }
      
      GALDALIA.Tracer.TraceAction( "ResolveReferences", () => this.ResolveReferencesForNewDocRevisionCore( revisionID ) );
      GALDALIA.Tracer.TraceAction( "ResolveRelations", () => this.ResolveRelationsForNewDocRevisionCore( revisionID ) );

      GALDALIA.Tracer.TraceAction( "DocumentRevisionAfterUpdate", () => this.DocumentRevisionAfterUpdate( revisionID ) );
    }


    /// <summary>
    /// Returns silently when revisionID is not the latest revision. Otherwise it deletes the links
    /// held by the current revisions, then creates one reference per imported entry.
    /// </summary>
    public void UpdateDocumentReferencesForRevision( string revisionID, List<FenveTor.Explorer.Common.BusinessObjects.ExternalReference> importedReferences )
    {
      // first make sure that we haven't inserted a newer revision already because of http requests out of order
      if (!_documentDao.IsLatestRevision(revisionID))
      {
        return;
      }

      // Deletion runs before any type lookup. An unknown type later stops the loop with
      // ArgumentException after the earlier entries in the list have already been created.
      GALDALIA.Tracer.TraceAction( "Prepare", () => this.DeleteReferencesToCurrentRevisionsForDocumentCore( revisionID ) );



      // The type list is loaded once per call and searched for each reference by name, ignoring
      // case.
      var refTypes = _configurationDao.GetAllDocumentReferenceTypes();

      GALDALIA.Tracer.TraceAction( "Create " + importedReferences.Count().ToString() + " references", () =>
        {
          foreach (var newReference in importedReferences)
          {
            // A blank reference name falls back to the reference type name.
            var name = string.IsNullOrWhiteSpace(newReference.Name) ? newReference.ReferenceTypeName : newReference.Name;

            // names to ids
            var matchedType = refTypes.FirstOrDefault( r => r.Name.Equals( newReference.ReferenceTypeName, System.StringComparison.OrdinalIgnoreCase ) );
            if (matchedType == null)
            {
              throw new System.ArgumentException( string.Format( "Unknown Reference type: {0}", newReference.ReferenceTypeName ) );
            }
            // The type ID is stored as a string; a non-numeric value makes int.Parse throw
            // FormatException.
            int refTypeID = int.Parse( matchedType.ID );

            int foundInternalRefID = -1;
            // An unresolved target is still created, with -1 as its internal ID and its global ID
            // kept.
            if (_documentDao.TryFindDocumentIDFromGlobalID( newReference.GlobalID, out foundInternalRefID, true ))
            {
              CreateReferencesForDocumentCore( revisionID, foundInternalRefID, newReference.GlobalID, refTypeID, name, newReference.Direction );
            }
            else
            {
              CreateReferencesForDocumentCore( revisionID, -1, newReference.GlobalID, refTypeID, name, newReference.Direction );
            }
          }
        } );
    }


    /// <summary>
    /// After the same latest-revision check, the current relations are deleted and each imported
    /// tag global ID becomes a relation, with -1 when the tag is not found.
    /// </summary>
    public void UpdateDocTagRelationsForDocumentRevision( string revisionID, List<string> importedRelations )
    {
      if (!_documentDao.IsLatestRevision(revisionID))
        return;


      GALDALIA.Tracer.TraceAction( "Prepare", () => this.DeleteRelationsToCurrentRevisionsForDocumentCore( revisionID ) );


      // cannot assume always left to right, since gid may be 'this' due to tag tagging doc this
      GALDALIA.Tracer.TraceAction( "Create " + importedRelations.Count().ToString() + " relations", () =>
        {
          foreach (var importedTagGlobalID in importedRelations)
          {
            int foundInternalRelationID = -1;
            if (_objectTagDao.TryFindObjectTagIDFromGlobalID( importedTagGlobalID, out foundInternalRelationID, true ))
            {
              this.CreateRelationsForDocumentCore( revisionID, foundInternalRelationID, importedTagGlobalID );
            }
            else
            {
              this.CreateRelationsForDocumentCore( revisionID, -1, importedTagGlobalID );
            }
          }
        }
      );
    }


    /// <summary>
    /// Tag-side version of UpdateDocTagRelationsForDocumentRevision: each imported document global
    /// ID becomes a relation, with -1 when unresolved, and no tracing is done.
    /// </summary>
    public void UpdateDocTagRelationsForObjectTagRevision( string revisionID, List<string> importedRelations )
    {
      if (!_objectTagDao.IsLatestRevision(revisionID))
        return;

      this.DeleteRelationsToCurrentRevisionsForObjectTagCore( revisionID );

      foreach (var importedDocGlobalID in importedRelations)
      {
        int foundInternalDocID = -1;
        if (_documentDao.TryFindDocumentIDFromGlobalID( importedDocGlobalID, out foundInternalDocID, true ))
        {          
          this.CreateRelationsForObjectTagCore( revisionID, foundInternalDocID, importedDocGlobalID );
        }
        else
        {
          this.CreateRelationsForObjectTagCore( revisionID, -1, importedDocGlobalID );
        }
      }


    }

    /// <summary>
    /// Same order of steps as AfterImportDocumentRevision, using the object tag hooks and without
    /// tracing.
    /// </summary>
    public void AfterImportObjectTagRevision( string revisionID )
    {
      const int enableReferenceResolution = 1;

      if (enableReferenceResolution != 0)
      {
        // resolving links ------------------------
        this.ResolveExternalReferencesForNewObjectTagCore( revisionID );
        this.ResolveExternalRelationsForNewObjectTagCore( revisionID );
      }

      this.ResolveReferencesForNewTagRevisionCore( revisionID );
      this.ResolveRelationsForNewTagRevisionCore( revisionID );

      ObjectTagRevisionAfterUpdate( revisionID );
    }


    /// <summary>
    /// Object tag version of UpdateDocumentReferencesForRevision, using the tag reference types and
    /// tag ID lookup, with the same delete-then-create order and the same failure on an unknown
    /// type.
    /// </summary>
    public void UpdateObjectTagReferencesForRevision( string revisionID, List<FenveTor.Explorer.Common.BusinessObjects.ExternalReference> importedReferences )
    {
      // first make sure that we haven't inserted a newer revision already because of http requests out of order
      if (!_objectTagDao.IsLatestRevision(revisionID))
      {
        return;
      }

      this.DeleteReferencesToCurrentRevisionsForObjectTagCore( revisionID );



      var refTypes = _configurationDao.GetAllObjectTagReferenceTypes();

      foreach (var newReference in importedReferences)
      {
        var name = string.IsNullOrWhiteSpace(newReference.Name) ? newReference.ReferenceTypeName : newReference.Name;

        // names to ids
        var matchedType = refTypes.FirstOrDefault( r => r.Name.Equals( newReference.ReferenceTypeName, System.StringComparison.OrdinalIgnoreCase ) );
        if (matchedType == null)
        {
          throw new System.ArgumentException( string.Format( "Unknown Reference type: {0}", newReference.ReferenceTypeName ) );
        }
        int refTypeID = int.Parse( matchedType.ID );

        int foundInternalRefID = -1;
        if (_objectTagDao.TryFindObjectTagIDFromGlobalID( newReference.GlobalID, out foundInternalRefID, true ))
        {
          CreateReferencesForObjectTagCore( revisionID, foundInternalRefID, newReference.GlobalID, refTypeID, name, newReference.Direction );
        }
        else
        {
          CreateReferencesForObjectTagCore( revisionID, -1, newReference.GlobalID, refTypeID, name, newReference.Direction );
        }
      }

    }

    /// <summary>
    /// A folder with an ImportFolder row counts as empty when no folder has it as parent, no
    /// document sits in it, and it is not the root folder of an area or an import source. Its
    /// global ID is returned.
    /// </summary>
    public virtual List<string> GetEmptyFolders()
    {
      var values = new System.Collections.Generic.List<string>();

      var query = "SELECT GlobalID FROM ImportFolder WHERE ID NOT IN ( " +
        "SELECT ParentID " +
        " FROM Folder F1 WHERE F1.ParentID IS NOT NULL " +
        "UNION " +
        "SELECT FolderID " +
        " FROM Document " +
        " WHERE FolderID IS NOT NULL " +
        "UNION " +
        "SELECT RootFolderID " +
        " FROM Area " +
        " WHERE RootFolderID IS NOT NULL " +
        "UNION " +
        "SELECT RootFolderID " +
        " FROM ImportSource " +
        " WHERE RootFolderID IS NOT NULL " +
        ")" +
        "";
      using (var cmd = CreateCommand())
      {
        cmd.CommandText = query;
        cmd.CommandType = System.Data.CommandType.Text;
        // The query gets up to 300 seconds.
        cmd.CommandTimeout = 300; // 5 minutes

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            if (!reader.IsDBNull( 0 ))
            {
              var glid = reader.GetString( 0 );
              if (!string.IsNullOrWhiteSpace( glid ))
              {
                values.Add( glid );
              }
            }
          }
        }
      }

      return values;
    }

    /// <summary>
    /// Emptiness is checked again for each global ID at delete time, so a folder that gained
    /// content after GetEmptyFolders is kept. Parents are not re-examined: a parent emptied here is
    /// deleted only if its global ID comes later in the list.
    /// </summary>
    public virtual int DeleteEmptyFoldersByGlobalId( List<string> globalFolderIds )
    {
      int deleteCount = 0;
      var parameters = CreateDbParameters();
      // One parameter collection is reused, and its value is overwritten for each global ID.
      var gidNameParam = parameters.AddWithValue( "globalID", " " );
      var sqlFind = "SELECT ID FROM ImportFolder WHERE GlobalID=" + gidNameParam.ParameterName
                                   + " AND ID NOT IN ( "
                                   + "SELECT ParentID "
                                   + " FROM Folder F1 WHERE F1.ParentID IS NOT NULL "
                                   + "UNION "
                                   + "SELECT FolderID "
                                   + " FROM Document "
                                   + " WHERE FolderID IS NOT NULL "
                                   + "UNION "
                                   + "SELECT RootFolderID "
                                   + " FROM Area "
                                   + " WHERE RootFolderID IS NOT NULL "
                                   + "UNION "
                                   + "SELECT RootFolderID "
                                   + " FROM ImportSource "
                                   + " WHERE RootFolderID IS NOT NULL "
                                   + ")";



      var params2 = CreateDbParameters();
      var idParam = params2.AddWithValue( "folderID", 0 );
      // For one folder ID, the batch deletes the ImportFolder row and then the Folder row.
      var sqlDel = "BEGIN "
                 + " DELETE ImportFolder WHERE ID=" + idParam.ParameterName + ";"
                 + "   DELETE Folder WHERE ID=" + idParam.ParameterName + ";"
                 + "  END;";
      try
      {
        this.SetCommandTimeout( 0 );
        foreach (var glid in globalFolderIds)
        {
          gidNameParam.Value = glid;
          // Each ID found for the global ID is deleted and counted, so duplicate import rows each
          // add one to the result.
          var ids = this.QuerySingleColumnInt32( CommandType.Text, sqlFind, parameters, 0, -1 );
          foreach (var id in ids)
          {
            idParam.Value = id;
            this.ExecuteNonQuery( CommandType.Text, sqlDel, params2 );
            ++deleteCount;
          }
        }
      }
      finally
      {
        // The finally block restores the timeout even when a query or delete throws.
        this.ResetCommandTimeout();
      }

      return deleteCount;
    }

    /// <summary>
    /// The emptiness rules and the deletion are handled inside the DeleteEmptyFolders stored
    /// procedure, not in this class.
    /// </summary>
    public virtual void DeleteEmptyFolders()
    {
      try
      {
        this.SetCommandTimeout( 0 );
        // Use stored procedure to run without time out.
        ExecuteNonQuery( CommandType.StoredProcedure, "DeleteEmptyFolders" );
      }
      finally
      {
        this.ResetCommandTimeout();
      }
    }


    #region Cleanup Operations

    /// <summary>
    /// Runs the DeleteUnusedKeywords stored procedure, with the same set-and-restore timeout
    /// handling as the other cleanups.
    /// </summary>
    public void DeleteUnusedKeywords()
    {
      try
      {
        this.SetCommandTimeout( 0 );
        ExecuteNonQuery( CommandType.StoredProcedure, "DeleteUnusedKeywords" );
      }
      finally
      {
        this.ResetCommandTimeout();
      }
    }

    /// <summary>
    /// Removes DocumentRoot rows that no Document row refers to.
    /// </summary>
    public void DeleteUnusedDocumentRootRecords()
    {
      try
      {
        this.SetCommandTimeout( 0 );
        this.ExecuteNonQuery( CommandType.Text, "DELETE FROM DocumentRoot WHERE ID  NOT IN (SELECT DISTINCT DocumentRootID FROM Document)" );
      }
      finally
      {
        this.ResetCommandTimeout();
      }
    }
    /// <summary>
    /// Removes ObjectTagRoot rows that no ObjectTag row refers to.
    /// </summary>
    public void DeleteUnusedObjectTagRootRecords()
    {
      try
      {
        this.SetCommandTimeout( 0 );
        this.ExecuteNonQuery( CommandType.Text, "DELETE FROM ObjectTagRoot WHERE ID  NOT IN (SELECT DISTINCT ObjectTagRootID FROM ObjectTag)" );
      }
      finally
      {
        this.ResetCommandTimeout();
      }
    }

    #endregion






    #region Abstracts

    /// <summary>
    /// Called only on a cache miss in GetAllImportSources.
    /// </summary>
    protected abstract List<DbImportSource> GetAllImportSourcesCore();
    /// <summary>
    /// Called by RegisterImportSource after the cached source list has been removed.
    /// </summary>
    protected abstract string RegisterImportSourceCore( string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details );
    protected abstract void CreateDocDocReferenceCore( string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming, string name, string typeName );
    protected abstract void DocumentRevisionAfterUpdateCore( string revisionID );
    protected abstract void ObjectTagRevisionAfterUpdateCore( string revisionID );
    protected abstract bool GetRepositoryLockCore();


    #endregion


    /// <summary>
    /// The locking itself is implemented by the derived class.
    /// </summary>
    public bool GetRepositoryLock()
    {
      return GetRepositoryLockCore();
    }

  }
}
