/*
 * Oracle-specific storage for documents, document revisions, folders and their keyword, reference
 * and tag data, built as overrides of the abstract core hooks of DbDocumentDao. Each method builds
 * SQL or a PL/SQL anonymous block with bind parameters and runs it through the inherited
 * ExecuteNonQuery, ExecuteScalar or QueryWithRowMapperDelegate helpers. Ordinary property values
 * are columns of DocumentRevision, multi-valued ones are DOCUMENTKEYWORD rows linked to revisions
 * through LNKKEYWORDDOCUMENTREVISION, and memo values go through SetMemoProperty. Create methods
 * insert the main row, capture its generated ID with RETURNING ... INTO an output parameter, and
 * then use that ID for the import row, the property UPDATE, keyword links and memo writes, in that
 * order. Project copies and masters are found by walking AreaDocumentRelation with CONNECT BY.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Oracle.Documents
{
    /// <summary>
    /// Oracle dialect of the document data access object; all shared flow (validation, caching,
    /// orchestration) lives in DbDocumentDao and calls into the overrides below.
    /// </summary>
    public sealed class OracleDocumentDao : DbDocumentDao
    {
        /// <summary>
        /// Passes every dependency unchanged to the base class; this class keeps no state of its
        /// own.
        /// </summary>
        public OracleDocumentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator, IApplicationConfigurationDao configurationDao, IContentDao contentDao) : base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, contentDao) { }
        /// <summary>
        /// Returns null, not an empty collection, when there are no multi-valued definitions;
        /// otherwise one Property per definition whose Value is the List&lt;object&gt; of that
        /// property's keyword strings for the given document revision.
        /// </summary>
        protected override Collection<Property> GetMultiValuedDocumentProperties(string documentID, string revisionID, DbPropertyDefinitionCollection multiValuedPropertyDefs) {
            if (multiValuedPropertyDefs == null || multiValuedPropertyDefs.Count <= 0) {
                return null;
            }
            var props = new Collection<Property>();

            foreach (var def in multiValuedPropertyDefs) {
                // One query runs per definition, so three multi-valued definitions cost three
                // round trips.
                var values = this.GetMultiValuedDocumentPropertyValues(documentID, revisionID, def);
                props.Add(new Property { Name = def.Name, Value = values });
            }
            return props;
        }
        /// <summary>
        /// Reads the keyword values of one property for one revision by joining keyword rows to
        /// their revision through the link table, filtered on document ID, revision ID and property
        /// ID together.
        /// </summary>
        private List<object> GetMultiValuedDocumentPropertyValues(string documentID, string revisionID, DbPropertyDefinition multiValuedPropertyDef) {
            var sb = new StringBuilder();
            var prms = this.CreateDbParameters();

            var nameGenerator = Util.GetParameterNameGenerator();

            // Util.Var yields the dialect's parameter name; the generated ParameterName is then
            // written into the SQL text so the placeholders always match the bound names.
            var docIDPrm = prms.AddWithValue(Util.Var("documentID"), documentID);
            var revIDPrm = prms.AddWithValue(Util.Var("revisionID"), revisionID);
            var propIDPrm = prms.AddWithValue(Util.Var("propid"), multiValuedPropertyDef.ID);
            //db dependent

            sb.Append(" SELECT DOCUMENTKEYWORD.VALUE ");
            sb.Append(" FROM DOCUMENTKEYWORD INNER JOIN ");
            sb.Append(" LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID INNER JOIN ");
            sb.Append(" DOCUMENTREVISION ON LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID ");
            sb.AppendFormat(" WHERE (DOCUMENTREVISION.DOCUMENTID = {0} ) AND (DOCUMENTREVISION.ID = {1} ) ", docIDPrm.ParameterName, revIDPrm.ParameterName);
            sb.AppendFormat(" AND (DOCUMENTKEYWORD.DOCUMENTPROPERTYID = {0} ) ", propIDPrm.ParameterName);

            // Each row maps column 0 through Util.GetString with an empty-string default; the cast
            // needs the helper to hand back a List<object>.
            List<object> result = (List<object>)this.QueryWithRowMapperDelegate<object>(CommandType.Text, sb.ToString(), delegate(IDataReader dataReader, int rowNum)
            {
                return Util.GetString(dataReader, 0, "");
            }, prms);
            // A null result becomes an empty list, so every Property built by the caller has a
            // non-null Value.
            if (result == null) {
                result = new List<object>();
            }
            return result;
        }
        /// <summary>
        /// Lists the distinct keyword values of one multi-valued property across documents matching
        /// the filter, optionally paged and with an optional total count.
        /// </summary>
        protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition propertyDefinition, int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions) {
            var prms = CreateDbParameters();
            var sb = new StringBuilder();
            var countsb = new StringBuilder();

            // The filter's parameters are added to prms here; the same collection is later bound
            // to both the data query and the count query, so both see identical filter values.
            var whereClause = Util.CreateWhereCommand(propertyDefinitions, filter, prms);

            // Works out which tables the filter's properties live in; the Document table is always
            // added so its columns can be referenced even by an empty filter.
            var usedPropDefsFromFilter = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();
            List<DbPropertyDefinition> uradditionalpropertydefstouse = new List<DbPropertyDefinition>();
            List<DbTableDefinition> uraddTables = new List<DbTableDefinition>();
            uraddTables.Add(Util.Tables.Document);
            var usedtablecollection = Util.Tables.GetUsedTableCollection(new List<DbPropertyDefinition>(), uradditionalpropertydefstouse, usedPropDefsFromFilter, uraddTables);

            var tablesjoin = new StringBuilder();
            // Joins start at DOCUMENTKEYWORD and use LEFT OUTER JOIN throughout, so keyword rows
            // drive the result and the filter tables only narrow it through the WHERE clause.
            tablesjoin.Append(" DOCUMENTKEYWORD ");

            tablesjoin.Append(" LEFT OUTER JOIN LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID");
            tablesjoin.Append(" LEFT OUTER JOIN DOCUMENTREVISION ON LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID");


            // DOCUMENTREVISION and LNKKEYWORDDOCUMENTREVISION are already joined above; joining
            // them again would repeat the same table name in the FROM clause.
            foreach (var tableDef in usedtablecollection) {
                if (!tableDef.TableName.Equals("DOCUMENTREVISION", StringComparison.OrdinalIgnoreCase) &&
                    !tableDef.TableName.Equals("LNKKEYWORDDOCUMENTREVISION", StringComparison.OrdinalIgnoreCase)) {
                    tablesjoin.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", tableDef.UnderlyingName, tableDef.Relation);
                }
            }
            var sTablesJoin = tablesjoin.ToString();
            var allWheres = string.Empty;
            // The combined condition is placed right after WHERE and before the AND on the
            // property ID in both queries, with the profile-list restriction for documents
            // appended to it.
            allWheres = Util.SafeJoinWhereClauses(allWheres, whereClause);

            allWheres += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Document, "");

            sb.AppendFormat(" SELECT DISTINCT DOCUMENTKEYWORD.VALUE AS KEYWORD FROM {0} WHERE {1} AND DocumentKeyword.DocumentPropertyID = {2}", sTablesJoin, allWheres, propertyDefinition.ID);
            // The count query shares the FROM and WHERE text of the data query and counts distinct
            // keyword values, so it matches the number of rows the unpaged query returns.
            countsb.AppendFormat(" SELECT {2} FROM {0} WHERE {1} AND DocumentKeyword.DocumentPropertyID = {3}", sTablesJoin, allWheres, Util.FormatDistinctCount("DOCUMENTKEYWORD.VALUE", DataType.String), propertyDefinition.ID);

            var sqlCommand = sb.ToString();

            // Paging applies only with pageIndex of 0 or more and a positive pageSize; pageIndex 0
            // with pageSize 10 selects Rw 1 to 10, and pageIndex 20 with pageSize 10 selects Rw 21
            // to 30, so pageIndex acts as the number of rows skipped.
            if (pageIndex > -1 && pageSize > 0) {
                var from = pageIndex + 1;
                var to = from + pageSize - 1;
                // ROW_NUMBER orders by KEYWORD ascending, so paged results are sorted; the unpaged
                // query has no ORDER BY and returns rows in whatever order Oracle produces.
                sqlCommand = String.Format(@" SELECT * FROM(  SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Rw FROM ( {0} )  WithRowNumbers )  FT WHERE  Rw >= {1} AND Rw <= {2}", sqlCommand, from, to);
            }

            var resultCollection = new PropertyValueCollection();

            // Values are taken as the raw column 0 objects and added to Items in reader order.
            this.QueryWithRowMapperDelegate(CommandType.Text, sqlCommand,
                delegate (IDataReader dataReader, int rowNum)
                {
                    return dataReader[0];
                }, prms)
                .ToList()
                .ForEach(delegate (object prop)
                {
                    resultCollection.Items.Add(prop);
                });

            // When the first page comes back short, every matching row is already loaded: pageSize
            // 50 with 12 rows gives isFirstPage true and ActualRowCount 12 without a second query.
            // With paging off (pageSize 0) the count can never be below 0, so the count query
            // still runs when requested.
            bool isFirstPage = pageIndex == 0 && resultCollection.Items.Count < pageSize;

            if (calculateRowCount && !isFirstPage)
            {
                resultCollection.ActualRowCount = System.Convert.ToInt32(this.ExecuteScalar(CommandType.Text, countsb.ToString(), prms));
            }
            else
            {
                // Without a requested count, ActualRowCount only reflects the rows returned on
                // this page.
                resultCollection.ActualRowCount = resultCollection.Items.Count;
            }

            return resultCollection;
        }
        /// <summary>
        /// Reads the parent folder ID of one folder and returns the scalar result converted with
        /// ToString.
        /// </summary>
        protected override string GetParentFolderIDCore(string folderID) {
            var prms = CreateDbParameters();
            var sb = new StringBuilder();

            var fldIDPrm = prms.AddWithValue(Util.Var("p0"), folderID);

            sb.AppendFormat("SELECT PARENTID from Folder WHERE ID = {0} ", fldIDPrm.ParameterName);
            return this.ExecuteScalar(CommandType.Text, sb.ToString(), prms).ToString();
        }

        /// <summary>
        /// Builds the full folder path with the database function GetFullPath, selected from dual;
        /// any non-string result, such as a database NULL, yields an empty string.
        /// </summary>
        protected override string GetFolderPathCore(string folderID) {
            var prms = CreateDbParameters();

            var fldIDPrm = prms.AddWithValue("fldid", folderID);
            var sql = String.Format(@"SELECT GetFullPath({0}) FROM dual", fldIDPrm.ParameterName);
            var obj = this.ExecuteScalar(CommandType.Text, sql, prms);
            if(obj is string)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Documents sort by ID ascending by default, which gives a stable order for paging.
        /// </summary>
        protected override SortDefinition GetDefaultSortDefinition() {
            return new SortDefinition
            {
                SortItems = { new SortItem { PropertyName = DtoProperty.Id.ToString(), Order = SortOrder.Ascending } }
            };
        }
        /// <summary>
        /// Folder listings sort by the literal ID column ascending by default.
        /// </summary>
        protected override SortDefinition GetDefaultFolderSortDefinition() {
            return new SortDefinition
            {
                SortItems = { new SortItem { PropertyName = "ID", Order = SortOrder.Ascending } }
            };
        }
        /// <summary>
        /// The surrounding spaces let callers concatenate the view name directly into SQL text.
        /// </summary>
        protected override string GetFolderTableOrViewName() {
            return " FolderView ";
        }

        /// <summary>
        /// Creates a document in one PL/SQL block, so both inserts happen in one round trip: the
        /// Document row's generated id is returned into :pid and reused as the ImportDocument ID,
        /// giving both rows the same key. Flag1 stores autoDelete and Flag2 starts at 0; the new ID
        /// comes back as a string.
        /// </summary>
        protected override string CreateDocumentCore(int areaID, string sourceID, string globalDocumentID, string folderID, int documentRootID, bool autoDelete) {
            var commandParameters = this.CreateDbParameters();

            commandParameters.AddWithValue(":p0", documentRootID);
            commandParameters.AddIDorNULL(":p2", folderID);
            commandParameters.AddWithValue(":p3", globalDocumentID);
            commandParameters.AddWithValue(":p4", autoDelete);
            commandParameters.AddWithValue(":p5", sourceID);
            commandParameters.AddWithValue(":areaid", areaID);

            // The output parameter is read only after ExecuteNonQuery has run the block.
            IDbDataParameter pid = commandParameters.AddReturn(":pid", DbType.Int32);

            string sqlCommand = " BEGIN " +
                " INSERT INTO Document (DocumentRootID,FolderID,ImportSourceID,AreaID) VALUES (:p0,:p2,:p5,:areaid) returning id into :pid; " +
                " INSERT INTO ImportDocument (ID,GlobalID,Flag1,Flag2) VALUES (:pid,:p3,:p4,0); " +
                " END; ";

            var affectedRecords = this.ExecuteNonQuery(CommandType.Text, sqlCommand, commandParameters);

            return Convert.ToString(pid.Value);
        }

        /// <summary>
        /// Creates a revision in stages that must stay in this order: the block inserts
        /// DocumentRevision and its ImportDocumentRevision row under the returned ID, then ordinary
        /// properties are written by an UPDATE, then keyword links, then memo values, each of which
        /// needs the revision row and its ID to exist.
        /// </summary>
        protected override string CreateDocumentRevisionCore(string documentID, string globalRevisionID, string documentName, int fileSize, int docTypeID, int createdByUserID, DateTime startDate, DateTime? endDate, int modifiedByUserID, DateTime modificationDate, Collection<Property> properties, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection docPropertyDefinitions) {
            int pidInt = -1;
            var commandParameters = this.CreateDbParameters();
            commandParameters.AddWithValue(":p0", documentID);
            commandParameters.AddWithValue(":p1", documentName);
            commandParameters.AddWithValue(":documentTypeID", docTypeID);
            // The latest-revision flag is stored as 1 or 0.
            commandParameters.AddWithValue(":p3", (isLatestRevision) ? 1 : 0);
            // Dates pass through FormatParameterDateTimeValue with a property name and the logger;
            // the end date may be null.
            commandParameters.AddWithValue(":p4", Util.FormatParameterDateTimeValue(startDate, SystemProperty.CreationDate.ToString(), Logger));
            commandParameters.AddWithValue(":p44", Util.FormatParameterDateTimeValue(endDate, "EndDate", Logger));
            commandParameters.AddWithValue(":cuserid", createdByUserID);
            commandParameters.AddWithValue(":p6", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            commandParameters.AddWithValue(":nuserid", modifiedByUserID);
            commandParameters.AddWithValue(":p8", globalRevisionID);
            commandParameters.AddWithValue(":p9", revisionNumber);
            commandParameters.AddWithValue(":p11", fileSize);
            commandParameters.AddWithValue(":p12", (int)revState);

            // This output parameter is built directly as an OracleParameter with ReturnValue
            // direction and read after execution.
            var oraPid = new OracleParameter(":pid", DbType.Int32) { Direction = ParameterDirection.ReturnValue };

            commandParameters.Add(oraPid);

            var sqlCommand = @"   DECLARE lid int; 
   BEGIN
       INSERT INTO DocumentRevision (DocumentID,Filename,FileSize,DocumentTypeID,RevisionNumber,IsLatestRevision,StartDate,EndDate,CreatedByUserID,ModificationDate,ModifiedByUserID,RevisionState)
       VALUES(:p0,:p1,:p11,:documentTypeID,:p9,:p3,:p4,:p44,:cuserid,:p6,:nuserid,:p12) RETURNING ID INTO :pid;
       INSERT INTO ImportDocumentRevision (ID,GlobalID) VALUES(:pid,:p8); 
  END;";

            var affectedRecords = this.ExecuteNonQuery(CommandType.Text, sqlCommand, commandParameters);
            pidInt = Convert.ToInt32(oraPid.Value);

            //update properties
            var updatecommandParameters = this.CreateDbParameters();


            // A fresh parameter set starts numbering at :p1, so these names cannot clash with the
            // insert's :p1.
            var i = 1;
            Collection<Property> multiValueProperties = new Collection<Property>();
            Collection<Property> memoProperties = new Collection<Property>();
            List<string> updatelist = new List<string>();

            // Properties are split by their definition's DataType: multi-valued and memo ones are
            // set aside, the rest become column assignments; the loop needs a non-null properties
            // collection.
            foreach (var currentUserProperty in properties) {
                DbPropertyDefinition propDef = docPropertyDefinitions.GetPropertyDefinition(currentUserProperty.Name);
                if (propDef.DataType == DataType.MultiValued) {
                    multiValueProperties.Add(currentUserProperty);
                    continue;
                }
                if (propDef.DataType == DataType.Memo) {
                    memoProperties.Add(currentUserProperty);
                    continue;
                }
                object pValue = Util.FormatParameterValue(propDef, currentUserProperty.Value, Logger);
                var newparam = updatecommandParameters.AddWithValue($":p{i++}", pValue);
                // Two ordinary properties with short columns A and B produce the list "A=:p1" and
                // "B=:p2", joined into "SET A=:p1,B=:p2".
                updatelist.Add(String.Format("{0}={1}", propDef.ShortColumnName, newparam.ParameterName));
            }

            // The UPDATE runs only when there is at least one ordinary property; the new revision
            // ID is written into the WHERE text.
            if (updatelist.Count > 0) {
                var usql = @"UPDATE DocumentRevision SET {0} WHERE ID={1}";
                var updatecommand = String.Format(usql, String.Join(",", updatelist.ToArray()), pidInt.ToString());
                this.ExecuteNonQuery(CommandType.Text, updatecommand, updatecommandParameters);
            }

            // Keyword rows for multi-valued properties are written against the new revision ID.
            if (multiValueProperties.Count > 0)
                this.InsertMultiValueProperties(pidInt.ToString(), multiValueProperties, docPropertyDefinitions, Logger);

            //memo properties insert
            foreach (var currentMemoProperty in memoProperties) {
                DbPropertyDefinition propDef = docPropertyDefinitions.GetPropertyDefinition(currentMemoProperty.Name);
                //set memo prop.
                SetMemoProperty(pidInt, propDef, currentMemoProperty.Value == null ? null : currentMemoProperty.Value.ToString());
            }
            // The generated revision ID is returned as a string.
            return pidInt.ToString();
        }
        /// <summary>
        /// Removes only the link rows tying this revision to keywords of the given property;
        /// DocumentKeyword rows themselves stay, so other revisions that use the same keyword keep
        /// it. :p0 appears twice in the text but is bound once by name.
        /// </summary>
        protected override void DeleteAllKeyWordValuesCore(string revisionID, DbPropertyDefinition propDef) {
            var prms = CreateDbParameters();
            prms.AddWithValue(":p0", revisionID);
            prms.AddWithValue(":p1", propDef.ID);


            var sb = new StringBuilder();

            sb.AppendFormat("DELETE FROM LnkKeywordDocumentRevision WHERE KeywordID in (");
            sb.AppendFormat("SELECT LnkKeywordDocumentRevision.KeywordID ");
            sb.AppendFormat(" FROM LnkKeywordDocumentRevision, DocumentKeyWord ");
            sb.AppendFormat(" WHERE DocumentRevisionID = :p0 ");
            sb.AppendFormat(" AND LnkKeywordDocumentRevision.KeywordID=DocumentKeyWord.ID ");
            sb.AppendFormat(" AND DocumentKeyWord.DocumentPropertyID=:p1");
            sb.AppendFormat(") AND DocumentRevisionID = :p0");

            this.ExecuteNonQuery(CommandType.Text, sb.ToString(), prms);
        }

        protected override void UpdateKeywordValuesCore(string revisionID, DbPropertyDefinition propDef, List<string> kwords) {
            // An empty or null list returns without any database call; this method only adds links
            // and never removes existing ones.
            if (kwords == null || kwords.Count == 0) return;
            var prms = CreateDbParameters();
            prms.AddWithValue(":p0", revisionID);
            prms.AddWithValue(":propid", propDef.ID);
            var i = 0;
            var sb = new StringBuilder();
            sb.Append(@" DECLARE kid int;");
            sb.Append($"         isthere INT;");
            sb.Append(@" BEGIN ");
            // Both tables are locked in exclusive mode until the transaction ends, so the
            // count-then-insert below cannot interleave with another session inserting the same
            // keyword; without the locks two sessions could both see zero and insert duplicates.
            sb.Append("  LOCK TABLE DocumentKeyword IN EXCLUSIVE MODE;");
            sb.Append("  LOCK TABLE LnkKeywordDocumentRevision IN EXCLUSIVE MODE;");

            // Each keyword gets its own bind parameter :pkwval0, :pkwval1 and so on, and the block
            // grows by one check-insert-link sequence per keyword.
            foreach (var kword in kwords) {
                var kwvalParam = prms.AddWithValue(string.Format(":pkwval{0}", i++), kword);
                //then check if exists (if not, insert)
                sb.AppendFormat("   SELECT count(ID) INTO isthere FROM DocumentKeyword WHERE DocumentPropertyID = :propid ");
                // Matching is case-insensitive through UPPER: passing "Red" when "RED" exists
                // reuses the existing row and its stored spelling.
                sb.AppendFormat($"     AND UPPER(Value)= UPPER({kwvalParam.ParameterName}); ");
                sb.AppendFormat("   IF isthere = 0 THEN ");
                sb.AppendFormat("     INSERT INTO DocumentKeyword (DocumentPropertyID,Value) ");
                sb.AppendFormat($"     VALUES (:propid, {kwvalParam.ParameterName}) RETURNING ID INTO kid; ");
                sb.AppendFormat("   ELSE ");
                // SELECT INTO expects a single matching row and loads its ID into kid for the link
                // insert below.
                sb.AppendFormat("     SELECT ID INTO kid   FROM DocumentKeyword WHERE DocumentPropertyID = :propid ");
                sb.AppendFormat($"     AND UPPER(Value)= UPPER({kwvalParam.ParameterName}); ");
                sb.AppendFormat("   END IF; ");
                //then insert into keyworddocumentrevision relation table
                sb.AppendFormat("   INSERT INTO LnkKeywordDocumentRevision (KeywordID,DocumentRevisionID) VALUES(kid, :p0); ");

            }


            sb.Append(" END;");
            this.ExecuteNonQuery(CommandType.Text, sb.ToString(), prms);


        }

        /// <summary>
        /// Updates Document and ImportDocument in one PL/SQL block; Flag1 takes autoDelete and
        /// Flag2 is reset to 0, as on creation.
        /// </summary>
        protected override void UpdateDocumentCore(int areaID, string documentID, string folderID, int documentRootID, bool autoDelete) {
            var commandParameters = this.CreateDbParameters();
            commandParameters.AddWithValue(":p0", documentID);
            commandParameters.AddWithValue(":rootid", documentRootID);
            commandParameters.AddIDorNULL(":p1", folderID);
            commandParameters.AddWithValue(":p2", autoDelete);
            commandParameters.AddWithValue(":areaid", areaID);

            const string sql = "BEGIN " +
                " UPDATE Document SET DocumentRootID=:rootid, FolderID=:p1, AreaID=:areaID WHERE ID=:p0; UPDATE ImportDocument SET Flag1=:p2, Flag2=0 WHERE ID=:p0;" +
                "END;";

            ExecuteNonQuery(CommandType.Text, sql, commandParameters);
        }

        /// <summary>
        /// Gets or creates a DocumentRoot for a document number: MERGE inserts the number only when
        /// no row already has it, then the smallest matching ID is read, so duplicates resolve to
        /// the oldest row.
        /// </summary>
        protected override int GetDocumentNumberCore(string value) {
            var params1 = CreateDbParameters();
            // Whitespace-only or null input becomes an empty string and other input is trimmed;
            // Oracle treats an empty string as NULL, which is why the final SELECT also accepts
            // rows with a NULL DocumentNumber when :DN is null.
            var newrecordnumpar = params1.AddWithValue(Util.Var("DN"), (String.IsNullOrWhiteSpace(value)) ? "" : value.Trim()); ;
            var resultpar = params1.AddReturn(":pid", DbType.Int32);

            var sqlCommand =
                $@"
BEGIN 
MERGE INTO DocumentRoot D
USING (
    SELECT NVL(LTRIM(RTRIM(:DN)),'') DocNr FROM Dual
) S
ON (D.DocumentNumber = S.DocNr)
WHEN NOT MATCHED THEN INSERT (DocumentNumber) VALUES (S.DocNr);

SELECT MIN(ID) INTO :pid FROM DocumentRoot WHERE DocumentNumber=NVL(LTRIM(RTRIM(:DN)),'') OR (DocumentNumber IS NULL AND :DN IS NULL); 
END;
";
            ExecuteNonQuery(CommandType.Text, sqlCommand, params1);

            return System.Convert.ToInt32(resultpar.Value);
        }

        /// <summary>
        /// Recomputes latest-revision flags and end dates for a document; when only a revision ID
        /// is given, its document is looked up first, and having neither throws
        /// ArgumentNullException.
        /// </summary>
        protected override void UpdateCalculatedColumnsCore(string documentID, string revisionID) {
            if (string.IsNullOrEmpty(documentID)) {
                var prms1 = CreateDbParameters();
                if (string.IsNullOrEmpty(revisionID)) {
                    throw new ArgumentNullException(nameof(revisionID));
                }
                prms1.AddWithValue(":p0", revisionID);
                var selectsql = "SELECT DocumentID FROM DocumentRevision WHERE ID = :p0";
                documentID = this.ExecuteScalar(CommandType.Text, selectsql, prms1).ToString();
            }
            var prms = CreateDbParameters();
            prms.AddWithValue(":p0", documentID);

            // The revision with the newest StartDate becomes latest with EndDate cleared; every
            // other revision is marked not latest and, if its EndDate is null, receives that
            // newest StartDate. With revisions at T1 and T2 where T1 is before T2, the T2 revision
            // is latest and the T1 revision ends at T2 unless it already had an end date. A
            // document with no revisions makes the SELECT INTO raise NO_DATA_FOUND.
            var sql = @" DECLARE 
                                            CURRREV int; 
                                            DT timestamp; 
					                        BEGIN
					                            SELECT ID, STARTDATE INTO CURRREV, DT FROM (select * from DocumentRevision WHERE DocumentID= :p0 ORDER BY StartDate DESC) where rownum = 1 ;
					                            UPDATE DocumentRevision SET IsLatestRevision=1, EndDate = NULL WHERE DocumentID=:p0 AND ID=CURRREV;
					                            UPDATE DocumentRevision SET IsLatestRevision=0, EndDate = nvl(EndDate,DT) WHERE DocumentID= :p0 AND ID<>CURRREV;
					                        END;";

            this.ExecuteNonQuery(CommandType.Text, sql, prms);
        }

        /// <summary>
        /// Updates a revision in two UPDATE statements: first the fixed columns (name, type, latest
        /// flag, modification data, number, state), then the ordinary property columns, followed by
        /// keyword inserts and memo writes; start and end dates are not changed here.
        /// </summary>
        protected override void UpdateDocumentRevisionCore(string documentRevisionID, string documentName, int docTypeID, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revStat, DateTime modificationDate, int modifiedByUserID, Collection<Property> properties, DbPropertyDefinitionCollection docPropertyDefinitions) {
            string sql = " BEGIN " +
                "   UPDATE DocumentRevision SET " +
                "        Filename = :p1" +
                "       ,DocumentTypeID = :documentTypeID" +
                "       ,IsLatestRevision = :p3" +
                "       ,ModificationDate = :p4" +
                "       ,RevisionNumber = :p6" +
                "       ,ModifiedByUserID = :userid" +
                "       ,RevisionState = :p7" +
                "  WHERE ID = :p0;" +
                "  END;";

            var commandParameters = this.CreateDbParameters();
            commandParameters.AddWithValue("p0", documentRevisionID);
            commandParameters.AddWithValue("p1", documentName);
            commandParameters.AddWithValue("documentTypeID", docTypeID);
            commandParameters.AddWithValue("p3", isLatestRevision);
            commandParameters.AddWithValue("p4", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            commandParameters.AddWithValue("userid", modifiedByUserID);
            commandParameters.AddWithValue("p6", revisionNumber);
            commandParameters.AddWithValue("p7", (int)revStat);

            this.ExecuteNonQuery(CommandType.Text, sql, commandParameters);

            var prms = CreateDbParameters();
            prms.AddWithValue(":revID", documentRevisionID);
            // :revID and the numbered :p1, :p2 property parameters share one collection bound to
            // the property UPDATE.
            var i = 1;

            Collection<Property> multiValueProperties = new Collection<Property>();
            Collection<Property> memoProperties = new Collection<Property>();
            List<string> updatelist = new List<string>();
            foreach (var currentUserProperty in properties) {


                var propDef = docPropertyDefinitions.GetPropertyDefinition(currentUserProperty.Name);
                if (propDef.DataType == DataType.MultiValued) {
                    multiValueProperties.Add(currentUserProperty);
                    continue;
                }
                if (propDef.DataType == DataType.Memo) {
                    memoProperties.Add(currentUserProperty);
                    continue;
                }
                object pValue = Util.FormatParameterValue(propDef, currentUserProperty.Value, Logger);
                var curPrm = prms.AddWithValue(String.Format(":p{0}", i++), pValue);
                var newup = String.Format("{0}={1}", propDef.ShortColumnName, curPrm.ParameterName);
                updatelist.Add(newup);

            }

            //1. General update: 
            if (updatelist.Count > 0) {
                var fsql = String.Format("UPDATE DocumentRevision SET {0} WHERE ID=:revID ", string.Join(",", updatelist.ToArray()));
                this.ExecuteNonQuery(CommandType.Text, fsql, prms);
            }

            //2. Multivalue update: 
            if (multiValueProperties.Count > 0) {
                InsertMultiValueProperties(documentRevisionID, multiValueProperties, docPropertyDefinitions, Logger);
            }

            //3. Memo Properties (updated after the rest is complete);
            foreach (var currentMemoProperty in memoProperties) {
                DbPropertyDefinition propDef = docPropertyDefinitions.GetPropertyDefinition(currentMemoProperty.Name);
                //set memo prop.
                SetMemoProperty(Int32.Parse(documentRevisionID), propDef, currentMemoProperty.Value == null ? null : currentMemoProperty.Value.ToString());
            }
        }

        /// <summary>
        /// Keeps the memo definitions in their input order; together with ExtractNotMemoProperties
        /// it splits a collection into two disjoint parts.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractMemoProperties(DbPropertyDefinitionCollection propDefs) {
            var result = new DbPropertyDefinitionCollection();
            foreach (var prop in propDefs) {
                if (prop.DataType == DataType.Memo) {
                    result.Add(prop);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps every non-memo definition in input order, the complement of ExtractMemoProperties.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractNotMemoProperties(DbPropertyDefinitionCollection propDefs) {
            var result = new DbPropertyDefinitionCollection();
            foreach (var prop in propDefs) {
                if (prop.DataType != DataType.Memo) {
                    result.Add(prop);
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts the folder with a UTC creation time, reads the generated ID, then calls
        /// UpdateFolderCore to record the global ID. Because the new folder already has this name
        /// and parent, the name lookup there finds a folder and no rename runs; UpdateFolderCore
        /// still reads the new folder's AreaID and throws when it is missing or not positive, after
        /// the insert has run.
        /// </summary>
        protected override int CreateNewFolderCore(int areaID, int parentFolderID, string name, string globalID, int userID) {
            var prm = CreateDbParameters();
            const string sql = "INSERT INTO Folder (ParentID,Name,CreatedByUserID,CreationDate,AreaID) VALUES (:p0 ,:p1 ,:userid ,:p4, :areaID) RETURNING ID INTO :pid";
            prm.AddIDorNULL("p0", parentFolderID);
            prm.AddWithValue("p1", name);
            prm.AddWithValue("p4", DateTime.Now.ToUniversalTime());
            prm.AddWithValue("userid", userID);
            prm.AddIDorNULL("areaID", areaID);
            var res = prm.AddReturn("pid", DbType.Int32);
            ExecuteNonQuery(CommandType.Text, sql, prm);
            var newid = Convert.ToInt32(res.Value);
            UpdateFolderCore(newid, parentFolderID, name, globalID);
            return newid;
        }

        /// <summary>
        /// First rewrites the import mapping, then optionally renames or moves the folder. Deleting
        /// rows by folder ID or by global ID before the insert leaves the global ID mapped to this
        /// one folder and this folder to this one global ID.
        /// </summary>
        protected override void UpdateFolderCore(int folderID, int parentFolderID, string name, string globalID) {
            if (!String.IsNullOrEmpty(globalID)) {
                var prm = CreateDbParameters();
                var globalIDPar = prm.AddWithValue(Util.Var("glbalID"), globalID);
                var command = String.Format("DELETE FROM ImportFolder WHERE ID={0} OR GlobalID={1} ", folderID, globalIDPar.ParameterName);
                ExecuteNonQuery(CommandType.Text, command, prm);

                // The same parameter collection is bound again, reusing the global ID parameter
                // for the insert.
                command = String.Format("INSERT INTO ImportFolder (ID,GlobalID) VALUES ({0},{1})", folderID, globalIDPar.ParameterName);
                ExecuteNonQuery(CommandType.Text, command, prm);

            }

            // The rename/move step runs only with a non-empty name and a positive parent ID, and
            // only when no folder with that name already exists under that parent. Renaming folder
            // 7 to "Specs" under parent 3, where folder 9 "Specs" exists, changes nothing and
            // raises no error.
            if (!String.IsNullOrEmpty(name) && parentFolderID > 0) {
                var currentFldID = -1;
                var prm = CreateDbParameters();
                var nameParam = prm.AddWithValue(Util.Var("name"), name);
                var whereCommand = string.Format($"SELECT ID FROM Folder WHERE ParentID={parentFolderID} AND Name={nameParam.ParameterName}");
                var scretval = this.ExecuteScalar(CommandType.Text, whereCommand, prm);
                if (scretval != null && scretval != DBNull.Value)
                    currentFldID = Convert.ToInt32(scretval);

                var areaID = -1;
                // The area is read from the folder itself and written back unchanged; a folder
                // with no positive AreaID throws.
                var areaIDcommand = String.Format("SELECT AreaID FROM Folder WHERE ID={0}", folderID);
                var areaScRetVal = this.ExecuteScalar(CommandType.Text, areaIDcommand);
                if (areaScRetVal != null && areaScRetVal != DBNull.Value)
                    areaID = Convert.ToInt32(areaScRetVal);

                if (areaID <= 0) {
                    throw new Exception("Area id required");
                }

                if (currentFldID <= 0) {
                    var command = string.Empty;
                    var updprm = CreateDbParameters();
                    var updateNameParam = updprm.AddWithValue(Util.Var("name"), name);
                    command = String.Format("UPDATE Folder SET Name={0},ParentID={1},AreaID={2} WHERE ID={3}", updateNameParam.ParameterName, parentFolderID, areaID, folderID);
                    ExecuteNonQuery(CommandType.Text, command, updprm);
                }
            }
        }

        /// <summary>
        /// Full-text column of the revision content index, used for content searches.
        /// </summary>
        protected override string GetFullTextSearchColumnName() {
            return " DOCUMENTREVISIONCONTENTINDEX.FTICONTENT ";
        }

        /// <summary>
        /// Full-text column of the per-document property index maintained by
        /// UpdatePropertyFTIRecordCore.
        /// </summary>
        protected override string GetPropertyCacheFullTextSearchColumnName() {
            return " DOCUMENTREVISIONINDEX.FTICONTENT ";
        }

        /// <summary>
        /// Maps a system property to its column alias and returns that column's ordinal in the
        /// reader; GetOrdinal throws IndexOutOfRangeException when the alias is not a column of the
        /// result.
        /// </summary>
        int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions, SystemProperty systemProperty, IDataReader dataReader) {
            var propDef = propertyDefinitions.GetPropertyDefinition(systemProperty);
            return dataReader.GetOrdinal(propDef.ColumnAlias);
        }

        /// <summary>
        /// Deletes every tag relation of one document revision; the scalar result of the DELETE is
        /// discarded.
        /// </summary>
        protected override void DeleteAllRelationsForDocumentRevisionCore(string revisionID) {
            var prm = CreateDbParameters();

            prm.AddWithValue(":p1", revisionID);

            const string commandString =
               "DELETE FROM DocumentObjectTagRelation where DocumentRevisionID = :p1";

            ExecuteScalar(CommandType.Text, commandString, prm);

        }

        /// <summary>
        /// Deletes every document relation of one object tag revision; the scalar result is
        /// discarded.
        /// </summary>
        protected override void DeleteAllRelationsForObjectTagRevisionCore(string revisionID) {
            var prm = CreateDbParameters();

            prm.AddWithValue(":p1", revisionID);

            const string commandString =
               "DELETE FROM DocumentObjectTagRelation where ObjectTagRevisionID = :p1";

            ExecuteScalar(CommandType.Text, commandString, prm);

        }

        /// <summary>
        /// Replaces internal references of a revision with external ones keyed by its global ID,
        /// then deletes the internal ones. In both inserts GlobalID is the purged revision's own
        /// ImportDocumentRevision GlobalID and RevisionID is the revision at the other end;
        /// Direction 1 marks references where the purged revision was the source, 2 where it was
        /// the target. The inserts must run before the final DELETEs, which remove the rows they
        /// read; references of a revision without an import row are deleted with no external copy.
        /// </summary>
        protected override void PurgeDocumentRevisionReferencesCore(string revisionID) {
            var prm = CreateDbParameters();

            prm.AddWithValue("DocRevID", revisionID);

            const string commandString = @"
                                BEGIN
                                    --Delete external references from the revision
                                    delete from DocumentReferenceExt where RevisionID = :DocRevID;
                                    --replase incoming referenses with external refs
                                    insert into DocumentReferenceExt (GlobalID,RevisionID,ReferenceTypeID,Direction,Name)
                                    (select  idr.GlobalID,TargetID, ReferenceTypeID, 1,Name
                                    from DocumentReference dref, DocumentRevision dr, ImportDocumentRevision idr
                                    where dr.id = dref.SourceID
                                    and dr.id = idr.ID and TargetID IS NOT NULL
                                    and dref.SourceID = :DocRevID);
                                    --replase outgouing referenses with external refs
                                    insert into DocumentReferenceExt (GlobalID,RevisionID,ReferenceTypeID,Direction,Name)
                                    (select  idr.GlobalID,SourceID, ReferenceTypeID, 2,Name
                                    from DocumentReference dref, DocumentRevision dr, ImportDocumentRevision idr
                                    where dr.id = dref.TargetID
                                    and dr.id = idr.ID and SourceID IS NOT NULL
                                    and dref.TargetID = :DocRevID);
                                    DELETE FROM DocumentReference WHERE SourceID = :DocRevID; 
                                    DELETE FROM DocumentReference WHERE TargetID = :DocRevID; 
                                end;
                            ";

            ExecuteScalar(CommandType.Text, commandString, prm);
        }

        /// <summary>
        /// For each tag relation of the revision, stores the tag revision's global ID and ID in
        /// ObjectTagDocumentRelationExt, then deletes the relations; the insert must precede the
        /// delete that removes its source rows.
        /// </summary>
        protected override void PurgeDocTagRevisionRelationsCore(string revisionID) {
            var prm = CreateDbParameters();

            prm.AddWithValue("DocRevID", revisionID);

            const string commandString = @"
                            BEGIN
                                --Delete external relations from the revision
                                delete from DocumentObjectTagRelationExt where RevisionID = :DocRevID;
                                --replace incoming relations with external refs
                                insert into ObjectTagDocumentRelationExt (GlobalID,RevisionID)
                                (
                                Select itr.GlobalID, tr.id from DocumentObjectTagRelation dtrel, ObjectTagRevision tr, ImportObjectTagRevision itr
                                where dtrel.ObjectTagRevisionID = tr.ID
                                and tr.ID = itr.ID
                                and dtrel.DocumentRevisionID =  :DocRevID
                                );
                                DELETE FROM DocumentObjectTagRelation WHERE DocumentRevisionID = :DocRevID;    
                            END;
                            ";

            ExecuteNonQuery(CommandType.Text, commandString, prm);
        }

        /// <summary>
        /// Returns command text deleting zero-length content data of the given type; the type is
        /// embedded as its integer value, and the quoted "Data" identifier is matched
        /// case-sensitively by Oracle.
        /// </summary>
        protected override string ClearEmptyContentDataCommand(ContentDataType type) {
            return String.Format(@"DELETE FROM DocumentRevisionContentData WHERE DocRevisionContentDataType={0} AND DBMS_LOB.GETLENGTH(""Data"")=0", (int)type);
        }

        /// <summary>
        /// Returns command text deleting content index rows whose full-text LOB has zero length.
        /// </summary>
        protected override string ClearEmptyContentIndexCommand() {
            return "DELETE FROM DocumentRevisionContentIndex WHERE DBMS_LOB.GETLENGTH(FTIContent)=0";
        }

        /// <summary>
        /// Makes the document's DocumentRevisionIndex row point at its latest revision and returns
        /// that index row's ID as a string. When no index row exists for any revision of the
        /// document, one is inserted for the revision flagged latest; otherwise the existing row's
        /// ID is read and its revision reference moved to the latest revision. Existence is checked
        /// across all revisions, so a row left on an older revision is reused rather than
        /// duplicated.
        /// </summary>
        protected override string SynchronizeDocPropertyCacheRecordCore(string DocumentID) {
            var params1 = CreateDbParameters();
            params1.AddWithValue(":p1", DocumentID);
            var resultpar = new OracleParameter("pid", DbType.Int32) { Direction = ParameterDirection.ReturnValue };
            params1.Add(resultpar);

            var sqlCommand =
                $@" DECLARE   ifexists INT; BEGIN    SELECT COUNT(dri.id)      INTO ifexists      FROM DocumentRevisionIndex dri,     documentrevision dr     WHERE dri.documentrevisionid = dr.id   AND dr.documentid              = :p1 ;   IF ifexists                    = 0 THEN      INSERT INTO DocumentRevisionIndex (DocumentRevisionId) (SELECT id FROM documentrevision dr WHERE dr.documentid   = :p1 AND dr.islatestrevision = 1 );      SELECT dri.id INTO :pid FROM DocumentRevisionIndex dri, documentrevision dr WHERE dri.documentrevisionid = dr.id AND dr.documentid = :p1;   ELSE      SELECT dri.id INTO :pid FROM DocumentRevisionIndex dri, documentrevision dr WHERE dri.documentrevisionid = dr.id AND dr.documentid = :p1;      UPDATE DocumentRevisionIndex dri SET DocumentRevisionId = (SELECT id FROM documentrevision dr WHERE dr.documentid   = :p1 AND dr.islatestrevision = 1)  WHERE id = :pid ;   END IF; END; ";
            ExecuteNonQuery(CommandType.Text, sqlCommand, params1);
            return Convert.ToString(resultpar.Value);
        }

        /// <summary>
        /// Recomputes the full-text content of one index row from the revision it references, using
        /// the select expression Util.BuildPropertyFTISelect builds from dr.Filename and the given
        /// properties.
        /// </summary>
        protected override void UpdatePropertyFTIRecordCore(string cacheID, List<DbPropertyDefinition> properties) {
            var prms = CreateDbParameters();
            prms.AddWithValue(":p0", cacheID);

            string FTICommand = Util.BuildPropertyFTISelect($"dr.Filename", properties);

            string sqlCommand = String.Format("update DocumentRevisionIndex dri set fticontent = ( Select {0} from  documentrevision dr where dr.ID = dri.DOCUMENTREVISIONID) where dri.id=:p0 ", FTICommand);
            ExecuteNonQuery(CommandType.Text, sqlCommand, prms);

        }

        /// <summary>
        /// Walks AreaDocumentRelation downward from a master through copies of copies and returns
        /// the copy whose document lies in the given area. If 10 was copied to 20 and 20 to 30, and
        /// document 30 is in area 5, FindProjectCopyID("10", 5) returns "30"; no match returns
        /// null.
        /// </summary>
        protected override string FindProjectCopyID(string documentID, int projectID) {
            const string sql = @"
select gpr.ProjectCopyID 
from ( 
   select adr.MasterID MasterID, adr.ProjectCopyID ProjectCopyID, LEVEL PcLevel 
     from AreaDocumentRelation adr 
     start with adr.MasterID = {0} 
     connect by adr.MasterID = prior adr.ProjectCopyID 
   ) gpr 
   inner join Document d on gpr.ProjectCopyID = d.ID 
   inner join Area a on d.AreaID = a.ID 
where d.AreaID = {1} 
";

            var prms = CreateDbParameters();
            var docIDPrm = prms.AddWithValue(Util.Var("docid"), documentID);

            // The document ID is bound while the area ID is formatted into the text; ExecuteScalar
            // yields the first matching row's value.
            var returnValue = this.ExecuteScalar(CommandType.Text, String.Format(sql, docIDPrm.ParameterName, projectID.ToString()), prms);
            if (returnValue != null) {
                return returnValue.ToString();
            }

            return null;
        }

        /// <summary>
        /// Walks AreaDocumentRelation upward from a copy through its master, that master's master
        /// and so on, returning every ancestor ID: for the chain 10 to 20 to 30, starting at 30
        /// gives 20 and 10. A document that is not a copy gives an empty list.
        /// </summary>
        protected override List<int> GetMasterIDsCore(string documentID) {
            const string sql = @"
select gmr.MasterID 
from ( 
   select adr.MasterID MasterID, adr.ProjectCopyID ProjectCopyID, LEVEL MasterLevel 
     from AreaDocumentRelation adr 
     start with adr.ProjectCopyID = {0} 
     connect by adr.ProjectCopyID = prior adr.MasterID 
   ) gmr 
";

            var prms = CreateDbParameters();
            var docIDPrm = prms.AddWithValue(Util.Var("docid"), documentID);

            return this.QueryWithRowMapperDelegate(
                   CommandType.Text,
                   String.Format(sql, docIDPrm.ParameterName),
                   delegate (IDataReader dataReader, int rowNum)
                   {
                       return Convert.ToInt32(dataReader[0]);
                   }, prms).ToList();
        }

    }
}
