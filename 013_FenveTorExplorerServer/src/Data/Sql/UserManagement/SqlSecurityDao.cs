/*
 * Builds and runs SQL Server statements for the security data-access base class. User-role
 * assignments of an area are rewritten in one batch, and hierarchy nodes and profiles are inserted
 * with their new identity returned. A profile-reassignment UPDATE is composed and handed back as
 * text. Each method opens its own command through CreateCommand. Identity values come back through
 * SELECT SCOPE_IDENTITY(), read by ExecuteScalarInt32.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;

using FenveTor.Logging;
using FenveTor.Afx.Extensions.Caching.GarveTia;

using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Data.Sql.Common;

using FenveTor.ExplorerServer.Services.Security;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Sql.UserManagement
{
    internal sealed class SqlSecurityDao : DbSecurityDao
    {
        internal SqlSecurityDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {

        }
        /// <summary>
        /// Replaces all assignments of the area in one batch. The DELETE comes first and then one
        /// INSERT per kept entry, so the area ends up holding only the given entries; an empty list
        /// just clears it.
        /// </summary>
        override protected void UpdateUserAssignmentCore(int areaID, List<ExplorerUserAssigment> assigments)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("DELETE FROM SecUserAssignment WHERE AreaID={0};", areaID);
            foreach (ExplorerUserAssigment assigment in assigments)
            {
                //No need to save empty roles assignment
                if (assigment.GroupID <= 0 && assigment.UserID <= 0 && !assigment.Everyone)
                {
                    continue;
                }
                // Ids of zero or below are written as SQL NULL. For example, GroupID 0, UserID 0
                // and Everyone true insert NULL, NULL, 1.
                string groupID = assigment.GroupID > 0 ? assigment.GroupID.ToString() : "NULL";
                string userID = assigment.UserID > 0 ? assigment.UserID.ToString() : "NULL";

                // Values are formatted into the text rather than bound, and the bool Everyone
                // becomes 1 or 0.
                sb.AppendFormat(" INSERT INTO SecUserAssignment (AreaID, SecCategoryID, GroupID, UserID, Everyone) VALUES ({0},{1},{2},{3},{4});"
                    , areaID, assigment.SecCategoryID, groupID, userID, (assigment.Everyone ? 1 : 0));

            }
            string cmdText = sb.ToString();
            using (IDbCommand cmd = this.CreateCommand())
            {
                // The collection holds no values; the whole batch is plain text run by a single
                // ExecuteNonQuery.
                DbParameterCollection parameters = this.CreateDbParameters();
                parameters.AssociateToCommand(cmd);
                cmd.CommandText = cmdText;
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Inserts one node row with a column for every supported level (Value0, Value1 and so on),
        /// each bound to its own parameter, and returns the new identity.
        /// </summary>
        override protected int CreateSecHierarchyNodeCore(BusinessObjectCategory boc, int areaID, List<string> levelValues, int profileID)
        {
            var parameters = this.CreateDbParameters();
            List<string> paramNames = new List<string>();
            List<string> values = new List<string>();
            // Prepare list of parameter names
            for (int i = 0; i < DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH; i++)
            {
                string val = null;
                // Levels past the end of levelValues stay null. For example, with two values,
                // every level from index 2 up is bound as null.
                if (levelValues.Count > i)
                    val = levelValues[i];

                // Non-empty values are trimmed, so a whitespace-only value is stored as an empty
                // string rather than null.
                if (!string.IsNullOrEmpty(val))
                    val = val.Trim();

                paramNames.Add(string.Format("Value{0}", i));
                // The name reported back by the collection is the one placed in the VALUES list,
                // so it always matches the bound parameter.
                string pname = parameters.AddWithValue(Util.Var(string.Format("P{0}", i)), val).ParameterName;
                values.Add(pname);
            }

            string insertQry = string.Format("INSERT INTO SecDocHierarchy (AreaID,SecProfileID,{0}) VALUES ({1},{2},{3}); SELECT SCOPE_IDENTITY();", string.Join(",", paramNames.ToArray()), areaID, profileID, string.Join(",", values.ToArray()));

            if (boc == BusinessObjectCategory.ObjectTag)
            {
                // Object tags use the same statement against SecTagHierarchy; every occurrence of
                // the table name in the text is replaced.
                insertQry = insertQry.Replace("SecDocHierarchy", "SecTagHierarchy");
            }
            using (IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandText = insertQry;
                cmd.CommandType = CommandType.Text;
                parameters.AssociateToCommand(cmd);
                return ExecuteScalarInt32(cmd);
            }
        }

        /// <summary>
        /// Inserts a profile with its name bound as a parameter and returns the identity of the new
        /// row.
        /// </summary>
        override protected int CreateProfile(string name)
        {
            using (IDbCommand cmd = this.CreateCommand())
            {
                DbParameterCollection parameters = this.CreateDbParameters();
                string paramName = parameters.AddWithValue("name", name).ParameterName;
                cmd.CommandText = string.Format("INSERT INTO SecProfile (Name) VALUES ({0}); SELECT SCOPE_IDENTITY() ", paramName);
                cmd.CommandType = CommandType.Text;
                parameters.AssociateToCommand(cmd);
                return ExecuteScalarInt32(cmd);
            }
        }

        /// <summary>
        /// Returns, without running it, an UPDATE that moves items of the category from any old
        /// profile to the new one. It only touches latest revisions in the area itself or in
        /// project areas whose path starts with the area's path.
        /// </summary>
        override protected string CreateProfileUpdateQuery(int areaID, BusinessObjectCategory category, int newProfileID, List<int> oldProfileIds, string cmdJoin, string itemWhere)
        {
            string areaPath = "*";
            using (IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandText = string.Format("SELECT AreaPath FROM Area WHERE ID={0}", areaID);
                cmd.CommandType = CommandType.Text;
                // Reads the area path; the "*" start value is always overwritten here.
                areaPath = cmd.ExecuteScalar().ToString();
            }

            // Quotes are doubled so the path stays one literal, and the trailing % makes it a
            // prefix match that includes sub-areas.
            string areaIdsCmd = string.Format("SELECT ID FROM Area WHERE ID={0} OR (IsProject=1 AND AreaPath LIKE '{1}%') ", areaID, areaPath.Replace("'", "''"));

            // The category name prefixes the ID column and Revision table; e.g. Document gives
            // DocumentID FROM DocumentRevision. AreaID and SecProfileID are read from the category
            // table, so cmdJoin must join it. itemWhere must be non-empty because it follows AND,
            // and oldProfileIds must be non-empty because of IN.
            string itemIdsCmd = string.Format(@"
SELECT {0}ID FROM {0}Revision {1} 
INNER JOIN AreaIDs ON AreaIDs.ID = {0}.AreaID 
WHERE IsLatestRevision=1 AND {0}.SecProfileID IN ({3}) AND {2} ", category.ToString(), cmdJoin, itemWhere, string.Join(",", oldProfileIds.ToArray()));

            // The AreaIDs common table expression supplies the area list that the item subquery
            // joins against.
            return string.Format("WITH AreaIDs (ID) AS ({3}) UPDATE {0} SET SecProfileID={1} WHERE ID IN ({2}) ", category.ToString(), newProfileID, itemIdsCmd, areaIdsCmd);
        }
    }
}
