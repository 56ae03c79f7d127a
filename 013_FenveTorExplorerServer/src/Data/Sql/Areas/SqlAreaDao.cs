/*
 * Stores and reads areas in a SQL Server database by building T-SQL batches (SCOPE_IDENTITY,
 * ROW_NUMBER, T-SQL variables) and running them through the ExecuteScalar, ExecuteNonQuery and
 * QueryWithRowMapperDelegate helpers inherited from DbAreaDao, whose hooks the methods override.
 * Creating an area writes the Area row, its root folder, its ImportArea record and one empty row
 * per custom property table in a single batch, so later updates keyed by AreaID have a row to
 * change. Scalar property values are written as UPDATE statements built from the property
 * definitions. Multi-valued properties live as keywords in AreaKeyword, linked to areas through
 * LnkKeywordArea. Project copy relations are kept per master/copy pair for documents and object
 * tags. Each area's text is also copied into AreaIndex for full-text search. Values travel as
 * parameters, while table and column names are concatenated into the SQL text from the
 * definitions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.Logging;
using FenveTor.Afx.Extensions;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.ProcessingLists;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Sql.Supports;
using FenveTor.ExplorerServer.Data.Supports;

namespace FenveTor.ExplorerServer.Data.Sql.Areas
{
    public sealed class SqlAreaDao : DbAreaDao
    {
        public SqlAreaDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator,
            IApplicationConfigurationDao applicationConfigurationDao, IProcessingListDao processingListDao, ISecurityDao securityDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, applicationConfigurationDao, processingListDao, securityDao)
        {
        }

        protected override int CreateAreaCore(int importSourceID, string globalID, string areaName, int areaTypeID, int parentAreaID, DateTime creationDate, int createdByUserID,
            DbPropertyDefinitionCollection allProperties, bool isProject)
        {
            // Collects the distinct owner tables whose names start with "AreaCustom" among the
            // given properties. They are sorted by name, so the generated INSERT statements come
            // out in a stable order.
            var propertyTablesToAdd = allProperties.Where(z => z.OwnerTable.TableName.StartsWith("AreaCustom", StringComparison.OrdinalIgnoreCase)).OrderBy(z => z.OwnerTable.TableName).Select(z => z.OwnerTable.TableName).Distinct().ToList();
            //oclegacy begin
            if (propertyTablesToAdd.Count == 0)
            {
                //static table
                propertyTablesToAdd.Add(Util.Tables.AreaCustom.TableName);
            }
            //oclegacy end

            var cmda = CreateDbParameters();

            // The area is inserted with the placeholder path '0' because dbo.GetAreaPath needs the
            // new identity, which exists only after the insert. The root folder takes the area's
            // name, and its identity is written back to Area.RootFolderID.
            string sql = @"
   DECLARE @id int;    DECLARE @rootfolderid int;    
INSERT INTO Area (Name, AreaTypeID, ParentAreaID, ImportSourceID, CreationDate, CreatedByUserID, AreaPath,IsRoot,IsProject) 
VALUES  (@areaName, @areaTypeID, @parentID, @importSourceID , @creationDate, @cuserid, '0',0,@isProject) 
  SELECT @id = SCOPE_IDENTITY(); 
  UPDATE Area SET AreaPath=dbo.GetAreaPath(@id) WHERE ID=@id; 
   INSERT INTO Folder  (ParentID, Name, AreaID, CreatedByUserID, CreationDate) VALUES(NULL, @areaName, @id, @cuserid, @creationDate); 
   SELECT @rootfolderid = SCOPE_IDENTITY(); 
  UPDATE Area SET RootFolderID = @rootfolderid WHERE ID=@id;
  INSERT INTO [ImportArea] ([ID],[GlobalID],[ExternalID]) VALUES(@id,@globalID,@externalID); ";

            // Each custom table gets a row holding only the AreaID. UpdateAreaCore and
            // UpdatePropertyFTICore later find these rows by AreaID.
            foreach (string tableToAdd in propertyTablesToAdd)
            {
                sql += "   INSERT INTO " + tableToAdd + " ([AreaID]) VALUES(@id);";
            }
            sql += "   SELECT @id;";

            cmda.AddWithValue("parentID", parentAreaID);
            cmda.AddWithValue("areaName", areaName);
            // An empty or null globalID is replaced by a new GUID in braced "B" format. ExternalID
            // still receives the globalID exactly as passed in.
            cmda.AddWithValue("globalID", string.IsNullOrEmpty(globalID) ? System.Guid.NewGuid().ToString("B") : globalID);
            cmda.AddWithValue("externalID", globalID);
            cmda.AddWithValue("areaTypeID", areaTypeID);
            cmda.AddWithValue("creationDate", Util.FormatParameterDateTimeValue(creationDate, DtoProperty.CreationDate.ToString(), Logger));
            cmda.AddWithValue("cuserid", createdByUserID);
            // AddIDorNULL is used instead of AddWithValue so the helper can decide how an import
            // source ID is written.
            cmda.AddIDorNULL("importSourceID", importSourceID);
            cmda.AddWithValue("isProject", isProject);

            return Convert.ToInt32(ExecuteScalar(CommandType.Text, sql, cmda));
        }

        /// <summary>
        /// Writes the autoDelete flag, then the scalar property values, then passes the
        /// multi-valued properties to InsertMultiValueProperties. Parameter p0 is always the area
        /// ID, and value parameters are numbered from p1 upwards across every statement in the
        /// command.
        /// </summary>
        protected override void UpdateAreaCore(PropertyType type, int areaID, Collection<Property> areaProps, DbPropertyDefinitionCollection allProperties, bool autoDelete)
        {
            var cmdParemSetAutoCheckin = CreateDbParameters();
            cmdParemSetAutoCheckin.AddWithValue("parea", areaID);
            cmdParemSetAutoCheckin.AddWithValue("pflag", autoDelete);
            // Runs before any property update, even when areaProps is empty. It sets Flag1 to
            // autoDelete and always resets Flag2 to 0.
            string safessetautocheckin = "UPDATE ImportArea SET Flag1=@pflag, Flag2=0 WHERE ID=@parea;";
            this.ExecuteNonQuery(CommandType.Text, safessetautocheckin, cmdParemSetAutoCheckin);

            var cmd = CreateDbParameters();
            var multiValProps = new Collection<Property>();

            int i = 1;
            bool haveToSaveNonMultiValProps = false;
            StringBuilder sbCmdText;
            string commandText = string.Empty;

            cmd.AddWithValue("p0", areaID);

            // Custom properties are columns of the Area table itself, so they are combined into a
            // single UPDATE keyed by Area.ID.
            if (type == PropertyType.Custom)
            {
                sbCmdText = new StringBuilder();
                sbCmdText.Append("UPDATE Area SET ");

                foreach (var prop in areaProps)
                {
                    var def = allProperties.GetPropertyDefinition(prop.Name);

                    if (def.DataType == DataType.MultiValue)
                    {
                        multiValProps.Add(prop);
                    }
                    else
                    {
                        var v = Util.FormatParameterValue(def, prop.Value, Logger);

                        cmd.AddWithValue("p" + i.ToString(), v);

                        // Because i starts at 1, a comma goes before every assignment except the
                        // first. Two properties give "UPDATE Area SET [a]=@p1,[b]=@p2 WHERE ID =
                        // @p0;".
                        if (i > 1)
                            sbCmdText.Append(",");

                        sbCmdText.AppendFormat("[{0}]=@p{1}", def.ShortColumnName, i.ToString());
                        i++;
                        haveToSaveNonMultiValProps = true;
                    }
                }

                sbCmdText.Append(" WHERE ID = @p0;");
                commandText = sbCmdText.ToString();
            }
            else
            {
                // Maps each owner table name to its own UPDATE builder, so properties spread over
                // several tables produce one statement per table.
                var sbList = new Dictionary<string, StringBuilder>();

                foreach (var prop in areaProps)
                {
                    var def = allProperties.GetPropertyDefinition(prop.Name);

                    if (def.DataType == DataType.MultiValue)
                    {
                        multiValProps.Add(prop);
                    }
                    else
                    {
                        bool existingCommand;

                        // The first property for a table opens that table's statement. Later
                        // properties of the same table add a comma and their own assignment.
                        if (!sbList.ContainsKey(def.OwnerTable.TableName))
                        {
                            sbCmdText = new StringBuilder("UPDATE " + def.OwnerTable.TableName + " SET ");
                            sbList.Add(def.OwnerTable.TableName, sbCmdText);
                            existingCommand = false;
                        }
                        else
                        {
                            sbCmdText = sbList[def.OwnerTable.TableName];
                            existingCommand = true;
                        }

                        var v = Util.FormatParameterValue(def, prop.Value, Logger);

                        cmd.AddWithValue("p" + i.ToString(), v);

                        if (existingCommand)
                            sbCmdText.Append(",");

                        // The parameter number keeps counting across tables. Properties a (table
                        // T1), b (T2) and c (T1) give "UPDATE T1 SET [a]=@p1,[c]=@p3" and "UPDATE
                        // T2 SET [b]=@p2".
                        sbCmdText.AppendFormat("[{0}]=@p{1}", def.ShortColumnName, i.ToString());
                        i++;
                        haveToSaveNonMultiValProps = true;
                    }
                }

                // create a composed update script for all tables
                foreach (var sb in sbList.Values)
                {
                    // These tables are keyed by AreaID rather than ID. All statements are joined
                    // into one batch that shares the same parameter collection.
                    sb.Append(" WHERE AreaID = @p0; ");
                    commandText += sb.ToString();
                }
            }

            // Skips execution when every property was multi-valued or none were given. In that
            // case the builder holds only an UPDATE with an empty SET list.
            if (haveToSaveNonMultiValProps && i > 1)
            {
                ExecuteNonQuery(CommandType.Text, commandText, cmd);
            }

            InsertMultiValueProperties(areaID.ToString(), multiValProps, allProperties, Logger);

        }

        /// <summary>
        /// Returns the distinct keyword values of one multi-valued property for the areas matched
        /// by filter, optionally one page at a time. It can also return the total number of
        /// distinct values.
        /// </summary>
        protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition propertyDefinition, int pageIndex, int pageSize,
            bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions)
        {
            var cmd = CreateDbParameters();
            var sbQuery = new StringBuilder();
            var sbCountQuery = new StringBuilder();

            // create where command
            var whereCommand = Util.CreateWhereCommand(propertyDefinitions, filter, cmd);

            // create from tables
            var usedProperties = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();

            var referencedTables = new List<DbTableDefinition>();
            // Works out which additional tables the filter's properties need, together with their
            // join conditions.
            var neededTables = Util.Tables.GetUsedTableCollection(new List<DbPropertyDefinition>(), new List<DbPropertyDefinition>(), usedProperties, referencedTables);

            //Given the way we filter the areas in the tree view we need all Area properties / we connect the tables Area and LNKKEYWORDAREA
            var sbFrom = new StringBuilder();

            // The query starts from the keyword table and left-joins the link and Area tables.
            // Area columns are therefore available to the filter.
            sbFrom.Append(" AREAKEYWORD ");
            sbFrom.Append(" LEFT OUTER JOIN LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID");
            sbFrom.Append(" LEFT OUTER JOIN AREA ON LNKKEYWORDAREA.AREAID = AREA.ID");

            foreach (var table in neededTables)
            {
                // AREA and LNKKEYWORDAREA are already joined above, so they are skipped here to
                // keep them from appearing twice in the FROM clause.
                if (!table.TableName.Equals("AREA", StringComparison.OrdinalIgnoreCase) &&
                    !table.TableName.Equals("LNKKEYWORDAREA", StringComparison.OrdinalIgnoreCase))
                {
                    sbFrom.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", table.UnderlyingName, table.Relation);
                }
            }

            var fromCommand = sbFrom.ToString();
            var additionalFilter = string.Empty;

            var where = Util.SafeJoinWhereClauses(additionalFilter, whereCommand);
            where += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Area, string.Empty);

            // The property ID is formatted directly into the SQL text. The filter values stay as
            // parameters in cmd, which the count query reuses.
            sbQuery.AppendFormat(" SELECT DISTINCT AREAKEYWORD.VALUE AS KEYWORD " +
                                 " FROM {0} WHERE {1}" + " AND AREAKeyword.AREAPropertyID = {2}",
                fromCommand, where, propertyDefinition.ID);

            // Uses the same FROM and WHERE as the value query, so the count covers exactly the
            // values that query can return.
            sbCountQuery.AppendFormat(" SELECT {2} FROM {0} WHERE {1}" +
                                      " AND AREAKeyword.AREAPropertyID = {3}",
                fromCommand, where, Util.FormatDistinctCount("AREAKEYWORD.VALUE", DataType.Custom), propertyDefinition.ID);

            string queryText = sbQuery.ToString();

            //paging
            if (pageIndex > -1 && pageSize > 0)
            {
                // Numbers the sorted values from 1 and keeps rows pageIndex+1 through
                // pageIndex+pageSize. With pageIndex 0 and pageSize 20, it keeps Rw 1 to 20.
                int from = pageIndex + 1;
                int to = from + pageSize - 1;
                queryText = string.Format(" SELECT * FROM(" +
                                          "  SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Rw" +
                                          " FROM ( {0} ) AS WithRowNumbers ) AS FT WHERE " +
                                          " Rw >= {1} AND Rw <= {2}"
                    , queryText, from, to);
            }

            //here we go!
            var resultCollection = new PropertyValueCollection();

            // Only the first column, the keyword value, is kept from each row.
            QueryWithRowMapperDelegate(CommandType.Text, queryText, (dataReader, rowNum) => dataReader[0], cmd).ToList().ForEach(prop => resultCollection.Items.Add(prop));

            //Get Row count, we can skip if we return the full set
            var returnedFullSet = (pageIndex == 0 && (resultCollection.Items.Count < pageSize)); //<- Works if this is the first page of the collection and the number of
            //returned rows is less than pagesize we don't need to execute the count expression

            if (calculateRowCount && !returnedFullSet)
            {
                resultCollection.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, sbCountQuery.ToString(), cmd));
            }
            else
            {
                resultCollection.ActualRowCount = resultCollection.Items.Count;
            }

            return resultCollection;
        }

        /// <summary>
        /// Returns the relation stored for one master/copy pair, with the copy's ProjectCopyState
        /// joined in from the copy table. Returns null when no row matches.
        /// </summary>
        protected override DbProjectCopyRelation GetProjectCopyRelationCore(BusinessObjectCategory mode, string masterID, string copyID)
        {
            string safessqlselect = string.Empty;

            // Only Document and ObjectTag have a query here. They differ only in the relation
            // table and copy table they read.
            if (mode == BusinessObjectCategory.Document)
            {
                safessqlselect = string.Format("SELECT MasterOriginalRevisionID,MasterReleaseRevisionID, PC.ProjectCopyState " +
                                      "FROM AreaDocumentRelation,Document AS PC " +
                                      "WHERE AreaDocumentRelation.ProjectCopyID=PC.ID " +
                                      "AND MasterID=@MasterID " +
                                      "AND ProjectCopyID=@ProjectCopyID");
            }

            if (mode == BusinessObjectCategory.ObjectTag)
            {
                safessqlselect = string.Format("SELECT MasterOriginalRevisionID,MasterReleaseRevisionID, PC.ProjectCopyState " +
                                      "FROM AreaObjectTagRelation,ObjectTag AS PC " +
                                      "WHERE AreaObjectTagRelation.ProjectCopyID=PC.ID " +
                                      "AND MasterID=@MasterID " +
                                      "AND ProjectCopyID=@ProjectCopyID");
            }

            var cmd = CreateDbParameters();

            cmd.AddWithValue("MasterID", masterID);
            cmd.AddWithValue("ProjectCopyID", copyID);

            // Unchanged is passed to GetEnumValue as the fallback state for the third column.
            var retList = QueryWithRowMapperDelegate(CommandType.Text, safessqlselect, (dataReader, rowNum) =>
                                        new DbProjectCopyRelation
                                        {
                                            MasterID = masterID,
                                            MasterOriginalRevisionID = Util.GetIDAsString(dataReader, 0),
                                            MasterReleaseRevisionID = Util.GetIDAsString(dataReader, 1),
                                            ProjectCopyID = copyID,
                                            ProjectCopyState = Util.GetEnumValue(dataReader, 2, ProjectCopyStatus.Unchanged)
                                        }, cmd).ToList();
            if (retList.Count > 0)
            {
                // Only the first matching row is used.
                var skid = retList[0];
                //oclegacy begin
                if (!Validator.IsValidID(skid.MasterOriginalRevisionID))
                    skid.MasterOriginalRevisionID = string.Empty;
                // Revision IDs the validator rejects are returned as empty strings.
                // CreateOrUpdateProjectCopyRelationCore stores such IDs as NULL.
                if (!Validator.IsValidID(skid.MasterReleaseRevisionID))
                    skid.MasterReleaseRevisionID = string.Empty;
                //oclegacy end
                return skid;
            }

            return null;
        }

        /// <summary>
        /// Removes this area's links to every keyword of the given property. The AreaKeyword rows
        /// themselves stay in place for other areas.
        /// </summary>
        protected override void DeleteAllKeyWordValuesCore(string AreaID, DbPropertyDefinition propDef)
        {
            var cmd = CreateDbParameters();

            cmd.AddWithValue("p0", AreaID);
            cmd.AddWithValue("p1", propDef.ID);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("DELETE FROM LnkKeywordArea WHERE KeywordID in (");

            sb.AppendFormat("SELECT LnkKeywordArea.KeywordID ");
            sb.AppendFormat(" FROM LnkKeywordArea, AreaKeyWord ");
            sb.AppendFormat(" WHERE AreaID = @p0");
            sb.AppendFormat(" AND LnkKeywordArea.KeywordID=AreaKeyWord.ID ");
            sb.AppendFormat(" AND AreaKeyWord.AreaPropertyID=@p1");

            // The outer AreaID filter is needed because the subquery returns only keyword IDs, and
            // another area linked to the same keyword would otherwise lose its link as well.
            sb.AppendFormat(") AND AreaID = @p0");

            try
            {
                ExecuteNonQuery(CommandType.Text, sb.ToString(), cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Links the area to each value in kwords, creating missing keywords for the property
        /// first. Existing links are not removed, so callers clear them with
        /// DeleteAllKeyWordValuesCore when replacing values.
        /// </summary>
        protected override void UpdateKeywordValuesCore(string AreaID, DbPropertyDefinition propDef, List<String> kwords)
        {
            // A null or empty list leaves the database untouched.
            if (kwords == null || kwords.Count == 0)
                return;

            var cmda = CreateDbParameters();

            cmda = CreateDbParameters();

            cmda.AddWithValue("p0", AreaID);
            cmda.AddWithValue("propid", propDef.ID);

            int i = 0;

            StringBuilder sb = new StringBuilder();

            sb.Append(" DECLARE @kid int;");

            foreach (var val in kwords)
            {
                // Each value gets its own parameter, pkwval0, pkwval1 and so on. The SQL refers to
                // it by the name returned from AddWithValue.
                var pkwvalPara = cmda.AddWithValue(string.Format("pkwval{0}", i++), val);

                // @kid is reset for every value. A T-SQL SELECT that assigns a variable and
                // matches no row leaves the variable unchanged, so the previous keyword's ID would
                // otherwise be linked instead.
                sb.AppendFormat(" SET @kid = NULL;");

                sb.AppendFormat(" SELECT @kid = ID FROM AreaKeyword " +
                                " WHERE Value= {0} " +
                                " AND AreaPropertyID = @propid;", pkwvalPara.ParameterName);

                sb.AppendFormat(" IF @kid is NULL");
                sb.AppendFormat(" BEGIN");
                // Inserts the keyword only when the lookup found none, then takes the new
                // identity. A value that appears twice in kwords reuses the row created the first
                // time, and a second link insert is issued for it.
                sb.AppendFormat("   INSERT INTO AreaKeyword (AreaPropertyID,Value) VALUES (@propid, {0});", pkwvalPara.ParameterName);
                sb.AppendFormat("   SELECT  @kid = SCOPE_IDENTITY();");
                sb.AppendFormat(" END ");
                sb.AppendFormat(" INSERT INTO LnkKeywordArea (KeywordID,AreaID) VALUES(@kid, @p0);");
            }

            try
            {
                ExecuteNonQuery(CommandType.Text, sb.ToString(), cmda);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts or updates the master/copy relation and sets the copy's ProjectCopyState, all in
        /// one batch. Only documents and object tags are accepted.
        /// </summary>
        protected override void CreateOrUpdateProjectCopyRelationCore(BusinessObjectCategory mode, DbProjectCopyRelation relation)
        {
            if (!(mode == BusinessObjectCategory.Document || mode == BusinessObjectCategory.ObjectTag))
            {
                throw new NotSupportedException(mode.ToString());
            }

            // The relation table and the copy table are chosen by mode and formatted into the SQL.
            // Both come from fixed names only.
            string master = mode == BusinessObjectCategory.Document ? "AreaDocumentRelation" : "AreaObjectTagRelation";
            string copy = mode == BusinessObjectCategory.Document ? "Document" : "ObjectTag";
            bool existingProjectCopyRelation = false;

            var safeSql = string.Format("SELECT COUNT(*) FROM {0} WHERE MasterID=@MasterID AND ProjectCopyID=@ProjectCopyID", master);

            var safeCmd = CreateDbParameters();
            safeCmd.AddWithValue("MasterID", relation.MasterID);
            safeCmd.AddWithValue("ProjectCopyID", relation.ProjectCopyID);

            Object obj = ExecuteScalar(CommandType.Text, safeSql, safeCmd);

            try
            {
                // If the count cannot be converted, existingProjectCopyRelation stays false and
                // the relation is inserted.
                existingProjectCopyRelation = Convert.ToInt32(obj) > 0;
            }
            catch (Exception)
            {
            }

            var sb = new StringBuilder();

            if (existingProjectCopyRelation)
            {
                sb.AppendFormat("UPDATE {0} SET MasterOriginalRevisionID=@MasterOriginalRevisionID, " +
                    " MasterReleaseRevisionID=@MasterReleaseRevisionID ", master);

                sb.AppendFormat("WHERE MasterID=@MasterID AND ProjectCopyID=@ProjectCopyID; ");
            }
            else
            {
                sb.AppendFormat("INSERT INTO {0} (MasterID,MasterOriginalRevisionID,MasterReleaseRevisionID,ProjectCopyID) " +
                    "VALUES (@MasterID,@MasterOriginalRevisionID,@MasterReleaseRevisionID,@ProjectCopyID);", master);
            }

            // The state is written to the copy row whether the relation was inserted or updated.
            sb.AppendFormat("UPDATE {0} SET ProjectCopyState=@State WHERE ID=@ProjectCopyID; ", copy);

            var cmd = CreateDbParameters();
            cmd.AddWithValue("MasterID", relation.MasterID);

            // Revision IDs the validator rejects are stored as NULL. GetProjectCopyRelationCore
            // reads them back as empty strings.
            if (Validator.IsValidID(relation.MasterOriginalRevisionID))
            {
                cmd.AddWithValue("MasterOriginalRevisionID", relation.MasterOriginalRevisionID);
            }
            else
            {
                cmd.AddWithValue("MasterOriginalRevisionID", DBNull.Value);
            }

            if (Validator.IsValidID(relation.MasterReleaseRevisionID))
            {
                cmd.AddWithValue("MasterReleaseRevisionID", relation.MasterReleaseRevisionID);
            }
            else
            {
                cmd.AddWithValue("MasterReleaseRevisionID", DBNull.Value);
            }
            cmd.AddWithValue("ProjectCopyID", relation.ProjectCopyID);
            cmd.AddWithValue("State", (int)relation.ProjectCopyState);

            ExecuteNonQuery(CommandType.Text, sb.ToString(), cmd);
        }

        /// <summary>
        /// Returns one Property per multi-valued definition, each holding a List&lt;Object&gt; of
        /// this area's keyword values. Returns null rather than an empty collection when no
        /// definitions are given.
        /// </summary>
        protected override Collection<Property> GetMultiValuedAreaProperties(string areaID, DbPropertyDefinitionCollection multiValuedPropertyDefs)
        {
            if (multiValuedPropertyDefs == null || multiValuedPropertyDefs.Count <= 0)
            {
                return null;
            }

            var sb = new StringBuilder();
            var cmda = CreateDbParameters();

            var pnameGen = Util.GetParameterNameGenerator();

            var areaPara = cmda.AddWithValue("areaID", areaID);
            // Property IDs are joined into the IN list as text. The area ID is the only parameter.
            var properties = string.Join(",", multiValuedPropertyDefs.Select(p => p.ID).ToArray());

            sb.Append("SELECT AREAPROPERTY.NAME, AREAKEYWORD.VALUE FROM AREAKEYWORD ");
            sb.Append("INNER JOIN LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID ");
            sb.Append("INNER JOIN AREAPROPERTY ON AREAKEYWORD.AREAPROPERTYID = AREAPROPERTY.ID ");

            sb.AppendFormat("WHERE (LNKKEYWORDAREA.AREAID={0} ) AND (AREAPROPERTY.ID IN ({1}) ) ; ", areaPara.ParameterName, properties);

            /**We need to initialize all Multi valued properties as empty collections, so we are sure the UI will clear any values
              * returned from the cache **/
            Collection<Property> coll = new Collection<Property>();

            foreach (var multValDef in multiValuedPropertyDefs)
            {
                Property prop = new Property { Name = multValDef.Name, Value = new List<Object>() };
                coll.Add(prop);
            }

            try
            {
                // Uses its own command and data reader instead of the row mapper, because the rows
                // are merged into properties that already exist.
                using (var cmd = Util.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sb.ToString();

                    cmda.AssociateToCommand(cmd);

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var name = Util.GetString(rdr, 0, "");
                            var value = Util.GetString(rdr, 1, "");

                            if (!String.IsNullOrEmpty(name))
                            {
                                // Rows are matched to definitions by name, ignoring case. Names
                                // with no definition and empty values are skipped.
                                Property prop = coll.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

                                if (prop != null && !String.IsNullOrEmpty(value))
                                {
                                    var list = (List<Object>)prop.Value;
                                    list.Add(value);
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

            return coll;
        }

        /// <summary>
        /// The surrounding spaces let the column expression be concatenated directly into SQL text.
        /// </summary>
        protected override string GetPropertyCacheFullTextSearchColumnNameArea()
        {
            return " AREAINDEX.DATA ";
        }

        /// <summary>
        /// Rebuilds the full-text data of one area in AreaIndex from the given properties.
        /// </summary>
        protected override void UpdatePropertyFTICore(string areaID, List<DbPropertyDefinition> properties)
        {
            var cmda = CreateDbParameters();
            cmda.AddWithValue("areaID", areaID);

            // Makes sure an index row exists, with a single space as its initial data, because the
            // later statement only updates existing rows.
            if (Convert.ToInt32(ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM AreaIndex WHERE AreaID=@areaID", cmda)) == 0)
            {
                var cmdb = CreateDbParameters();
                cmdb.AddWithValue("areaID", areaID);

                ExecuteNonQuery(CommandType.Text, "INSERT INTO AreaIndex (AreaID, Data) VALUES (@areaID, ' ')", cmdb);
            }

            int i = 0;
            string tablesToJoin = "Area dr ";
            string whereToJoin = string.Empty;

            var tablesToSearch = Util.GetAreaCustomTables();

            // Each custom table is added to a comma join under the alias drc0, drc1 and so on,
            // keyed on the area ID. Two tables T1 and T2 give "Area dr , T1 drc0, T2 drc1" and "
            // and dr.ID = drc0.AreaID  and dr.ID = drc1.AreaID ".
            foreach (var table in tablesToSearch)
            {
                tablesToJoin = tablesToJoin + ", " + table + " drc" + i.ToString();
                whereToJoin = whereToJoin + " and dr.ID = drc" + i.ToString() + ".AreaID ";
                i++;
            }

            var cmd = CreateDbParameters();
            cmd.AddWithValue("areaID", areaID);
            var au = Util.BuildPropertyFTISelect("dr.Name", properties);
            // The subquery joins Area with every custom table, so it returns a row only when the
            // area has a row in each of them. Without one, Data is set to NULL.
            var safeSqlCommand = string.Format("UPDATE AreaIndex SET Data = (SELECT {0} from {1} " +
                                                "WHERE dr.ID=AreaIndex.AreaID {2}) WHERE AreaID=@areaID",
                                                au, tablesToJoin, whereToJoin);

            ExecuteNonQuery(CommandType.Text, safeSqlCommand, cmd);
        }
    }
}
