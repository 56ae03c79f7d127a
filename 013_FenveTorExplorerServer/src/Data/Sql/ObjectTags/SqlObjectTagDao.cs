/*
 * Implements object tag storage for SQL Server on top of DbObjectTagDao, as T-SQL batches run
 * through the base class's query, scalar and non-query helpers with named parameters. Creating a
 * tag writes the ObjectTag row and its ImportObjectTag row. Creating a revision also adds one row
 * to each custom revision table, then calls UpdateObjectTagRevisionCore, which writes
 * single-valued properties per owner table and passes multi-valued ones to
 * InsertMultiValueProperties. Multi-valued values are keyword rows linked to revisions, and are
 * read, linked, unlinked and listed here. Other methods keep latest-revision flags, the full-text
 * index row and external copies of relations and references that are about to be deleted.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.Logging;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;

namespace FenveTor.ExplorerServer.Data.Sql.ObjectTags
{
    /// <summary>
    /// Holds no state of its own: each method builds a fresh parameter collection and SQL text per
    /// call, so calls do not share anything beyond what the base class holds.
    /// </summary>
    public sealed class SqlObjectTagDao : DbObjectTagDao
    {


        #region constructor


        /// <summary>
        /// Every dependency goes straight to the base constructor; the helpers used below (Util,
        /// Logger, the execute methods) come from there.
        /// </summary>
        public SqlObjectTagDao(IDaoFacade facade, ILogger logger, Afx.Extensions.Caching.GarveTia.CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator, IApplicationConfigurationDao configDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, configDao)
        {

        }



        #endregion

        /// <summary>
        /// Returns one Property per multi-valued definition, whose Value is a List&lt;object&gt; of
        /// that property's keyword values for the revision. All definitions are read in a single
        /// batch that yields one result set per definition. Definitions without values still
        /// appear, with an empty list.
        /// </summary>
        protected override Collection<Property> GetMultiValuedObjectTagProperties(string tagID, string revisionID, DbPropertyDefinitionCollection multiValuedPropertyDefs)
        {
            // With no definitions the result is null, not an empty collection, so callers must
            // expect null here.
            if (multiValuedPropertyDefs == null || multiValuedPropertyDefs.Count <= 0)
            {
                return null;
            }
            var query = new StringBuilder();
            var parameters = CreateDbParameters();
            var paramNameGenerator = Util.GetParameterNameGenerator();
            var pArtRevisionId = parameters.AddWithValue("revisionID", revisionID);


            var queryTemplate = string.Empty;
            queryTemplate = @" SELECT OBJECTTAGPROPERTY.NAME, OBJECTTAGKEYWORD.VALUE ";
            queryTemplate = queryTemplate + " FROM OBJECTTAGKEYWORD INNER JOIN ";
            queryTemplate = queryTemplate + " LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID INNER JOIN ";
            queryTemplate = queryTemplate + " OBJECTTAGPROPERTY ON OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = OBJECTTAGPROPERTY.ID ";
            // {0} and {1} receive parameter names, not values, so every SELECT in the batch stays
            // parameterized; all of them share the single revision parameter.
            queryTemplate = queryTemplate + " WHERE (LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = {0}) ";
            queryTemplate = queryTemplate + " AND (OBJECTTAGPROPERTY.ID = {1}) ; ";

            // create query to get po property values
            foreach (var poPropDef in multiValuedPropertyDefs)
            {
                var tagPropId = parameters.AddWithValue(paramNameGenerator.Current, poPropDef.ID);
                // With two definitions the batch holds two SELECT statements separated by ';',
                // giving two result sets in the same order.
                query.AppendFormat(queryTemplate, pArtRevisionId.ParameterName, tagPropId.ParameterName);
            }

            var result = new Collection<Property>();
            // The row mapper consumes every result set itself and collects into result through the
            // closure; its own return value is not used to build the collection.
            QueryWithRowMapperDelegate<Property>(CommandType.Text, query.ToString(), (dataReader, rowNum) =>
            {
                var firstSet = true;
                do
                {
                    var valueList = new List<object>();
                    var name = string.Empty;
                    // On the first pass the reader is treated as already positioned on a row,
                    // since the mapper is invoked for a row; later result sets need Read to reach
                    // their first row.
                    var hasRow = firstSet || dataReader.Read();
                    firstSet = false;
                    while (hasRow)
                    {
                        // Every row in a set belongs to the same property, so the name from the
                        // last row read is the set's name.
                        name = dataReader.GetString(0);
                        // NULL values are dropped but the name is still taken, so a property whose
                        // rows are all NULL comes out with an empty list.
                        if (!dataReader.IsDBNull(1))
                        {
                            var val = dataReader.GetValue(1);
                            valueList.Add(val);
                        }
                        hasRow = dataReader.Read();
                    }
                    // An empty result set leaves name empty and adds nothing; the loop after the
                    // query supplies that property instead.
                    if (!string.IsNullOrEmpty(name))
                    {
                        result.Add(new Property { Name = name, Value = valueList });
                    }
                } while (dataReader.NextResult());
                return null;
            }, parameters);

            // Matching uses case-sensitive string Equals on the name: if the database returned
            // "Color" and a definition is named "color", a second, empty "color" entry is added.
            foreach (var propDef in multiValuedPropertyDefs)
            {
                var existingProp = result.FirstOrDefault(p => p.Name.Equals(propDef.Name));
                if (existingProp == null)
                {
                    result.Add(new Property { Name = propDef.Name, Value = new List<object>() });
                }
            }
            return result;
        }


        /// <summary>
        /// Bug :291 In object tag master mode search we are not getting the data from document's memo type data.
        /// Fix : Filter all the memo property values and perform search only on non memo properties.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractMemoProperties(DbPropertyDefinitionCollection propDefs)
        {
            // Returns an empty collection, so no property is treated as memo in this
            // implementation.
            return new DbPropertyDefinitionCollection();
        }

        /// <summary>
        /// Bug :291 In object tag master mode search we are not getting the data from document's memo type data.
        /// Fix : Filter all the memo property values and perform search only on non memo properties.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractNotMemoProperties(DbPropertyDefinitionCollection propDefs)
        {
            // Returns the same collection instance, so every property passes through as non-memo.
            return propDefs;
        }


        /// <summary>
        /// Lists the distinct keyword values of one multi-valued property over the tags that match
        /// filter, optionally one page at a time. The value query and the count query share one
        /// join, one WHERE clause and one parameter collection.
        /// </summary>
        protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter,
    DbPropertyDefinition propertyDefinition, int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions)
        {
            #region filter parameters
            var parameters = CreateDbParameters();
            var sb = new StringBuilder();
            var sbCount = new StringBuilder();


            // Filter values become parameters in this collection, which is later passed to both
            // the value query and the count query.
            var whereClause = Util.CreateWhereCommand(propertyDefinitions, filter, parameters);


            #endregion

            #region Join Clause 

            // Only tables referenced by the filter's properties, together with ObjectTag, are
            // collected, so the join grows only as far as the filter needs.
            var userPropDefs = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();


            var referencedTables = new List<DbTableDefinition>();
            referencedTables.Add(Util.Tables.ObjectTag);

            var allRelatedTables = Util.Tables.GetUsedTableCollection(new List<DbPropertyDefinition>(),
                new List<DbPropertyDefinition>(), userPropDefs, referencedTables);
            var strBldJoinStatement = new StringBuilder();

            // The join starts from the keyword table and reaches revisions through the link table,
            // so each keyword row is paired with every revision that uses it.
            strBldJoinStatement.Append(" OBJECTTAGKEYWORD ");
            strBldJoinStatement.Append(" LEFT OUTER JOIN LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID");
            strBldJoinStatement.Append(" LEFT OUTER JOIN OBJECTTAGREVISION ON LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID");

            foreach (var d in allRelatedTables)
            {
                // These two tables are already part of the join above; adding them again would
                // repeat a table name in the FROM clause.
                if (!d.TableName.Equals("OBJECTTAGREVISION", StringComparison.OrdinalIgnoreCase)
                    && !d.TableName.Equals("LNKKEYWORDOBJECTTAGREVISION", StringComparison.OrdinalIgnoreCase))
                {
                    strBldJoinStatement.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", d.UnderlyingName, d.Relation);
                }
            }
            string joinStatement = strBldJoinStatement.ToString();

            #endregion

            var statement = string.Empty;

            var newWhereClause = Util.SafeJoinWhereClauses(statement, whereClause);

            //// restrict the result based on Profile filters - 20100316
            newWhereClause += Util.GetWhereClauseForProfileList(BusinessObjectCategory.ObjectTag, string.Empty);

            sb.AppendFormat(" SELECT DISTINCT OBJECTTAGKEYWORD.VALUE AS KEYWORD FROM {0} WHERE {1} AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = {2}",
                joinStatement, newWhereClause, propertyDefinition.ID);


            // Same FROM and WHERE as the value query, so the count covers the complete, unpaged
            // set of distinct values.
            sbCount.AppendFormat(" SELECT {2} FROM {0} WHERE {1} AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = {3}",
                joinStatement, newWhereClause, Util.FormatDistinctCount("OBJECTTAGKEYWORD.VALUE", DataType.String), propertyDefinition.ID);

            string resultQuery = sb.ToString();

            // handle paging
            if (pageIndex > -1 && pageSize > 0)
            {
                // pageIndex is used as a row offset: pageIndex 2 with pageSize 10 gives start 3
                // and end 12, i.e. rows 3 to 12 ordered by keyword. Paging is skipped when
                // pageIndex is negative or pageSize is not positive.
                int start = pageIndex + 1;
                int end = start + pageSize - 1;
                resultQuery = string.Format(@" SELECT * FROM( " +
                    " SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Row FROM ( {0} ) AS WithRowNumbers ) AS FT WHERE " +
                    " Row >= {1} AND Row <= {2}", resultQuery, start, end);
            }
            // Column 0 is KEYWORD in both the plain and the paged query, since the paged form
            // selects KEYWORD before Row.
            var rowMapper = new RowMapperDelegate<object>(delegate (IDataReader dataReader, int rowNum) { return dataReader[0]; });

            #region result list
            // execute the query and return typed results.
            var resultList = QueryWithRowMapperDelegate(CommandType.Text,
                                       resultQuery, rowMapper, parameters).ToList(); ;

            // add entries to property collection
            var resultCollection = new PropertyValueCollection();
            resultList.ForEach(delegate (object prop)
            {
                resultCollection.Items.Add(prop);
            });
            #endregion

            #region recordcount

            // A first page (pageIndex 0) holding fewer rows than pageSize already contains every
            // value: with pageSize 50 and 12 rows, the count is 12 without another query.
            var performCount = (pageIndex == 0 && resultCollection.Items.Count < pageSize) ? false : true;

            // The count query runs only when the caller asks for it and the page may be
            // incomplete; otherwise ActualRowCount is the number of rows on this page.
            if (calculateRowCount && performCount)
            {

                // count the number of results
                resultCollection.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text,
                    sbCount.ToString(), parameters));
            }
            else
            {
                // this is the result for this page
                resultCollection.ActualRowCount = resultCollection.Items.Count;
            }

            #endregion

            return resultCollection;
        }



        /// <summary>
        /// Without a caller-supplied sort, results are ordered by ObjectTagID ascending.
        /// </summary>
        protected override SortDefinition GetDefaultSortDefinition()
        {
            var retVal = new SortDefinition();
            retVal.SortItems.Add(new SortItem { PropertyName = DtoProperty.ObjectTagID.ToString(), Order = SortOrder.Ascending });
            return retVal;
        }


        /// <summary>
        /// Resolves a system property to its column alias and then to the reader's column index;
        /// GetOrdinal throws if the reader has no column with that alias.
        /// </summary>
        private int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions, SystemProperty systemProperty, IDataReader dataReader)
        {
            var systemPropertydef = propertyDefinitions.GetPropertyDefinition(systemProperty);
            return dataReader.GetOrdinal(systemPropertydef.ColumnAlias);
        }

        /// <summary>
        /// Narrows any filter to a single tag: with a null filter the ID equality is the whole
        /// expression, otherwise the two are ANDed.
        /// </summary>
        protected override Expression AppendObjectTagIDFilter(Expression filter, string tagID)
        {
            var parameterExp = Expression.Equal(Expression.Parameter(DtoProperty.ObjectTagID), new ConstantExpression(tagID));
            return filter == null ? parameterExp : Expression.And(parameterExp, filter);
        }

        /// <summary>
        /// One batch inserts the ObjectTag row and reuses its new identity as the ImportObjectTag
        /// key, so both rows share one ID. The final SELECT returns that ID, which is converted to
        /// a string. Flag2 always starts at 0.
        /// </summary>
        protected override string CreateObjectTagCore(int areaID, string sourceID, string globalObjectTagID, int rootID,
            bool autoDelete)
        {
            var parameters = CreateDbParameters();
            const string strQuery =
                    " DECLARE @ID int;" +
                    " INSERT INTO [ObjectTag] ([AreaID],[ObjectTagRootID],[ImportSourceID]) VALUES (@areaid,@p0,@source); " +
                    "    SELECT @ID=SCOPE_IDENTITY();" +
                    " INSERT INTO [ImportObjectTag] ([ID],[GlobalID],[Flag1],[Flag2]) VALUES (@ID,@p2,@adel,0); " +
                    "    SELECT @ID;";

            parameters.AddWithValue("p0", rootID);
            parameters.AddWithValue("p2", globalObjectTagID);
            parameters.AddWithValue("adel", autoDelete);
            //adding a null value
            parameters.AddIDorNULL("source", sourceID);
            parameters.AddWithValue("areaid", areaID);
            return
                Convert.ToString(ExecuteScalar(CommandType.Text, strQuery, parameters));
        }

        /// <summary>
        /// Inserts a revision with its import row and one row in each custom revision table, all
        /// keyed by the new identity. It then writes the name, type, state and properties through
        /// UpdateObjectTagRevisionCore and returns the new revision ID as a string.
        /// </summary>
        protected override string CreateObjectTagRevisionCore(string objectTagID, string globalRevisionID, string objectTagName,
            int objectTagTypeID, int createdByUserID, DateTime startDate, DateTime? endDate, int modifiedByUserID,
            DateTime modificationDate, Collection<Property> properties, string revisionNumber,
            bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection tagPropertyDefinitions)
        {
            // Custom tables are found by their "ObjectTagRevisionCustom" name prefix among the
            // owner tables of the tag definitions; the names are sorted and de-duplicated.
            var revisionTables = tagPropertyDefinitions.Where(z => z.OwnerTable.TableName.StartsWith("ObjectTagRevisionCustom", StringComparison.OrdinalIgnoreCase)).OrderBy(z => z.OwnerTable.TableName).Select(z => z.OwnerTable.TableName).Distinct().ToList();

            // With no matching definitions the default custom table is still given a row, so every
            // revision has at least one custom row.
            if (revisionTables.Count == 0)
            {
                revisionTables.Add(Util.Tables.ObjectTagRevisionCustom.TableName);
            }

            var parameters = CreateDbParameters();
            var query = "   DECLARE @id int;" +
                    "    INSERT INTO [ObjectTagRevision] ([ObjectTagID],[Name],[ObjectTagTypeID],[RevisionNumber],[IsLatestRevision],[StartDate],[EndDate],[CreatedByUserID],[ModificationDate],[ModifiedByUserID],[RevisionState]) VALUES(@p0,@p1,@TagTypeID,@p9,@p3,@p4,@p44,@cuserid,@p6,@nuserid,@revstat);" +
                    "   SELECT @id=SCOPE_IDENTITY();" +
                    "   INSERT INTO [ImportObjectTagRevision] ([ID],[GlobalID]) VALUES(@id,@p8);";

            foreach (var rt in revisionTables)
            {
                // Each custom table receives an empty row now because UpdateObjectTagRevisionCore
                // only UPDATEs rows WHERE ObjectTagRevisionID matches; without this row, property
                // values for that table would be lost.
                query += "   INSERT INTO " + rt + " ([ObjectTagRevisionID]) VALUES(@id);";
            }

            query += "   SELECT @id;";

            parameters.AddWithValue("p0", objectTagID);
            parameters.AddWithValue("p1", objectTagName);
            parameters.AddWithValue("TagTypeID", objectTagTypeID);
            parameters.AddWithValue("p3", isLatestRevision);
            parameters.AddWithValue("p4", Util.FormatParameterDateTimeValue(startDate, SystemProperty.CreationDate.ToString(), Logger));
            parameters.AddWithValue("p44", Util.FormatParameterDateTimeValue(endDate, "EndDate", Logger));
            parameters.AddWithValue("cuserid", createdByUserID);
            parameters.AddWithValue("p6", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            parameters.AddWithValue("nuserid", modifiedByUserID);
            parameters.AddWithValue("p8", globalRevisionID);
            parameters.AddWithValue("p9", revisionNumber);
            parameters.AddWithValue("revstat", (int)revState);
            // The revision and its custom rows must exist before the update below runs, which is
            // why the insert batch executes first.
            string ret = Convert.ToString(ExecuteScalar(CommandType.Text, query, parameters));
            UpdateObjectTagRevisionCore(ret, objectTagName, objectTagTypeID, revisionNumber, isLatestRevision, revState, modificationDate, modifiedByUserID, properties, tagPropertyDefinitions);
            return ret;
        }





        /// <summary>
        /// Removes the links between one revision and the keywords of one property. The keyword
        /// rows themselves stay, since other revisions may link to them.
        /// </summary>
        protected override void DeleteAllKeyWordValuesCore(string revisionID, DbPropertyDefinition propDef)
        {
            var parameters = CreateDbParameters();
            parameters.AddWithValue("p0", revisionID);
            parameters.AddWithValue("p1", propDef.ID);

            var stb = new StringBuilder();
            stb.AppendFormat("DELETE FROM LnkKeywordObjectTagRevision WHERE KeywordID in (");
            stb.AppendFormat("SELECT LnkKeywordObjectTagRevision.KeywordID ");
            stb.AppendFormat(" FROM LnkKeywordObjectTagRevision, ObjectTagKeyWord ");
            stb.AppendFormat(" WHERE ObjectTagRevisionID = @p0 ");
            stb.AppendFormat(" AND LnkKeywordObjectTagRevision.KeywordID=ObjectTagKeyWord.ID ");
            stb.AppendFormat(" AND ObjectTagKeyWord.ObjectTagPropertyID=@p1");
            // The subquery only picks keyword IDs. The outer ObjectTagRevisionID condition keeps
            // links of other revisions that share those keywords.
            stb.AppendFormat(") AND ObjectTagRevisionID = @p0");


            try
            {
                ExecuteNonQuery(CommandType.Text, stb.ToString(), parameters);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Links each value in kwords to the revision, creating a keyword row for the property when
        /// none has that value. Existing links are not removed; DeleteAllKeyWordValuesCore does
        /// that. A value repeated in kwords reuses one keyword row and is linked once for each
        /// occurrence.
        /// </summary>
        protected override void UpdateKeywordValuesCore(string revisionID, DbPropertyDefinition propDef, List<string> kwords)
        {
            // A null or empty list sends no SQL.
            if (kwords == null || kwords.Count == 0)
                return;
            var parameters = CreateDbParameters();
            parameters = CreateDbParameters();
            parameters.AddWithValue("p0", revisionID);
            parameters.AddWithValue("propid", propDef.ID);
            int i = 0;
            //insert the keyword if it doest exixt! and establish the relationship
            var sb = new StringBuilder();
            sb.Append(" DECLARE @kid int;");
            foreach (var str in kwords)
            {
                // Each value gets its own parameter (pkwval0, pkwval1, ...), so the whole list
                // runs as one batch.
                var p = parameters.AddWithValue(string.Format("pkwval{0}", i++), str);
                // SELECT @kid = ... leaves @kid unchanged when no row matches, so without this
                // reset a new value would be linked to the previous value's keyword.
                sb.AppendFormat(" SET @kid = NULL;");
                sb.AppendFormat(" SELECT @kid = ID FROM ObjectTagKeyword WHERE Value= {0} AND ObjectTagPropertyID = @propid;", p.ParameterName);
                sb.AppendFormat(" IF @kid is NULL");
                sb.AppendFormat(" BEGIN");
                sb.AppendFormat("   INSERT INTO ObjectTagKeyword ([ObjectTagPropertyID],[Value]) VALUES (@propid, {0});", p.ParameterName);
                sb.AppendFormat("   SELECT  @kid = SCOPE_IDENTITY();");
                sb.AppendFormat(" END ");
                sb.AppendFormat(" INSERT INTO LnkKeywordObjectTagRevision (KeywordID,ObjectTagRevisionID) VALUES(@kid, @p0);");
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
        /// Recomputes which revision of a tag is latest. The revision with the most recent
        /// StartDate becomes latest, with EndDate NULL. All others are marked not latest, and any
        /// of them without an EndDate gets that revision's StartDate. Example: revisions R1 (start
        /// t1) and R2 (start t2 &gt; t1) leave R2 latest and R1 ending at t2, unless R1 already had
        /// an EndDate.
        /// </summary>
        protected override void UpdateCalculatedColumnsCore(string objectTagID, string revisionID)
        {
            var parameters = CreateDbParameters();
            var q = new StringBuilder();
            q.AppendFormat("DECLARE @TAGID int;");
            // The tag ID can be passed directly or looked up from a revision; with both empty an
            // ArgumentNullException is thrown before any SQL runs.
            if (string.IsNullOrEmpty(objectTagID))
            {
                if (string.IsNullOrEmpty(revisionID))
                    throw new ArgumentNullException("revisionID");

                var p1 = parameters.AddWithValue("revid", revisionID).ParameterName;
                q.AppendFormat("SELECT TOP 1 @TAGID=ObjectTagID FROM ObjectTagRevision WHERE ID={0};", p1);
            }
            else
            {
                var p0 = parameters.AddWithValue("tid", objectTagID).ParameterName;
                q.AppendFormat("SET @TAGID={0};", p0);
            }
            q.AppendFormat("DECLARE @CURRREV int;" +
                           "DECLARE @DT datetime;");
            q.AppendFormat(" SELECT TOP 1 @CURRREV=ID, @DT=[STARTDATE] FROM ObjectTagRevision WHERE [ObjectTagID]=@TAGID ORDER BY [StartDate] DESC; ");
            q.AppendFormat(" UPDATE ObjectTagRevision SET [IsLatestRevision]=1, [EndDate]=NULL WHERE [ObjectTagID]=@TAGID AND ID=@CURRREV;");
            // ISNULL keeps an existing EndDate, so only open-ended older revisions are closed.
            q.AppendFormat(" UPDATE ObjectTagRevision SET [IsLatestRevision]=0, [EndDate]=ISNULL([EndDate],@DT) WHERE [ObjectTagID]=@TAGID AND ID<>@CURRREV;");

            ExecuteNonQuery(CommandType.Text, q.ToString(), parameters);
        }

        protected override void UpdateObjectTagRevisionCore(string objectTagRevisionID, string objectTagName,
            int objectTagTypeID, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState,
            DateTime modificationDate, int modifiedByUserID,
            Collection<Property> properties, DbPropertyDefinitionCollection tagPropertyDefinitions)
        {
            var parameters = CreateDbParameters();
            var q = "UPDATE ObjectTagRevision SET [Name] = @p1 " +
                    ",[ObjectTagTypeID] = @tagTypeID " +
                    ",[RevisionNumber] = @p6" +
                    ",[IsLatestRevision] = @p3 " +
                    ",[ModificationDate] = @p4 " +
                    ",[ModifiedByUserID] = @userid" +
                    ",[RevisionState] = @p7 " +
                    "WHERE ID = @p0";

            parameters.AddWithValue("p0", objectTagRevisionID);
            parameters.AddWithValue("p1", objectTagName);
            parameters.AddWithValue("tagTypeID", objectTagTypeID);
            parameters.AddWithValue("p3", isLatestRevision);
            parameters.AddWithValue("p4", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            parameters.AddWithValue("userid", modifiedByUserID);
            parameters.AddWithValue("p6", revisionNumber);
            parameters.AddWithValue("p7", (int)revState);

            ExecuteNonQuery(CommandType.Text, q, parameters);

            #region SAVE TAGDEF PROPERTIES 
            parameters = null;
            // A new collection is needed because names such as p1, p3 and p4 are already taken
            // above and would collide with the p1, p2, ... numbering used for property values.
            parameters = CreateDbParameters();

            parameters.AddWithValue("p0", objectTagRevisionID);
            var cnt = 1;

            var multiValueProps = new Collection<Property>();
            // properties must not be null; an empty collection skips straight to the multi-valued
            // step, which then has nothing to do.
            if (properties.Count > 0)
            {
                var dicTables = new Dictionary<string, StringBuilder>();
                foreach (var prop in properties)
                {
                    var framePropDef = tagPropertyDefinitions.GetPropertyDefinition(prop.Name);
                    if (framePropDef.DataType == DataType.MultiValued)
                    {
                        multiValueProps.Add(prop);
                        continue;
                    }
                    StringBuilder strBldColumns;
                    bool isMore;
                    var tableName = framePropDef.OwnerTable.TableName;
                    // The first property of a table starts its UPDATE statement; later ones in the
                    // same table are appended after a comma.
                    if (!dicTables.ContainsKey(framePropDef.OwnerTable.TableName))
                    {
                        strBldColumns = new StringBuilder("UPDATE " + tableName + " SET ");
                        dicTables.Add(framePropDef.OwnerTable.TableName, strBldColumns);
                        isMore = false;
                    }
                    else
                    {
                        strBldColumns = dicTables[framePropDef.OwnerTable.TableName];
                        isMore = true;
                    }
                    // The raw value is converted according to the definition before it becomes a
                    // parameter.
                    var valParam = Util.FormatParameterValue(framePropDef, prop.Value, Logger);
                    // cnt runs across all tables, so parameter names stay unique within the single
                    // combined batch.
                    parameters.AddWithValue("p" + cnt.ToString(), valParam);
                    if (isMore)
                    {
                        strBldColumns.Append(",");
                    }
                    strBldColumns.AppendFormat("[{0}]=@p{1}", framePropDef.ShortColumnName, cnt.ToString());
                    cnt++;
                }

                // execute the sqls
                // each table now has a separate update statement
                q = string.Empty;
                foreach (var table in dicTables.Values)
                {
                    table.Append(" WHERE ObjectTagRevisionID = @p0; ");
                    q = q + table.ToString();

                }
                // cnt above 1 means at least one single-valued property was added; otherwise q is
                // empty and nothing is executed.
                if (cnt > 1)
                {
                    ExecuteNonQuery(CommandType.Text, q, parameters);
                }

            }
            #endregion

            #region Save multi valued properties
            if (multiValueProps.Count != 0)
            {
                InsertMultiValueProperties(objectTagRevisionID, multiValueProps, tagPropertyDefinitions, Logger);
            }
            #endregion
        }

        /// <summary>
        /// Before the revision's document relations are deleted, the global IDs of the related
        /// document revisions are copied to ObjectTagDocumentRelationExt under this revision. Ext
        /// rows already stored for the revision are removed first, so repeated calls do not
        /// duplicate them.
        /// </summary>
        protected override void PurgeTagDocRevisionRelationsCore(string revisionID)
        {
            var parameters = CreateDbParameters();
            parameters.AddWithValue("TagRevID", revisionID);

            const string query = @"
                                delete from ObjectTagDocumentRelationExt where RevisionID = @TagRevID;
                                insert into ObjectTagDocumentRelationExt ([GlobalID],[RevisionID])
                                (
                                Select idr.GlobalID, dtrel.ObjectTagRevisionID from DocumentObjectTagRelation dtrel,DocumentRevision dr, ImportDocumentRevision idr
                                where dtrel.DocumentRevisionID = dr.ID
                                and dr.ID = idr.ID
                                and dtrel.ObjectTagRevisionID = @TagRevID
                                );
                                DELETE FROM DocumentObjectTagRelation WHERE ObjectTagRevisionID = @TagRevID;    
                            ";
            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Turns every reference that touches the revision into an external reference row, then
        /// deletes those references. Each new row is stored against the revision at the other end
        /// and holds the purged revision's GlobalID. Direction is 1 where the purged revision was
        /// the source and 2 where it was the target. The first delete clears ext rows stored
        /// against the purged revision itself.
        /// </summary>
        protected override void PurgeObjectTagRevisionReferencesCore(string revisionID)
        { 
            var parameters = CreateDbParameters();
            parameters.AddWithValue("TagRevID", revisionID);
           
            const string query = @"
                                --Delete external references from the revision
                                delete from ObjectTagReferenceExt where RevisionID = @TagRevID;
                                --replace incoming references with external refs
                                insert into ObjectTagReferenceExt ([GlobalID],[RevisionID],[ReferenceTypeID],[Direction],[Name])
                                (select  idr.GlobalID,TargetID, ReferenceTypeID, 1,dref.Name
                                from ObjectTagReference dref, ObjectTagRevision dr, ImportObjectTagRevision idr
                                where dr.id = dref.SourceID
                                and dr.id = idr.ID and TargetID IS NOT NULL 
                                and dref.SourceID = @TagRevID);
                                --replace outgouing references with external refs
                                insert into ObjectTagReferenceExt ([GlobalID],[RevisionID],[ReferenceTypeID],[Direction],[Name])
                                (select  idr.GlobalID,SourceID, ReferenceTypeID, 2,dref.Name
                                from ObjectTagReference dref, ObjectTagRevision dr, ImportObjectTagRevision idr
                                where dr.id = dref.TargetID
                                and dr.id = idr.ID and SourceID IS NOT NULL 
                                and dref.TargetID = @TagRevID);
                                DELETE FROM ObjectTagReference WHERE SourceID = @TagRevID;  
                                DELETE FROM ObjectTagReference WHERE TargetID = @TagRevID;                                 
 
                            ";

            ExecuteNonQuery(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Makes sure the tag has an ObjectTagRevisionIndex row pointing at its latest revision. An
        /// existing row is re-pointed; otherwise a row with Data ' ' is inserted. The returned
        /// value is the index row ID, which is what UpdatePropertyFTIRecordCore matches as cacheID.
        /// </summary>
        protected override string SynchronizeTagPropertyCacheRecordCore(string ObjectTagID)
        {
            var parameters = CreateDbParameters();

            parameters.AddWithValue("p1", ObjectTagID);

            const string query = @" declare @ID int;  " + 
                " select @ID  = dri.id from ObjectTagRevisionIndex dri, ObjectTagrevision dr where dri.ObjectTagrevisionid = dr.id and dr.ObjectTagid = @p1;   " + 
                " IF @ID IS NULL " + 
                " BEGIN " + 
                "   INSERT INTO ObjectTagRevisionIndex (ObjectTagRevisionId,Data) " + 
                " (select id,' ' from ObjectTagrevision dr where dr.ObjectTagid = @p1 and dr.islatestrevision = 1)    " +    
                "   SELECT @ID=SCOPE_IDENTITY(); END ELSE " + 
                " update ObjectTagRevisionIndex " + 
                " set ObjectTagRevisionId = (select id from ObjectTagrevision dr where dr.ObjectTagid = @p1 and dr.islatestrevision = 1) where id = @ID " + 
                "  ;" +   
                "    SELECT @ID;";
            return Convert.ToString(ExecuteScalar(CommandType.Text, query, parameters));
        }

        /// <summary>
        /// Rebuilds the full-text Data of one index row from the revision name and the given
        /// properties. The revision is joined to every custom revision table, aliased drc0, drc1,
        /// and so on.
        /// </summary>
        protected override void UpdatePropertyFTIRecordCore(string cacheID, List<DbPropertyDefinition> properties)
        {
            #region Create join

            var i = 0;
            var tagRevisionJoinClause = "ObjectTagRevision dr ";
            var tagPropertyJoinCondition = string.Empty;
            foreach (var tablename in Util.GetObjectTagRevisionCustomTables())
            {
                // With two custom tables this yields "ObjectTagRevision dr , T1 drc0, T2 drc1" and
                // the conditions " and dr.ID = drc0.ObjectTagRevisionID  and dr.ID =
                // drc1.ObjectTagRevisionID ".
                tagRevisionJoinClause = tagRevisionJoinClause + ", " + tablename + " drc" + i;
                tagPropertyJoinCondition = tagPropertyJoinCondition + " and dr.ID = drc" + i + ".ObjectTagRevisionID ";
                i++;
            }

            #endregion

            #region make query
            var parameters = CreateDbParameters();
            parameters.AddWithValue("p0", cacheID);

            //// construct the select for the data - we need to add the name
            var selectCaluse = Util.BuildPropertyFTISelect("dr.Name", properties);

            // The joins are inner joins, so a revision lacking a row in any custom table makes the
            // subquery return nothing and Data becomes NULL.
            var q = String.Format(" Update dbo.ObjectTagRevisionIndex set" +
                                  " Data = (Select {0} from {1}" +
                                  "   where dr.ID = ObjectTagRevisionIndex.ObjectTagRevisionID {2}" +
                                  " ) " +
                                  " where ID  = @p0 ", selectCaluse, tagRevisionJoinClause, tagPropertyJoinCondition);

            //// Execute it!
            ExecuteNonQuery(CommandType.Text, q, parameters);

            #endregion
        }

        /// <summary>
        /// The spaces around the name let the base class concatenate it into SQL text without
        /// adding separators.
        /// </summary>
        protected override string GetPropertyCacheFullTextSearchColumnNameOT()
        {
            return " OBJECTTAGREVISIONINDEX.DATA ";
        }

        /// <summary>
        /// Updates the root and area of a tag and resets its import flags the same way creation
        /// sets them: Flag1 from autoDelete, Flag2 to 0.
        /// </summary>
        protected override void UpdateObjectTagCore(int areaID, string tagID, int rootID, bool autoDelete)
        {
            var parameters = CreateDbParameters();
            const string strQuery = "UPDATE ObjectTag SET [ObjectTagRootID]=@RID,[AREAID]=@areaid WHERE ID=@id; " +
                                    "UPDATE ImportObjectTag SET Flag1=@pflag, Flag2=0 WHERE ID=@id;";
            parameters.AddWithValue("id", tagID);
            parameters.AddWithValue("RID", rootID);
            parameters.AddWithValue("pflag", autoDelete);
            parameters.AddWithValue("areaid", areaID);
            ExecuteNonQuery(CommandType.Text, strQuery, parameters);
        }

        /// <summary>
        /// Returns the ObjectTagRoot ID for a tag number, creating the root when the number is new.
        /// The value is trimmed, so "  A-1 " and "A-1" share one root, and null or blank maps to
        /// the empty string.
        /// </summary>
        protected override int GetObjectTagNumberCore(string value)
        {
            string tn = String.IsNullOrWhiteSpace(value) ? "" : value.Trim();
            DbParameterCollection parmaters = CreateDbParameters();
            var pTN = parmaters.AddWithValue(Util.Var("TN"), tn);
            // MERGE inserts only when no root has this number; MIN(ID) then returns one ID even if
            // several roots carry the same number.
            string query = String.Format(@"
BEGIN
	MERGE ObjectTagRoot AS Target
		USING (
			SELECT ISNULL(LTRIM(RTRIM(@TN)),'') AS TagNr 
		) As Source
		ON (Target.ObjectTagNumber = Source.TagNr)
		WHEN NOT MATCHED THEN
			INSERT (ObjectTagNumber) VALUES (Source.TagNr);

	SELECT MIN(ID) FROM ObjectTagRoot WHERE ObjectTagNumber=ISNULL(LTRIM(RTRIM(@TN)),'');
END", pTN);
            int newID = Convert.ToInt32(ExecuteScalar(CommandType.Text, query, parmaters));
            return newID;
        }
    }
}
