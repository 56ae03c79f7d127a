/*
 * Reconciles a staged list of document revision content items with the DocumentRevisionContent,
 * DocumentRevisionContentData, LnkDocumentRevisionContent and DocumentRevisionContentIndex tables
 * by issuing merge, delete and update statements through the shared Dao. CreateTempTables must run
 * first, because every other method reads ContentTempTable. Import then runs Step1, which resolves
 * database ids and sets the IsNewItem and IsDeletedItem flags on the staging rows. It then runs
 * DeleteObsoleteItems, then ImportCore, which updates existing rows, inserts new ones and
 * refreshes the revision flags, and finally UpdateFileSize. Derived classes supply the size column
 * name and the insert of new content through ImportNewItems.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Common.Utility;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.DataAccess.Sql;
using static FenveTor.Afx.Extensions.DebugEx;
// Left out: no part holds this namespace and nothing here uses it. using static FenveTor.MeridianToExplorer.Explorer.DataAccess.BcDao;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
	/// <summary>
	/// Table representation for the DocumentRevisionContent entity.
	/// </summary>
	public abstract class DocumentRevisionContentTable : TableBase
	{
		/// <summary>
		/// Name of the column that receives the file size.
		/// </summary>
		protected abstract string SizeColumnName { get; }

		/// <summary>
		/// Only hands the Dao to TableBase; both temporary tables stay null until CreateTempTables
		/// runs.
		/// </summary>
		protected DocumentRevisionContentTable( IRepositoryDao dao ) : base( dao )
		{
		}

        /// <summary>
		/// Name of the temporary content table.
		/// </summary>
		public string TempTableName {
			// Dereferences ContentTempTable, so reading this before CreateTempTables has run (or
			// before the property is set) throws a NullReferenceException.
			get {
				return ContentTempTable.TableName;
			}
		} 

		/// <summary>
		/// Temporary table holding the content items to import.
		/// </summary>
		public TemporaryTable ContentTempTable { get; set; }

	    /// <summary>
	    /// Temporary table holding the links of newly imported items.
	    /// </summary>
	    protected TemporaryTable NewLnkItemsTable { get; set; }

	    /// <summary>
	    /// Imports the content items that are new.
	    /// </summary>
	    /// <param name="paramLocation">Parameter holding the location name.</param>
	    protected abstract void ImportNewItems( BCParameter paramLocation );

	    /// <summary>
	    /// Create temporary tables from table schema.
	    /// </summary>
	    public void CreateTempTables() {
            // MappedDColumn entries pair a staging column with the source property name it is
            // loaded from; StreamPath gets an explicit length of 1024. The NullDColumn columns are
            // the ones Step1, UpdateContentItemIdForContentDataItems and ImportCore fill in later:
            // RevisionID, ContentID, ContentDataID and the two flags.
            ContentTempTable = CreateTemporaryTable( "DocRevContent",
                new MappedDColumn( DocumentRevisionContentTable.ColumnName.AmRevisionId, DataType.String, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*" ),
                new MappedDColumn( DocumentRevisionContentTable.ColumnName.Filename, DataType.String, "CommonPropertySet._DISPLAYNAME" ),
                new MappedDColumn( DocumentRevisionContentTable.ColumnName.FileSize, DataType.Long, "AMFSObjectPropertySet._SIZE" ),
                new MappedDColumn( new DColumn( DocumentRevisionContentTable.ColumnName.StreamPath, DataType.String, 1024 ), "RelativeStreamPath" ),
                new MappedDColumn( DocumentRevisionContentTable.ColumnName.CreationDate, DataType.DateTime, "AMFSObjectPropertySet._CREATED" ),
                new MappedDColumn( DocumentRevisionContentTable.ColumnName.ModificationDate, DataType.DateTime, "AMFSObjectPropertySet._MODIFIED" ),
                new NullDColumn( DocumentRevisionContentTable.ColumnName.ContentId, DataType.Int ),
                new NullDColumn( DocumentRevisionContentTable.ColumnName.ContentDataId, DataType.Int ),
                new NullDColumn( DocumentRevisionContentTable.ColumnName.IsNewItem, DataType.Bool ),
                new NullDColumn( DocumentRevisionContentTable.ColumnName.IsDeletedItem, DataType.Bool ),

                new NullDColumn( DocumentRevisionContentTable.ColumnName.RevisionId, DataType.Int ),
                new NullDColumn( DocumentRevisionContentTable.ColumnName.TempIdentifier, DataType.Int ),
                new DColumn( DocumentRevisionContentTable.ColumnName.ContentType, DataType.Int ),

                new DColumn( DocumentRevisionContentTable.ColumnName.ContentDataType, DataType.Int ),
                                
                new DColumn( DocumentRevisionContentTable.ColumnName.CreatedByUserId, DataType.Int ),
                new DColumn( DocumentRevisionContentTable.ColumnName.ModifiedByUserId, DataType.Int )

             );

            // A second staging table keyed by revision, content id, content type and temp
            // identifier; it is protected so that derived implementations such as ImportNewItems
            // can use it.
            NewLnkItemsTable = CreateTemporaryTable( "NewLnkItems",
                new DColumn( DocumentRevisionContentTable.ColumnName.RevisionId, DataType.Int ),
                new DColumn( DocumentRevisionContentTable.ColumnName.ContentId, DataType.Int ),
				new DColumn( DocumentRevisionContentTable.ColumnName.ContentType, DataType.Int ),
                new DColumn( DocumentRevisionContentTable.ColumnName.TempIdentifier, DataType.Int ) );
        }

        /// <summary>
        /// The four calls depend on each other's order. Deletion reads the IsDeletedItem flags that
        /// Step1 writes. ImportCore reads IsNewItem and ContentID, and only ever sees rows that
        /// survived the purge. The file size copy runs last, after the content rows are final.
        /// </summary>
        public void Import( string tempTableNameRevisions, string locationName,bool useRenditionFileExt,bool renditionStreamOnly )
        {
            Step1( tempTableNameRevisions, locationName );
            // Runs before ImportCore so that rows flagged as deleted are removed from both the
            // database and the staging table before any insert or update reads the staging rows.
            DeleteObsoleteItems( tempTableNameRevisions, locationName );
            ImportCore(tempTableNameRevisions, locationName );
            UpdateFileSize( renditionStreamOnly );
        }

        /// <summary>
        /// Copies each staged stream item's FileSize onto DocumentRevision.FileSize, keyed by
        /// RevisionID. Only one content type is used, chosen by renditionStreamOnly.
        /// </summary>
        private void UpdateFileSize( bool renditionStreamOnly )
        {
            // Rows are collected first and the updates are issued only after the reader has
            // finished, so no UPDATE runs while the reader is still open.
            var contentItems = new List<object[]>();
            // For example, renditionStreamOnly = true selects only Rendition rows, so a revision's
            // size comes from its rendition stream rather than from its main file.
            var contentType = renditionStreamOnly ? ContentType.Rendition : ContentType.Main;
            // If several staged rows share one RevisionID, each produces its own UPDATE, and the
            // row read last determines the stored size.
            ExecuteReader("SELECT " +
                          $" RevisionID AS ID," +
                          $"FileSize AS FileSize " +
                           $"FROM {TempTableName} " +
                          $"WHERE {DocumentRevisionContentTable.ColumnName.ContentType}={(int)contentType}" +
                        $" AND {DocumentRevisionContentTable.ColumnName.ContentDataType}={(int)ContentDataType.Stream}", reader => {
                var cells = new object[2];
                // GetValues fills both slots, ID and FileSize in that order; a database null
                // arrives as DBNull and is passed on unchanged as the parameter value.
                reader.GetValues( cells );
                contentItems.Add( cells );
            } );

            // The two parameters are created once and reused for every row. Their initial 0 is
            // overwritten before each execution.
            var paramIdentifier = BCParameter.Create(Dao, "pRevisioID", 0);
            var paramFileSize = BCParameter.Create(Dao, "pFileSize", 0);
            foreach ( var cells in contentItems )
            {
                paramIdentifier.Value = cells[0];
                paramFileSize.Value = cells[1];
                Execute( $"UPDATE DocumentRevision" +
                           $" SET " +
                         $" FileSize={paramFileSize.Name}" +
                         $" WHERE ID={paramIdentifier.Name}", paramIdentifier, paramFileSize );
            }
        }

        public void Step1(string tempTableNameRevisions, string locationName)
        {
			// First pass: staging rows whose AmRevisionId equals a GlobalID in
			// ImportDocumentRevision receive that revision's ID in RevisionID. Rows with no match
			// keep a null RevisionID and match nothing in the later revision-keyed merges.
			Execute(new BCMergeCommandBuilder(Dao, ContentTempTable.TableName, "ImportDocumentRevision")
			{
				On = $"target.{ColumnName.AmRevisionId} = source.GlobalID",
				WhenMatched = $"UPDATE SET target.{ColumnName.RevisionId}=source.ID" //IDを保存しておく
			} );

			// Lists the content items that already exist in the database for the revisions in
			// tempTableNameRevisions, reached through the link table. It is reused by the next two
			// merges.
			var source = $"SELECT " +
				$" LNK.DocumentRevisionID AS {ColumnName.RevisionId}, " +
				$"DRC.ID AS {ColumnName.ContentId}," +
				$"DRC.{DocumentRevisionContentTable.ColumnName.ContentType} AS {ColumnName.ContentType}," +
				$"DRC.{DocumentRevisionContentTable.ColumnName.Filename} AS {ColumnName.Filename} " +
                     $"FROM " +
                         $"{tempTableNameRevisions} REV " +
                        $"INNER JOIN LnkDocumentRevisionContent LNK ON LNK.DocumentRevisionID=REV.RevisionID " +
                        $"INNER JOIN DocumentRevisionContent DRC ON DRC.ID=LNK.DocumentRevisionContentID";
			// Matching is by RevisionID. A staged row takes an existing ContentID and is marked
			// not new only when its content type and filename match and its ContentDataType is 0.
			// Other rows of the same revision are left unchanged.
			Execute( new BCMergeCommandBuilder( Dao, ContentTempTable.TableName, null )
			{
				Source = source,
                OnColumns = new[]{  DocumentRevisionContentTable.ColumnName.RevisionId},
                WhenMatchedCondition = $"target.{ColumnName.ContentType} = source.{ColumnName.ContentType} AND target.{ColumnName.Filename} = source.{ColumnName.Filename} AND target.{ColumnName.ContentDataType} = 0",
                WhenMatched = $"UPDATE SET {ColumnName.ContentId}=source.{ColumnName.ContentId}, {ColumnName.IsNewItem}=0"
			} );

            // Runs over all rows, not only new ones, so that data rows of a revision pick up the
            // ContentID just resolved for its stream row of the same content type.
            UpdateContentItemIdForContentDataItems( false );

            // Any existing content with no staged row of the same revision, type and filename is
            // appended as a row with data type 0 and IsDeletedItem = 1. DeleteObsoleteItems later
            // removes exactly these rows.
            Execute( new BCMergeCommandBuilder( Dao, ContentTempTable.TableName, null )
			{
				Source = source,
				On = $"target.{ColumnName.RevisionId}=source.{ColumnName.RevisionId} " + 
                        $" AND target.{ColumnName.ContentType}=source.{ColumnName.ContentType} " + 
                        $" AND target.{ColumnName.Filename}=source.{ColumnName.Filename} ",
				WhenNotMatched = $"INSERT ({ColumnName.RevisionId},{ColumnName.ContentId},{ColumnName.ContentType},{ColumnName.ContentDataType},{ColumnName.IsDeletedItem}) " +
					$"VALUES (source.{ColumnName.RevisionId},source.{ColumnName.ContentId},source.{ColumnName.ContentType},0,1)"
			} );

			// Like the previous source, but extended to each content's data rows. It carries the
			// data type (whose column name comes from the Dao) and the stream path.
			var source2 = $"SELECT " +
                $" DT.DocumentRevisionContentID AS {ColumnName.ContentId}," +
                $" LNK.DocumentRevisionID AS {ColumnName.RevisionId}," +
                $" DT.ID AS {ColumnName.ContentDataId}," +
                $" DRC.{DocumentRevisionContentTable.ColumnName.ContentType} AS {ColumnName.ContentType}," +
                $" DT.{Dao.DocumentRevisionContentDataTypeColumnName} AS {ColumnName.ContentDataType}, " +
				$"DT.StreamPath AS {ColumnName.StreamPath} FROM " +
                     $"{tempTableNameRevisions} REV " +
                        $"INNER JOIN LnkDocumentRevisionContent LNK ON LNK.DocumentRevisionID=REV.RevisionID " +
                        $"INNER JOIN DocumentRevisionContent DRC ON DRC.ID=LNK.DocumentRevisionContentID " +
                        $"INNER JOIN DocumentRevisionContentData DT ON DT.DocumentRevisionContentID=DRC.ID";

			// A staged row is tied to an existing data row only when its ContentID matches and
			// both data types are equal and greater than 0. Stream-level rows with type 0 are
			// never matched here.
			Execute( new BCMergeCommandBuilder( Dao, ContentTempTable.TableName, null )
			{
                Source = source2,
				On = $"target.{ColumnName.ContentId} = source.{ColumnName.ContentId}",
				WhenMatchedCondition = $"target.{ColumnName.ContentDataType} = source.{ColumnName.ContentDataType} AND target.{ColumnName.ContentDataType} > 0",
				WhenMatched = $"UPDATE SET {ColumnName.ContentDataId}=source.{ColumnName.ContentDataId}, {ColumnName.IsNewItem}=0"
			} );

			// Existing data rows whose ID appears in no staged ContentDataID are added as deleted
			// items. Their real data type and ids are copied so that the delete step can find them
			// by ID.
			Execute( new BCMergeCommandBuilder( Dao, ContentTempTable.TableName, null )
			{
                Source = source2,
				OnColumns = new[] { ColumnName.ContentDataId },
				WhenNotMatched = $"INSERT ({ColumnName.RevisionId},{ColumnName.ContentId},{ColumnName.ContentDataId},{ColumnName.ContentType},{ColumnName.ContentDataType},{ColumnName.IsDeletedItem}) " +
					$"VALUES (source.{ColumnName.RevisionId},source.{ColumnName.ContentId},source.{ColumnName.ContentDataId},source.{ColumnName.ContentType},source.{ColumnName.ContentDataType},1)"
			} );
            //Next IsNewItem 
			Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.IsNewItem}=0 " +
				$" WHERE {ColumnName.ContentId} IS NOT NULL AND {ColumnName.ContentDataType} = {(int)ContentDataType.Stream}" );

			// Together with the update just before it and the two after it, this rebuilds
			// IsNewItem from scratch. Stream rows are judged by ContentID and all other rows by
			// ContentDataID: a row with an id is existing (0), and a row without one is new (1).
			Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.IsNewItem}=0 " +
				$" WHERE {ColumnName.ContentDataId} IS NOT NULL AND {ColumnName.ContentDataType} <> {(int)ContentDataType.Stream} " ); 

			// For example, a staged stream row whose filename matched no existing content still
			// has a null ContentID here, so it becomes new and ImportNewItems must create it.
			Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.IsNewItem}=1 " +
				$" WHERE {ColumnName.ContentId} IS NULL AND {ColumnName.ContentDataType} = {(int)ContentDataType.Stream}" );

			Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.IsNewItem}=1 " +
				$" WHERE {ColumnName.ContentDataId} IS NULL AND {ColumnName.ContentDataType} <> {(int)ContentDataType.Stream}" );
		}

		/// <summary>
		/// Reads stream rows that have a ContentID and copies that id to every staging row with the
		/// same revision and content type, so that data rows inherit their parent content's id.
		/// When newItemsOnly is true, only stream rows flagged new are used as the source.
		/// </summary>
		private void UpdateContentItemIdForContentDataItems( bool newItemsOnly )
		{
			// Each entry holds the revision id, content type, content id and filename, in that
			// order.
			var contentIds = new List<Tuple<int, int,int,string>>();
			// The WHERE clause guarantees a non-null ContentID, which GetInt32 on the third column
			// requires.
			Dao.ExecuteReader( "SELECT RevisionID,ContentType,ContentID,Filename FROM " + ContentTempTable.TableName +
				$" WHERE {ColumnName.ContentId} IS NOT NULL " + $" AND {ColumnName.ContentDataType}={(int)ContentDataType.Stream} " + 
                ( newItemsOnly ? $" AND {ColumnName.IsNewItem}=1" : "" ), reader =>
			{
				var revisionId = reader.GetInt32( 0 );
                var contentType = reader.GetInt32( 1 );
                var contentId = reader.GetInt32( 2 );
				// A null filename is read as an empty string, so the tuple always carries a string
				// value for the filename parameter.
				var filename = reader.IsDBNull( 3 ) ? string.Empty : reader.GetString( 3 );
				contentIds.Add( new Tuple<int, int,int,string>( revisionId, contentType, contentId, filename ) );
			} );

			// One UPDATE is issued per collected stream row. If two stream rows share a revision
			// and type outside the Markup case, the row processed last sets the id for that group.
			contentIds.ForEach( item =>
			{
				var parameter = BCParameter.Create( Dao, "revisionId", item.Item1 );
				var param2 = BCParameter.Create( Dao, "contentType", item.Item2 );
				var param3 = BCParameter.Create( Dao, "contentId", item.Item3 );
				// When the content type equals ContentType.Markup, the filename must match as
				// well, so that several items of that type under one revision each keep their own
				// id.
				bool isRendition = item.Item2 == (int)ContentType.Markup;
				var paramFilen = BCParameter.Create( Dao, "filen", item.Item4 );
                // Example: revision 10, type Main, content 55 sets ContentID = 55 on every staging
                // row with RevisionID 10 and type Main, hotspot and markup data rows included.
                if( isRendition )
				{
					Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.ContentId}={param3}" +
					$" WHERE {ColumnName.RevisionId}={parameter} AND {ColumnName.ContentType}={param2}" +
                    $" AND {ColumnName.Filename}={paramFilen}", param3, param2, parameter, paramFilen );
				}
				else 
				{
					Execute( $"UPDATE {ContentTempTable.TableName} SET {ColumnName.ContentId}={param3}" +
					$" WHERE {ColumnName.RevisionId}={parameter} AND {ColumnName.ContentType}={param2}" , param3, param2, parameter );
				}
			} );
		}

		/// <summary>
		/// Removes from the database every item that Step1 flagged with IsDeletedItem = 1. Rows
		/// that point to a content item are deleted before the item itself, and the flagged rows
		/// are then removed from the staging table.
		/// </summary>
		public void DeleteObsoleteItems(string tempTableNameRevisions, string locationName)
		{
			// Link rows go first; only stream-level deleted rows (whole content items) qualify,
			// matched on DocumentRevisionContentID.
			var deleteLnkContentCommand = new BCDeleteWhereExistsCommandBuilder( Dao, "LnkDocumentRevisionContent" );
            // DeleteTableAlias is the alias the builder gives the table being deleted from, so the
            // subquery can correlate each of its rows with the staging table.
            deleteLnkContentCommand.WhereExistsQuery = "SELECT * FROM " + ContentTempTable.TableName +
				" T WHERE T.ContentID=" + deleteLnkContentCommand.DeleteTableAlias + ".DocumentRevisionContentID " +
					$" AND T.{ColumnName.ContentDataType}={(int)ContentDataType.Stream} " +
					" AND T.IsDeletedItem=1";
			Execute( deleteLnkContentCommand );

			var deleteContentDataCommand = new BCDeleteWhereExistsCommandBuilder( Dao, "DocumentRevisionContentData" );
			// A data row is removed either because its whole content item is deleted (a
			// stream-level deleted row with that ContentID) or because the data row itself was
			// flagged deleted, matched on its own ID.
			deleteContentDataCommand.WhereExistsQuery = "SELECT * FROM " + ContentTempTable.TableName +
				" T WHERE T.ContentID=" + deleteContentDataCommand.DeleteTableAlias + ".DocumentRevisionContentID " +
					$" AND (T.{ColumnName.ContentDataType}={(int)ContentDataType.Stream} OR T.{ColumnName.ContentDataId}={deleteContentDataCommand.DeleteTableAlias}.ID ) " +
					" AND T.IsDeletedItem=1";
			Execute( deleteContentDataCommand );

			var deleteDocRevContIndexCommand = new BCDeleteWhereExistsCommandBuilder( Dao, "DocumentRevisionContentIndex");
			// Index rows are removed only for whole deleted content items, matched like the link
			// rows.
			deleteDocRevContIndexCommand.WhereExistsQuery = "SELECT * FROM " + ContentTempTable.TableName +
				" T WHERE T.ContentID=" + deleteDocRevContIndexCommand.DeleteTableAlias + ".DocumentRevisionContentID " +
					$" AND T.{ColumnName.ContentDataType}={(int)ContentDataType.Stream} " +
					" AND T.IsDeletedItem=1";
			Execute( deleteDocRevContIndexCommand );

			var deleteContentCommand = new BCDeleteWhereExistsCommandBuilder( Dao, "DocumentRevisionContent" );
			// The content row itself goes last and is matched on its own ID, after the link, data
			// and index rows that refer to it have been removed.
			deleteContentCommand.WhereExistsQuery = "SELECT * FROM " + ContentTempTable.TableName +
				" T WHERE T.ContentID=" + deleteContentCommand.DeleteTableAlias + ".ID " +
					$" AND T.{ColumnName.ContentDataType}={(int)ContentDataType.Stream} " +
					" AND T.IsDeletedItem=1";
			Execute( deleteContentCommand );

			// After this, the staging table holds only incoming items, which is what ImportCore
			// assumes.
			Execute( $"DELETE FROM {ContentTempTable.TableName} WHERE {ColumnName.IsDeletedItem}=1" );
		}

		/// <summary>
		/// Applies the staged items. It updates existing content and data rows, creates new content
		/// through ImportNewItems, resolves content ids for new data rows, inserts those data rows
		/// and then recomputes the HasRendition, HasHotspots and HasRedlines flags for each
		/// revision in tempTableNameRevisions.
		/// </summary>
		public void ImportCore(string tempTableNameRevisions, string locationName)
		{
			// One LOCNAME parameter serves every statement that writes LocationName, and it must
			// be passed along with each of them.
			var paramLocation = BCParameter.Create( Dao, "LOCNAME", locationName );
			var docRevContIndexDeleteCommand = new BCDeleteWhereExistsCommandBuilder( Dao, "DocumentRevisionContentIndex" );
			// Clears index rows for every staged ContentID, whether the item is new or existing.
			docRevContIndexDeleteCommand.WhereExistsQuery = "SELECT * FROM " + ContentTempTable.TableName +
				" T WHERE T.ContentID=" + docRevContIndexDeleteCommand.DeleteTableAlias + ".DocumentRevisionContentID ";
			Execute( docRevContIndexDeleteCommand );

            // Updates existing stream-level items in place. The size goes into the column named by
            // the derived class's SizeColumnName; dates, user, filename, stream path and location
            // are overwritten as well.
            Execute(new BCMergeCommandBuilder( Dao, "DocumentRevisionContent",ContentTempTable.TableName )
			{
				Source = "SELECT " +
                $" {DocumentRevisionContentTable.ColumnName.FileSize}," +
                $" {DocumentRevisionContentTable.ColumnName.ModificationDate}, {DocumentRevisionContentTable.ColumnName.ModifiedByUserId}, " +
						$" {DocumentRevisionContentTable.ColumnName.Filename},{DocumentRevisionContentTable.ColumnName.StreamPath},{DocumentRevisionContentTable.ColumnName.ContentId} " +
						$" FROM {ContentTempTable.TableName} WHERE {ColumnName.IsNewItem}=0 " +
					$" AND {ColumnName.ContentDataType} = {(int)ContentDataType.Stream}",
                On = $"target.ID = source.{DocumentRevisionContentTable.ColumnName.ContentId}",
                WhenMatched = $"UPDATE SET  {SizeColumnName}=source.FileSize, MODIFICATIONDATE=source.{DocumentRevisionContentTable.ColumnName.ModificationDate}, MODIFIEDBYUSERID=source.{DocumentRevisionContentTable.ColumnName.ModifiedByUserId}, {DocumentRevisionContentTable.ColumnName.Filename}=source.{DocumentRevisionContentTable.ColumnName.Filename}, {DocumentRevisionContentTable.ColumnName.StreamPath} = source.{DocumentRevisionContentTable.ColumnName.StreamPath}, LocationName={paramLocation}"
            }, paramLocation );

            // Existing data rows get new modification info, location and stream path; their size
            // is not written here, even though FileSize is selected.
            Execute(new BCMergeCommandBuilder( Dao, "DocumentRevisionContentData", ContentTempTable.TableName )
			{
				Source = "SELECT " + DocumentRevisionContentTable.ColumnName.ContentDataId + "," + DocumentRevisionContentTable.ColumnName.FileSize + "," +
					DocumentRevisionContentTable.ColumnName.StreamPath + "," +
					$" {DocumentRevisionContentTable.ColumnName.ModificationDate},{DocumentRevisionContentTable.ColumnName.ModifiedByUserId} " +
					$" FROM {ContentTempTable.TableName} WHERE {ColumnName.IsNewItem}=0 " +
					$" AND {ColumnName.ContentDataType} <> {(int)ContentDataType.Stream}",
				On = $"target.ID = source.{DocumentRevisionContentTable.ColumnName.ContentDataId}",
                WhenMatched = $"UPDATE SET MODIFICATIONDATE=source.{DocumentRevisionContentTable.ColumnName.ModificationDate}, MODIFIEDBYUSERID=source.{DocumentRevisionContentTable.ColumnName.ModifiedByUserId}," +
					$" LocationName={paramLocation}, {DocumentRevisionContentTable.ColumnName.StreamPath} = source.{DocumentRevisionContentTable.ColumnName.StreamPath}"
			}, paramLocation);

			//新規コンテンツ登録 （DocumentRevisionContent）
            ImportNewItems( paramLocation );

            //Content IDの設定
            UpdateContentItemIdForContentDataItems( true );

			// Counts staged rows that still have no content id after ImportNewItems and the id
			// propagation for new rows.
			var rowCount = Convert.ToInt32( Dao.ExecuteScalar( $"SELECT COUNT(*) FROM  {ContentTempTable.TableName} WHERE {ColumnName.ContentId} IS NULL" ) );
			// Only FileData rows without a ContentID are dropped; rows of any other data type stay
			// and are counted again.
			if( rowCount > 0 ) 
			{
				//コンテンツデータとして登録していてコンテンツも変更されている場合は、コンテンツが見つからない
				Dao.Execute( $"DELETE FROM {ContentTempTable.TableName} WHERE {ColumnName.ContentId} IS NULL AND {ColumnName.ContentDataType} = {(int)ContentDataType.FileData}" );
				rowCount = Convert.ToInt32( Dao.ExecuteScalar( $"SELECT COUNT(*) FROM  {ContentTempTable.TableName} WHERE {ColumnName.ContentId} IS NULL" ) );
			}

            // Any row still lacking a ContentID stops the import with an exception before new data
            // rows are inserted.
            if ( rowCount > 0 ) { 
                throw new Exception( "Failed to determine contentID for content data item" );
			}

			// Inserts the new non-stream data rows. New rows have a null ContentDataID, and a
			// comparison with null is never true, so every selected row falls into the not-matched
			// branch and is inserted.
			var dataMergeCommandData = new BCMergeCommandBuilder( Dao, "DocumentRevisionContentData", null );
			dataMergeCommandData.Source = "SELECT " + ColumnName.ContentId + "," + ColumnName.ContentDataId + "," +
				$"{ColumnName.ContentDataType},{ColumnName.IsNewItem},{ColumnName.StreamPath}," +
                $" {DocumentRevisionContentTable.ColumnName.CreationDate},{DocumentRevisionContentTable.ColumnName.CreatedByUserId}," +
                $" {DocumentRevisionContentTable.ColumnName.ModificationDate},{DocumentRevisionContentTable.ColumnName.ModifiedByUserId} " +
				$" FROM {ContentTempTable.TableName} " +
				$" WHERE {ColumnName.ContentDataType}<>{(int)ContentDataType.Stream}" +
				" AND IsNewItem=1";
			dataMergeCommandData.On = $"target.ID = source.{ColumnName.ContentDataId}";
			// The content column is set to the Dao's empty blob value, and both it and the data
			// type column get provider-specific names from the Dao.
			dataMergeCommandData.WhenNotMatched = "INSERT (DocumentRevisionContentID, " + Dao.DocumentRevisionContentDataTypeColumnName + 
				",StreamPath, " + DocumentRevisionContentTable.ColumnName.CreationDate + ",CreatedByUserId" +
				", " + DocumentRevisionContentTable.ColumnName.ModificationDate + ",ModifiedByUserId,LocationName," + Dao.ContentDataColumnName + ") " +
				"VALUES ( source." + ColumnName.ContentId + ", source." + ColumnName.ContentDataType + 
                ", source." + ColumnName.StreamPath + ", source." + DocumentRevisionContentTable.ColumnName.CreationDate + ", source." + DocumentRevisionContentTable.ColumnName.CreatedByUserId + 
                ", source." + DocumentRevisionContentTable.ColumnName.ModificationDate + ", source." + DocumentRevisionContentTable.ColumnName.ModifiedByUserId + 
                ", "+paramLocation+", " + Dao.EmptyBlobValue + ")";
			// paramLocation is supplied because the INSERT values reference it.
			Execute( dataMergeCommandData,paramLocation);

			//モデル添付：HasRenditionの更新
			Execute( new BCMergeCommandBuilder( Dao, "DocumentRevision", null )
			{
				Source = "SELECT DR." + ColumnName.RevisionId + " AS " + ColumnName.RevisionId +
					" ,COUNT(CASE WHEN CNT."+DocumentRevisionContentTable.ColumnName.ContentType+"="+(int)ContentType.Rendition+" THEN 1 END)" +
					" AS HasRendition" + 
					" FROM " + tempTableNameRevisions + " DR " +
                            $" LEFT OUTER JOIN LnkDocumentRevisionContent LNK ON LNK.DocumentRevisionID=DR.{ColumnName.RevisionId}" +
                            $" LEFT OUTER JOIN DocumentRevisionContent CNT ON CNT.ID=LNK.DocumentRevisionContentID" +
                        $" GROUP BY DR.{ColumnName.RevisionId}",
				On = $"target.ID = source.{ColumnName.RevisionId}",
                WhenMatched = $"UPDATE SET HasRendition=(CASE WHEN source.HasRendition > 0 THEN 1 ELSE 0 END)"
			} );
	
			// Like the HasRendition merge before it, this groups by revision over LEFT joins, so a
			// revision with no content still gets a row with a count of 0. For example, a Main
			// content with 2 Hotspot data rows gives a count of 2, and HasHotspots is set to 1.
			Execute( new BCMergeCommandBuilder( Dao, "DocumentRevision", null )
			{
				Source = "SELECT DR." + ColumnName.RevisionId + " AS " + ColumnName.RevisionId +
					" ,COUNT(CASE WHEN CNT." + DocumentRevisionContentTable.ColumnName.ContentType + "=" + (int)ContentType.Main + " AND D." + Dao.DocumentRevisionContentDataTypeColumnName + " = " + (int)ContentDataType.Hotspot + " THEN 1 END)" +
					" AS HasHotspots" +
					" FROM " + tempTableNameRevisions + " DR " +
					$" LEFT OUTER JOIN LnkDocumentRevisionContent LNK ON LNK.DocumentRevisionID=DR.{ColumnName.RevisionId}" +
							$" LEFT OUTER JOIN DocumentRevisionContent CNT ON CNT.ID=LNK.DocumentRevisionContentID" +
						$" LEFT OUTER JOIN DocumentRevisionContentData D ON D.DocumentRevisionContentID=LNK.DocumentRevisionContentID " +
						$" GROUP BY DR.{ColumnName.RevisionId}",
				On = $"target.ID = source.{ColumnName.RevisionId}",
				WhenMatched = $"UPDATE SET HasHotspots=(CASE WHEN source.HasHotspots > 0 THEN 1 ELSE 0 END)"
			} );

			// Counts Markup data rows of any content type; HasRedlines becomes 1 if there is at
			// least one and 0 otherwise.
			Execute( new BCMergeCommandBuilder( Dao, "DocumentRevision", null )
			{
				Source = "SELECT DR." + ColumnName.RevisionId + " AS " + ColumnName.RevisionId +
					" ,COUNT(CASE WHEN D." + Dao.DocumentRevisionContentDataTypeColumnName + " = " + (int)ContentDataType.Markup + " THEN 1 END)" +
					" AS HasRedlines" +
					" FROM " + tempTableNameRevisions + " DR " +
					$" LEFT OUTER JOIN LnkDocumentRevisionContent LNK ON LNK.DocumentRevisionID=DR.{ColumnName.RevisionId}" +
							$" LEFT OUTER JOIN DocumentRevisionContent CNT ON CNT.ID=LNK.DocumentRevisionContentID" +
						$" LEFT OUTER JOIN DocumentRevisionContentData D ON D.DocumentRevisionContentID=LNK.DocumentRevisionContentID " +
						$" GROUP BY DR.{ColumnName.RevisionId}",
				On = $"target.ID = source.{ColumnName.RevisionId}",
				WhenMatched = $"UPDATE SET HasRedlines=(CASE WHEN source.HasRedlines > 0 THEN 1 ELSE 0 END)"
			} );
		}

		#region ColumnName
		/// <summary>
		/// Contains the column names for the temporary content table.
		/// </summary>
		public static class ColumnName
		{
			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string AmRevisionId = "AmRevisionID";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string RevisionId = "RevisionID";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string Filename = "Filename";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string FileSize = "FileSize";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string StreamPath = "StreamPath";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string ContentType = "ContentType";
            
            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string ContentDataType = "ContentDataType";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string CreatedByUserId = "CreatedByUserID";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string CreationDate = "CreationDate";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string ModifiedByUserId = "ModifiedByUserID";

			/// <summary>
			/// Column name for the underlying column in the table.
			/// </summary>
			public const string ModificationDate = "ModificationDate";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string ContentId = "ContentID";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string ContentDataId = "ContentDataID";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string IsDeletedItem = "IsDeletedItem";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string IsNewItem = "IsNewItem";

            /// <summary>
            /// Column name for the underlying column in the table.
            /// </summary>
            public const string TempIdentifier = "TempIdentifier";
        }
		#endregion //ColumnName
	}
}
