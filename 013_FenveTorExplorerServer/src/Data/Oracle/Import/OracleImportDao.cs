/*
 * Stores import data in Oracle: it registers import sources and links document and object-tag
 * revisions through references and relations. Each method builds one SQL statement or anonymous
 * PL/SQL block with named bind parameters and runs it through the base class. When the other end
 * of a link is known by numeric ID, the code picks that end's revision matching the source
 * revision's time span and inserts the link at once. When only a global ID is known, it parks a
 * row in an Ext table; the Resolve methods later turn parked rows into real links once that
 * document or tag arrives, then delete them. GetRepositoryLockCore takes a table lock on ImportJob
 * that a second session cannot take at the same time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.Import;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Oracle.Import
{
    /// <summary>
    /// Sealed Oracle variant of the import DAO that overrides the base class's Core hooks. It holds
    /// no state of its own; every call opens fresh parameters and runs through the inherited
    /// Execute helpers.
    /// </summary>
    public sealed class OracleImportDao : DbImportDao
    {
        #region Constructor

        /// <summary>
        /// Hands every dependency to the base class unchanged. AreaDao, used by GetCreateSourceID,
        /// comes from the areaDao passed here.
        /// </summary>
        public OracleImportDao(IDaoFacade facade, ILogger logger, Afx.Extensions.Caching.GarveTia.CacheProvider cacheProvider,
            OracleUtil dbUtil, OracleValidator validator, IApplicationConfigurationDao configurationDao,
            IAreaDao areaDao, IDocumentDao documentDao, IObjectTagDao objectTagDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, areaDao, documentDao, objectTagDao)
        {
        }

        #endregion

        #region Abstract Implementation Members

        /// <summary>
        /// Links an imported source revision to a target document given by global ID. The target
        /// revision is chosen by time, and a row is inserted only when the same source, target and
        /// reference type do not already exist. isIncoming picks which end is stored as SourceID.
        /// </summary>
        protected override void CreateDocDocReferenceCore(string globalSourceRevisionID, string globalTargetDocumentID, bool isIncoming, string name,
                                                             string typeName)
        {
            // One collection carries all five bind values into the single PL/SQL block below.
            DbParameterCollection parameters = CreateDbParameters();
            // The exclusive lock is held until the transaction ends, so a concurrent run cannot
            // slip a row in between the count and the insert. The block picks the target revision
            // in this order. If the source revision is the latest, it takes the target document's
            // latest revision. Otherwise it takes the target revision whose span holds the source
            // end date. Failing that, it takes the latest target revision started before that
            // date. Example: the source ended at 25 and target spans are 10–20 and 20–30, so the
            // 20–30 revision is chosen. If the target document is not imported, nothing is
            // written.
            string query = " DECLARE " +
                           "   SrcRevID int; " +
                           "   SREndDate timestamp; " +
                           "   TrdDocID int; " +
                           "   TrdRevID int;  " +
                           "    RefTypeID int;  " +
                           "    isfound int;   " +
                           "begin  " +
                           "	LOCK TABLE DocumentReference IN EXCLUSIVE MODE;" +
                           " Select id into RefTypeID From DocumentReferenceType WHERE UPPER(Name) = UPPER(:p1);  " +
                           " Select id into SrcRevID from importdocumentrevision where UPPER(globalid) = :p3;   " +
                           " Select count(*) into isfound from importdocument where UPPER(globalid) = :p2;   " +
                           " if isfound > 0 then   " +
                           "   begin    " +
                           "   Select id into TrdDocID from importdocument where UPPER(globalid) = :p2;   " +
                           "   select count(*) into isfound from documentrevision  where islatestrevision = 1 and id = SrcRevID;   " +
                           "   if isfound>0 then     " +
                           "     select dr.id into TrdRevID from documentrevision dr where documentid = TrdDocID and dr.islatestrevision = 1;   " +
                           "   else     " +
                           "     begin       " +
                           "       select enddate into SREndDate from documentrevision  where id = SrcRevID;       " +
                           "       select count(*) into isfound from documentrevision dr       " +
                           "                           where documentid = TrdDocID and dr.startdate<SREndDate and dr.enddate>= SREndDate;       " +
                           "       if isfound > 0 then           select id into TrdRevID from documentrevision  dr       " +
                           "                           where documentid = TrdDocID and dr.startdate<SREndDate and dr.enddate>= SREndDate;       " +
                           "       else         " +
                           "         begin           select count(*) into isfound from documentrevision dr        " +
                           "                          where documentid = TrdDocID and dr.startdate<SREndDate and dr.islatestrevision = 1;            " +
                           "           if isfound > 0 then               select id into TrdRevID from documentrevision dr       " +
                           "                          where documentid = TrdDocID and dr.startdate<SREndDate and dr.islatestrevision = 1;           " +
                           "           end if;         " +
                           "         end;               " +
                           "       end if;     " +
                           "     end;  " +
                           "   end if;   " +
                           "   if TrdRevID is not null then      " +
                           "      begin       " +
                           "       if 0=:p4 then          " +
                           "          begin           " +
                           "           select count(*) into isfound from documentreference where sourceid = SrcRevID and targetid = TrdRevID and referencetypeid = RefTypeID;   " +
                           "           if isfound=0 then            " +
                           "            insert into DocumentReference (SourceID,TargetID,Name,ReferenceTypeID)                    " +
                           "                    VALUES ( SrcRevID,TrdRevID,:p5,RefTypeID);            " +
                           "            end if;           " +
                           "        end;       " +
                           "       else         " +
                           "        begin           " +
                           "           select count(*) into isfound from documentreference where sourceid = TrdRevID and targetid = SrcRevID and referencetypeid = RefTypeID;       " +
                           "           if isfound=0 then            " +
                           "            insert into DocumentReference (TargetID,SourceID,Name,ReferenceTypeID)                    " +
                           "                    VALUES ( SrcRevID,TrdRevID,:p5,RefTypeID);  " +
                           "               end if;        " +
                           "        end;       " +
                           "        end if;     " +
                           "     end;  " +
                           "   end if;  " +
                           "  end;" +
                           " end if; " +
                           "end; " +
                           " ";
            // The type name is matched with UPPER on both sides in the SQL, so it is passed as
            // given.
            parameters.AddWithValue(":p1", typeName);
            // Upper-cased here because the SQL compares it with UPPER(globalid), which makes the
            // match case-insensitive.
            parameters.AddWithValue(":p3", globalSourceRevisionID.ToUpper());
            // Upper-cased for the same case-insensitive comparison against
            // importdocument.globalid.
            parameters.AddWithValue(":p2", globalTargetDocumentID.ToUpper());
            // The block compares this value with 0. The zero branch inserts the source revision as
            // SourceID; the other branch stores it as TargetID with the found revision as
            // SourceID.
            parameters.AddWithValue(":p4", isIncoming);
            // Stored as the reference's Name only when a new row is inserted.
            parameters.AddWithValue(":p5", name);
            // No result is read. When no target revision is found, or the link already exists, the
            // call ends without changing the table.
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Delegates to GetCreateSourceID, so the returned string is the source's numeric ID, or an
        /// empty string when the ID is not positive.
        /// </summary>
        protected override string RegisterImportSourceCore(string sourceName, string serverName, string streamroot,
                                                           string webAccessRoot, string webAccessID, string details)
        {
            return GetCreateSourceID(sourceName, serverName, streamroot, webAccessRoot, webAccessID, details);
        }

        /// <summary>
        /// Finds an import source by name or creates it, then writes all given fields onto that
        /// row. Names match case-insensitively: calling with "ALPHA" when "Alpha" exists reuses
        /// that row and rewrites Name as "ALPHA". A new source also gets a Folder row, linked
        /// through RootFolderID.
        /// </summary>
        private string GetCreateSourceID(string sourceName, string serverName, string streamroot,
                                                       string webAccessRoot, string webAccessID, string details)
        {
            // -1 means no ID yet; only a positive value leads to the update and a non-empty
            // return.
            int id = -1;
            var parameters = CreateDbParameters();
            // The lookup compares upper-cased forms, so the bound name is upper-cased too.
            var query = "SELECT ID FROM ImportSource WHERE UPPER(Name)=" + Util.Var("name");
            parameters.AddWithValue(":name", sourceName.ToUpper());
            // ExecuteScalar gives null when no source has this name, which selects the create
            // branch.
            var idVal = ExecuteScalar(CommandType.Text, query, parameters);
            if (idVal != null)
            {
                // An existing source is reused; no new folder is made for it.
                id = Convert.ToInt32(idVal);
            }
            else
            {
                // A fresh collection is used so the upper-cased lookup value is not reused; the
                // stored name keeps the caller's casing.
                parameters = CreateDbParameters();
                parameters.AddWithValue(":name", sourceName);
                // Output parameter that receives the new row's ID through RETURNING INTO.
                var p = parameters.AddReturn(":pid", DbType.Int32);
                query = "INSERT INTO ImportSource (Name) VALUES ( :name ) RETURNING ID INTO " + p.ParameterName;
                ExecuteNonQuery(CommandType.Text, query, parameters);
                // The RETURNING clause filled the output parameter during execution, so its value
                // is the new ID.
                id = Convert.ToInt32(p.Value);

                // The new source's folder is created under the security area root, taking its
                // creation metadata from that root area.
                var securityAreaRootID = AreaDao.GetSecurityAreaRootID();
                // Only the CreatedByUser property is asked for, since it is the one read back
                // below for the folder's creator.
                var projectArea = AreaDao.GetAreaOrProjectByID(securityAreaRootID, new List<string> { SystemProperty.CreatedByUser.ToString() });

                parameters = CreateDbParameters();
                // Only the name and creation date are bound. The parent folder, creator and area
                // IDs are formatted straight into the SQL text.
                var p0 = parameters.AddWithValue(":name", sourceName).ParameterName;
                var p1 = parameters.AddWithValue(":cd", projectArea.CreationDate).ParameterName;
                // The creator's ID value for the CreatedByUserID column.
                var p2 = projectArea.GetPropertyValueID(SystemProperty.CreatedByUser);
                // Receives the new folder's ID, which is then stored on the import source.
                var p3 = parameters.AddReturn(":pid", DbType.Int32);
                // The folder gets the source's name, the root area's root folder as parent, and
                // the area's creator and creation date.
                var queryText = "INSERT INTO Folder (ParentID, Name, CreatedByUserID, CreationDate, AreaID) "
                            + string.Format(" VALUES({0}, {1}, {2}, {3}, {4})", projectArea.RootFolderID, p0, p2, p1, securityAreaRootID)
                            + " RETURNING ID INTO " + p3.ParameterName;
                ExecuteNonQuery(CommandType.Text, queryText, parameters);

                // Both IDs here are integers, so the update below is built by plain string
                // formatting.
                var folderID = Convert.ToInt32(p3.Value);
                ExecuteNonQuery(CommandType.Text,
                                string.Format("UPDATE ImportSource SET RootFolderID={0} WHERE ID={1}", folderID, id));
            }
            
            // Runs for found and newly created sources alike, so server, paths and details are
            // refreshed on every registration.
            if (id > 0)
            {
                // A new collection holds only the update's parameters.
                parameters = CreateDbParameters();
                // Builds one UPDATE that overwrites every column from the arguments, so a null
                // argument replaces the stored value.
                var q = new StringBuilder();
                q.AppendFormat("UPDATE ImportSource SET ", Util.Var("id"));
                q.AppendFormat(" Name={0},", Util.Var("name"));
                q.AppendFormat(" Server={0},", Util.Var("server"));
                q.AppendFormat(" StreamRoot={0},", Util.Var("root"));
                q.AppendFormat(" WebAccessRoot={0},", Util.Var("webroot"));
                q.AppendFormat(" WebAccessID={0},", Util.Var("webid"));
                q.AppendFormat(" Details={0}", Util.Var("details"));
                q.AppendFormat(" WHERE ID={0}", Util.Var("id"));
                // Bound without a leading colon, unlike the lookup and insert above; the names
                // must line up with the Util.Var placeholders in the text.
                parameters.AddWithValue("id", id);
                parameters.AddWithValue("name", sourceName);
                parameters.AddWithValue("server", serverName);
                parameters.AddWithValue("root", streamroot);
                parameters.AddWithValue("details", details);
                parameters.AddWithValue("webroot", webAccessRoot);
                parameters.AddWithValue("webid", webAccessID);
                ExecuteNonQuery(CommandType.Text, q.ToString(), parameters);
                // The caller receives the ID in text form.
                return id.ToString();
            }
            // Reached only when the ID is not positive after lookup or insert.
            return string.Empty;
        }

        /// <summary>
        /// Runs the database procedure OnDocumentRevisionUpdate for one revision inside an
        /// anonymous block; any follow-up work after a revision update happens in that procedure.
        /// </summary>
        protected override void DocumentRevisionAfterUpdateCore(string revisionID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, "BEGIN OnDocumentRevisionUpdate(:revisionID); END;", parameters);
        }

        /// <summary>
        /// Same pattern as the document variant, calling OnObjectTagRevisionUpdate.
        /// </summary>
        protected override void ObjectTagRevisionAfterUpdateCore(string revisionID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, "BEGIN OnObjectTagRevisionUpdate(:revisionID); END;", parameters);
        }

        /// <summary>
        /// Reads every ImportSource row, unfiltered and in the database's own order.
        /// </summary>
        protected override List<DbImportSource> GetAllImportSourcesCore()
        {
            // Columns are read by position, so the index in each mapping must match the SELECT
            // list order. Each text column is read with string.Empty supplied as its default.
            return
                QueryWithRowMapperDelegate<DbImportSource>(CommandType.Text,
                                                           "SELECT ID, NAME, SERVER, STREAMROOT, DETAILS, WEBACCESSID, WEBACCESSROOT " +
                                                           " FROM IMPORTSOURCE", (dataReader, rowNum) => new DbImportSource
                                                                                                                   {
                                                                                                                       ID = Util.GetIDAsString(dataReader, 0),
                                                                                                                       Name = Util.GetString(dataReader, 1, string.Empty),
                                                                                                                       Server = Util.GetString(dataReader, 2, string.Empty),
                                                                                                                       StreamRootPath = Util.GetString(dataReader, 3, string.Empty),
                                                                                                                       Details = Util.GetString(dataReader, 4, string.Empty),
                                                                                                                       WebAccessID = Util.GetString(dataReader, 5, string.Empty),
                                                                                                                       WebAccessRoot = Util.GetString(dataReader, 6, string.Empty)
                                                                                                                   }).ToList();
        }

        /// <summary>
        /// Finishes references parked in DocumentReferenceExt once the document they point at
        /// exists. The new revision's document global ID is used to find rows with that global ID.
        /// Direction 2 rows become references from the parked revision to the new revision;
        /// direction 1 rows become references the other way. Each group is deleted after it is
        /// copied, so a later call does not insert it again.
        /// </summary>
        protected override void ResolveExternalReferencesForNewDocumentCore(string revisionID)
        {
            // The first SELECT INTO fails if the revision has no ImportDocument row. The IS NULL
            // guard makes the counts zero when the global ID is null, and each IF skips both
            // insert and delete when nothing is parked.
            var q1 = @" 
                DECLARE 
                    globalDocID nvarchar2(50); 
                    ifexists int;
                BEGIN
                    SELECT GlobalID into globalDocID FROM DocumentRevision 
                        JOIN ImportDocument ON ImportDocument.ID=DocumentRevision.DocumentID 
                        WHERE DocumentRevision.ID = :revisionID;
                    --2
                    select count(*)  into ifexists FROM DocumentReferenceExt WHERE Direction=2 AND GlobalID=globalDocID AND NOT globalDocID IS NULL; 
                    IF (ifexists > 0 ) then
                    INSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) 
                        (select DER.RevisionID, :revisionID, DER.Name, DER.ReferenceTypeID FROM DocumentReferenceExt DER
                            JOIN ImportDocument ON ImportDocument.GlobalID=DER.GlobalID   
                            WHERE DER.Direction=2 AND DER.GlobalID=globalDocID);  
                    --4                              
                    DELETE FROM DocumentReferenceExt WHERE Direction=2 AND GlobalID=globalDocID;
                    END IF;
                    --3
                    select count(*)  into ifexists FROM DocumentReferenceExt WHERE Direction=1 AND GlobalID=globalDocID AND NOT globalDocID IS NULL;
                    IF (ifexists > 0 ) then
                    INSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) 
                        (select :revisionID, DER.RevisionID, DER.Name, DER.ReferenceTypeID FROM DocumentReferenceExt DER
                            JOIN ImportDocument ON ImportDocument.GlobalID=DER.GlobalID   
                            WHERE DER.Direction=1 AND DER.GlobalID=globalDocID);  
                    --4                              
                    DELETE FROM DocumentReferenceExt WHERE Direction=1 AND GlobalID=globalDocID;
                    END IF;
                END;
            ";
            // Only the revision ID is bound; the global ID is looked up inside the block.
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Despite its name, this resolves parked document-to-tag relations, not references. It
        /// copies DocumentObjectTagRelationExt rows with this document's global ID into
        /// DocumentObjectTagRelation, pairing each parked tag revision with the new document
        /// revision, then deletes the parked rows. The count guard skips both steps when none
        /// exist.
        /// </summary>
        protected override void ResolveReferencesForNewDocRevisionCore(string revisionID)
        {
            // The block binds :revisionid in lower case; Oracle matches bind names without regard
            // to case, so it binds to the revisionID parameter below.
            string q1 = @"
                DECLARE 
                    globalDocID nvarchar2(50); 
                    ifexists int;
                BEGIN
                    SELECT GlobalID into globalDocID FROM DocumentRevision 
                        JOIN Importdocument ON ImportDocument.ID=DocumentRevision.documentID 
                        WHERE documentRevision.ID = :revisionid;
                    --2
                    select count(*) into ifexists FROM DocumentObjectTagRelationExt WHERE GlobalID=globalDocID AND NOT globalDocID IS NULL;
                    IF (ifexists > 0 ) THEN
                    INSERT INTO DocumentObjectTagRelation (ObjectTagRevisionID,DocumentRevisionID) 
                        (select DER.RevisionID, :revisionid FROM DOCUMENTOBJECTTAGRELATIONEXT DER
                            JOIN ImportDocument ON ImportDocument.GlobalID=DER.GlobalID   
                            WHERE DER.GlobalID=globalDocID);  
                    --4                              
                    DELETE FROM DOCUMENTOBJECTTAGRELATIONEXT WHERE GlobalID=globalDocID;
                    END IF;
                END;  
            ";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Removes this revision's references, in both directions, to revisions still current (no
        /// EndDate). Links to historic revisions stay.
        /// </summary>
        protected override void DeleteReferencesToCurrentRevisionsForDocumentCore(string revisionID)
        {
            // Both DELETE statements reuse this collection, since each binds only :revisionID.
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            // Removes rows where this revision is the source.
            string q = "DELETE FROM DocumentReference WHERE SourceID=:revisionID AND TargetID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL)";
            ExecuteNonQuery(CommandType.Text, q, parameters);
            // Removes rows where this revision is the target.
            q = "DELETE FROM DocumentReference WHERE TargetID=:revisionID AND SourceID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL)";
            ExecuteNonQuery(CommandType.Text, q, parameters);
        }

        /// <summary>
        /// Adds one document reference. With a positive referencedDocumentID the link is written at
        /// once. Otherwise it is parked by global ID in DocumentReferenceExt for
        /// ResolveExternalReferencesForNewDocumentCore to finish later.
        /// </summary>
        protected override void CreateReferencesForDocumentCore(string revisionID, int referencedDocumentID, string referencedGlobalID, int referenceTypeID, string name,
                                                                   ReferenceDirection direction)
        {
            DbParameterCollection parameters = CreateDbParameters();
            string query = string.Empty;
            // A positive ID means the referenced document is already in the database; zero or less
            // means only its global ID is known.
            if (referencedDocumentID > 0)
            {
                // If this revision has ended, it takes the referenced document's revision with the
                // latest StartDate at or before that end. Example: start dates 10, 20 and 30 with
                // an end of 25 give the revision starting at 20. A current revision is paired with
                // the referenced document's current one. Unlike the parked branch, this insert
                // does not check for an existing row. SELECT INTO raises an error if no revision
                // matches.
                query = @"
                DECLARE T1  TimeStamp; 
                        referencedRevID int;  
                Begin        
                -- 3
                        SELECT EndDate INTO T1 FROM DocumentRevision WHERE ID = :revisionID; 
                        IF T1 IS NOT NULL THEN 
                -- 4
                        SELECT ID Into referencedRevID from (
                            SELECT ID, ROW_NUMBER() over (order by StartDate desc) rw from DocumentRevision where DocumentID=:referencedDocID AND StartDate <= T1
                            )  where rw < 2 ; 
                        ELSE 
                -- 5
                        SELECT ID Into referencedRevID from DocumentRevision where DocumentID=:referencedDocID AND EndDate IS NULL; -- can't be more then one latest revision
                        END IF;  
                -- 6
                        IF :direction=2 THEN
                        INSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) VALUES (:revisionID,referencedRevID,:name,:refTypeID);
                        ELSE
                        INSERT INTO DocumentReference (SourceID,TargetID,Name,ReferenceTypeID) VALUES (referencedRevID,:revisionID,:name,:refTypeID);
                        END IF;  
                End;";
                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("referencedDocID", referencedDocumentID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                // Bound as an integer because the block compares it with the literal 2 to choose
                // which revision is the source.
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            else
            {
                // Adds the parked row only if the same revision, global ID, type and direction are
                // not already there. Repeat calls therefore leave one row.
                query = "  Declare " +
                        "    ifexists int;" +
                        "  BEGIN" +
                        "  SELECT count(*) into ifexists FROM DocumentReferenceExt " +
                        "                            WHERE RevisionID=:revisionID " +
                        "                            AND GlobalID=:globalID " +
                        "                            AND ReferenceTypeID=:refTypeID " +
                        "                            AND Direction=:direction;" +
                        "  IF  (ifexists = 0) THEN" +
                        "    INSERT INTO DocumentReferenceExt (GlobalID,RevisionID,Name,ReferenceTypeID,Direction) Values (:globalID, :revisionID, :name, :refTypeID, :direction);" +
                        "  END IF;" +
                        "    END;";
                parameters.AddWithValue("revisionID", revisionID);
                // referencedGlobalID is used only in this branch; the immediate branch ignores it.
                parameters.AddWithValue("globalID", referencedGlobalID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            // A single call runs whichever block the branch above chose.
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        #region object tags

        /// <summary>
        /// The object-tag counterpart of ResolveExternalReferencesForNewDocumentCore. It reads
        /// ObjectTagReferenceExt rows parked against the new tag's global ID and writes them into
        /// ObjectTagReference. The parked revision is the source for direction 2 and the target for
        /// direction 1. Each copied group is then deleted.
        /// </summary>
        protected override void ResolveExternalReferencesForNewObjectTagCore(string revisionID)
        {
            // The SELECT INTO fails when the revision has no ImportObjectTag row. The null guard
            // on the global ID keeps both counts at zero in that case.
            var q1 = @" 
                --1
                DECLARE 
                    globalTagID nvarchar2(50); 
                    ifexists int;
                BEGIN
                SELECT GlobalID into globalTagID FROM ObjectTagRevision 
                    JOIN ImportObjectTag ON ImportObjectTag.ID=ObjectTagRevision.ObjectTagID 
                    WHERE ObjectTagRevision.ID = :revisionID;
                --2
                select count(*) into ifexists FROM ObjectTagReferenceExt WHERE Direction=2 AND GlobalID=globalTagID AND NOT globalTagID IS NULL;
                IF (ifexists >0) THEN
                    INSERT INTO ObjectTagReference (SourceID,TargetID,Name,ReferenceTypeID) 
                        (select DER.RevisionID, :revisionID, DER.Name, DER.ReferenceTypeID FROM ObjectTagReferenceExt  DER
                            JOIN ImportObjectTag ON ImportObjectTag.GlobalID=DER.GlobalID   
                            WHERE DER.Direction=2 AND DER.GlobalID=globalTagID);  
                    --4                              
                    DELETE FROM ObjectTagReferenceExt WHERE Direction=2 AND GlobalID=globalTagID;
                END IF;
                --3
                select count(*) into ifexists FROM ObjectTagReferenceExt WHERE Direction=1 AND GlobalID=globalTagID AND NOT globalTagID IS NULL;
                IF (ifexists >0) THEN
                    INSERT INTO ObjectTagReference (SourceID,TargetID,Name,ReferenceTypeID) 
                        (select :revisionID, DER.RevisionID, DER.Name, DER.ReferenceTypeID FROM ObjectTagReferenceExt  DER
                            JOIN ImportObjectTag ON ImportObjectTag.GlobalID=DER.GlobalID   
                            WHERE DER.Direction=1 AND DER.GlobalID=globalTagID);  
                    --4                              
                    DELETE FROM ObjectTagReferenceExt WHERE Direction=1 AND GlobalID=globalTagID;
                    END IF;
                 END;
            ";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Moves existing tag references from older revisions of the same tag onto the new
        /// revision. Only references whose other end started at or after the new revision's
        /// StartDate are moved. Example: the new revision starts at 50; a link from an old revision
        /// to a tag revision starting at 60 moves, while one to a revision starting at 40 stays.
        /// </summary>
        protected override void ResolveReferencesForNewTagRevisionCore(string revisionID)
        {
            // Both UPDATEs use the StartDate and ObjectTagID read in step 1. The second repeats
            // the first for the target end.
            string q1 = @"
                                    Declare T1  timestamp;
                                            TagID  int;
                                    BEGIN        
                                        -- 1
                                        Select StartDate,  ObjectTagID INTO T1, TagID from ObjectTagRevision where ID = :revisionID;
                                        -- 2
                                        UPDATE ObjectTagReference SET SourceID=:revisionID WHERE -- a
                                           SourceID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=TagID) -- b
                                           AND TargetID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= T1); -- c
                                        -- 3
                                        UPDATE ObjectTagReference SET TargetID=:revisionID WHERE 
                                           TargetID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=TagID)
                                           AND SourceID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= T1);
                                    END;   
                            ";
            // The start date and tag ID are looked up inside the block, so only the revision ID is
            // bound.
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// The object-tag counterpart of DeleteReferencesToCurrentRevisionsForDocumentCore. It
        /// clears both directions between this revision and any tag revision with no EndDate.
        /// </summary>
        protected override void DeleteReferencesToCurrentRevisionsForObjectTagCore(string revisionID)
        {
            // Shared by both DELETE statements, which bind only :revisionID.
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            string q = "DELETE FROM ObjectTagReference WHERE SourceID=:revisionID AND TargetID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL)";
            ExecuteNonQuery(CommandType.Text, q, parameters);
            q = "DELETE FROM ObjectTagReference WHERE TargetID=:revisionID AND SourceID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL)";
            ExecuteNonQuery(CommandType.Text, q, parameters);
        }

        /// <summary>
        /// Adds one tag reference, either at once when referencedTagID is positive or parked in
        /// ObjectTagReferenceExt under the global ID. The revision choice and direction handling
        /// match CreateReferencesForDocumentCore, applied to ObjectTagRevision.
        /// </summary>
        protected override void CreateReferencesForObjectTagCore(string revisionID, int referencedTagID, string referencedTagGlobalID, int referenceTypeID, string name,
                                                                    ReferenceDirection direction)
        {
            DbParameterCollection parameters = CreateDbParameters();
            string query = string.Empty;
            // A positive ID means the referenced tag exists; otherwise only referencedTagGlobalID
            // is used.
            if (referencedTagID > 0)
            {
                // An ended revision links to the referenced tag's revision that started most
                // recently at or before the end; a current revision links to the current one. If
                // direction is 2 this revision is the source. The insert has no duplicate check.
                query = @"
                DECLARE T1  TimeStamp; 
                        referencedRevID int;  
                BEGIN
                -- 3
                        SELECT EndDate INTO T1 FROM ObjectTagRevision WHERE ID = :revisionID; 
                        IF T1 IS NOT NULL THEN 
                -- 4
                        SELECT ID Into referencedRevID from (
                            SELECT ID, ROW_NUMBER() over (order by StartDate desc) as rw from ObjectTagRevision where ObjectTagID=:referencedTagId AND StartDate <= T1 
                            ) where rw < 2 ; 
                        ELSE 
                -- 5
                        SELECT ID Into referencedRevID from ObjectTagRevision where ObjectTagID=:referencedTagId AND EndDate IS NULL; -- can't be more then one latest revision
                        END IF;  
                -- 6
                        IF :direction=2 THEN
                        INSERT INTO ObjectTagReference (SourceID,TargetID,Name,ReferenceTypeID) VALUES (:revisionID,referencedRevID,:name,:refTypeID);
                        ELSE
                        INSERT INTO ObjectTagReference (SourceID,TargetID,Name,ReferenceTypeID) VALUES (referencedRevID,:revisionID,:name,:refTypeID);
                        END IF; 
                END;";
                parameters.AddWithValue("revisionID", revisionID);
                // The block's :referencedTagId differs only in case from this name, which Oracle
                // bind matching accepts.
                parameters.AddWithValue("referencedTagID", referencedTagID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            else
            {
                // A template whose {0} takes the FROM/WHERE of the existence count and whose {1}
                // takes the insert. The result is an insert-if-absent block like the document
                // version.
                query = "declare l_exst number(1);\r\n" +
                        "begin\r\n" +
                        "SELECT count(*) into l_exst " +
                        "{0};\r\n" +
                        "if l_exst = 0 then {1}; end if;\r\n" +
                        "end;";
                // Only fixed SQL text is substituted; all values still travel as bind parameters.
                query = string.Format(query,
                                      "FROM ObjectTagReferenceExt WHERE RevisionID=:revisionID AND GlobalID=:globalID AND ReferenceTypeID=:refTypeID AND Direction=:direction",
                                      "INSERT INTO ObjectTagReferenceExt (GlobalID,RevisionID,Name,ReferenceTypeID,Direction) VALUES (:globalID, :revisionID, :name, :refTypeID, :direction)");

                parameters.AddWithValue("revisionID", revisionID);
                parameters.AddWithValue("globalID", referencedTagGlobalID);
                parameters.AddWithValue("refTypeID", referenceTypeID);
                parameters.AddWithValue("direction", (int)direction);
                parameters.AddWithValue("name", name);
            }
            // Runs the block chosen above.
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }
        #endregion

        # region relations

        /// <summary>
        /// Copies relations parked in DocumentObjectTagRelationExt against the new document's
        /// global ID into DocumentObjectTagRelation. Each parked tag revision is paired with this
        /// document revision, then the parked rows are deleted. No count guard: when nothing
        /// matches, the INSERT and DELETE touch no rows.
        /// </summary>
        protected override void ResolveExternalRelationsForNewDocumentCore(string revisionID)
        {
            // The join to ImportDocument keeps only parked rows whose global ID now belongs to an
            // imported document.
            var q1 = @" 
                --1
                DECLARE globalDocID nvarchar2(50); 
                BEGIN
                    SELECT GlobalID into globalDocID FROM DocumentRevision 
                      JOIN Importdocument ON ImportDocument.ID=DocumentRevision.documentID 
                      WHERE documentRevision.ID = :revisionID;
                    --2
                    INSERT INTO DocumentObjectTagRelation (ObjectTagRevisionID,DocumentRevisionID) 
                      (select DER.RevisionID, :revisionID FROM DOCUMENTOBJECTTAGRELATIONEXT DER
                         JOIN ImportDocument ON ImportDocument.GlobalID=DER.GlobalID   
                         WHERE DER.GlobalID=globalDocID);  
                    --4                              
                    DELETE FROM DOCUMENTOBJECTTAGRELATIONEXT WHERE GlobalID=globalDocID;
                END;

";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Moves document/tag relations from older revisions of the same document onto the new
        /// revision. Only relations whose tag revision started at or after the new revision's
        /// StartDate are moved. Example: the new revision starts at 50, so a relation to a tag
        /// revision starting at 60 moves and one starting at 40 stays.
        /// </summary>
        protected override void ResolveRelationsForNewDocRevisionCore(string revisionID)
        {
            // Step 1 reads the start date and document ID that the UPDATE filter uses.
            string q1 = @"
                Declare T1  timestamp;
                        DocID  int;
                BEGIN  
                    -- 1
                    Select StartDate,  DocumentID INTO T1, DocID  from DocumentRevision where ID = :revisionID;
                    -- 2
                    UPDATE DocumentObjectTagRelation SET DocumentRevisionID=:revisionID WHERE -- a
                       DocumentRevisionID in (SELECT ID FROM DocumentRevision WHERE DocumentID=DocID) -- b
                       AND ObjectTagRevisionID IN (SELECT ID FROM ObjectTagRevision WHERE StartDate >= T1); -- c
                END;
                ";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Removes this document revision's relations to tag revisions still current. Relations to
        /// ended tag revisions are kept.
        /// </summary>
        protected override void DeleteRelationsToCurrentRevisionsForDocumentCore(string revisionID)
        {
            string q1 = "DELETE FROM DocumentObjectTagRelation WHERE DocumentRevisionID=:revisionID " + 
                            "AND ObjectTagRevisionID IN (SELECT ID FROM ObjectTagRevision WHERE EndDate IS NULL)";
            var parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Relates a document revision to a tag. With a positive tagID it picks the tag revision in
        /// time, like the reference methods, and inserts the relation at once. Otherwise it parks
        /// the pair in ObjectTagDocumentRelationExt. That is the table
        /// ResolveExternalRelationsForNewObjectTagCore reads when the tag arrives.
        /// </summary>
        protected override void CreateRelationsForDocumentCore(string docRevisionID, int tagID, string tagGlobalID)
        {
            string query = string.Empty;
            DbParameterCollection parameters = CreateDbParameters();
            if (tagID > 0)
            {
                // An ended document revision gets the tag revision with the latest StartDate at or
                // before its end. Example: tag starts 10 and 30 with an end of 20 give the
                // revision starting at 10. A current one gets the tag's current revision. The
                // insert has no duplicate check.
                query = @"
                DECLARE T1  TimeStamp; 
                        referencedRevID int;  
                Begin   
                -- 3 
                SELECT EndDate into T1 FROM DocumentRevision WHERE ID = :revisionID;
                IF T1 IS NOT NULL  THEN
                 -- 4
                SELECT ID Into referencedRevID from (
                        SELECT ID, ROW_NUMBER() over (order by StartDate desc) rw from ObjectTagRevision where ObjectTagID=:referencedTagID AND StartDate <= T1 order by StartDate desc) dr where rw < 2 ;                    
                ELSE 
                 -- 5
                SELECT ID into referencedRevID from ObjectTagRevision where ObjectTagID=:referencedTagID AND EndDate IS NULL;
                END IF;
                -- 6
                INSERT INTO DocumentObjectTagRelation (DocumentRevisionID, ObjectTagRevisionID) VALUES (:revisionID,referencedRevID);
                end;
                ";
                // The parameter keeps the SQL name revisionID although the argument is
                // docRevisionID.
                parameters.AddWithValue("revisionID", docRevisionID);
                parameters.AddWithValue("referencedTagID", tagID);
            }
            else
            {
                // Parks the pair only when the same revision and global ID are not stored yet, so
                // repeat calls add nothing.
                query = "     DECLARE " +
                        "                                  ifexists int;" +
                        "                                BEGIN " +
                        "                                  SELECT count(*) INTO ifexists  FROM ObjectTagDocumentRelationExt WHERE RevisionID=:revisionID AND GlobalID=:globalID;    " +
                        "                                IF (ifexists = 0 ) THEN" +
                        "                                  INSERT INTO ObjectTagDocumentRelationExt (GlobalID,RevisionID) Values (:globalID, :revisionID) ;" +
                        "                                END IF;" +
                        "                                END;                     ";
                parameters.AddWithValue("revisionID", docRevisionID);
                parameters.AddWithValue("globalID", tagGlobalID);
            }
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Finishes relations parked by CreateRelationsForDocumentCore once the tag with that
        /// global ID is imported. It pairs each parked document revision with the new tag revision,
        /// then deletes the parked rows. The count guard skips both steps when none exist, and is
        /// zero when the global ID is null.
        /// </summary>
        protected override void ResolveExternalRelationsForNewObjectTagCore(string revisionID)
        {
            // Unlike the document-side resolver, this block does not join to ImportDocument, so
            // each parked row's RevisionID is inserted as it stands.
            var q1 = @" 
                --1
                DECLARE globalTagID nvarchar2(50); 
                ifexists int;
                BEGIN
                    SELECT GlobalID into globalTagID FROM ObjectTagRevision 
                      JOIN ImportObjectTag ON ImportObjectTag.ID=ObjectTagRevision.ObjectTagID 
                      WHERE ObjectTagRevision.ID = :revisionID;
                    --2
                    select count(*) into ifexists FROM ObjectTagDocumentRelationExt WHERE GlobalID=globalTagID AND NOT globalTagID IS NULL;
                    if(ifexists > 0) then
                    INSERT INTO DocumentObjectTagRelation (DocumentRevisionID,ObjectTagRevisionID) 
                      (select DER.RevisionID, :revisionID FROM ObjectTagDocumentRelationExt DER
                         WHERE DER.GlobalID=globalTagID);  
                    --4                              
                    DELETE FROM ObjectTagDocumentRelationExt WHERE GlobalID=globalTagID;
                    end if;
                END;
";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
            
        }

        /// <summary>
        /// The tag-side counterpart of ResolveRelationsForNewDocRevisionCore. Relations held by
        /// older revisions of the same tag move to the new revision when their document revision
        /// started at or after its StartDate.
        /// </summary>
        protected override void ResolveRelationsForNewTagRevisionCore(string revisionID)
        {
            string q1 = @"
                Declare T1  timestamp;
                        TagID  int;
                BEGIN  
                    -- 1
                    Select StartDate,  ObjectTagID INTO T1, TagID  from ObjectTagRevision where ID = :revisionID;
                    -- 2
                    UPDATE DocumentObjectTagRelation SET ObjectTagRevisionID=:revisionID WHERE -- a
                       ObjectTagRevisionID in (SELECT ID FROM ObjectTagRevision WHERE ObjectTagID=TagID) -- b
                       AND DocumentRevisionID IN (SELECT ID FROM DocumentRevision WHERE StartDate >= T1); -- c
                END;
                ";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Removes this tag revision's relations to document revisions still current. Relations to
        /// ended document revisions remain.
        /// </summary>
        protected override void DeleteRelationsToCurrentRevisionsForObjectTagCore(string revisionID)
        {
            string q1 = "" +
                        "DELETE FROM DocumentObjectTagRelation WHERE ObjectTagRevisionID=:revisionID AND DocumentRevisionID IN (SELECT ID FROM DocumentRevision WHERE EndDate IS NULL)" +
                        "";
            DbParameterCollection parameters = CreateDbParameters();
            parameters.AddWithValue("revisionID", revisionID);
            ExecuteNonQuery(CommandType.Text, q1, parameters);
        }

        /// <summary>
        /// Relates a tag revision to a document. With a positive ID it links the document revision
        /// matching this tag revision in time. Otherwise it parks the pair in
        /// DocumentObjectTagRelationExt, which ResolveExternalRelationsForNewDocumentCore reads
        /// when the document arrives.
        /// </summary>
        protected override void CreateRelationsForObjectTagCore(string tagRevisionID, int relatedDocumentID, string docGlobalID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            string query = string.Empty;
            if (relatedDocumentID > 0)
            {
                // An ended tag revision takes the document revision that started most recently at
                // or before its end; a current one takes the document's current revision. SELECT
                // INTO raises an error if none matches.
                query = @"
                DECLARE T1  TimeStamp; 
                        referencedRevID int;  
                Begin   
                SELECT EndDate into T1 FROM ObjectTagRevision WHERE ID = :revisionID ;
                IF T1 IS NOT NULL  THEN
                 -- 4
                SELECT ID Into referencedRevID from (
                        SELECT ID, ROW_NUMBER() over (order by StartDate desc) rw from DocumentRevision where DocumentID=:referencedDocID AND StartDate <= T1 order by StartDate desc ) dr  where rw < 2 ;                    
                ELSE 
                 -- 5
                SELECT  ID into referencedRevID from DocumentRevision where DocumentID=:referencedDocID AND EndDate IS NULL;
                END IF;
                -- 6
                INSERT INTO DocumentObjectTagRelation (ObjectTagRevisionID, DocumentRevisionID) VALUES (:revisionID,referencedRevID);
                END;
                ";
                parameters.AddWithValue("revisionID", tagRevisionID);
                parameters.AddWithValue("referencedDocID", relatedDocumentID);
                
            } 
            else
            {
                // Insert-if-absent on the revision and global ID pair, so parking the same pair
                // twice leaves one row.
                query = "" +
                        "                                DECLARE " +
                        "                                  ifexists int;" +
                        "                                BEGIN " +
                        "                                  SELECT count(*) INTO ifexists  FROM DocumentObjectTagRelationExt WHERE RevisionID=:revisionID AND GlobalID=:globalID;    " +
                        "                                IF (ifexists = 0 ) THEN" +
                        "                                  INSERT INTO DocumentObjectTagRelationExt (GlobalID,RevisionID) Values (:globalID, :revisionID) ;" +
                        "                                END IF;" +
                        "                                END;" +
                        "                        ";
                parameters.AddWithValue("revisionID", tagRevisionID);
                parameters.AddWithValue("globalID", docGlobalID);
            }
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        #endregion

        /// <summary>
        /// Tries to take the import lock without waiting. It returns true when the lock is held and
        /// false when another session holds a conflicting lock or the statement fails. An Oracle
        /// table lock lasts until the transaction ends, so the caller holds it until commit or
        /// rollback.
        /// </summary>
        protected override bool GetRepositoryLockCore()
        {
            try
            {
                // A 5-second timeout bounds the call, while NOWAIT makes Oracle fail at once
                // instead of queuing behind another holder.
                this.SetCommandTimeout(5);
                // SHARE ROW EXCLUSIVE can be held by only one session at a time, so a second
                // caller gets an error here.
                ExecuteScalar(CommandType.Text, "LOCK TABLE ImportJob IN SHARE ROW EXCLUSIVE MODE NOWAIT");
                // The shorter timeout is undone before returning so later commands run with the
                // normal timeout.
                this.ResetCommandTimeout();
                return true;
            }
            catch (Exception ex)
            {
                // Every exception, not only a lock conflict, is logged as a warning and turned
                // into a false result.
                LogFacade.WriteWarning(ex, LogCategory.Technical);
            }
            // Restores the timeout on the failure path, which skipped the reset inside the try
            // block.
            this.ResetCommandTimeout();
            return false;
        }
        #endregion
    }
}
