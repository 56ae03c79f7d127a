/*
 * Stores and reads areas in an Oracle database for the shared area data-access base class,
 * overriding only the steps that need Oracle SQL. The work covers creating an area with its import
 * record, root folder and computed path, updating its scalar, list and memo properties, and
 * maintaining keyword links and the full-text index row. It also reads distinct keyword values for
 * a list property, with optional paging and a row count, and reads and upserts project copy
 * relations for documents and object tags. Every statement goes through the base helpers
 * CreateDbParameters, ExecuteNonQuery and ExecuteScalar, with values bound as colon-prefixed
 * parameters. Some identifiers, such as property IDs and the area ID, are written straight into
 * the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.ExplorerServer.Data.ProcessingLists;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.Logging;
using FenveTor.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.Areas;
using Oracle.DataAccess.Client;
 
namespace FenveTor.ExplorerServer.Data.Oracle.Areas
{
   /// <summary>
   /// Oracle variant of DbAreaDao; it keeps no fields of its own and works only through members
   /// inherited from the base class.
   /// </summary>
   public sealed class OracleAreaDao : DbAreaDao
    {
        /// <summary>
        /// Hands every collaborator to the base constructor unchanged.
        /// </summary>
        public OracleAreaDao(IDaoFacade facade
            , ILogger logger
            , CacheProvider cacheProvider
            , OracleUtil dbUtil
            , OracleValidator validator
            , IApplicationConfigurationDao applicationConfigurationDao
            , IProcessingListDao processingListDao
            , ISecurityDao securityDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, applicationConfigurationDao, processingListDao, securityDao)
        { }

        #region Overridden methods

        /// <summary>
        /// Runs four statements in sequence, and each one needs the result of the one before it.
        /// First the Area and ImportArea rows are inserted and the new area ID is captured. Next
        /// the root folder is inserted and its ID captured, then the path is computed for the new
        /// area. Last, both values are written back to the Area row. Returns the new area ID.
        /// </summary>
        protected override int CreateAreaCore(int importSourceID, string globalID, string areaName, int areaTypeID, int parentAreaID, DateTime creationDate, int createdByUserID, DbPropertyDefinitionCollection allProperties, bool isProject)
        {
            int newID = -1;
            string folderID = string.Empty;
            string folderPath = string.Empty;

            /*---------------Insert Area--------------------*/

            DbParameterCollection p = CreateDbParameters();

            // One anonymous PL/SQL block, so the ID from RETURNING INTO :pid is reused directly as
            // the ImportArea key and both rows share it. The area starts with IsRoot 0, Flag1 1
            // and Flag2 0; UpdateAreaCore later overwrites Flag1 with the autoDelete value.
            string areaQry
                = "   BEGIN"
                + "    INSERT INTO Area (Name, AreaTypeID, ParentAreaID, ImportSourceID, CreationDate, CreatedByUserID, IsRoot, IsProject)"
                + "    VALUES  (:p1, :areaTypeID, :p0, :p7 , :p5, :cuserid, 0, :p8) RETURNING ID INTO :pid;"
                + "    INSERT INTO ImportArea (ID,GlobalID,ExternalID,Flag1,Flag2) VALUES(:pid,:p2,:p3,1,0);"
                + "   END; ";

            p.AddWithValue(":p0", parentAreaID);
            p.AddWithValue(":p1", areaName);
            p.AddWithValue(":p2", globalID);
            // The same globalID is bound twice, so a new ImportArea row starts with ExternalID
            // equal to GlobalID.
            p.AddWithValue(":p3", globalID);
            p.AddWithValue(":areaTypeID", areaTypeID);
            // The creation date is formatted by Util before binding; the same formatting is
            // repeated for the folder row so both carry the same timestamp.
            p.AddWithValue(":p5", Util.FormatParameterDateTimeValue(creationDate, DtoProperty.CreationDate.ToString(), Logger));
            p.AddWithValue(":cuserid", createdByUserID);
            p.AddIDorNULL(":p7", importSourceID);
            p.AddWithValue(":p8", isProject);

            // Output parameter for the RETURNING clause; its Value is only filled after
            // ExecuteNonQuery returns.
            var areaIDParam = p.AddReturn(":pid", DbType.Int32);

            ExecuteNonQuery(CommandType.Text, areaQry, p);

            newID = Convert.ToInt32(areaIDParam.Value);

            /*---------------Insert Folder--------------------*/
            DbParameterCollection p1 = CreateDbParameters();

            // The root folder has a NULL ParentID and takes the area's name, and it is linked back
            // through AreaID.
            const string folderQry
                = " INSERT INTO Folder (ParentID, Name, AreaID,  CreatedByUserID, CreationDate)"
                + " VALUES(NULL, :folderName, :areaID, :cuserid, :p5)"
                + "RETURNING ID INTO :pid ";

            p1.AddWithValue(":cuserid", createdByUserID);
            p1.AddWithValue(":folderName", areaName);
            p1.AddWithValue(":areaID", newID);
            p1.AddWithValue(":p5", Util.FormatParameterDateTimeValue(creationDate, DtoProperty.CreationDate.ToString(), Logger));
            var pid = p1.AddReturn(":pid", DbType.Int32);

            ExecuteNonQuery(CommandType.Text, folderQry, p1);

            // The folder ID is kept as text and is bound as text in the final UPDATE.
            folderID = Convert.ToString(pid.Value);

            /*---------------Get AreaPath & Update Area--------------------*/
            DbParameterCollection p3 = CreateDbParameters();

            // GetAreaPath is evaluated for the new area ID only after the area row exists. The
            // value comes back through ExecuteScalar.
            const string areaPathQry = "   select GetAreaPath(:p0) from dual ";

            p3.AddWithValue(":p0", newID);

            // GetAreaPath is a database function, so it can only see the area once the insert
            // above has run. Convert.ToString turns a null or DBNull result into an empty string.
            folderPath = Convert.ToString(ExecuteScalar(CommandType.Text, areaPathQry, p3));

            /*-------------Update the Area with RootFolderID and folderPath-------------- */

            DbParameterCollection p4 = CreateDbParameters();

            p4.AddWithValue(":p0", newID);
            p4.AddWithValue(":p1", folderID);
            p4.AddWithValue(":p2", folderPath);

            // The final step stores the root folder and the computed path on the area row created
            // in the first step.
            const string updateAreaQry
                = " UPDATE Area SET RootFolderID = :p1,"
                + "                  AreaPath = :p2 Where ID = :p0";
            ExecuteNonQuery(CommandType.Text, updateAreaQry, p4);

            return newID;
        }

        /// <summary>
        /// Always writes the autoDelete flag first, even when areaProps is empty. It then sorts the
        /// properties by their definition's data type. List values go to
        /// InsertMultiValueProperties, memo values go to SetMemoProperty one at a time, and all
        /// other values are combined into one UPDATE of the Area row.
        /// </summary>
        protected override void UpdateAreaCore(PropertyType type, int areaID, Collection<Property> areaProps, DbPropertyDefinitionCollection allProperties, bool autoDelete)
        {
            #region AutoDelete
            var p5 = CreateDbParameters();

            p5.AddWithValue(":p0", areaID);
            p5.AddWithValue(":p2", autoDelete);

            // Flag1 takes the autoDelete value and Flag2 is reset to 0, the same pair
            // CreateAreaCore sets at insert time.
            string updImport5
                = "BEGIN  UPDATE ImportArea SET Flag1=:p2, Flag2=0 WHERE ID=:p0;END;";

            ExecuteNonQuery(CommandType.Text, updImport5, p5);

            #endregion

            var p = CreateDbParameters();

            var multivaluedProps = new Collection<Property>();
            var memoProps = new Collection<Property>();

            var columns = new List<string>();
            // Parameter names count up from :p1 in the order of the scalar properties. For
            // example, two scalar properties with short column names A and B on area 42 give
            // "UPDATE Area SET A=:p1,B=:p2 WHERE ID=42".
            int paramNameIndex = 1;

            if (areaProps.Count > 0)
            {
                foreach (Property prop in areaProps)
                {
                    var desc = allProperties.GetPropertyDefinition(prop.Name);
                    if (desc.DataType == DataType.List)
                    {
                        multivaluedProps.Add(prop);
                    }
                    else if (desc.DataType == DataType.Memo)
                    {
                        memoProps.Add(prop);
                    }
                    else
                    {
                        // The definition converts the raw value to the form the column expects
                        // before it is bound.
                        object value = Util.FormatParameterValue(desc, prop.Value, Logger);
                        var param = p.AddWithValue(String.Format(":p{0}", paramNameIndex++), value);
                        columns.Add(String.Format("{0}={1}", desc.ShortColumnName, param.ParameterName));
                    }
                }

                if (columns.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("UPDATE Area SET ");

                    // Only column names and the integer area ID go into the SQL text, while each
                    // value stays a bound parameter. The statement runs only if at least one
                    // scalar property was found.
                    string query = string.Format("UPDATE Area SET {0} WHERE ID={1}", string.Join(",", columns.ToArray()), areaID.ToString());
                    ExecuteNonQuery(CommandType.Text, query, p);
                }

                if (multivaluedProps.Count > 0)
                {
                    // All list properties are handed over in one call, with the area ID as a
                    // string.
                    InsertMultiValueProperties(areaID.ToString(), multivaluedProps, allProperties, Logger);
                }

                foreach (Property prop in memoProps)
                {
                    DbPropertyDefinition desc = allProperties.GetPropertyDefinition(prop.Name);
                    // A null value passes null; any other value is passed through ToString.
                    SetMemoProperty(areaID, desc, (prop.Value == null ? null : prop.Value.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns the distinct keyword values that areas matching the filter hold for one list
        /// property. Rows are ordered by keyword when paged, and ActualRowCount is filled either
        /// from a separate count query or from the number of rows read.
        /// </summary>
        protected override PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition propertyDefinition, int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions)
        {
            var p = CreateDbParameters();

            var sbQry = new StringBuilder();
            var sbCountQry = new StringBuilder();

            // CreateWhereCommand adds the filter's parameters to p. The same collection is then
            // bound to both the select query and the count query, so both see the same values.
            string whereCmd = Util.CreateWhereCommand(propertyDefinitions, filter, p);

            var usedPropDefs = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();

            var usedTableDefs = new List<DbTableDefinition>();

            // Collects the extra tables that the properties used in the filter need, so their
            // columns can be referenced in the WHERE clause.
            usedTableDefs = Util.Tables.GetUsedTableCollection(new List<DbPropertyDefinition>(), new List<DbPropertyDefinition>(), usedPropDefs, usedTableDefs);

            string joinClause;

            var sbTables = new StringBuilder();

            // always add area table because it has some properties and we also need the join
            sbTables.Append(" AREAKEYWORD ");
            sbTables.Append(" LEFT OUTER JOIN LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID");
            sbTables.Append(" LEFT OUTER JOIN AREA ON LNKKEYWORDAREA.AREAID = AREA.ID");

            // add all other tables
            foreach (DbTableDefinition t in usedTableDefs)
            {
                // AREA and LNKKEYWORDAREA are already in the fixed join above; the
                // case-insensitive check keeps them from being joined twice.
                if (!(t.TableName.Equals("AREA", StringComparison.OrdinalIgnoreCase) || t.TableName.Equals("LNKKEYWORDAREA", StringComparison.OrdinalIgnoreCase)))
                {
                    sbTables.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", t.UnderlyingName, t.Relation);
                }
            }

            joinClause = sbTables.ToString();

            string filteredWhereCmd = string.Empty;

            filteredWhereCmd = Util.SafeJoinWhereClauses(filteredWhereCmd, whereCmd);

            // Adds the profile-list restriction for areas to whatever the filter produced.
            filteredWhereCmd += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Area, string.Empty);

            // The property ID is written into the SQL text, and it limits the keywords to the
            // requested property.
            sbQry.AppendFormat(" SELECT DISTINCT AREAKEYWORD.VALUE AS KEYWORD FROM {0} WHERE {1} AND AREAKeyword.AREAPropertyID = {2}", joinClause, filteredWhereCmd, propertyDefinition.ID);
            sbCountQry.AppendFormat(" SELECT {2} FROM {0} WHERE {1} AND AREAKeyword.AREAPropertyID = {3}", joinClause, filteredWhereCmd, Util.FormatDistinctCount("AREAKEYWORD.VALUE", DataType.Text), propertyDefinition.ID);

            var selectCmd = sbQry.ToString();

            // Paging applies only when pageIndex is not negative and pageSize is positive;
            // otherwise every distinct value is read.
            bool hasPaging = (pageIndex > -1) && (pageSize > 0);

            if (hasPaging)
            {
                // pageIndex is used as a zero-based row offset. With pageIndex 0 and pageSize 10
                // the rows kept are Rw 1 to 10; with pageIndex 20 they are Rw 21 to 30.
                int fromRow = pageIndex + 1;
                int toRow = fromRow + pageSize - 1;
                // Wraps the DISTINCT select and numbers its rows with ROW_NUMBER, ordered by
                // keyword ascending, so the Rw bounds can cut out one page.
                selectCmd = string.Format(" SELECT * FROM(  SELECT WithRowNumbers.KEYWORD, ROW_NUMBER() OVER (ORDER BY WithRowNumbers.KEYWORD ASC) AS Rw FROM ( {0} ) WithRowNumbers ) FT WHERE  Rw >= {1} AND Rw <= {2}", selectCmd, fromRow, toRow);
            }

            var items = new PropertyValueCollection();

            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = selectCmd;
                p.AssociateToCommand(cmd);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        items.Items.Add(reader[0]);
                    }
                }
            }
            // A first page that comes back shorter than pageSize already holds every row, so the
            // count query is skipped. For example, pageIndex 0, pageSize 50 and 12 rows give an
            // ActualRowCount of 12. When pageSize is 0, this test is false.
            bool loadAllRows = (pageIndex == 0) && (items.Items.Count < pageSize);
            if (calculateRowCount && !loadAllRows)
            {
                // Counts distinct keyword values with the same joins, filter and bound parameters
                // as the select query.
                items.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, sbCountQry.ToString(), p));
            }
            else
            {
                items.ActualRowCount = items.Items.Count;
            }

            return items;
        }

        /// <summary>
        /// Reads the relation between a master and its project copy from AreaDocumentRelation or
        /// AreaObjectTagRelation, depending on mode. The copy's ProjectCopyState comes from the
        /// joined Document or ObjectTag row. Returns null when no row matches.
        /// </summary>
        protected override DbProjectCopyRelation GetProjectCopyRelationCore(BusinessObjectCategory mode, string masterID, string copyID)
        {
            string qry = string.Empty;

            if (mode == BusinessObjectCategory.Document)
            {
                qry = string.Format("SELECT MasterOriginalRevisionID,MasterReleaseRevisionID, PC.ProjectCopyState FROM AreaDocumentRelation,Document PC WHERE AreaDocumentRelation.ProjectCopyID=PC.ID AND MasterID=:MasterID AND ProjectCopyID=:ProjectCopyID");
            }
            if (mode == BusinessObjectCategory.ObjectTag)
            {
                qry = string.Format("SELECT MasterOriginalRevisionID,MasterReleaseRevisionID, PC.ProjectCopyState FROM AreaObjectTagRelation,ObjectTag PC WHERE AreaObjectTagRelation.ProjectCopyID=PC.ID AND MasterID=:MasterID AND ProjectCopyID=:ProjectCopyID");
            }

            DbParameterCollection p = CreateDbParameters();

            p.AddWithValue("MasterID", masterID);
            p.AddWithValue("ProjectCopyID", copyID);

            var res = QueryWithRowMapperDelegate<DbProjectCopyRelation>(CommandType.Text, qry, delegate(IDataReader dataReader, int rowNum)
            {
                var relation = new DbProjectCopyRelation();

                relation.MasterID = masterID;
                relation.MasterOriginalRevisionID = Util.GetIDAsString(dataReader, 0);
                relation.MasterReleaseRevisionID = Util.GetIDAsString(dataReader, 1);
                relation.ProjectCopyID = copyID;
                // InitiallyCopied is passed to GetEnumValue as the fallback state.
                relation.ProjectCopyState = Util.GetEnumValue<ProjectCopyStatus>(dataReader, 2, ProjectCopyStatus.InitiallyCopied);

                return relation;
            }, p).ToList();

            // Only the first matching row is used.
            if (res.Count > 0)
            {
                var relation = res[0];

                // Revision IDs that fail validation are turned into empty strings, the counterpart
                // of CreateOrUpdateProjectCopyRelationCore, which stores invalid IDs as NULL.
                if (!Validator.IsValidID(relation.MasterOriginalRevisionID))
                {
                    relation.MasterOriginalRevisionID = string.Empty;
                }
                if (!Validator.IsValidID(relation.MasterReleaseRevisionID))
                {
                    relation.MasterReleaseRevisionID = string.Empty;
                }
                return relation;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes only this area's links to keywords of the given property; the AreaKeyword rows
        /// themselves remain. The outer AreaID condition is needed because a keyword ID found by
        /// the subquery can also be linked to other areas.
        /// </summary>
        protected override void DeleteAllKeyWordValuesCore(string areaID, DbPropertyDefinition propDef)
        {
            var p = CreateDbParameters();

            p.AddWithValue(":p0", areaID);
            p.AddWithValue(":p1", propDef.ID);
            var sb = new StringBuilder();
            sb.AppendFormat("DELETE FROM LnkKeywordArea WHERE KeywordID in (");
            sb.AppendFormat("SELECT LnkKeywordArea.KeywordID ");
            sb.AppendFormat(" FROM LnkKeywordArea, AreaKeyWord ");
            sb.AppendFormat(" WHERE AreaID = :p0 ");
            sb.AppendFormat(" AND LnkKeywordArea.KeywordID=AreaKeyWord.ID ");
            sb.AppendFormat(" AND AreaKeyWord.AreaPropertyID=:p1");
            sb.AppendFormat(") AND AreaID = :p0");
            string query = sb.ToString();

            ExecuteNonQuery(CommandType.Text, query, p);
        }

        /// <summary>
        /// Links each listed keyword to the area, creating keywords that do not exist yet, all in
        /// one anonymous PL/SQL block. A null or empty list returns before any database call.
        /// </summary>
        protected override void UpdateKeywordValuesCore(string AreaID, DbPropertyDefinition propDef, List<string> kwords)
        {
            if (kwords == null || kwords.Count == 0)
                return;

            var p = CreateDbParameters();

            p.AddWithValue(":p0", AreaID);
            p.AddWithValue(":propid", propDef.ID);

            int index = 0;
            var sb = new StringBuilder();

            sb.Append(" DECLARE kid int;");
            sb.Append("         isthere INT;");
            sb.Append(" BEGIN ");
            // Both tables are locked in exclusive mode until the transaction ends. This stops
            // another session from inserting the same keyword between the count check and the
            // insert below.
            sb.Append("  LOCK TABLE AreaKeyword IN EXCLUSIVE MODE;");
            sb.Append("  LOCK TABLE LnkKeywordArea IN EXCLUSIVE MODE;");

            foreach (var item in kwords)
            {
                // Each keyword gets its own parameter, :pkwval0, :pkwval1 and so on, while :propid
                // and :p0 are shared by every iteration.
                var pWord = p.AddWithValue(String.Format(":pkwval{0}", index++), item);

                sb.AppendFormat("   SELECT count(ID) INTO isthere FROM AreaKeyword WHERE areaPropertyID = :propid ");
                // The match ignores case, so "abc" and "ABC" resolve to one keyword row, which
                // keeps the casing it was first inserted with.
                sb.AppendFormat("     AND UPPER(Value)= UPPER({0}); ", pWord.ParameterName);
                sb.AppendFormat("   IF isthere = 0 THEN ");
                sb.AppendFormat("     INSERT INTO AreaKeyword (AreaPropertyID,Value) ");
                sb.AppendFormat("     VALUES (:propid, {0}) RETURNING ID INTO kid; ", pWord.ParameterName);
                sb.AppendFormat("   ELSE ");
                sb.AppendFormat("     SELECT ID INTO kid   FROM AreaKeyword WHERE AreaPropertyID = :propid ");
                sb.AppendFormat("     AND UPPER(Value)= UPPER({0}); ", pWord.ParameterName);
                sb.AppendFormat("   END IF; ");
                // The link row is inserted for every list entry, whether its keyword was just
                // created or already existed.
                sb.AppendFormat("   INSERT INTO LnkKeywordArea (KeywordID,AreaID) VALUES(kid, :p0); ");
            }
            sb.Append(" END;");

            string query = sb.ToString();
            ExecuteNonQuery(CommandType.Text, query, p);
        }

        /// <summary>
        /// Accepts only Document and ObjectTag; any other mode throws NotSupportedException
        /// carrying the mode name. It first counts existing rows to choose between update and
        /// insert. It then runs one block that writes the relation, sets the copy's state and
        /// recomputes the master's ProjectCopyCount.
        /// </summary>
        protected override void CreateOrUpdateProjectCopyRelationCore(BusinessObjectCategory mode, DbProjectCopyRelation relation)
        {
            if (mode != BusinessObjectCategory.Document && mode != BusinessObjectCategory.ObjectTag)
            {
                throw new NotSupportedException(mode.ToString());
            }

            string tableName = (mode == BusinessObjectCategory.Document ? "AreaDocumentRelation" : "AreaObjectTagRelation");
            string masterTableName = (mode == BusinessObjectCategory.Document ? "Document" : "ObjectTag");

            // check insert or update
            string cntCmd = string.Format("SELECT COUNT(*) FROM {0} WHERE MasterID=:MasterID AND ProjectCopyID=:ProjectCopyID", tableName);
            bool update = false;

            var countParams = CreateDbParameters();
            countParams.AddWithValue("MasterID", relation.MasterID);
            countParams.AddWithValue("ProjectCopyID", relation.ProjectCopyID);

            object value = ExecuteScalar(CommandType.Text, cntCmd, countParams);

            // If the count cannot be converted to an integer, update stays false and the insert
            // path is taken.
            try
            {
                update = (Convert.ToInt32(value) > 0);
            }
            catch (Exception)
            {
            }

            var sb = new StringBuilder();

            sb.Append(" begin ");

            if (update)
            {
                sb.AppendFormat("UPDATE {0} SET MasterOriginalRevisionID = :MasterOriginalRevisionID,  MasterReleaseRevisionID = :MasterReleaseRevisionID ", tableName);
                sb.AppendFormat("WHERE MasterID=:MasterID AND ProjectCopyID=:ProjectCopyID; ");
            }
            else
            {
                sb.AppendFormat("INSERT INTO {0} (MasterID,MasterOriginalRevisionID,MasterReleaseRevisionID,ProjectCopyID) VALUES (:MasterID,:MasterOriginalRevisionID,:MasterReleaseRevisionID,:ProjectCopyID);", tableName);
            }

            sb.AppendFormat("UPDATE {0} SET ProjectCopyState=:State WHERE ID=:ProjectCopyID; ", masterTableName);
            // Runs after the upsert in the same block, so the count includes the row just written.
            // Only relations whose MasterReleaseRevisionID is NULL are counted.
            sb.AppendFormat("UPDATE {0} SET ProjectCopyCount=(SELECT COUNT(*) FROM {1} WHERE MasterID=:MasterID AND MasterReleaseRevisionID IS NULL) WHERE ID=:MasterID;", masterTableName, tableName);
            sb.Append(" end; ");

            string cmd = sb.ToString();

            DbParameterCollection p = CreateDbParameters();

            p.AddWithValue("MasterID", relation.MasterID);

            // An invalid revision ID is stored as NULL, so a relation without a valid release
            // revision counts toward ProjectCopyCount.
            if (Validator.IsValidID(relation.MasterOriginalRevisionID))
            {
                p.AddWithValue("MasterOriginalRevisionID", relation.MasterOriginalRevisionID);
            }
            else
            {
                p.AddWithValue("MasterOriginalRevisionID", DBNull.Value);
            }

            if (Validator.IsValidID(relation.MasterReleaseRevisionID))
            {
                p.AddWithValue("MasterReleaseRevisionID", relation.MasterReleaseRevisionID);
            }
            else
            {
                p.AddWithValue("MasterReleaseRevisionID", DBNull.Value);
            }

            p.AddWithValue("ProjectCopyID", relation.ProjectCopyID);
            // The state enum is stored as its integer value.
            p.AddWithValue("State", (int)relation.ProjectCopyState);

            ExecuteNonQuery(CommandType.Text, cmd, p);
        }

        /// <summary>
        /// Returns null when there are no definitions. Otherwise it returns one Property per
        /// definition, each holding a List&lt;object&gt; of keyword values. A property with no
        /// keywords still appears, with an empty list.
        /// </summary>
        protected override Collection<Property> GetMultiValuedAreaProperties(string areaID, DbPropertyDefinitionCollection multiValuedPropertyDefs)
        {
            if ((multiValuedPropertyDefs == null) || (multiValuedPropertyDefs.Count <= 0))
            {
                return null;
            }

            var sb = new StringBuilder();
            var p = CreateDbParameters();

            var getParamName = Util.GetParameterNameGenerator();

            var areaIDParam = p.AddWithValue(":areaID", areaID);

            // Property IDs are joined into the IN list as text, for example "3,7" for IDs 3 and 7,
            // while the area ID is bound as :areaID.
            var propDefIDs = String.Join(",", multiValuedPropertyDefs.Select(p1 => p1.ID).ToArray());

            sb.Append("SELECT AREAPROPERTY.NAME, AREAKEYWORD.VALUE FROM AREAKEYWORD ");
            sb.Append("INNER JOIN LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID ");
            sb.Append("INNER JOIN AREAPROPERTY ON AREAKEYWORD.AREAPROPERTYID = AREAPROPERTY.ID ");
            sb.AppendFormat("WHERE (LNKKEYWORDAREA.AREAID={0} ) AND (AREAPROPERTY.ID IN ({1}) )  ", areaIDParam.ParameterName, propDefIDs);

            var props = new Collection<Property>() { };

            foreach (var def in multiValuedPropertyDefs)
            {
                var prop = new Property()
                {
                    Name = def.Name,
                    Value = new List<object>()
                };
                props.Add(prop);
            }
            try
            {
                using (var dbcmd = Util.CreateCommand())
                {
                    dbcmd.CommandType = CommandType.Text;
                    dbcmd.CommandText = sb.ToString();

                    p.AssociateToCommand(dbcmd);

                    using (IDataReader reader = dbcmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string propname = Util.GetString(reader, 0, "");
                            string propValue = Util.GetString(reader, 1, "");

                            if (!String.IsNullOrEmpty(propname))
                            {
                                // Rows are matched to properties by name, ignoring case; rows with
                                // an empty name or value are skipped.
                                var langProp = props.FirstOrDefault(p1 => p1.Name.Equals(propname, StringComparison.OrdinalIgnoreCase));
                                if ((langProp != null) && !String.IsNullOrEmpty(propValue))
                                {
                                    ((List<object>)langProp.Value).Add(propValue);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
                throw;
            }

            return props;
        }

        /// <summary>
        /// Column that holds the area's full-text content, with spaces on both sides so it can be
        /// placed straight into SQL text.
        /// </summary>
        protected override string GetPropertyCacheFullTextSearchColumnNameArea()
        {
            return " AREAINDEX.FTICONTENT ";
        }

        /// <summary>
        /// Rebuilds the full-text content for one area. It creates the AreaIndex row if none
        /// exists, then sets fticontent from an expression that Util builds from the Name column
        /// and the given properties.
        /// </summary>
        protected override void UpdatePropertyFTICore(string areaID, List<DbPropertyDefinition> properties)
        {

            // check if we have any values
            var p1 = CreateDbParameters();

            p1.AddWithValue(":areaID", areaID);

            // Add if not exist.
            var count = Convert.ToInt32(ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM AreaIndex WHERE AreaID=:areaID", p1));
            // The row is created first so that the UPDATE below has a row to change.
            if (count == 0)
            {
                var p2 = CreateDbParameters();
                p2.AddWithValue(":areaID", areaID);
                ExecuteNonQuery(CommandType.Text, "INSERT INTO AreaIndex (AreaID) VALUES (:areaID)", p2);
            }

            var p = CreateDbParameters();

            p.AddWithValue(":areaID", areaID);

            string expr = Util.BuildPropertyFTISelect("Name", properties);

            // The expression is evaluated against the Area row that has the same ID as the index
            // row being updated.
            string sql = string.Format("UPDATE AreaIndex SET fticontent = ( SELECT {0} FROM Area WHERE ID=:areaID) WHERE AreaID=:areaID", expr);

            ExecuteNonQuery(CommandType.Text, sql, p);
        }
        #endregion
    }
}
