/*
 * Sends hand-written T-SQL batches through the base class helpers to store import data in SQL
 * Server. Each method builds a fresh parameter set, binds named values and makes one ExecuteScalar
 * or ExecuteNonQuery call, except source registration, which chains several. It registers import
 * sources, each with a folder in the security tree, and links document and object-tag revisions by
 * references and relations, keeping those links pointed at the right time slice of each revision
 * history. When the other end of a link is not yet imported, the link is parked in an Ext table
 * keyed by global ID, and the matching ResolveExternal method turns parked rows into real links
 * once that item arrives.
 */
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Import;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Sql.Import
{
    /// <summary>
    /// SQL Server specialisation of DbImportDao. Every override here ends in Core and adds only the
    /// SQL text and parameter binding; executing commands and creating parameters is done by base
    /// class helpers.
    /// </summary>
    public sealed class SqlImportDao : DbImportDao
    {
        /// <summary>
        /// Holds no state of its own; every dependency is handed straight to the base constructor.
        /// </summary>
        public SqlImportDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator, IApplicationConfigurationDao configurationDao, IAreaDao areaDao, IDocumentDao documentDao, IObjectTagDao objectTagDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, areaDao, documentDao, objectTagDao) { }

        /// <summary>
        /// Links a source document revision, found by its import global ID, to the fitting revision
        /// of a target document, found by the document's global ID. The direction is chosen by
        /// isIncoming, and a reference that already exists in that direction is not added again.
        /// </summary>
        protected override void CreateDocDocReferenceCore(string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming, string name, string typeName)
        {
            var parameters = CreateDbParameters();
            // The batch resolves the reference type by name, then the source revision and its
            // EndDate. For an open source (EndDate NULL) the target is the latest revision;
            // otherwise it is the revision whose span covers the end, with StartDate before it and
            // EndDate at or after it. Example: the source ended at T, and target revisions run R1
            // from T-10 to T-5 and R2 from T-5 to T+3, so R2 is picked. If the target's open
            // latest revision started before T, EndDate >= T fails on NULL and the fallback query
            // picks it.
            string sql =
                " DECLARE @SrcRevID int; " +
                " DECLARE @SREndDate datetime;" +
                " DECLARE @TrdRevID int;" +
                " DECLARE @RefTypeID int;" +
                " Select @RefTypeID = ID From DocumentReferenceType WHERE Name = " + Util.Var("p1") + ";" +
                " SELECT @SrcRevID=dr.ID, @SREndDate = enddate FROM DocumentRevision dr, ImportDocumentRevision idr WHERE dr.ID=idr.ID AND idr.GlobalID = " + Util.Var("p3")
                + "; IF @SrcRevID is NOT NULL " +
                    " BEGIN " +
                    " IF @SREndDate is NULL " +
                    " \tSELECT @TrdRevID = dr.ID FROM DocumentRevision dr, Document d, ImportDocument idoc " +
                    " \tWHERE dr.IsLatestRevision = 1 AND d.ID=dr.DocumentID AND d.ID=idoc.ID AND idoc.GlobalID = " + Util.Var("p2") + ";" +
                    " ELSE " +
                    "\tSELECT @TrdRevID = dr.ID FROM DocumentRevision dr, Document d, ImportDocument idoc " +
                    " \tWHERE dr.StartDate<@SREndDate AND  dr.EndDate>=@SREndDate AND d.ID=dr.DocumentID AND d.ID=idoc.ID AND idoc.GlobalID = " + Util.Var("p2") + ";" +
                    " IF @TrdRevID is NULL " +
                    "\tSELECT @TrdRevID = dr.ID FROM DocumentRevision dr, Document d, ImportDocument idoc " +
                    " \tWHERE dr.StartDate<@SREndDate AND  dr.IsLatestRevision = 1 AND d.ID=dr.DocumentID AND d.ID=idoc.ID AND idoc.GlobalID = " + Util.Var("p2") + ";" +
                    " IF @TrdRevID is NOT NULL" +
                    " BEGIN" +
                    "  DECLARE @RefExists int; " +
                    " IF 0 = " + Util.Var("p4") +
                    "  SELECT  @RefExists = Count(ID) FROM DocumentReference where SourceID = @SrcRevID AND TargetID = @TrdRevID AND ReferenceTypeID = @RefTypeID " +
                    "  ELSE " +
                    "  SELECT  @RefExists = Count(ID) FROM DocumentReference where SourceID = @TrdRevID AND TargetID = @SrcRevID AND ReferenceTypeID = @RefTypeID " +
                    "  IF 0 = @RefExists" +
                    "  BEGIN" +
                    "  IF 0 = " + Util.Var("p4") +
                    "   BEGIN" +
                    " \tINSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) " +
                    " \tVALUES (@SrcRevID            ,@TrdRevID            , " + Util.Var("p5") + "            ,@RefTypeID);" +
                    "   SELECT  SCOPE_IDENTITY()" +
                    "   END" +
                    "\t   ELSE " +
                    "   BEGIN " +
                    "  INSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) " +
                    " \tVALUES (@TrdRevID            ,@SrcRevID            , " + Util.Var("p5") + "            ,@RefTypeID);" +
                    "   SELECT  SCOPE_IDENTITY()" +
                    "   END" +
                    "\t  END" +
                    "\t  ELSE " +
                    "  SELECT 0" +
                    "  END" +
                    " ELSE" +
                    "  SELECT -1" +
                    "  END" +
                    " ELSE" +
                    "  SELECT -2 ";
            // Parameters are matched to the SQL by name, so adding p3 before p2 does not matter;
            // p3 carries the source revision's global ID and p2 the target document's.
            parameters.AddWithValue("p1", typeName);
            parameters.AddWithValue("p3", globalSourceRevisionID.ToString());
            parameters.AddWithValue("p2", globalTargetDocumentID.ToString());
            // In the batch, false compares equal to 0 and gives source revision → target revision;
            // true stores the reference the other way round, as target → source.
            parameters.AddWithValue("p4", isIncoming);
            parameters.AddWithValue("p5", name);

            // The batch returns a new reference ID, 0 when the reference already exists, -1 when
            // no target revision matched and -2 when the source revision was not found. Only the
            // negative results throw, so a duplicate call returns quietly.
            if (Convert.ToInt32(ExecuteScalar(CommandType.Text, sql, parameters)) < 0)
            {
                throw new InvalidOperationException(DbImportDao.SourceOrTargetNotFoundErrorMessage);
            }
        }

        /// <summary>
        /// Delegates to GetCreateSourceID; the result is the numeric source ID as a string, or an
        /// empty string when no positive ID was obtained.
        /// </summary>
        protected override string RegisterImportSourceCore(string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details)
        {
            return GetCreateSourceID(sourceName, serverName, streamroot, webAccessRoot, webAccessID, details);
        }

        /// <summary>
        /// Finds or creates an ImportSource row by name, then overwrites its descriptive columns
        /// with the values given. A newly created source also gets a folder under the security area
        /// root, and that folder's ID is stored in the source's RootFolderID.
        /// </summary>
        private string GetCreateSourceID(string sourceName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details)
        {
            int sourceId = -1;
            var parameters = CreateDbParameters();
            string sql = "SELECT COUNT(*) FROM ImportSource WHERE Name=" + Util.Var("name");
            parameters.AddWithValue("name", sourceName);
            // A count of zero means no source has this name yet, so the create path runs; any
            // other count goes to the lookup in the else branch.
            if (Convert.ToInt32(ExecuteScalar(CommandType.Text, sql, parameters)) == 0)
            {
                parameters = CreateDbParameters();
                parameters.AddWithValue("name", sourceName);
                // Putting INSERT and SELECT SCOPE_IDENTITY() in one batch returns the identity
                // generated by this insert in the same scope, which becomes the new source ID.
                sql = string.Format("{0}  SELECT  SCOPE_IDENTITY();", string.Format("   INSERT INTO ImportSource (Name) VALUES ({0});", Util.Var("name")));
                sourceId = Convert.ToInt32(ExecuteScalar(CommandType.Text, sql, parameters));

                //Now create a folder for this import source
                int secRootId = AreaDao.GetSecurityAreaRootID();
                // Only the CreatedByUserID property is requested, because the new folder below
                // reads the root's creator through GetPropertyValueID.
                Area secRoot = AreaDao.GetAreaOrProjectByID(secRootId, new List<string>() { SystemProperty.CreatedByUserID.ToString() });

                parameters = CreateDbParameters();
                //Below, we are inserting the new folder under the root area of the security tree and in this case always under an area folder
                string nameParam = parameters.AddWithValue("name", sourceName).ParameterName;
                // The folder takes its creation date and creator from the security root rather
                // than the current time or caller, so it looks as if the root's owner created it.
                string cdParam = parameters.AddWithValue("cd", secRoot.CreationDate).ParameterName;
                string uidParam = parameters.AddWithValue("uid", secRoot.GetPropertyValueID(SystemProperty.CreatedByUserID)).ParameterName;
                // The parent folder ID and area ID are formatted straight into the SQL text, while
                // name, creator and date go in as bound parameters. The new folder sits directly
                // under the root folder of the security root area.
                sql = string.Format("INSERT INTO Folder (ParentID, Name, CreatedByUserID, CreationDate, AreaID) " +
                    " VALUES({0}, {1}, {2}, {3}, {4});", secRoot.RootFolderID, nameParam, uidParam, cdParam, secRootId) +
                    " SELECT  SCOPE_IDENTITY();";

                // Returns the identity of the new Folder row, which the following UPDATE converts
                // to int and stores on the import source.
                object oFolderId = ExecuteScalar(CommandType.Text, sql, parameters);

                // Links the folder to the source. Both IDs are formatted in as numbers, so the
                // parameters passed along are not referenced by this statement.
                ExecuteNonQuery(CommandType.Text, string.Format("UPDATE ImportSource SET RootFolderID={0} WHERE ID={1}", Convert.ToInt32(oFolderId), sourceId), parameters);
            }
            else
            {
                // The parameter set from the COUNT query still holds the name parameter, so this
                // lookup reuses it unchanged.
                sql = "SELECT ID FROM ImportSource WHERE Name=" + Util.Var("name");
                sourceId = Convert.ToInt32(ExecuteScalar(CommandType.Text, sql, parameters));
            }

            // The update runs on both paths, so re-registering an existing source replaces its
            // server, stream root, web access values and details with the latest arguments. A
            // non-positive ID skips the update and yields an empty string.
            if (sourceId > 0)
            {
                parameters = CreateDbParameters();
                StringBuilder sb = new StringBuilder();
                // The format argument here is unused; only the SET keyword is appended, and the id
                // placeholder is added by the WHERE clause at the end.
                sb.AppendFormat("UPDATE ImportSource SET ", Util.Var("id"));
                sb.AppendFormat(" Name={0},", Util.Var("name"));
                sb.AppendFormat(" Server={0},", Util.Var("server"));
                sb.AppendFormat(" StreamRoot={0},", Util.Var("root"));
                sb.AppendFormat(" WebAccessRoot={0},", Util.Var("webroot"));
                sb.AppendFormat(" WebAccessID={0},", Util.Var("webid"));
                sb.AppendFormat(" Details={0}", Util.Var("details"));
                sb.AppendFormat(" WHERE ID={0}", Util.Var("id"));

                parameters.AddWithValue("id", sourceId);
                parameters.AddWithValue("name", sourceName);
                parameters.AddWithValue("server", serverName);
                parameters.AddWithValue("root", streamroot);
                parameters.AddWithValue("webroot", webAccessRoot);
                parameters.AddWithValue("webid", webAccessID);
                parameters.AddWithValue("details", details);
                ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
                return sourceId.ToString();
            }
            return string.Empty;
        }

        protected override void DocumentRevisionAfterUpdateCore(string revisionID)
        {
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            // Runs the OnDocumentRevisionUpdate stored procedure for the revision; what it changes
            // is defined in the database, not in this class.
            ExecuteNonQuery(CommandType.Text, "EXEC OnDocumentRevisionUpdate @revisionID", parameters);
        }

        protected override void ObjectTagRevisionAfterUpdateCore(string revisionID)
        {
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            // Object-tag counterpart of the document hook: runs OnObjectTagRevisionUpdate for the
            // given tag revision.
            ExecuteNonQuery(CommandType.Text, "EXEC OnObjectTagRevisionUpdate @revisionID", parameters);
        }

        protected override List<DbImportSource> GetAllImportSourcesCore()
        {
            // The column order in this SELECT fixes the ordinals 0 to 6 used by the row mapper
            // below, so changing either one means changing both.
            string query = "SELECT ID, [NAME], [SERVER], [STREAMROOT], [DETAILS],[WebAccessID],[WebAccessRoot]  FROM [IMPORTSOURCE]";
            return QueryWithRowMapperDelegate(CommandType.Text, query,
                    (reader, rowNum) => new DbImportSource
                    {
                        ID = Util.GetIDAsString(reader, 0),
                        Name = Util.GetString(reader, 1, ""),
                        Server = Util.GetString(reader, 2, ""),
                        StreamRootPath = Util.GetString(reader, 3, ""),
                        Details = Util.GetString(reader, 4, ""),
                        WebAccessID = Util.GetString(reader, 5, ""),
                        WebAccessRoot = Util.GetString(reader, 6, "")
                    }).ToList();
        }

        /// <summary>
        /// Runs when a document revision is imported and finishes references that were parked in
        /// DocumentReferenceExt under this document's global ID. Direction 2 rows become parked
        /// revision → new revision, Direction 1 rows become new revision → parked revision, and
        /// each group is deleted after it is copied. If the revision's document has no
        /// ImportDocument global ID, the NOT NULL guards skip everything.
        /// </summary>
        protected override void ResolveExternalReferencesForNewDocumentCore(string revisionID)
        {
            // Get the source table for all unresolved references
            string sql = " \r\n            --1\r\n            DECLARE @globalID AS [nvarchar](50); \r\n            SELECT @globalID=GlobalID FROM DocumentRevision \r\n                JOIN ImportDocument ON ImportDocument.ID=DocumentRevision.DocumentID \r\n                WHERE DocumentRevision.ID = @revisionID;\r\n            --2\r\n\t\t\tIF (EXISTS(select * FROM DocumentReferenceExt WHERE Direction=2 AND GlobalID=@globalID AND NOT @globalID IS NULL))\r\n\t\t\tBEGIN\r\n            INSERT INTO DocumentReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) \r\n                (select DER.RevisionID, @revisionID, DER.Name, DER.ReferenceTypeID FROM DocumentReferenceExt AS DER\r\n                    WHERE DER.Direction=2 AND DER.GlobalID=@globalID);  \r\n\t\t\t--4                              \r\n\t            DELETE FROM DocumentReferenceExt WHERE Direction=2 AND GlobalID=@globalID;\r\n            END\r\n\t\t\t--3\r\n\t\t\tIF (EXISTS(select * FROM DocumentReferenceExt WHERE Direction=1 AND GlobalID=@globalID AND NOT @globalID IS NULL))\r\n\t\t\tBEGIN\r\n            INSERT INTO DocumentReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) \r\n                (select @revisionID, DER.RevisionID, DER.Name, DER.ReferenceTypeID FROM DocumentReferenceExt AS DER\r\n                    WHERE DER.Direction=1 AND DER.GlobalID=@globalID);  \r\n\t\t\t--4                              \r\n\t            DELETE FROM DocumentReferenceExt WHERE Direction=1 AND GlobalID=@globalID;\r\n\t\t\tEND\t\t\t\t\r\n";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Repoints references when a new revision of a document arrives. It reads the new
        /// revision's StartDate T1 and DocumentID. Any reference from an older revision of the same
        /// document to a revision starting at or after T1 gets the new revision as its source, and
        /// the mirror update does the same for targets. Example: A1 references B2, and B2 started
        /// after A2's start, so importing A2 moves that reference's source from A1 to A2.
        /// </summary>
        protected override void ResolveReferencesForNewDocRevisionCore(string revisionID)
        {
            string sql = @"
                Declare @T1 as datetime;
                Declare @DocID as int;
                -- 1
                Select @T1=StartDate,@DocID=DocumentID from DocumentRevision where ID = @revisionID;
                -- 2
                UPDATE DocumentReference SET SourceID=@revisionID WHERE -- a
                    SourceID in (SELECT ID FROM DocumentRevision WHERE DocumentID=@DocID) -- b
                    AND TargetID IN (SELECT ID FROM DocumentRevision WHERE StartDate >= @T1); -- c
                -- 3
                UPDATE DocumentReference SET TargetID=@revisionID WHERE 
                    TargetID in (SELECT ID FROM DocumentRevision WHERE DocumentID=@DocID)
                    AND SourceID IN (SELECT ID FROM DocumentRevision WHERE StartDate >= @T1);
                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Removes every reference in either direction between the given revision and any revision
        /// that is still open (EndDate NULL); references to closed revisions are kept.
        /// </summary>
        protected override void DeleteReferencesToCurrentRevisionsForDocumentCore(string revisionID)
        {
            string sql = @"
                                DELETE FROM DocumentReference WHERE SourceID=@revisionID AND TargetID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL);
                                DELETE FROM DocumentReference WHERE TargetID=@revisionID AND SourceID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL)
                                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Records one reference from a document revision. A positive referencedDocumentID means
        /// the referenced document exists, so a real reference is inserted now. Otherwise the
        /// reference is parked in DocumentReferenceExt under referencedGlobalID until
        /// ResolveExternalReferencesForNewDocumentCore runs for that document.
        /// </summary>
        protected override void CreateReferencesForDocumentCore(string revisionID, int referencedDocumentID, string referencedGlobalID, int referenceTypeID, string name, ReferenceDirection direction)
        {
            var parameters = CreateDbParameters();
            string sql = string.Empty;
            if (referencedDocumentID > 0)
            {
                // Picks the referenced revision that matches this revision in time. If this
                // revision is closed at T1, the latest referenced revision that started at or
                // before T1 is used; if this revision is open, the referenced document's open
                // revision is used. Example: with this revision ending at T and referenced
                // revisions starting at T-8 and T-2, the one starting at T-2 is chosen.
                sql = @"
                DECLARE @T1 AS DATETIME; 
                DECLARE @referencedRevID AS INTEGER;  
                -- 3
                SELECT @T1=EndDate FROM DocumentRevision WHERE ID = @revisionID 
                IF @T1 IS NOT NULL 
                BEGIN -- 4
                SELECT TOP 1 @referencedRevID=ID from DocumentRevision where DocumentID=@referencedDocid AND StartDate <= @T1 order by StartDate desc; 
                END 
                ELSE 
                BEGIN -- 5
                SELECT TOP 1 @referencedRevID=ID from DocumentRevision where DocumentID=@referencedDocid AND EndDate IS NULL;
                END 
                -- 6
                IF @direction=1
                BEGIN
                INSERT INTO DocumentReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) VALUES (@referencedRevID,@revisionID,@name,@refTypeID);
                END
                ELSE
                BEGIN
                INSERT INTO DocumentReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) VALUES (@revisionID,@referencedRevID,@name,@refTypeID);
                END
                ";
                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("referencedDocid", referencedDocumentID);
                parameters.AddWithValue("RefTypeID", referenceTypeID);
                // Direction 1 stores the referenced revision as source and this revision as
                // target; any other value stores this revision as source. The resolver reads the
                // parked Direction values 1 and 2 with the same meaning.
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            else
            {
                // The NOT EXISTS check keeps one parked row per revision, global ID, reference
                // type and direction, so repeating the call adds no duplicate.
                sql = @"IF NOT EXISTS (SELECT * FROM DocumentReferenceExt WHERE RevisionID=@revisionID AND GlobalID=@globalID AND ReferenceTypeID=@refTypeID AND Direction=@direction)
                INSERT INTO DocumentReferenceExt (GlobalID,RevisionID,Name,ReferenceTypeID,Direction) Values (@globalID, @revisionID, @name, @RefTypeID, @direction) ";
                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("globalID", referencedGlobalID);
                parameters.AddWithValue("RefTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Object-tag version of ResolveExternalReferencesForNewDocumentCore. It reads the tag's
        /// global ID from ImportObjectTag and turns parked ObjectTagReferenceExt rows into
        /// ObjectTagReference rows. Direction 2 rows point into the new revision and Direction 1
        /// rows point out of it, and each group is deleted once copied.
        /// </summary>
        protected override void ResolveExternalReferencesForNewObjectTagCore(string revisionID)
        {
            string sql = @" 
                --1
                DECLARE @globalID AS [nvarchar](50); 
                SELECT @globalID=GlobalID FROM ObjectTagRevision 
                    JOIN ImportObjectTag ON ImportObjectTag.ID=ObjectTagRevision.ObjectTagID 
                    WHERE ObjectTagRevision.ID = @revisionID;
                --2
				IF (EXISTS(select * FROM ObjectTagReferenceExt WHERE Direction=2 AND GlobalID=@globalID AND NOT @globalID IS NULL))
				BEGIN
                 INSERT INTO ObjectTagReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) 
                    (select DER.RevisionID, @revisionID, DER.Name, DER.ReferenceTypeID FROM ObjectTagReferenceExt AS DER
                        WHERE DER.Direction=2 AND DER.GlobalID=@globalID);  
                 --4                              
                 DELETE FROM ObjectTagReferenceExt WHERE Direction=2 AND GlobalID=@globalID;
			    END
				IF (EXISTS(select * FROM ObjectTagReferenceExt WHERE Direction=1 AND GlobalID=@globalID AND NOT @globalID IS NULL))
				BEGIN
				 --3
                 INSERT INTO ObjectTagReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) 
                    (select @revisionID, DER.RevisionID, DER.Name, DER.ReferenceTypeID FROM ObjectTagReferenceExt AS DER
                        WHERE DER.Direction=1 AND DER.GlobalID=@globalID);  
                 --4                              
                 DELETE FROM ObjectTagReferenceExt WHERE Direction=1 AND GlobalID=@globalID;
			    END";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Object-tag version of ResolveReferencesForNewDocRevisionCore. References from or to
        /// older revisions of the same tag move to the new revision when the other end started at
        /// or after the new revision's StartDate.
        /// </summary>
        protected override void ResolveReferencesForNewTagRevisionCore(string revisionID)
        {
            string sql = @"
                                Declare @T1 as datetime;
                                Declare @TagID as int;
                                -- 1
                                Select @T1=StartDate,@TagID=ObjectTagID from ObjectTagRevision where ID = @revisionID;
                                -- 2
                                UPDATE ObjectTagReference SET SourceID=@revisionID WHERE -- a
                                   SourceID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=@TagID) -- b
                                   AND TargetID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= @T1); -- c
                                -- 3
                                UPDATE ObjectTagReference SET TargetID=@revisionID WHERE 
                                   TargetID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=@TagID)
                                   AND SourceID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= @T1);
                                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Object-tag version of the document delete: drops references in either direction between
        /// this tag revision and any tag revision whose EndDate is NULL.
        /// </summary>
        protected override void DeleteReferencesToCurrentRevisionsForObjectTagCore(string revisionID)
        {
            string sql = @"
                                DELETE FROM ObjectTagReference WHERE SourceID=@revisionID AND TargetID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL);
                                DELETE FROM ObjectTagReference WHERE TargetID=@revisionID AND SourceID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL)
                                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Object-tag version of CreateReferencesForDocumentCore, with the same time matching and
        /// direction rule. A non-positive referencedTagID parks the reference in
        /// ObjectTagReferenceExt under the referenced tag's global ID. Unlike the external parking
        /// path, the direct insert path does not check for an existing reference first.
        /// </summary>
        protected override void CreateReferencesForObjectTagCore(string revisionID, int referencedTagID, string referencedTagGlobalID, int referenceTypeID, string name, ReferenceDirection direction)
        {
            var parameters = CreateDbParameters();
            string sql = string.Empty;
            if (referencedTagID > 0)
            {
                sql = @"
                DECLARE @T1 AS DATETIME; 
                DECLARE @referencedRevID AS INTEGER;  
                -- 3
                SELECT @T1=EndDate FROM ObjectTagRevision WHERE ID = @revisionID 
                IF @T1 IS NOT NULL 
                BEGIN -- 4
                SELECT TOP 1 @referencedRevID=ID from ObjectTagRevision where ObjectTagID=@referencedTagID AND StartDate <= @T1 order by StartDate desc; 
                END 
                ELSE 
                BEGIN -- 5
                SELECT TOP 1 @referencedRevID=ID from ObjectTagRevision where ObjectTagID=@referencedTagID AND EndDate IS NULL;
                END 
                -- 6
                IF @direction=1
                BEGIN
                INSERT INTO ObjectTagReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) VALUES (@referencedRevID,@revisionID,@name,@refTypeID);
                END
                ELSE
                BEGIN
                INSERT INTO ObjectTagReference ([SourceID],[TargetID],[Name],[ReferenceTypeID]) VALUES (@revisionID,@referencedRevID,@name,@refTypeID);
                END ";
                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("referencedTagID", referencedTagID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            else
            {
                sql = @"IF NOT EXISTS (SELECT * FROM ObjectTagReferenceExt WHERE RevisionID=@revisionID AND GlobalID=@globalID AND ReferenceTypeID=@refTypeID AND Direction=@direction)
                    INSERT INTO ObjectTagReferenceExt (GlobalID,RevisionID,Name,ReferenceTypeID,Direction) Values (@globalID, @revisionID, @name, @RefTypeID, @direction)";
                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("globalID", referencedTagGlobalID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Runs when a document revision is imported. It turns relations parked in
        /// ObjectTagDocumentRelationExt by CreateRelationsForObjectTagCore, keyed by this
        /// document's global ID, into DocumentObjectTagRelation rows that pair each parked tag
        /// revision with the new document revision. The parked rows are then deleted.
        /// </summary>
        protected override void ResolveExternalRelationsForNewDocumentCore(string revisionID)
        {
            // Get the source table for all unresolved references
            string sql = @" 
				--1
				DECLARE @globalID AS [nvarchar](50); 
				SELECT @globalID=GlobalID FROM DocumentRevision 
					JOIN Importdocument ON ImportDocument.ID=DocumentRevision.documentID 
					WHERE documentRevision.ID = @revisionID;
				--2
				IF (EXISTS(select * FROM ObjectTagDocumentRelationExt WHERE GlobalID=@globalID AND NOT @globalID IS NULL))
				BEGIN
				 INSERT INTO DocumentObjectTagRelation (ObjectTagRevisionID,DocumentRevisionID) 
					(select DER.RevisionID, @revisionID FROM ObjectTagDocumentRelationExt AS DER
						WHERE DER.GlobalID=@globalID);  
				--3                              
				DELETE FROM ObjectTagDocumentRelationExt WHERE GlobalID=@globalID;
				END";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Moves relations from older revisions of the same document to the new revision when the
        /// related tag revision started at or after the new revision's StartDate. Only the document
        /// side is updated, because each relation row has one document column and one tag column.
        /// </summary>
        protected override void ResolveRelationsForNewDocRevisionCore(string revisionID)
        {

            string sql = @"
                Declare @T1 as datetime;
                Declare @DocID as int;
                -- 1
                Select @T1=StartDate,@DocID=DocumentID from DocumentRevision where ID = @revisionID;
                -- 2
                UPDATE DocumentObjectTagRelation SET DocumentRevisionID=@revisionID WHERE -- a
                    DocumentRevisionID in (SELECT ID FROM DocumentRevision WHERE DocumentID=@DocID) -- b
                    AND ObjectTagRevisionID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= @T1); -- c
                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);

        }

        /// <summary>
        /// Removes relations between this document revision and any object-tag revision that is
        /// still open (EndDate NULL).
        /// </summary>
        protected override void DeleteRelationsToCurrentRevisionsForDocumentCore(string revisionID)
        {
            string sql = @"
                                DELETE FROM DocumentObjectTagRelation WHERE DocumentRevisionID=@revisionID AND ObjectTagRevisionID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL);
                                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Relates a document revision to an object tag. A positive tagID picks the tag revision
        /// that matches in time, using the same rule as the reference methods, and inserts the pair
        /// only if that exact pair is absent. Otherwise the relation is parked in
        /// DocumentObjectTagRelationExt under the tag's global ID until
        /// ResolveExternalRelationsForNewObjectTagCore runs.
        /// </summary>
        protected override void CreateRelationsForDocumentCore(string docRevisionID, int tagID, string tagGlobalID)
        {
            var parameters = CreateDbParameters();
            string sql = string.Empty;
            if (tagID > 0)
            {
                sql = @"
                DECLARE @T1 AS DATETIME; 
                DECLARE @referencedRevID AS INTEGER;  
                DECLARE @exists as INTEGER;
                -- 3 
                SELECT @T1=EndDate FROM DocumentRevision WHERE ID = @docRevID 
                IF @T1 IS NOT NULL 
                BEGIN -- 4
                SELECT TOP 1 @referencedRevID=ID from ObjectTagRevision where ObjectTagID=@tagid AND StartDate <= @T1 order by StartDate desc; 
                END 
                ELSE 
                BEGIN -- 5
                SELECT TOP 1 @referencedRevID=ID from ObjectTagRevision where ObjectTagID=@tagid AND EndDate IS NULL;
                END 
                -- 6
                SELECT @exists = COUNT(*) from DocumentObjectTagRelation where DocumentRevisionID = @docRevID and ObjectTagRevisionID = @referencedRevID
                if @exists = 0
                BEGIN
                INSERT INTO DocumentObjectTagRelation (DocumentRevisionID, ObjectTagRevisionID) VALUES (@docRevID,@referencedRevID);
                END
                ";
                parameters.AddWithValue("docRevID", docRevisionID);
                parameters.AddWithValue("tagid", tagID);
            }
            else
            {
                // One parked row is kept per document revision and tag global ID, so repeated
                // imports do not stack duplicates.
                sql = @"
                    IF NOT EXISTS (SELECT * FROM DocumentObjectTagRelationExt WHERE RevisionID=@docRevID AND GlobalID=@globalID)
                    INSERT INTO DocumentObjectTagRelationExt (GlobalID,RevisionID) Values (@globalID, @docRevID) 
                ";
                parameters.AddWithValue("docRevID", docRevisionID);
                parameters.AddWithValue("globalID", tagGlobalID);
            }
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Counterpart of ResolveExternalRelationsForNewDocumentCore for tags. It looks up the new
        /// tag revision's global ID and consumes DocumentObjectTagRelationExt rows written by
        /// CreateRelationsForDocumentCore, relating each parked document revision to this tag
        /// revision and then deleting the parked rows.
        /// </summary>
        protected override void ResolveExternalRelationsForNewObjectTagCore(string revisionID)
        {
            // Get the source table for all unresolved references
            string sql = @" 
            --1
            DECLARE @globalID AS [nvarchar](50); 
            SELECT @globalID=GlobalID FROM ObjectTagRevision 
                JOIN ImportObjectTag ON ImportObjectTag.ID=ObjectTagRevision.ObjectTagID 
                WHERE ObjectTagRevision.ID = @revisionID;
            --2
			IF (EXISTS(select * FROM DocumentObjectTagRelationExt WHERE GlobalID=@globalID AND NOT @globalID IS NULL))
			BEGIN
              INSERT INTO DocumentObjectTagRelation (DocumentRevisionID,ObjectTagRevisionID) 
                (select DER.RevisionID, @revisionID FROM DocumentObjectTagRelationExt AS DER WHERE DER.GlobalID=@globalID);  
			  --3                              
              DELETE FROM DocumentObjectTagRelationExt WHERE GlobalID=@globalID;
			END";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Moves relations from older revisions of the same tag to the new tag revision when the
        /// related document revision started at or after the new revision's StartDate.
        /// </summary>
        protected override void ResolveRelationsForNewTagRevisionCore(string revisionID)
        {
            string sql = @"
                Declare @T1 as datetime;
                Declare @TagID as int;
                -- 1
                Select @T1=StartDate,@TagID=ObjectTagID from ObjectTagRevision where ID = @revisionID;
                -- 2
                UPDATE DocumentObjectTagRelation SET ObjectTagRevisionID=@revisionID WHERE -- a
                    ObjectTagRevisionID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=@TagID) -- b
                    AND DocumentRevisionID IN (SELECT ID FROM DocumentRevision WHERE StartDate >= @T1); -- c
                ";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Removes relations between this tag revision and any document revision that is still open
        /// (EndDate NULL).
        /// </summary>
        protected override void DeleteRelationsToCurrentRevisionsForObjectTagCore(string revisionID)
        {
            string sql = @"DELETE FROM DocumentObjectTagRelation WHERE ObjectTagRevisionID=@revisionID AND 
			DocumentRevisionID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL);";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Tag-side mirror of CreateRelationsForDocumentCore. A positive relatedDocumentID picks
        /// the document revision that matches in time and inserts the pair if it is absent.
        /// Otherwise the relation is parked in ObjectTagDocumentRelationExt under the document's
        /// global ID, which ResolveExternalRelationsForNewDocumentCore consumes later.
        /// </summary>
        protected override void CreateRelationsForObjectTagCore(string tagRevisionID, int relatedDocumentID, string docGlobalID)
        {
            var parameters = CreateDbParameters();
            string sql = string.Empty;
            if (relatedDocumentID > 0)
            {
                sql = @"
                DECLARE @T1 AS DATETIME; 
                DECLARE @referencedRevID AS INTEGER;
                DECLARE @exists as INTEGER;
                -- 3 
                SELECT @T1=EndDate FROM ObjectTagRevision WHERE ID = @revisionID 
                IF @T1 IS NOT NULL 
                BEGIN -- 4
                SELECT TOP 1 @referencedRevID=ID from DocumentRevision where DocumentID=@referencedDocID AND StartDate <= @T1 order by StartDate desc; 
                END 
                ELSE 
                BEGIN -- 5
                SELECT TOP 1 @referencedRevID=ID from DocumentRevision where DocumentID=@referencedDocID AND EndDate IS NULL;
                END 
                -- 6
                SELECT @exists = COUNT(*) from DocumentObjectTagRelation where ObjectTagRevisionID = @revisionID and DocumentRevisionID = @referencedRevID  
                if @exists = 0
                BEGIN
                INSERT INTO DocumentObjectTagRelation (ObjectTagRevisionID,DocumentRevisionID) VALUES (@revisionID,@referencedRevID);
                END
                ";
                parameters.AddWithValue("revisionID", tagRevisionID);
                parameters.AddWithValue("referencedDocID", relatedDocumentID);
            }
            else
            {
                sql = @"IF NOT EXISTS (SELECT * FROM ObjectTagDocumentRelationExt WHERE RevisionID=@revisionID AND GlobalID=@globalID)
                INSERT INTO ObjectTagDocumentRelationExt (GlobalID,RevisionID) Values (@globalID, @revisionID) ";
                parameters.AddWithValue("revisionID", tagRevisionID);
                parameters.AddWithValue("globalID", docGlobalID);
            }
            ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Tries to take update locks on ImportJob and reports whether that succeeded. With
        /// HOLDLOCK the locks last until the surrounding transaction ends, so they only hold other
        /// importers off while the caller keeps a transaction open.
        /// </summary>
        protected override bool GetRepositoryLockCore()
        {
            try
            {
                // A short timeout (5) makes a blocked lock attempt fail quickly instead of waiting
                // under the normal timeout. The timeout is reset on both the success and failure
                // paths.
                SetCommandTimeout(5);
                // The scalar result is discarded; only whether the statement completes matters, so
                // an empty ImportJob table still counts as having the lock.
                ExecuteScalar(CommandType.Text, "SELECT * FROM ImportJob WITH (UPDLOCK, HOLDLOCK)");
                ResetCommandTimeout();
                return true;
            }
            catch (Exception err)
            {
                // Any failure, such as a timeout while another session holds the lock, is logged
                // as a warning and reported as false instead of being rethrown.
                LogFacade.WriteWarning(err, LogCategory.ProfileAndPerformanceMonitor);
            }
            ResetCommandTimeout();
            return false;
        }
    }
}
