using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;

using FenveTor.Logging;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.Documents;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Sql.Documents
{
  /// <summary>
  /// Provides Document services specific to SQL Server databases.
  /// </summary>
  public sealed class SqlDocumentDao : DbDocumentDao
  {
    #region ctor
    public SqlDocumentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator, IApplicationConfigurationDao configurationDao, IContentDao contentDao) :
        base(facade, logger, cacheProvider, dbUtil, validator, configurationDao, contentDao)
    { 
    }
    #endregion

    #region method overrides
    protected override Collection<Property> GetMultiValuedDocumentProperties(string documentID, string revisionID, DbPropertyDefinitionCollection multiValuedPropertyDefs)
    {
      // Returns null rather than an empty collection when there are no multi-valued definitions.
      if (multiValuedPropertyDefs == null || multiValuedPropertyDefs.Count <= 0) { return null; }

      // in order to create the parameters dynamically
      //  GetParameterNameGenerator() creates a series of unique parameter names
      var builder = new StringBuilder();
      IEnumerator<string> paramNameGenerator = Util.GetParameterNameGenerator();
      var qryParams = this.CreateDbParameters();
      IDbDataParameter revidParam = qryParams.AddWithValue("revisionID", revisionID);
      var propIdsParts = from p in multiValuedPropertyDefs select p.ID;
      // Property IDs are joined straight into the IN list rather than passed as parameters.
      string propIDs = string.Join(",", propIdsParts.ToArray());

      #region load artificial multivalued properties
      StringBuilder sb = new StringBuilder();
      sb.Append("SELECT DOCUMENTPROPERTY.NAME, DOCUMENTKEYWORD.VALUE FROM DOCUMENTKEYWORD ");
      sb.Append("INNER JOIN LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID ");
      sb.Append("INNER JOIN DOCUMENTPROPERTY ON DOCUMENTKEYWORD.DOCUMENTPROPERTYID = DOCUMENTPROPERTY.ID ");
      sb.AppendFormat("WHERE (LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID={0} ) AND (DOCUMENTPROPERTY.ID IN ({1}) ) ; ",
                          revidParam.ParameterName, propIDs);

      //Create a result Collection with the multi valued properties set to ""
      var prColl = new Collection<Property>();
      // Every requested property is returned with an empty list even if it has no keywords. Rows
      // are then matched to it by name, ignoring case.
      foreach (var propDef in multiValuedPropertyDefs)
      {
        Property p = new Property {Name = propDef.Name, Value = new List<object>()};
        prColl.Add(p);
      }
      try
      {
        // execute the SQL query
        using (var cmd = Util.CreateCommand())
        {
          cmd.CommandType = CommandType.Text;
          cmd.CommandText = sb.ToString();

          // associate parameters with command
          qryParams.AssociateToCommand(cmd);

          // read and transfer the data to BusinessObjects
          using (IDataReader dataReader = cmd.ExecuteReader())
          {
            while (dataReader.Read())
            {
              string name = Util.GetString(dataReader, 0, "");
              string val = Util.GetString(dataReader, 1, "");

              if (!string.IsNullOrEmpty(name))
              {
                Property p = prColl.FirstOrDefault(p1 => p1.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                // Empty keyword values and names outside the requested set are skipped.
                if (p != null && !string.IsNullOrEmpty(val))
                {
                  ((List<object>)p.Value).Add(val);
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
      #endregion
      return prColl;
    }

    protected override DbPropertyDefinitionCollection ExtractMemoProperties(DbPropertyDefinitionCollection propDefs)
    {
      // stuff the sql memos into this collection
      return new DbPropertyDefinitionCollection();
    }

    protected override DbPropertyDefinitionCollection ExtractNotMemoProperties(DbPropertyDefinitionCollection propDefs)
    {
      return propDefs;
    }

    protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition propertyDefinition, int pageIndex,
                                             int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions)
    {
      var parameters = CreateDbParameters();

      var qry = new StringBuilder();
      var qryCount = new StringBuilder();
      //create where extension for the query
      string whereClause = Util.CreateWhereCommand(propertyDefinitions, filter, parameters);

      var filterProps = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();

      //create a collection of tables based on the list of properties to be loaded
      //always include the document table
      var listTableDef = new List<DbTableDefinition>();
      listTableDef.Add(Util.Tables.Document);
      var usedTables = Util.Tables.GetUsedTableCollection(new List<DbPropertyDefinition>(), new List<DbPropertyDefinition>(), filterProps, listTableDef);

      var sb = new StringBuilder();

      // The query starts from DocumentKeyword. DocumentRevision and the link table are joined
      // here, so they are skipped in the loop below to avoid joining them twice.
      sb.Append(" DOCUMENTKEYWORD ");
      sb.Append(" LEFT OUTER JOIN LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID");
      sb.Append(" LEFT OUTER JOIN DOCUMENTREVISION ON LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID");
      foreach (var tableDef in usedTables)
      {
        if (!tableDef.TableName.Equals("DOCUMENTREVISION", StringComparison.OrdinalIgnoreCase)
          && !tableDef.TableName.Equals("LNKKEYWORDDOCUMENTREVISION", StringComparison.OrdinalIgnoreCase))
        {
          sb.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", tableDef.UnderlyingName, tableDef.Relation);
        }
      }

      string tableJoinStr = sb.ToString();

      string sPreDfn = string.Empty;
      string whereClausePlusProfileTest = Util.SafeJoinWhereClauses(sPreDfn, whereClause);

      // Adds the profile restriction for all document categories to the filter.
      whereClausePlusProfileTest += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Unknown, string.Empty); // getting all the documents

      //create distinct list query
      qry.AppendFormat(" SELECT DISTINCT DOCUMENTKEYWORD.VALUE AS KEYWORD FROM {0} WHERE {1} AND DocumentKeyword.DocumentPropertyID = {2}",
                            tableJoinStr, whereClausePlusProfileTest, propertyDefinition.ID);

      //Create distinct list count query
      qryCount.AppendFormat(" SELECT {2} FROM {0} WHERE {1} AND DocumentKeyword.DocumentPropertyID = {3}", tableJoinStr,
                            whereClausePlusProfileTest, Util.FormatDistinctCount("DOCUMENTKEYWORD.VALUE", DataType.String), propertyDefinition.ID);

      var sqlStmt = qry.ToString();
      // Paging is 1-based on row numbers. For example, pageIndex 0 and pageSize 20 give rows 1 to
      // 20, and pageIndex 3 gives rows 4 to 23. pageIndex counts rows here, not pages.
      if (pageIndex > -1 && pageSize > 0)
      {
        int startRecord = (pageIndex + 1);
        int endRecord = startRecord + pageSize - 1;

        sqlStmt = string.Format(" SELECT * FROM(" +
                               "  SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Rw " +
                               " FROM ( {0} ) AS WithRowNumbers ) AS FT WHERE  Rw >= {1} AND Rw <= {2}", sqlStmt, startRecord, endRecord);
      }
      var pvColl = new PropertyValueCollection();

      RowMapperDelegate<object> rm = delegate (IDataReader dataReader, int rowNum) { return dataReader[0]; };
      var propertiesColl = QueryWithRowMapperDelegate<object>(CommandType.Text, sqlStmt, rm, parameters);
      propertiesColl.ToList().ForEach(prop => pvColl.Items.Add(prop));

      // only do this if there are probably more records than will fit on the page
      bool moreRowsThanPage = (pageIndex != 0 || pvColl.Items.Count >= pageSize);

      if (calculateRowCount && moreRowsThanPage)
      {
        pvColl.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, qryCount.ToString(), parameters));
      }
      else
      {
        pvColl.ActualRowCount = pvColl.Items.Count;
      }
      return pvColl;
    }

    protected override string GetParentFolderIDCore(string folderID)
    {
      // build the parameters
      var parameters = CreateDbParameters(); // added to make the code consitant
      var paramNameGenerator = Util.GetParameterNameGenerator();
      var sb = new StringBuilder();

      // Uses the generator's Current without calling MoveNext first, so the name depends on how
      // the generator starts.
      IDbDataParameter folderParam = parameters.AddWithValue(paramNameGenerator.Current, folderID);

      // build the query
      sb.AppendFormat("SELECT PARENTID from [Folder] WHERE [ID] = {0}; ", folderParam.ParameterName);

      // execute the query
      return ExecuteScalar(CommandType.Text, sb.ToString(), parameters).ToString();
    }

    protected override string GetFolderPathCore(string folderID)
    {
      // this is a SQL Only operation
      // you don't have to specify the folder ID. it will get the root.
      var parameters = CreateDbParameters(); // added to make the code consitant

      IDbDataParameter folderParam = parameters.AddWithValue("fldid", folderID);
      string sqlText = string.Format("SELECT dbo.GetFullPath({0})", folderParam.ParameterName);
      
      // execute the query
      object val = this.ExecuteScalar(CommandType.Text, sqlText, parameters);

      // A NULL path from dbo.GetFullPath comes back as DBNull and is returned as an empty string.
      if (val is string)
      { return val.ToString(); } 
      else  
      {return string.Empty;}
    }

    protected override SortDefinition GetDefaultSortDefinition()
    {
      return new SortDefinition()
      {
        SortItems = {new SortItem()
                     {
                       PropertyName = DtoProperty.ID.ToString(),
                       Order = SortOrder.Ascending
                     }}
      };
    }

    protected override SortDefinition GetDefaultFolderSortDefinition()
    {
      return new SortDefinition()
      {
        SortItems = { new SortItem()
                     {
                       PropertyName = "ID",
                       Order = SortOrder.Ascending
                     }}
      };
    }

    protected override string GetFolderTableOrViewName()
    {
      return " FolderView ";
    }

    /// <summary>
    /// Creates a new document record.
    /// </summary>
    /// <param name="areaID"></param>
    /// <param name="sourceID">Source of the document. Can be null.</param>
    /// <param name="globalDocumentID">Global document ID</param>
    /// <param name="folderID">Parent document ID</param>
    /// <param name="documentRootID">Document root</param>
    /// <param name="autoDelete">Auto delete flag</param>
    /// <returns>New document ID</returns>
    protected override string CreateDocumentCore(int areaID, string sourceID, string globalDocumentID, string folderID, int documentRootID, bool autoDelete)
    {
      var parameters = CreateDbParameters();
      // @ID carries the Document identity into the ImportDocument insert, so both rows get the
      // same ID and the batch returns it. SCOPE_IDENTITY keeps trigger inserts from changing it.
      string sqlText = " DECLARE @ID int; INSERT INTO [Document] ([DocumentRootID],[FolderID],[ImportSourceID],[AreaID]) VALUES (@p0,@p2,@source,@areaid); " +
                       " SELECT @ID=SCOPE_IDENTITY(); INSERT INTO [ImportDocument] ([ID],[GlobalID],[Flag1],[Flag2]) VALUES (@ID,@p3,@adel,0);  " +
                       " SELECT @ID;";

      parameters.AddWithValue("p0", documentRootID);
      parameters.AddIDorNULL("p2", folderID);
      parameters.AddWithValue("p3", globalDocumentID);
      parameters.AddWithValue("adel", autoDelete);
      parameters.AddIDorNULL("source", sourceID);
      parameters.AddWithValue("areaid", areaID);
      
      var val = this.ExecuteScalar(CommandType.Text, sqlText, parameters);
      return Convert.ToString(val);
    }
    
    /// <summary>
    /// Creates a new document revision record.
    /// </summary>
    /// <param name="documentID">Document ID the revision will be attached to</param>
    /// <param name="globalRevisionID">Global revision ID</param>
    /// <param name="documentName">Document name</param>
    /// <param name="fileSize">Document size</param>
    /// <param name="docTypeID">Document type ID</param>
    /// <param name="createdByUserID"></param>
    /// <param name="startDate">Revision start date</param>
    /// <param name="endDate">Revision end date</param>
    /// <param name="modifiedByUserID">User ID for User who modified document last</param>
    /// <param name="modificationDate">Modification date</param>
    /// <param name="properties">Additional properties (e.g. keywords)</param>
    /// <param name="revisionNumber">Revision number of document</param>
    /// <param name="isLatestRevision">Indicates if revision is the latest revision of the document</param>
    /// <param name="revState">The revision state(original/superseded/cowed) of this revision</param>
    /// <param name="docPropertyDefinitions">Document properties definition</param>
    /// <returns>New document revisionID</returns>
    protected override string CreateDocumentRevisionCore(string documentID, string globalRevisionID, string documentName,
         int fileSize, int docTypeID, int createdByUserID, DateTime startDate, DateTime? endDate,
         int modifiedByUserID, DateTime modificationDate, Collection<Property> properties, string revisionNumber,
         bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection docPropertyDefinitions)
    {
      //Additional tables outside of DocRevCustom should be checked (if any exist).
      var allDocRevTableNames = (from z in docPropertyDefinitions
                                 where z.OwnerTable.TableName.StartsWith("DocumentRevisionCustom", StringComparison.OrdinalIgnoreCase)
                                 orderby z.OwnerTable.TableName
                                 select z.OwnerTable.TableName).Distinct().ToList();
      // With no custom table in the definitions, the default custom table still gets its row.
      if (allDocRevTableNames.Count == 0)
      { allDocRevTableNames.Add(Util.Tables.DocumentRevisionCustom.TableName); }//No target table found, use ECM defined table.

      var parameters = CreateDbParameters();
      string sqlText = "   DECLARE @id int;    " +
                       "INSERT INTO [DocumentRevision] ([DocumentID],[Filename],[FileSize],[DocumentTypeID],[RevisionNumber],[IsLatestRevision],[StartDate],[EndDate],[CreatedByUserID],[ModificationDate],[ModifiedByUserID],[RevisionState]) " +
                       "VALUES(@p0,@p1,@p11,@documentTypeID,@p9,@p3,@p4,@p44,@cuserid,@p6,@nuserid,@p12);" +
                       "   SELECT @id = SCOPE_IDENTITY();" +
                       "   INSERT INTO [ImportDocumentRevision] ([ID],[GlobalID]) VALUES(@id,@p8);";
      
      foreach (var docRevTableName in allDocRevTableNames)
      { sqlText += "   INSERT INTO " + docRevTableName + " ([DocumentRevisionID]) VALUES(@id);"; }

      sqlText += "   SELECT @id;";

      parameters.AddWithValue("p0", documentID);
      parameters.AddWithValue("p1", documentName);
      parameters.AddWithValue("documentTypeID", docTypeID);
      parameters.AddWithValue("p3", isLatestRevision);
      parameters.AddWithValue("p4", Util.FormatParameterDateTimeValue(startDate, SystemProperty.StartDate.ToString(), Logger));
      parameters.AddWithValue("p44", Util.FormatParameterDateTimeValue(endDate, "EndDate", Logger));
      parameters.AddWithValue("cuserid", createdByUserID);
      parameters.AddWithValue("p6", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
      parameters.AddWithValue("nuserid", modifiedByUserID);
      parameters.AddWithValue("p8", globalRevisionID);
      parameters.AddWithValue("p9", revisionNumber);
      parameters.AddWithValue("p11", fileSize);
      parameters.AddWithValue("p12", (int)revState);

      var val = this.ExecuteScalar(CommandType.Text, sqlText, parameters);
      string newID = Convert.ToString(val);
      // The INSERT only writes core columns. Custom and keyword properties are written by this
      // second call, which runs in a separate command.
      UpdateDocumentRevisionCore(newID, documentName, docTypeID, revisionNumber, isLatestRevision, revState, modificationDate,
          modifiedByUserID, properties, docPropertyDefinitions);
      return newID;
      
    }
    
    /// <summary>
    /// Deletes a multi-valued property from a document revision.
    /// </summary>
    /// <param name="revisionID"></param>
    /// <param name="propDef"></param>
    protected override void DeleteAllKeyWordValuesCore(string revisionID, DbPropertyDefinition propDef)
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue("p0", revisionID);
      parameters.AddWithValue("p1", propDef.ID);

      var sb = new StringBuilder();
      // Only removes links for this revision whose keyword belongs to the given property.
      // DocumentKeyword rows stay for reuse.
      sb.AppendFormat("DELETE FROM LnkKeywordDocumentRevision WHERE KeywordID in (", System.Array.Empty<object>());
      sb.AppendFormat("SELECT LnkKeywordDocumentRevision.KeywordID ", System.Array.Empty<object>());
      sb.AppendFormat(" FROM LnkKeywordDocumentRevision, DocumentKeyWord ", System.Array.Empty<object>());
      sb.AppendFormat(" WHERE DocumentRevisionID = @p0 ", System.Array.Empty<object>());
      sb.AppendFormat(" AND LnkKeywordDocumentRevision.KeywordID=DocumentKeyWord.ID ", System.Array.Empty<object>());
      sb.AppendFormat(" AND DocumentKeyWord.DocumentPropertyID=@p1", System.Array.Empty<object>());
      sb.AppendFormat(") AND DocumentRevisionID = @p0", System.Array.Empty<object>());
      try
      {
        ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
      }
      catch (Exception)
      {
        throw;
      }
    }

    protected override void UpdateKeywordValuesCore(string revisionID, DbPropertyDefinition propDef, List<string> kwords)
    {
      // A null or empty list writes nothing and leaves existing links as they are. Clearing is
      // done by DeleteAllKeyWordValuesCore.
      if (kwords == null || kwords.Count == 0) { return; }

      var parameters = CreateDbParameters();

      parameters = CreateDbParameters();
      parameters.AddWithValue("p0", revisionID);
      parameters.AddWithValue("propid", propDef.ID);
      int n = 0;
      var sb = new StringBuilder();
      // Each keyword becomes its own block that reuses @kid. The block looks up the value for this
      // property, inserts it into DocumentKeyword if it is missing, then links it to the revision.
      sb.Append(" DECLARE @kid int;");
      foreach (var kpair in kwords)
      {
        var kwordParam = parameters.AddWithValue($"pkwval{n++}", kpair);
        // @kid is reset on every pass. If it were not, a missing keyword would keep the previous
        // keyword's ID and get linked in its place.
        sb.AppendFormat(" SET @kid = NULL;", System.Array.Empty<object>());
        sb.AppendFormat(" SELECT @kid = ID FROM DocumentKeyword WHERE Value= {0} AND DocumentPropertyID = @propid;", kwordParam.ParameterName);
        sb.AppendFormat(" IF @kid is NULL", System.Array.Empty<object>());
        sb.AppendFormat(" BEGIN", System.Array.Empty<object>());
        sb.AppendFormat("   INSERT INTO DocumentKeyword ([DocumentPropertyID],[Value]) VALUES (@propid, {0});", kwordParam.ParameterName);
        sb.AppendFormat("   SELECT  @kid = SCOPE_IDENTITY();", System.Array.Empty<object>());
        sb.AppendFormat(" END ", System.Array.Empty<object>());
        // There is no check for an existing link, so a keyword that is already linked, or a
        // duplicate in kwords, adds another link row.
        sb.AppendFormat(" INSERT INTO LnkKeywordDocumentRevision (KeywordID,DocumentRevisionID) VALUES(@kid, @p0);", System.Array.Empty<object>());
      }
      try
      {
        ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
      }
      catch (Exception)
      {
        throw;
      }
    }
    
    /// <summary>
    /// Updates a document record. Note this does not update document revision information.
    /// </summary>
    /// <param name="areaID">The area ID.</param>
    /// <param name="documentID">Document ID</param>
    /// <param name="folderID"></param>
    /// <param name="documentRootID">Document root ID</param>
    /// <param name="autoDelete">Auto delete flag</param>
    protected override void UpdateDocumentCore(int areaID, string documentID, string folderID, int documentRootID, bool autoDelete)
    {
      var parameters = CreateDbParameters();
      string sqlText = "UPDATE Document SET [DocumentRootID]=@rootid,[FolderID]=@pfolder,[AREAID]=@areaid WHERE ID=@pdoc; UPDATE ImportDocument SET Flag1=@pflag, Flag2=0 WHERE ID=@pdoc;";

      parameters.AddWithValue("pdoc", documentID);
      parameters.AddWithValue("rootid", documentRootID);
      parameters.AddIDorNULL("pfolder", folderID);
      parameters.AddWithValue("pflag", autoDelete);
      parameters.AddWithValue("areaid", areaID);
      this.ExecuteNonQuery(CommandType.Text, sqlText, parameters);
    }

    protected override int GetDocumentNumberCore(string value)
    {
      // The value is trimmed here as well as in SQL, so " A1 " and "A1" resolve to the same
      // DocumentRoot row.
      string trimmed = String.IsNullOrWhiteSpace(value) ? "" : value.Trim();
      var parameters = CreateDbParameters();
      IDbDataParameter dnParam = parameters.AddWithValue(Util.Var("DN"), trimmed);

      // MERGE inserts the trimmed number only when no row has it yet, and the SELECT then returns
      // the lowest matching ID. A null or blank value becomes the empty document number, which is
      // also shared.
      string sqlText =
          $@"
BEGIN
	MERGE DocumentRoot AS Target
		USING (
			SELECT ISNULL(LTRIM(RTRIM(@DN)),'') AS DocNr 
		) As Source
		ON (Target.DocumentNumber = Source.DocNr)
		WHEN NOT MATCHED THEN
			INSERT (DocumentNumber) VALUES (Source.DocNr);

	SELECT MIN(ID) FROM DocumentRoot WHERE DocumentNumber=ISNULL(LTRIM(RTRIM(@DN)),'');
END";

      return Convert.ToInt32(ExecuteScalar(CommandType.Text, sqlText, parameters));
    }

    /// <summary>
    /// Updates the calculated columns for the given document.
    /// </summary>
    /// <param name="documentID">Document ID</param>
    /// <param name="revisionID">Revision record identifier, which will be used to find the parent document record. Optional if DocumentID is specified.</param>
    protected override void UpdateCalculatedColumnsCore(string documentID, string revisionID)
    {

      var parameters = CreateDbParameters();

      // Revision Flags

      StringBuilder sb = new StringBuilder();

      sb.AppendFormat("DECLARE @DOCID int;");

      // check if we parsed the parent document from the revision
      if (string.IsNullOrEmpty(documentID))
      {
        if (string.IsNullOrEmpty(revisionID)) { throw new ArgumentNullException("revisionID"); }
        string revParamName = parameters.AddWithValue("revid", revisionID).ParameterName;
        // The parent document is resolved inside the batch, so the caller needs either documentID
        // or revisionID. If documentID is given, revisionID is ignored.
        sb.AppendFormat("SELECT TOP 1 @DOCID=DocumentID FROM DocumentRevision WHERE ID={0};", revParamName);
      }
      else
      {
        // otherwise, use the new parameter to reduce calls to the server
        string didParamName = parameters.AddWithValue("did", documentID).ParameterName;
        sb.AppendFormat("SET @DOCID={0};", didParamName);
      }

      sb.AppendFormat("DECLARE @CURRREV int;DECLARE @DT datetime;");
      // Picks the revision with the newest StartDate as current and keeps its StartDate in @DT. If
      // two revisions share that StartDate, TOP 1 picks either one.
      sb.AppendFormat(" SELECT TOP 1 @CURRREV=ID, @DT=[STARTDATE] FROM DocumentRevision WHERE [DocumentID]=@DOCID ORDER BY [StartDate] DESC; ");
      // The current revision is marked latest and its EndDate is cleared, so reopening an older
      // revision makes it open-ended again.
      sb.AppendFormat(" UPDATE DocumentRevision SET [IsLatestRevision]=1,[EndDate]=NULL WHERE [DocumentID]=@DOCID AND ID=@CURRREV; ");
      // Every other revision of the document loses the latest flag. An EndDate that is still NULL
      // is closed at the current revision's StartDate, and an existing EndDate is kept.
      sb.AppendFormat(" UPDATE DocumentRevision SET [IsLatestRevision]=0,[EndDate] = ISNULL([EndDate],@DT) WHERE [DocumentID]=@DOCID AND ID<>@CURRREV;");
      sb.AppendFormat(" UPDATE DocumentRevision SET [EndDate] = ISNULL([EndDate],@DT) WHERE [DocumentID]=@DOCID AND ID<>@CURRREV;");
      this.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
    }
    
    /// <summary>
    /// Updates a document revision record.
    /// </summary>
    /// <param name="documentRevisionID">Document ID</param>
    /// <param name="documentName">Document name</param>
    /// <param name="docTypeID">Document type ID</param>
    /// <param name="revisionNumber">Revision number of document</param>
    /// <param name="isLatestRevision">Indicates if revision is the latest revision of the document</param>
    /// <param name="revState">The revision state(Original/Superseded/Cowed) of this revision</param>
    /// <param name="modificationDate">Modification date</param>
    /// <param name="modifiedByUserID">User ID for User who modified document last</param>
    /// <param name="properties">Additional properties (e.g. keywords)</param>
    /// <param name="docPropertyDefinitions">Document properties definition</param>
    protected override void UpdateDocumentRevisionCore(string documentRevisionID, string documentName, int docTypeID, string revisionNumber,
        bool isLatestRevision, DocumentWorkflowState revState, DateTime modificationDate, int modifiedByUserID, Collection<Property> properties, DbPropertyDefinitionCollection docPropertyDefinitions)
    {
      var parameters = CreateDbParameters();
      string sqlText = "UPDATE [DocumentRevision] SET [Filename] = @p1 ,[DocumentTypeID] = @documentTypeID ,[IsLatestRevision] = @p3 ,[ModificationDate] = @p4," +
                       "[RevisionNumber] = @p6 ,[ModifiedByUserID] = @userid, [RevisionState]=@p7  WHERE ID = @p0";
      parameters.AddWithValue("p0", documentRevisionID);
      parameters.AddWithValue("p1", documentName);
      parameters.AddWithValue("documentTypeID", docTypeID);
      parameters.AddWithValue("p3", isLatestRevision);
      parameters.AddWithValue("p4", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
      parameters.AddWithValue("userid", modifiedByUserID);
      parameters.AddWithValue("p6", revisionNumber);
      parameters.AddWithValue("p7", (int)revState);

      ExecuteNonQuery(CommandType.Text, sqlText, parameters);


      #region update the other properties

      parameters = null;
      parameters = CreateDbParameters();
      parameters.AddWithValue("p0", documentRevisionID);
      int pParamIdx = 1;

      // the check for column name is kind of tough
      // multi-valued properties can't be updated with this call because risk of unexpected side effects
      // so here we'll filter them out
      var multiValuedProperties = new Collection<Property>();
      // Indexes properties without a null check, so a null collection throws here.
      if (properties.Count > 0)
      {
        var sqlSetByTableWithDocumentTypeIDsInsteadOfNames = new Dictionary<string, StringBuilder>(); //1 update per owner table, with the values of the properties of that table
        StringBuilder manyupdatesCurrTable;
        foreach (var p in properties)
        {
          // Custom non-keyword properties are grouped into one UPDATE per owner table, with their
          // values in @p1, @p2 and so on. @p0 is always the revision ID.
          var propDef = docPropertyDefinitions.GetPropertyDefinition(p.Name);

          // add support for multi-valued property update!
          if (propDef.PropertyType == PropertyType.Custom)
          {

            // Keyword properties are collected and written through the keyword tables after the
            // column updates.
            if (propDef.DataType == DataType.Keyword)
            {
              // add this multi valued property to the multi valued property collection
              multiValuedProperties.Add(p);
            }
            else
            {
              bool hasCommas;

              //verify : Does the targeted DMS Table already have an entry? If not, make a new entry for it in the dictionary.
              //  OR IF YES: Add a comma at the current pools during the build.
              if (!sqlSetByTableWithDocumentTypeIDsInsteadOfNames.ContainsKey(propDef.OwnerTable.TableName))
              {
                manyupdatesCurrTable = new StringBuilder("UPDATE " + propDef.OwnerTable.TableName + " SET ");//takes single properties first
                sqlSetByTableWithDocumentTypeIDsInsteadOfNames.Add(propDef.OwnerTable.TableName, manyupdatesCurrTable);
                hasCommas = false;
              }
              else
              {
                manyupdatesCurrTable = sqlSetByTableWithDocumentTypeIDsInsteadOfNames[propDef.OwnerTable.TableName];
                hasCommas = true;
              }

              // add the parameter
              object dValue = Util.FormatParameterValue(propDef, p.Value, Logger);
              parameters.AddWithValue("p" + pParamIdx, dValue);

              // add the column
              if (hasCommas) { manyupdatesCurrTable.Append(","); }
              manyupdatesCurrTable.Append("[" + propDef.ShortColumnName + "]=@p" + pParamIdx);
              pParamIdx++;
            }
          }
          else if (propDef.PropertyType == PropertyType.System)
          {
            // A system or external property in the collection throws. Updates for tables already
            // grouped have not run at that point, so nothing is written.
            throw new Exception("Cannot update system property. " + propDef.Name);
          }
          else if (propDef.PropertyType == PropertyType.External)
          {
            throw new Exception("Cannot update external property. " + propDef.Name);
          }
        }

        // only needed when we deal with the custom properties
        sqlText = string.Empty;
        // additional update for the main revision table here
        foreach (string k in sqlSetByTableWithDocumentTypeIDsInsteadOfNames.Keys)
        {
          // The main revision table is keyed by its own ID. Custom tables link through
          // DocumentRevisionID.
          string linkColumnName = k.Equals("DocumentRevision", StringComparison.OrdinalIgnoreCase) ? "ID" : "DocumentRevisionID";
          sqlText += string.Format("{0} WHERE {1} = @p0; ", sqlSetByTableWithDocumentTypeIDsInsteadOfNames[k], linkColumnName);
        }



        // the contains checks to see if there was at least one property passed along with the update request. If not we'll skip this part
        if (pParamIdx > 1) 
        { ExecuteNonQuery(CommandType.Text, sqlText, parameters); }
        #endregion
      }


      #region handle objecttype properties

      // now handle updating of multi-valued properties
      if (multiValuedProperties.Count != 0)
      {
        InsertMultiValueProperties(documentRevisionID, multiValuedProperties, docPropertyDefinitions, Logger);
      }

      #endregion
    }
    
    /// <summary>
    /// Creates a new folder .
    /// </summary>
    /// <param name="areaID">The area ID.</param>
    /// <param name="parentFolderID">Parent folder ID</param>
    /// <param name="name">Folder name</param>
    /// <param name="globalID">Global ID</param>
    /// <param name="userID">User ID for user who made the folder. Used for audit trail. Can be null if audit trail is turned off.</param>
    /// <returns>New folder ID</returns>
    protected override int CreateNewFolderCore(int areaID, int parentFolderID, string name, string globalID, int userID)
    {
      var parameters = CreateDbParameters();
      string sqlText = "INSERT INTO Folder (ParentID,Name,CreatedByUserID,CreationDate,AreaID) VALUES (@p0 ,@p1 ,@userid ,@p4, @areaID); SELECT  SCOPE_IDENTITY()";

      parameters.AddIDorNULL("p0", parentFolderID);
      parameters.AddWithValue("p1", name);
      parameters.AddWithValue("p4", DateTime.UtcNow);
      parameters.AddWithValue("userid", userID);
      // The area ID goes through AddIDorNULL like the parent ID.
      parameters.AddIDorNULL("areaID", areaID);
      
      int folderId = Convert.ToInt32(ExecuteScalar(CommandType.Text, sqlText, parameters));

      // for these updates we're overriding the operation on the ImportFolder and the Folder table objects.
      UpdateFolderCore(folderId, parentFolderID, name, globalID);
      return folderId;
    }
    
    /// <summary>
    /// Updates a folder record.
    /// </summary>
    /// <param name="folderID">Folder ID</param>
    /// <param name="parentFolderID">Parent folder ID</param>
    /// <param name="name">Folder name</param>
    /// <param name="globalID">Global ID</param>
    protected override void UpdateFolderCore(int folderID, int parentFolderID, string name, string globalID)
    {
      // update import folder
      if (!string.IsNullOrEmpty(globalID))
      {
        var deleteImportParams = CreateDbParameters();
        string globalIDAlias = deleteImportParams.AddWithValue(Util.Var("glbalID"), globalID).ParameterName;
        // Deleting by ID or GlobalID first keeps one ImportFolder row per folder and one folder
        // per global ID. The global ID is moved to this folder if another folder had it.
        string deleteCmdText = $"DELETE FROM ImportFolder WHERE ID={folderID} OR GlobalID={globalIDAlias};INSERT INTO ImportFolder (ID,GlobalID) VALUES ({folderID},{globalIDAlias});";
        this.ExecuteNonQuery(CommandType.Text, deleteCmdText, deleteImportParams);
      }

      // Name and parent only change when both are given and the parent ID is positive, so a root
      // folder is never renamed here.
      if (!String.IsNullOrEmpty(name) && parentFolderID > 0)
      {

        int folderByNameParerntIdAndName = -1;

        var folderByParentIdAndNameParams = CreateDbParameters();
        string nameAlias = folderByParentIdAndNameParams.AddWithValue(Util.Var("name"), name).ParameterName;
        string folderByParentIdAndNameCmdText =  $"SELECT ID FROM Folder WHERE ParentID={parentFolderID} AND Name={nameAlias}";
        var folderHasId = this.ExecuteScalar(CommandType.Text, folderByParentIdAndNameCmdText, folderByParentIdAndNameParams);
        if (folderHasId != null && folderHasId != DBNull.Value)
        {
          folderByNameParerntIdAndName = Convert.ToInt32(folderHasId);
        }

        int areaIDFromFolder = -1;

        var getAreaIdForFolderParams = CreateDbParameters();
        string areaIdCmdText =  $"SELECT AreaID FROM Folder WHERE ID={folderID}";
        var areaIdObj = this.ExecuteScalar(CommandType.Text, areaIdCmdText, getAreaIdForFolderParams);
        if (areaIdObj != null && areaIdObj != DBNull.Value)
        {
          areaIDFromFolder = Convert.ToInt32(areaIdObj);
        }

        // The folder's current AreaID is written back unchanged. A folder without a positive area
        // throws before anything is changed.
        if (areaIDFromFolder <= 0) { throw new Exception("Area id required"); }

        // update Folder table

        // update/insert will fail if a folder with the same name exists in the same directory
        if (folderByNameParerntIdAndName <= 0)
        { // this folder doesn't exist. update it
          var folderUpdateParams = CreateDbParameters();
          string folderNameAlias = folderUpdateParams.AddWithValue(Util.Var("name"), name).ParameterName;
          string folderUpdateCmdText = $"UPDATE Folder SET Name={folderNameAlias},ParentID={parentFolderID},AreaID={areaIDFromFolder} WHERE ID={folderID}";
          this.ExecuteNonQuery(CommandType.Text, folderUpdateCmdText, folderUpdateParams);
        }
      }

      return; // nothing to do
    }

    protected override string GetFullTextSearchColumnName()
    {
      // this varies depending on the database type
      // in SQL, it should be FREETEXT
      // in ORACLE, it should be CONTAINS
      return " DOCUMENTREVISIONCONTENTINDEX.DATA ";
    }

    protected override string GetPropertyCacheFullTextSearchColumnName()
    {
      return " DOCUMENTREVISIONINDEX.DATA ";
    }

    private int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions, SystemProperty systemProperty, IDataReader dataReader)
    {
      var propDef = propertyDefinitions.GetPropertyDefinition(systemProperty);
      return dataReader.GetOrdinal(propDef.ColumnAlias);
    }

    protected override void DeleteAllRelationsForDocumentRevisionCore(string revisionID)
    {
      var parameters = this.CreateDbParameters();
      parameters.AddWithValue("p1", revisionID);

      //Build the DeleteCommand - always delete any ObjectTags relations to the DocRevision
      string sqlText = "DELETE FROM DocumentObjectTagRelation where DocumentRevisionID = @p1";

      this.ExecuteScalar(CommandType.Text, sqlText, parameters);
    }

    protected override void DeleteAllRelationsForObjectTagRevisionCore(string revisionID)
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue("p1", revisionID);

      //Build the DeleteCommand - always delete any Documents relations to the ObjectTagRev
      string sqlText = "DELETE FROM DocumentObjectTagRelation where ObjectTagRevisionID = @p1";
      ExecuteScalar(CommandType.Text, sqlText, parameters);
    }

    protected override void PurgeDocTagRevisionRelationsCore(string revisionID)
    {

      var parameters = CreateDbParameters();
      parameters.AddWithValue("DocRevID", revisionID);

      //Delete
      string sqlText = @"
                                --Delete external relations from the revision
                                delete from DocumentObjectTagRelationExt where RevisionID = @DocRevID;
                                --replace incoming relations with external refs
                                insert into ObjectTagDocumentRelationExt ([GlobalID],[RevisionID])
                                (
                                Select itr.GlobalID, tr.id from DocumentObjectTagRelation dtrel, ObjectTagRevision tr, ImportObjectTagRevision itr
                                where dtrel.ObjectTagRevisionID = tr.ID
                                and tr.ID = itr.ID
                                and dtrel.DocumentRevisionID =  @DocRevID
                                );
                                DELETE FROM DocumentObjectTagRelation WHERE DocumentRevisionID = @DocRevID;    
                            ";

      // execute the command
      ExecuteNonQuery(CommandType.Text, sqlText, parameters);
    }

    protected override void PurgeDocumentRevisionReferencesCore(string revisionID)
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue("DocRevID", revisionID);

      //Delete
      string sqlText = @"
                                --Delete external references from the revision
                                delete from DocumentReferenceExt where RevisionID = @DocRevID;
                                --replace incoming references with external refs
                                insert into DocumentReferenceExt ([GlobalID],[RevisionID],[ReferenceTypeID],[Direction],[Name])
                                (select  idr.GlobalID,TargetID, ReferenceTypeID, 1,Name
                                from DocumentReference dref, DocumentRevision dr, ImportDocumentRevision idr
                                where dr.id = dref.SourceID
                                and dr.id = idr.ID and TargetID IS NOT NULL
                                and dref.SourceID = @DocRevID);
                                --replace outgouing references with external refs
                                insert into DocumentReferenceExt ([GlobalID],[RevisionID],[ReferenceTypeID],[Direction],[Name])
                                (select  idr.GlobalID,SourceID, ReferenceTypeID, 2,Name
                                from DocumentReference dref, DocumentRevision dr, ImportDocumentRevision idr
                                where dr.id = dref.TargetID
                                and dr.id = idr.ID and SourceID IS NOT NULL
                                and dref.TargetID = @DocRevID);
                                DELETE FROM DocumentReference WHERE SourceID = @DocRevID;  
                                DELETE FROM DocumentReference WHERE TargetID = @DocRevID;  
                            ";

      // execute the command
      ExecuteNonQuery(CommandType.Text, sqlText, parameters);
    }

    protected override string ClearEmptyContentDataCommand(ContentDataType type)
    {
      return $"DELETE FROM DocumentRevisionContentData WHERE DocumentRevisionContentDataType={(int)type} AND DATALENGTH(Data)=0";
    }

    protected override string ClearEmptyContentIndexCommand()
    {
      return "DELETE FROM DocumentRevisionContentIndex WHERE DATALENGTH(Data)=0";
    }

    protected override string SynchronizeDocPropertyCacheRecordCore(string DocumentID)
    {
      var parameters = CreateDbParameters();
      parameters.AddWithValue("p1", DocumentID);

      // One cache row per document is reused. If none exists, a row with a single-space Data value
      // is created for the latest revision. If one exists, it is repointed at the current latest
      // revision. More than one latest revision makes the subquery fail.
      string sqlText =
          " declare @ID int;" +
          " select @ID  = dri.id from DocumentRevisionIndex dri, documentrevision dr where dri.documentrevisionid = dr.id and dr.documentid = @p1;  " +
          " IF @ID IS NULL " +
          " BEGIN   " +
          " INSERT INTO DocumentRevisionIndex (DocumentRevisionId,Data) " +
          " (select id,' ' from documentrevision dr where dr.documentid = @p1 and dr.islatestrevision = 1)" +
          "    SELECT @ID=SCOPE_IDENTITY(); END ELSE " +
          " update DocumentRevisionIndex " +
          " set DocumentRevisionId = (select id from documentrevision dr where dr.documentid = @p1 and dr.islatestrevision = 1) where id = @ID" +
          "   ;   " +
          " SELECT @ID;";
      var val = this.ExecuteScalar(CommandType.Text, sqlText, parameters);
      return Convert.ToString(val);
    }

    /// <summary>
    /// Fills the cache row from the revision joined to every custom table with inner joins, so a
    /// revision missing a row in any custom table gets NULL Data.
    /// </summary>
    protected override void UpdatePropertyFTIRecordCore(string cacheID, List<DbPropertyDefinition> properties)
    {
      //Build a mega join to all the drc tables and build the select string
      int counter = 0;
      string tableList = "DocumentRevision dr ";
      string joinClause = string.Empty;

      var drcTables = Util.GetDocumentRevisionCustomTables();

      foreach (string drcTableName in drcTables)
      {
        tableList = tableList + ", " + drcTableName + " drc" + counter;
        joinClause = joinClause + " and dr.ID = drc" + counter + ".DocumentRevisionID ";
        counter++;
      }

      //Fill in the parameters
      var sqlParams = CreateDbParameters();
      sqlParams.AddWithValue("p0", cacheID);

      //build the cache string
      string selectString = Util.BuildPropertyFTISelect("dr.Filename", properties);

      //Build the SQL text - note the filename column in the cache table is actually a concatenation of everything
      string sqlText = $" Update dbo.DocumentRevisionIndex set Data = (Select {selectString} from {tableList}" +
                       $"   where dr.ID = DocumentRevisionIndex.DocumentRevisionID {joinClause} )  where ID  = @p0 ";

      ExecuteNonQuery(CommandType.Text, sqlText, sqlParams);
    }

    protected override string FindProjectCopyID(string documentID, int projectID)
    {
      // Walks copy relations down from the master through copies of copies, and returns the first
      // copy found in the given project area. The projectID value is inserted into the query text
      // as a number.
      var query = @"
with GetPcRecursive(MasterID, ProjectCopyID, PcLevel) 
as 
( 
   select adr.MasterID, adr.ProjectCopyID, 1 as [pcLevel] 
   from AreaDocumentRelation adr where MasterID = {0} 
   union all 
   select adr.MasterID, adr.ProjectCopyID, [pcLevel] + 1 
   from AreaDocumentRelation adr inner join GetPcRecursive gpr on adr.MasterID = gpr.ProjectCopyID 
 ) 
select gpr.ProjectCopyID 
from 
   GetPcRecursive gpr 
   inner join Document d on gpr.ProjectCopyID = d.ID 
   inner join Area a on d.AreaID = a.ID 
where d.AreaID = {1} 
";
      var parameters = CreateDbParameters();
      string docIdParamName = parameters.AddWithValue("docid", documentID).ParameterName;
      var result = ExecuteScalar(CommandType.Text, String.Format(query, docIdParamName, projectID.ToString()), parameters);
      return result?.ToString();
    }

    protected override List<int> GetMasterIDsCore(string documentID)
    {
      //Find the pc parents
      var query = @"
with GetMasterRecursive(MasterID, ProjectCopyID, MasterLevel) 
as 
( 
   select adr.MasterID, adr.ProjectCopyID, 1 as [masterLevel] 
   from AreaDocumentRelation adr where adr.ProjectCopyID = {0} 
   union all 
   select adr.MasterID, adr.ProjectCopyID, [masterLevel] + 1 
   from AreaDocumentRelation adr inner join GetMasterRecursive gmr on adr.ProjectCopyID = gmr.MasterID 
 ) 
select gmr.MasterID from GetMasterRecursive gmr 
";

      var parameters = CreateDbParameters();
      string docIdParamName = parameters.AddWithValue("docid", documentID).ParameterName;
      return QueryWithRowMapperDelegate<int>(CommandType.Text, String.Format(query, docIdParamName), (dataReader, rowNum) =>
      {
        return Convert.ToInt32(dataReader[0]);
      }, parameters).ToList();
    }
    #endregion method overrides
  }    
}
