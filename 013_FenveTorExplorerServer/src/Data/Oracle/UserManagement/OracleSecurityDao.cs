/*
 * Oracle versions of the security data steps: rewriting an area's user assignments in one PL/SQL
 * block, inserting hierarchy nodes and profiles that return their generated IDs through RETURNING
 * parameters, and building a profile reassignment UPDATE. Integer values are formatted into the
 * SQL text, while names and level values are bound as parameters.
 */
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace FenveTor.ExplorerServer.Data.Oracle.UserManagement
{
    using FenveTor.Afx.Extensions.Caching.GarveTia;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using ExplorerServer.Data.UserManagement;
    using ExplorerServer.Services.Security;

    internal sealed class OracleSecurityDao : DbSecurityDao
    {
        internal OracleSecurityDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        protected override void UpdateUserAssignmentCore(int areaID, List<ExplorerUserAssigment> assigments)
        {
            StringBuilder sb = new StringBuilder();
            // The rewrite is one anonymous block: existing rows for the area are deleted first and
            // the new ones inserted after, so an empty list leaves the area with no assignments.
            sb.AppendFormat(@"  BEGIN
                                DELETE FROM SecUserAssignment WHERE AreaID={0};"
                                , areaID);

            foreach (ExplorerUserAssigment asgn in assigments)
            {
                // An assignment naming neither a group nor a user, and not for everyone, is
                // dropped without error.
                if (asgn.GroupID > 0 || asgn.UserID > 0 || asgn.Everyone)
                {
                    string groupID = asgn.GroupID > 0 ? asgn.GroupID.ToString() : "NULL";
                    string userID = asgn.UserID > 0 ? asgn.UserID.ToString() : "NULL";

                    // For areaID 3, SecCategoryID 2, GroupID 5, UserID 0 and Everyone false this
                    // appends VALUES (3,2,5,NULL,0).
                    sb.AppendFormat(" INSERT INTO SecUserAssignment (AreaID, SecCategoryID, GroupID, UserID, Everyone) VALUES ({0},{1},{2},{3},{4});"
                                                        , areaID, asgn.SecCategoryID, groupID, userID, asgn.Everyone ? 1 : 0);
                }
            }

            sb.Append(" end;");

            var sql = sb.ToString();

            // execute
            using (var cmd = this.CreateCommand())
            {
                var pc = CreateDbParameters();
                pc.AssociateToCommand(cmd);
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }

        protected override int CreateSecHierarchyNodeCore(BusinessObjectCategory boc, int areaID, List<string> levelValues, int profileID)
        {
            var pc = this.CreateDbParameters();

            var columns = new List<string>();
            var columnValues = new List<string>();

            // Every supported level gets a column and a parameter, even past the end of
            // levelValues, so missing levels are written as null.
            for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; i++)
            {
                string value = null;
                if (levelValues.Count > i)
                {
                    value = levelValues[i];
                }
                // Non-empty values are trimmed, so " North " is stored as "North" and a blank
                // string becomes empty.
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }

                string column = string.Format("Value{0}", i);

                columns.Add(column);

                string param = pc.AddWithValue(Util.Var(string.Format("P{0}", i)), value).ParameterName;
                columnValues.Add(param);
            }

            var paramReturn= pc.AddReturn(":pid", DbType.Int32);

            var sql = string.Format("INSERT INTO SecDocHierarchy (AreaID,SecProfileID,{0}) VALUES ({1},{2},{3}) RETURNING ID into :pid",
                string.Join(",", columns.ToArray()), areaID, profileID, string.Join(",", columnValues.ToArray()));

            // Tag nodes use the same columns in SecTagHierarchy, so only the table name is swapped
            // in the finished text.
            if (boc == BusinessObjectCategory.Tag)
            {
                sql = sql.Replace("SecDocHierarchy", "SecTagHierarchy");
            }

            using (var cmd = this.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = System.Data.CommandType.Text;
                pc.AssociateToCommand(cmd);
                this.ExecuteNonQuery(CommandType.Text, sql, pc);

                // Read after execution; the RETURNING clause filled this output parameter with the
                // new node's ID.
                return Convert.ToInt32(paramReturn.Value);
            }
        }

        protected override int CreateProfile(string name)
        {
            var pc = CreateDbParameters();
            var paramReturn = pc.AddReturn(":pid", System.Data.DbType.Int32);
            var paramName = pc.AddWithValue(":name", name);

            // The generated ID comes back through the :pid output parameter, and the name is bound
            // rather than formatted into the text.
            var sql = string.Format("INSERT INTO SecProfile (Name) VALUES ({0}) RETURNING ID INTO {1}",
                paramName.ParameterName, paramReturn.ParameterName);

            this.ExecuteNonQuery(CommandType.Text, sql, pc);

            return Convert.ToInt32(paramReturn.Value);
        }

        protected override string CreateProfileUpdateQuery(int areaID, BusinessObjectCategory category, int newProfileID, List<int> oldProfileIds, string cmdJoin, string itemWhere)
        {
            string areaPath = "*";

            // The area must exist, because its AreaPath is read with ExecuteScalar and converted
            // with ToString.
            using(var cmd = this.CreateCommand())
            {
                cmd.CommandText = string.Format("SELECT AreaPath FROM Area WHERE ID={0}", areaID);
                cmd.CommandType = System.Data.CommandType.Text;
                areaPath = cmd.ExecuteScalar().ToString();
            }

            // The category name prefixes the column and tables, so for Tag the inner query selects
            // TagID from TagRevision. It keeps latest revisions still on an old profile, in this
            // area or in a project area whose path starts with this area's path. Quotes in the
            // path are doubled for the LIKE literal.
            var select = string.Format(@"
SELECT {0}ID FROM {0}Revision {1} 
INNER JOIN Area A ON A.ID = {0}.AreaID 
WHERE IsLatestRevision=1 AND {0}.SecProfileID IN ({3}) AND {2}
AND (A.ID={4} OR (A.IsProject=1 AND A.AreaPath LIKE '{5}%'))",
                category.ToString(), cmdJoin, itemWhere, string.Join(",", oldProfileIds.ToArray()), areaID, areaPath.Replace("'", "''"));

            // Only the UPDATE text is returned; running it is left to the caller.
            var query = string.Format("UPDATE {0} SET SecProfileID={1} WHERE ID IN ({2}) ",
                            category.ToString(), newProfileID, select);

            return query;
        }
    }
}
