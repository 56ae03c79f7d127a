/*
 * Reads and writes object tags and their revisions in Oracle, filling in the storage hooks that
 * DbObjectTagDao declares. Every method builds SQL or an anonymous PL/SQL block with
 * colon-prefixed bind parameters and runs it through the base query helpers. Plain property values
 * are columns of ObjectTagRevision. Multi-valued values are ObjectTagKeyword rows joined to a
 * revision through LnkKeywordObjectTagRevision, and memo values are written one at a time through
 * SetMemoProperty. Purging copies a revision's references and document relations into the external
 * tables, keyed by its GlobalID, before the internal rows are deleted. ObjectTagRevisionIndex
 * keeps one row per tag that points at its latest revision and holds its full-text content.
 */
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.ExplorerServer.Data.ObjectTags;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Logging;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;

namespace FenveTor.ExplorerServer.Data.Oracle.ObjectTags
{
    /// <summary>
    /// Oracle variant of the tag DAO; it holds no state of its own beyond what the base constructor
    /// receives, so every method works only on its arguments and the database.
    /// </summary>
    public sealed class OracleObjectTagDao : DbObjectTagDao
    {
        /// <summary>
        /// Passes the Oracle utility and validator up to the base class, which exposes them to
        /// these overrides (for example as Util).
        /// </summary>
        public OracleObjectTagDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil,
            OracleValidator validator, Data.Configurations.IApplicationConfigurationDao configDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, configDao)
        {
        }


        /// <summary>
        /// Runs one keyword query per definition, so N multi-valued definitions cost N round trips;
        /// the result has one Property per definition, in definition order, whose Value is the list
        /// of that definition's keyword strings.
        /// </summary>
        protected override Collection<Property> GetMultiValuedObjectTagProperties(string tagID, string revisionID,
            DbPropertyDefinitionCollection multiValuedPropertyDefs)
        {
            // A null or empty definition set yields null rather than an empty collection, so
            // callers must check for null.
            if (multiValuedPropertyDefs == null || multiValuedPropertyDefs.Count <= 0) return null;

            var multiValuedProperties = new Collection<Property>();

            foreach (var definition in multiValuedPropertyDefs)
            {
                var values = this.GetMultiValuedObjectTagPropertyValues(tagID, revisionID, definition);

                multiValuedProperties.Add(new Property { Name = definition.Name, Value = values });
            }

            return multiValuedProperties;
        }

        /// <summary>
        /// Returns the keyword values linked to one revision of one tag for one property, following
        /// OBJECTTAGKEYWORD to the link table and on to OBJECTTAGREVISION.
        /// </summary>
        private List<object> GetMultiValuedObjectTagPropertyValues(string tagID, string revisionID,
            DbPropertyDefinition multiValuedPropertyDef)
        {
            var query = new StringBuilder();
            var args = CreateDbParameters();
            var pgen = Util.GetParameterNameGenerator();

            // All three filter values are bound as parameters; Util.Var supplies the parameter
            // names, which are spliced into the WHERE text below.
            var pTagId = args.AddWithValue(Util.Var("tagID"), tagID);
            var pRevisionId = args.AddWithValue(Util.Var("revisionID"), revisionID);
            var pPropertyId = args.AddWithValue(Util.Var("propid"), multiValuedPropertyDef.ID);

            query.Append(" SELECT OBJECTTAGKEYWORD.VALUE ");

            query.Append(" FROM OBJECTTAGKEYWORD INNER JOIN ");
            query.Append(" LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID INNER JOIN ");
            query.Append(" OBJECTTAGREVISION ON LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID ");

            // Both the tag ID and the revision ID must match, so a revision ID that belongs to
            // another tag returns no rows.
            query.AppendFormat(" WHERE (OBJECTTAGREVISION.OBJECTTAGID = {0} ) AND (OBJECTTAGREVISION.ID = {1} ) ",
                pTagId.ParameterName, pRevisionId.ParameterName);
            query.AppendFormat(" AND (OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = {0} ) ", pPropertyId.ParameterName);

            // Each row is mapped to a string through Util.GetString, with string.Empty passed as
            // the fallback.
            var getMultiValuePropertiesResult = (List<object>)this.QueryWithRowMapperDelegate<object>(
                CommandType.Text, query.ToString(),
                (dataReader, rowNum) => Util.GetString(dataReader, 0, string.Empty),
                args);

            // A null result is replaced with an empty list, so the caller always receives a list
            // it can store as a property value.
            if (getMultiValuePropertiesResult == null) getMultiValuePropertiesResult = new List<object>();

            return getMultiValuePropertiesResult;
        }

        /// <summary>
        /// Lists the distinct keyword values of one multi-valued property across all tag revisions
        /// that match the filter, with optional paging and an optional total count of distinct
        /// values.
        /// </summary>
        protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(
            Expression filter,
            DbPropertyDefinition propertyDefinition,
            int pageIndex,
            int pageSize,
            bool calculateRowCount,
            DbPropertyDefinitionCollection propertyDefinitions)
        {
            var args = CreateDbParameters();
            var q = new StringBuilder();
            var rowCountCommand = new StringBuilder();

            // The filter is turned into WHERE text here; its values are added to args, which the
            // page query and the count query both share.
            var whereClause = Util.CreateWhereCommand(propertyDefinitions, filter, args);

            // Collects every property the filter refers to, so the tables those properties live in
            // can be joined below.
            var requiredProps = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();

            var tableDefs = new List<DbTableDefinition> { Util.Tables.ObjectTag };
            var tables = Util.Tables.GetUsedTableCollection(
                new List<DbPropertyDefinition>(),
                new List<DbPropertyDefinition>(),
                requiredProps,
                tableDefs);

            var fromClause = new StringBuilder();
            // The FROM clause starts at the keyword table, so each keyword link yields one row and
            // tags without keywords for this property never appear.
            fromClause.Append(" OBJECTTAGKEYWORD ");

            fromClause.Append(" LEFT OUTER JOIN LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID");
            fromClause.Append(" LEFT OUTER JOIN OBJECTTAGREVISION ON LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID");

            foreach (DbTableDefinition table in tables)
            {
                // The revision table and the link table are already joined above; skipping them
                // here keeps the same table from being joined twice.
                if (!table.TableName.Equals("OBJECTTAGREVISION", StringComparison.OrdinalIgnoreCase)
                    && !table.TableName.Equals("LNKKEYWORDOBJECTTAGREVISION", StringComparison.OrdinalIgnoreCase))
                {
                    fromClause.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", table.UnderlyingName, table.Relation);
                }
            }

            string from = fromClause.ToString();
            // The filter clause is joined to an empty start through SafeJoinWhereClauses, then the
            // profile-list restriction for TagSearch is appended.
            string where = string.Empty;
            where = Util.SafeJoinWhereClauses(where, whereClause);
            where += Util.GetWhereClauseForProfileList(BusinessObjectCategory.TagSearch, string.Empty);

            // The result column is aliased KEYWORD because the paging wrapper below orders by and
            // selects that name.
            q.AppendFormat(" SELECT DISTINCT OBJECTTAGKEYWORD.VALUE AS KEYWORD FROM {0} WHERE {1} AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = {2}", from, where, propertyDefinition.ID);
            // The count query uses the same FROM and WHERE text and the same args as the page
            // query, so its total matches the rows that paging walks through.
            rowCountCommand.AppendFormat(" SELECT {2} FROM {0} WHERE {1} AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = {3}", from, where, Util.FormatDistinctCount("OBJECTTAGKEYWORD.VALUE", DataType.Char), propertyDefinition.ID);

            var recordSetQuery = q.ToString();
            // Paging applies only when pageIndex is at least 0 and pageSize is positive; otherwise
            // the unordered DISTINCT query returns every value.
            if (pageIndex > -1 && pageSize > 0)
            {
                // pageIndex works as a zero-based row offset, not a page number: with pageIndex 20
                // and pageSize 10, upper is 21 and lower is 30, so rows 21 to 30 of the sorted
                // list are returned.
                var upper = (pageIndex + 1);
                var lower = (upper + pageSize) - 1;
                // ROW_NUMBER numbers the distinct values from 1 in ascending keyword order, which
                // makes the page boundaries stable between calls.
                recordSetQuery = string.Format(
                    " SELECT * FROM("
                    + "  SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Rw FROM ( "
                    + " {0}"
                    + " ) WithRowNumbers ) FT WHERE "
                    + " Rw >= {1} AND Rw <= {2}"
                    , recordSetQuery
                    , upper, lower
                    );
            }

            var resultCollection = new PropertyValueCollection();

            QueryWithRowMapperDelegate<object>(CommandType.Text, recordSetQuery,
                delegate (IDataReader dataReader, int rowNum)
                {
                    // Only the first column is read, which in the paged query is the KEYWORD value
                    // and not the row number.
                    return dataReader[0];
                }, args).ToList().ForEach(prop => resultCollection.Items.Add(prop));

            // The count query is skipped only on the first page when it came back short: pageIndex
            // 0, pageSize 50 and 12 rows give a count of 12 with no extra query. When paging is
            // off with pageIndex 0 and pageSize at most 0, the condition is true, so the count
            // still runs if it was requested.
            var queryRowCount = pageIndex != 0 || resultCollection.Items.Count >= pageSize;
            if (calculateRowCount && queryRowCount)
            {
                // Convert.ToInt32 turns the numeric scalar that Oracle returns into an int.
                resultCollection.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, rowCountCommand.ToString(), args));
            }
            else
            {
                // use this to avoid unnecessary query
                resultCollection.ActualRowCount = resultCollection.Items.Count;
            }

            return resultCollection;
        }

        /// <summary>
        /// Tag lists that arrive without a sort are ordered by tag number, ascending.
        /// </summary>
        protected override SortDefinition GetDefaultSortDefinition()
        {
            return new SortDefinition
            {
                SortItems = 
                { 
                    new SortItem
                    { 
                        PropertyName = DtoProperty.TagNumber.ToString(), 
                        Order = SortOrder.Asc
                    }
                }
            };
        }

        /// <summary>
        /// Finds the reader column of a system property through the column alias in its definition;
        /// IDataReader.GetOrdinal throws when that alias is not in the result set.
        /// </summary>
        private int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions,
            SystemProperty systemProperty, IDataReader dataReader)
        {
            DbPropertyDefinition propDef =
                propertyDefinitions.GetPropertyDefinition(systemProperty);
            return dataReader.GetOrdinal(propDef.ColumnAlias);
        }

        /// <summary>
        /// The tag ID condition is placed first and ANDed with any existing filter; a null filter
        /// yields the tag condition alone.
        /// </summary>
        protected override Expression AppendObjectTagIDFilter(Expression filter, string tagID)
        {
            var objectTagIDFilter = Expression.Equal(Expression.Parameter(DtoProperty.ObjectTagID), new ConstantExpression(tagID));
            if (filter == null)
                return objectTagIDFilter;
            else
                return Expression.And(objectTagIDFilter, filter);
        }

        /// <summary>
        /// Creates the ObjectTag row and its ImportObjectTag companion in one PL/SQL block; the
        /// generated ID comes back through the :pid return parameter and is reused as the
        /// companion's primary key.
        /// </summary>
        protected override string CreateObjectTagCore(int areaID, string sourceID, string globalObjectTagID, int rootID, bool autoDelete)
        {
            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue(":areaid", areaID);
            args.AddWithValue(":p0", rootID);
            // The global ID is stored in upper case, so a null globalObjectTagID throws before any
            // SQL runs.
            args.AddWithValue(":p3", globalObjectTagID.ToUpper());
            // autoDelete is stored in Flag1, and Flag2 always starts at 0.
            args.AddWithValue(":p4", autoDelete);
            args.AddIDorNULL(":p5", sourceID);
            IDbDataParameter pPID = args.AddReturn(":pid", DbType.Int32);

            var query = " BEGIN " +
                   " INSERT INTO ObjectTag (AreaID,ObjectTagRootID,ImportSourceID) VALUES (:areaid,:p0,:p5) returning id into :pid; "
                   + " INSERT INTO ImportObjectTag (ID,GlobalID,Flag1,Flag2) VALUES (:pid,:p3,:p4,0); "
                   + " END; ";

            ExecuteNonQuery(CommandType.Text, query, args);
            // The generated ID is returned as a string, the form the base class uses for tag IDs.
            return Convert.ToString(pPID.Value);
        }

        /// <summary>
        /// Inserts the revision row and its ImportObjectTagRevision row, then writes the
        /// properties: plain ones go into a single UPDATE, multi-valued ones into keyword rows, and
        /// memo ones one at a time through SetMemoProperty.
        /// </summary>
        protected override string CreateObjectTagRevisionCore(string objectTagID, string globalRevisionID, string objectTagName, int objectTagTypeID, int createdByUserID, DateTime startDate, DateTime? endDate, int modifiedByUserID, DateTime modificationDate, Collection<Property> properties, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection tagPropertyDefinitions)
        {
            string objectTagRevisionID = string.Empty;

            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue(":p0", objectTagID);
            args.AddWithValue(":p1", objectTagName);
            args.AddWithValue(":otTypeID", objectTagTypeID);
            // The latest-revision flag is bound as the integer 1 or 0.
            args.AddWithValue(":p3", isLatestRevision ? 1 : 0);
            args.AddWithValue(":p4", Util.FormatParameterDateTimeValue(startDate, SystemProperty.StartDate.ToString(), Logger));
            args.AddWithValue(":p44", Util.FormatParameterDateTimeValue(endDate, "EndDate", Logger));
            args.AddWithValue(":cuserid", createdByUserID);
            args.AddWithValue(":p6", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            args.AddWithValue(":nuserid", modifiedByUserID);
            // The global revision ID is upper-cased the same way as the tag's global ID, so a null
            // value throws before any SQL runs.
            args.AddWithValue(":p8", globalRevisionID.ToUpper());
            args.AddWithValue(":p9", revisionNumber);
            args.AddWithValue(":revstat", (int)revState);

            var pPID = args.AddReturn(":pid", DbType.Int32);

            // The PL/SQL local lid carries the new ID from the first INSERT to the second, and
            // SELECT INTO :pid hands it back to the caller.
            var query =
                @" DECLARE lid int;    BEGIN
        INSERT INTO ObjectTagRevision (ObjectTagID,name,ObjectTagTypeID,RevisionNumber,IsLatestRevision,StartDate,EndDate,CreatedByUserID,ModificationDate,ModifiedByUserID,RevisionState)
        VALUES(:p0,:p1,:otTypeID,:p9,:p3,:p4,:p44,:cuserid,:p6,:nuserid,:revstat) RETURNING ID INTO lid;
        INSERT INTO ImportObjectTagRevision (ID,GlobalID) VALUES(lid,:p8);
       select lid into :pid from dual;
    END;";
            ExecuteNonQuery(CommandType.Text, query, args);

            // The output value is read only after ExecuteNonQuery has run; before that the
            // parameter holds no ID.
            objectTagRevisionID = Convert.ToString(pPID.Value);

            // The property update gets a fresh parameter set, so none of the insert parameters,
            // :pid among them, are bound to the UPDATE.
            args = null;
            args = CreateDbParameters();
            // Convert.ToInt32 throws if the returned ID is not numeric, so a failed insert
            // surfaces here before any property is written.
            args.AddWithValue(":revID", Convert.ToInt32(objectTagRevisionID));


            #region update properties

            Collection<Property> memoProperties = new Collection<Property>();
            Collection<Property> multiValuesProperties = new Collection<Property>();

            List<string> setNames = new List<string>();

            // Numbering starts at 1, giving :p1, :p2 and so on, which cannot clash with :revID.
            int argnum = 1;
            foreach (Property prop in properties)
            {
                DbPropertyDefinition propDef =
                    tagPropertyDefinitions.GetPropertyDefinition(prop.Name);

                // Properties are sorted by the DataType of their definition, because only plain
                // values fit into one UPDATE statement.
                if (propDef.DataType == DataType.MultiValue)
                {
                    multiValuesProperties.Add(prop);
                }
                else if (propDef.DataType == DataType.Memo)
                {
                    memoProperties.Add(prop);
                }
                else
                {
                    object value = Util.FormatParameterValue(propDef, prop.Value, Logger);

                    var pN = args.AddWithValue($":p{argnum++}", value);
                    // With two plain properties the loop builds "COLA=:p1" and "COLB=:p2", which
                    // turn into UPDATE ObjectTagRevision SET COLA=:p1,COLB=:p2 WHERE ID = :revID.
                    setNames.Add($"{propDef.ShortColumnName}={pN.ParameterName}");
                }
            }

            // With no plain properties the UPDATE is skipped, because an empty SET list would be
            // invalid SQL.
            if (setNames.Count > 0)
            {
                string updateCommand = string.Format("UPDATE ObjectTagRevision SET {0} WHERE ID = :revID",
                    string.Join(",", setNames.ToArray()));

                ExecuteNonQuery(CommandType.Text, updateCommand, args);
            }

            if (multiValuesProperties.Count > 0)
            {
                InsertMultiValueProperties(
                    objectTagRevisionID,
                    multiValuesProperties,
                    tagPropertyDefinitions,
                    Logger);
            }

            foreach (Property prop in memoProperties)
            {
                DbPropertyDefinition propDef =
                    tagPropertyDefinitions.GetPropertyDefinition(prop.Name);

                // A null value is passed to SetMemoProperty as null; any other value is passed as
                // its ToString text.
                SetMemoProperty(int.Parse(objectTagRevisionID), propDef, prop.Value == null ? null : prop.Value.ToString());
            }

            #endregion update properties
            return objectTagRevisionID;
        }

        /// <summary>
        /// Returns the Memo definitions; together with ExtractNotMemoProperties it splits a
        /// definition set into two parts with no overlap and nothing left out.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractMemoProperties(DbPropertyDefinitionCollection propDefs)
        {
            var res = new DbPropertyDefinitionCollection();
            foreach(var p in propDefs)
            {
                if (p.DataType == DataType.Memo)
                    res.Add(p);
            }
            return res;
        }
        /// <summary>
        /// Returns every definition whose DataType is not Memo, multi-valued ones included.
        /// </summary>
        protected override DbPropertyDefinitionCollection ExtractNotMemoProperties(DbPropertyDefinitionCollection propDefs)
        {
            var res = new DbPropertyDefinitionCollection();
            foreach (var p in propDefs)
            {
                if (p.DataType != DataType.Memo)
                    res.Add(p);
            }
            return res;
        }

        /// <summary>
        /// Unlinks every keyword of one property from one revision; the keyword rows stay in
        /// ObjectTagKeyWord, so other revisions that use the same keyword keep their links.
        /// </summary>
        protected override void DeleteAllKeyWordValuesCore(string revisionID, DbPropertyDefinition propDef)
        {
            DbParameterCollection args = CreateDbParameters();

            args.AddWithValue(":p0", revisionID);
            args.AddWithValue(":p1", propDef.ID);

            StringBuilder query = new StringBuilder();
            query.AppendFormat("DELETE FROM LnkKeywordObjectTagRevision WHERE KeywordID in (");
            query.AppendFormat("SELECT LnkKeywordObjectTagRevision.KeywordID ");
            query.AppendFormat(" FROM LnkKeywordObjectTagRevision, ObjectTagKeyWord ");
            query.AppendFormat(" WHERE ObjectTagRevisionID = :p0 ");
            query.AppendFormat(" AND LnkKeywordObjectTagRevision.KeywordID=ObjectTagKeyWord.ID ");
            query.AppendFormat(" AND ObjectTagKeyWord.ObjectTagPropertyID=:p1");
            // The subquery only collects keyword IDs, and those IDs can be linked to other
            // revisions too; this outer condition limits the DELETE to this revision's link rows.
            query.AppendFormat(") AND ObjectTagRevisionID = :p0");

            this.ExecuteNonQuery(CommandType.Text, query.ToString(), args);
        }

        /// <summary>
        /// Links each given keyword to the revision, reusing a keyword row of the same property
        /// whose value matches ignoring case, or inserting a new one; everything runs as one PL/SQL
        /// block, so a failure part way through rolls back the whole block.
        /// </summary>
        protected override void UpdateKeywordValuesCore(string revisionID, DbPropertyDefinition propDef, List<string> kwords)
        {
            // A null or empty list returns without touching the database, so the block never gets
            // an empty body.
            if (kwords == null || kwords.Count == 0)
                return;

            DbParameterCollection args = CreateDbParameters();

            args = CreateDbParameters();
            args.AddWithValue(":p0", revisionID);
            args.AddWithValue(":propid", propDef.ID);

            int argNum = 0;
            StringBuilder query = new StringBuilder();

            query.Append(" DECLARE kid int;");
            query.Append("         isthere INT;");
            query.Append(" BEGIN ");
            // Exclusive locks on both tables keep another session from inserting the same keyword
            // between the existence check and the INSERT; Oracle holds them until the transaction
            // ends.
            query.Append("  LOCK TABLE ObjectTagKeyword IN EXCLUSIVE MODE;");
            query.Append("  LOCK TABLE LnkKeywordObjectTagRevision IN EXCLUSIVE MODE;");
            foreach (var kw in kwords)
            {
                // Each keyword gets its own parameter (:pkwval0, :pkwval1, and so on) because they
                // all sit in the same block.
                var kwVal = args.AddWithValue(string.Format(":pkwval{0}", argNum++), kw);

                query.AppendFormat("   SELECT count(ID) INTO isthere FROM ObjectTagKeyword WHERE ObjectTagPropertyID = :propid ");
                query.AppendFormat("     AND UPPER(Value)= UPPER({0}); ", kwVal.ParameterName);
                query.AppendFormat("   IF isthere = 0 THEN ");
                query.AppendFormat("     INSERT INTO ObjectTagKeyword (ObjectTagPropertyID,Value) ");
                query.AppendFormat("     VALUES (:propid, {0}) RETURNING ID INTO kid; ", kwVal.ParameterName);
                query.AppendFormat("   ELSE ");
                // If more than one stored value of this property matches ignoring case, this
                // SELECT INTO raises an error and the whole block fails.
                query.AppendFormat("     SELECT ID INTO kid   FROM ObjectTagKeyword WHERE ObjectTagPropertyID = :propid ");
                query.AppendFormat("     AND UPPER(Value)= UPPER({0}); ", kwVal.ParameterName);
                query.AppendFormat("   END IF; ");
                // A keyword that appears twice in the list reuses the row inserted the first time
                // but still gets a second link row.
                query.AppendFormat("   INSERT INTO LnkKeywordObjectTagRevision (KeywordID,ObjectTagRevisionID) VALUES(kid, :p0); ");
            }
            query.Append(" END;");
            ExecuteNonQuery(CommandType.Text, query.ToString(), args);
        }

        /// <summary>
        /// Recomputes IsLatestRevision and EndDate for all revisions of one tag, taking the tag
        /// either directly or from one of its revisions.
        /// </summary>
        protected override void UpdateCalculatedColumnsCore(string objectTagID, string revisionID)
        {
            DbParameterCollection args = CreateDbParameters();
            string updateCommand;

            // Only an exactly empty objectTagID selects the revision branch; a null objectTagID is
            // bound as the tag ID.
            if (objectTagID != string.Empty)
            {
                args.AddWithValue(":p0", objectTagID);
                // The revision with the newest StartDate becomes the latest and has its EndDate
                // cleared. Every other revision is marked not latest, and a null EndDate is set to
                // that newest StartDate while an existing EndDate is kept. For example, if R2
                // starts after R1, R2 becomes latest and R1 gets R2's StartDate as its EndDate if
                // it had none. A tag with no revisions makes the SELECT INTO raise an error.
                updateCommand = "DECLARE CURRREV int; "
                       + "        DT timestamp; "
                       + " BEGIN "

                       + " SELECT ID, STARTDATE INTO CURRREV, DT FROM (select * from ObjectTagRevision "
                       + "  WHERE ObjectTagID= :p0 ORDER BY StartDate DESC) where rownum = 1 ; "

                       + " UPDATE ObjectTagRevision SET IsLatestRevision=1, EndDate = NULL "
                           + " WHERE ObjectTagID=:p0 "
                               + "  AND ID=CURRREV; "

                       + " UPDATE ObjectTagRevision SET IsLatestRevision=0, EndDate = nvl(EndDate,DT) "
                           + " WHERE ObjectTagID= :p0 "
                               + " AND ID<>CURRREV; "

                       + "END;";
            }
            else // revisionID not empty
            {
                args.AddWithValue(":p0", revisionID);
                // Same logic as the tag branch, except the tag is first looked up from the
                // revision; an unknown revision ID makes that first SELECT INTO fail.
                updateCommand = "DECLARE CURRREV int; "
                       + "        DT timestamp; "
                       + "        tagid int; "
                       + " BEGIN "

                       + " SELECT ObjectTagID into tagid FROM ObjectTagRevision WHERE ID = :p0; "
                       + "  SELECT ID, STARTDATE INTO CURRREV, DT FROM (select * from ObjectTagRevision "
                       + "  WHERE ObjectTagID= tagid ORDER BY StartDate DESC) where rownum = 1 ; "

                       + " UPDATE ObjectTagRevision SET IsLatestRevision=1, EndDate = NULL "
                           + " WHERE ObjectTagID=tagid "
                               + "  AND ID=CURRREV; "

                       + " UPDATE ObjectTagRevision SET IsLatestRevision=0, EndDate = nvl(EndDate,DT) "
                           + " WHERE ObjectTagID= tagid "
                               + " AND ID<>CURRREV; "

                       + "END;";
            }

            ExecuteNonQuery(CommandType.Text, updateCommand, args);
        }

        /// <summary>
        /// Rewrites a revision's fixed columns, then writes its properties in the same three groups
        /// as CreateObjectTagRevisionCore. StartDate, EndDate and CreatedByUserID are left
        /// unchanged.
        /// </summary>
        protected override void UpdateObjectTagRevisionCore(string objectTagRevisionID, string objectTagName, int objectTagTypeID, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DateTime modificationDate, int modifiedByUserID, Collection<Property> properties, DbPropertyDefinitionCollection tagPropertyDefinitions)
        {
            DbParameterCollection args = CreateDbParameters();
            string updateCommand =
"BEGIN "
+ "  UPDATE ObjectTagRevision SET Name = :p1,"
+ "  ObjectTagTypeID = :tagTypeID "
+ "  ,RevisionNumber = :p6,"
+ "  IsLatestRevision = :p3 "
+ "  ,ModificationDate = :p4 "
+ "  ,ModifiedByUserID = :userid,"
+ "  RevisionState = :p7 "
+ "    WHERE ID = :p0;"
+ "END;";

            args.AddWithValue(":p0", objectTagRevisionID);
            args.AddWithValue(":p1", objectTagName);
            args.AddWithValue(":tagTypeID", objectTagTypeID);
            // Unlike the insert path, the flag is bound here as a bool value.
            args.AddWithValue(":p3", isLatestRevision);
            args.AddWithValue(":p4", Util.FormatParameterDateTimeValue(modificationDate, SystemProperty.ModificationDate.ToString(), Logger));
            args.AddWithValue(":userid", modifiedByUserID);
            args.AddWithValue(":p6", revisionNumber);
            args.AddWithValue(":p7", (int)revState);

            ExecuteNonQuery(CommandType.Text, updateCommand, args);

            #region update properties

            DbParameterCollection argsp = CreateDbParameters();
            // The revision ID is bound in its string form here, and its generated parameter name
            // is placed into the UPDATE text below.
            string revIDPName = argsp.AddWithValue(":revID", objectTagRevisionID).ParameterName;

            Collection<Property> memoProperties = new Collection<Property>();
            Collection<Property> multiValuesProperties = new Collection<Property>();

            List<string> setNames = new List<string>();

            int argnum = 1;
            foreach (Property prop in properties)
            {
                DbPropertyDefinition propDef =
                    tagPropertyDefinitions.GetPropertyDefinition(prop.Name);

                if (propDef.DataType == DataType.MultiValue)
                {
                    multiValuesProperties.Add(prop);
                }
                else if (propDef.DataType == DataType.Memo)
                {
                    memoProperties.Add(prop);
                }
                else
                {
                    object value = Util.FormatParameterValue(propDef, prop.Value, Logger);

                    var pN = argsp.AddWithValue($":p{argnum++}", value);
                    setNames.Add($"{propDef.ShortColumnName}={pN.ParameterName}");
                }
            }

            // As on the insert path, the UPDATE runs only when at least one plain property was
            // given.
            if (setNames.Count > 0)
            {
                string updateCommand2 = string.Format("UPDATE ObjectTagRevision SET {0} WHERE ID={1}",
                    string.Join(",", setNames.ToArray()), revIDPName);

                ExecuteNonQuery(CommandType.Text, updateCommand2, argsp);
            }

            if (multiValuesProperties.Count > 0)
            {
                InsertMultiValueProperties(
                    objectTagRevisionID,
                    multiValuesProperties,
                    tagPropertyDefinitions,
                    Logger);
            }

            foreach (Property prop in memoProperties)
            {
                DbPropertyDefinition propDef =
                    tagPropertyDefinitions.GetPropertyDefinition(prop.Name);

                // int.Parse throws if the revision ID is not numeric, but only once there is a
                // memo property to write.
                SetMemoProperty(int.Parse(objectTagRevisionID), propDef, prop.Value == null ? null : prop.Value.ToString());
            }

            #endregion
        }

        /// <summary>
        /// Makes sure the tag has a row in ObjectTagRevisionIndex pointing at its latest revision
        /// and returns that row's ID. The first call inserts the row; later calls repoint the
        /// existing row.
        /// </summary>
        protected override string SynchronizeTagPropertyCacheRecordCore(string objectTagId)
        {
            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue(":p1", objectTagId);
            IDbDataParameter pid = args.AddReturn(":pid", DbType.Int32);

            var query = " DECLARE " +
               "   ifexists INT; " +
               " BEGIN " +
               "    SELECT COUNT(dri.id) " +
               "     INTO ifexists " +
               "      FROM ObjectTagRevisionIndex dri, " +
               "    ObjectTagrevision dr " +
               "    WHERE dri.ObjectTagrevisionid = dr.id " +
               "  AND dr.ObjectTagid              = :p1; " +

               "  IF ifexists                    = 0 THEN " +
               "     INSERT INTO ObjectTagRevisionIndex (ObjectTagRevisionId) (SELECT id FROM ObjectTagrevision dr WHERE dr.ObjectTagid   = :p1  AND dr.islatestrevision = 1 ); " +
               "     SELECT dri.id INTO :pid FROM ObjectTagRevisionIndex dri, ObjectTagrevision dr WHERE dri.ObjectTagrevisionid = dr.id AND dr.ObjectTagid = :p1;   " +
               "  ELSE   " +
               "     SELECT dri.id INTO :pid FROM ObjectTagRevisionIndex dri, ObjectTagrevision dr WHERE dri.ObjectTagrevisionid = dr.id AND dr.ObjectTagid = :p1;   " +
               "     UPDATE ObjectTagRevisionIndex dri SET ObjectTagRevisionId = (SELECT id FROM ObjectTagrevision dr WHERE dr.ObjectTagid   = :p1 AND dr.islatestrevision = 1)  WHERE id = :pid ;  " +
               "  END IF; " +
               " END; ";

            ExecuteNonQuery(CommandType.Text, query, args);
            return Convert.ToString(pid.Value);
        }

        /// <summary>
        /// Fills FTICONTENT of one index row with the text that Util.BuildPropertyFTISelect builds
        /// from the revision name and the given properties, read from the revision that the index
        /// row points to.
        /// </summary>
        protected override void UpdatePropertyFTIRecordCore(string cacheID, 
            List<DbPropertyDefinition> properties)
        {
            DbParameterCollection args = CreateDbParameters();
            // cacheID is the index row ID returned by SynchronizeTagPropertyCacheRecordCore, so
            // the two are called in that order.
            args.AddWithValue(":p0", cacheID);

            var whereclause = Util.BuildPropertyFTISelect("dr.Name", properties);

            var updatequery = string.Format("update ObjectTagRevisionIndex dri " +
                "set fticontent = (Select {0} from  ObjectTagrevision dr " +
                " where dr.ID = dri.OBJECTTAGREVISIONID ) where dri.id=:p0 ", whereclause);


            ExecuteNonQuery(CommandType.Text, updatequery, args);
        }

        /// <summary>
        /// Names the column that tag full-text searches run against; it is the FTICONTENT that
        /// UpdatePropertyFTIRecordCore fills. The spaces around it allow it to be dropped straight
        /// into SQL text.
        /// </summary>
        protected override string GetPropertyCacheFullTextSearchColumnNameOT()
        {
            return " OBJECTTAGREVISIONINDEX.FTICONTENT ";
        }

        /// <summary>
        /// Moves a tag to another root and area and sets Flag1 to autoDelete; Flag2 is reset to 0,
        /// as on creation.
        /// </summary>
        protected override void UpdateObjectTagCore(int areaID, string tagID, int rootID, bool autoDelete)
        {
            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue(":id", tagID);
            args.AddWithValue(":rid", rootID);
            args.AddWithValue(":ad", autoDelete);
            args.AddWithValue(":areaid", areaID);

            var query = "BEGIN " +
                        "  UPDATE ObjectTag SET ObjectTagRootID=:rid, AreaID=:areaID WHERE ID=:id; " +
                        " UPDATE ImportObjectTag SET Flag1=:ad, Flag2=0 WHERE ID=:id;" +
                        "END;";

            ExecuteNonQuery(CommandType.Text, query, args);
        }

        /// <summary>
        /// Gets the ID of the ObjectTagRoot with the given tag number, creating the root first if
        /// no root has that number; the MERGE and the lookup run in one block.
        /// </summary>
        protected override int GetObjectTagNumberCore(string value)
        {
            // Null or whitespace-only input is bound as an empty string, and any other input is
            // trimmed before binding.
            string TagNumberValue = string.IsNullOrWhiteSpace(value) ? "" : value.Trim();

            DbParameterCollection args = CreateDbParameters();
            var pTN = args.AddWithValue(Util.Var("TN"), TagNumberValue);

            IDbDataParameter pPID = args.AddReturn(":pid", DbType.Int32);

            string query = string.Format(@"
BEGIN
MERGE INTO ObjectTagRoot D
USING (
    SELECT NVL(LTRIM(RTRIM(:TN)),'') TagNr FROM Dual
) S
ON (D.ObjectTagNumber = S.TagNr)
WHEN NOT MATCHED THEN INSERT (ObjectTagNumber) VALUES (S.TagNr);

SELECT MIN(ID) INTO :pid FROM ObjectTagRoot WHERE ObjectTagNumber=NVL(LTRIM(RTRIM(:TN)),'') OR (ObjectTagNumber IS NULL AND :TN IS NULL);
END;
", pTN);
            ExecuteNonQuery(CommandType.Text, query, args);
            return Convert.ToInt32(pPID.Value);
        }

        /// <summary>
        /// Before a revision's internal references are deleted, each reference to or from it is
        /// rewritten into ObjectTagReferenceExt on the other revision's side. Each such row holds
        /// this revision's GlobalID, with Direction 1 when this revision was the source and 2 when
        /// it was the target.
        /// </summary>
        protected override void PurgeObjectTagRevisionReferencesCore(string revisionID)
        {
            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue("TagRevID", revisionID);
            // The block first removes the external rows whose RevisionID is this revision. Only
            // references whose other end is not null and whose revision has an
            // ImportObjectTagRevision row are copied. Both internal DELETEs then run regardless of
            // how many rows were copied.
            string query =
                @"
                                BEGIN
                                --Delete external references from the revision
                                delete from ObjectTagReferenceExt where RevisionID = :TagRevID;
                                --replace incoming references with external refs
                                insert into ObjectTagReferenceExt (GlobalID,RevisionID,ReferenceTypeID,Direction,Name)
                                (select  idr.GlobalID,TargetID, ReferenceTypeID, 1,dref.Name
                                from ObjectTagReference dref, ObjectTagRevision dr, ImportObjectTagRevision idr
                                where dr.id = dref.SourceID
                                and dr.id = idr.ID and TargetID IS NOT NULL
                                and dref.SourceID = :TagRevID);
                                --replace outgouing references with external refs
                                insert into ObjectTagReferenceExt (GlobalID,RevisionID,ReferenceTypeID,Direction,Name)
                                (select  idr.GlobalID,SourceID, ReferenceTypeID, 2,dref.Name
                                from ObjectTagReference dref, ObjectTagRevision dr, ImportObjectTagRevision idr
                                where dr.id = dref.TargetID
                                and dr.id = idr.ID and SourceID IS NOT NULL
                                and dref.TargetID = :TagRevID);
                                DELETE FROM ObjectTagReference WHERE SourceID = :TagRevID;  
                                DELETE FROM ObjectTagReference WHERE TargetID = :TagRevID; 
                                END;                                
 
                            ";
            ExecuteNonQuery(CommandType.Text, query, args);
        }

        /// <summary>
        /// Only relations whose document revision row exists and whose tag revision has an
        /// ImportObjectTagRevision row are copied, but every relation row of the tag revision is
        /// deleted at the end.
        /// </summary>
        protected override void PurgeTagDocRevisionRelationsCore(string revisionID)
        {
            DbParameterCollection args = CreateDbParameters();
            args.AddWithValue("TagRevID", revisionID);

            // Each related document revision ID is kept paired with the GlobalID of this tag revision
            // before the internal relation rows are removed. The delete of old external rows goes first so
            // that a repeat run stays free of duplicates.
            var query =
                @"
                                BEGIN
                                delete from ObjectTagDocumentRelationExt where RevisionID = :TagRevID;
                                insert into ObjectTagDocumentRelationExt (GlobalID,RevisionID)
                                (
                                Select idr.GlobalID, dr.id from DocumentObjectTagRelation dtrel,DocumentRevision dr, ImportObjectTagRevision idr
                                where dtrel.DocumentRevisionID = dr.ID
                                and dtrel.ObjectTagRevisionID = idr.ID
                                and dtrel.ObjectTagRevisionID = :TagRevID
                                );
                                DELETE FROM DocumentObjectTagRelation WHERE ObjectTagRevisionID = :TagRevID;    
                                END;
                            ";
            // The delete, the copy and the removal all run as one PL/SQL block, so a failure in
            // any step stops the steps after it.
            ExecuteNonQuery(CommandType.Text, query, args);
        }
    }
}
