/*
 * Stores and evaluates a role-based security model in a relational database. It covers user
 * categories, roles, per-profile role assignments, per-area user assignments and global
 * assignments; a role's permissions are kept as three list flags plus a comma-separated list of
 * names. Each area can define up to SUPPORTED_HIERARCHY_DEPTH property levels. Hierarchy nodes map
 * a path of property values to a profile, where NULL means "not set at this level", and a document
 * or object tag carries the profile of the most specific node that matches it. The document and
 * object-tag variants share one SQL text, and string replacement swaps the table name. Deleting a
 * node moves its items to the nearest parent's profile and then pushes child profiles back down,
 * while SetMissingSecurityProfileIds fills NULL profiles in bulk through a temporary table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.ExplorerServer.Data.Core;
using Model = FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using ExplorerService = FenveTor.ExplorerServer.Services;
using FenveTor.ExplorerServer.Services;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.ExplorerServer.Data.UserManagement
{
	/// <summary>
	/// Derived classes supply profile creation, hierarchy node insertion, user assignment writes
	/// and the final profile update statement. All other queries here are built with string.Format:
	/// text inputs go in as parameters, and integer IDs are written straight into the SQL.
	/// </summary>
	internal abstract class DbSecurityDao : RelationalBaseDao, ISecurityDao
	{
		/// <summary>
		/// Number of Value0..ValueN columns read, written and matched in the hierarchy tables and
		/// in the temporary table. With 5, the columns are Value0 through Value4, and every
		/// hierarchy loop in this class runs from 0 to this count.
		/// </summary>
		public static int SUPPORTED_HIERARCHY_DEPTH = 5;
		/// <summary>
		/// Sentinel stored in a level column when the input value is null or empty. It keeps an
		/// explicitly empty level distinct from a NULL column, which acts as an unset level.
		/// CalculateProfileIdsInTempTable treats this sentinel as matching item values that are
		/// NULL or ''.
		/// </summary>
		private static string EMPTY_VALUE = "BCSEC_EMPTY";

		private object _syncObject;

		#region abstract methods

		protected abstract int CreateSecHierarchyNodeCore(BusinessObjectCategory boc, int areaID, List<string> levelValues, int profileID);
		protected abstract int CreateProfile(string name);
		protected abstract void UpdateUserAssignmentCore(int areaID, List<ExplorerService.Security.ExplorerUserAssigment> assigments);
		protected abstract string CreateProfileUpdateQuery(int areaID, BusinessObjectCategory category, int newProfileID, List<int> oldProfileIds, string cmdJoin, string itemWhere);

		#endregion

		#region helper methods

		/// <summary>
		/// Normalises a value before it is stored or compared: null or "" becomes EMPTY_VALUE, and
		/// anything else is trimmed, so "  A " becomes "A". A whitespace-only string is not empty
		/// before trimming, so "   " becomes "" rather than the sentinel. Callers that need null to
		/// keep meaning "unset" check for null before calling this.
		/// </summary>
		private string FormatInputValue(string val)
		{
			if (string.IsNullOrEmpty(val))
			{
				return EMPTY_VALUE;
			}
			return val.Trim();
		}

		/// <summary>
		/// Inverse of FormatInputValue for values read from a level column. The sentinel becomes
		/// "", and every other value is returned unchanged.
		/// </summary>
		private string FormatOutputValue(string val)
		{
			if (val == EMPTY_VALUE)
			{
				return "";
			}
			return val;
		}
		#endregion

		protected DbSecurityDao(IDaoFacade facade, FenveTor.Logging.ILogger logger, FenveTor.Afx.Extensions.Caching.GarveTia.CacheProvider cacheProvider, Common.DbUtil dbUtil, Common.DbValidator validator)
			: base(facade, logger, cacheProvider, dbUtil, validator)
		{
			this._syncObject = new object();
		}

		#region public methods

		/// <summary>
		/// Looks up a category ID by its trimmed name; ExecuteScalarInt32 yields -1 when no row
		/// matches. A null name throws from Trim before any query runs.
		/// </summary>
		public int GetUserCategory(string name)
		{
			string cmdText = "SELECT ID FROM SecCategory WHERE Name={0}";
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, pName);
				cmd.CommandType = CommandType.Text;

				return ExecuteScalarInt32(cmd);
			}
		}

		/// <summary>
		/// Returns null for non-positive IDs without querying, and also when no row has this ID.
		/// NULL name or description columns come back as "". The ID is formatted into the SQL, so
		/// the parameter collection attached here stays empty.
		/// </summary>
		public Model.Security.SecUserCategory GetUserCategory(int id)
		{
			if (id <= 0)
			{
				return null;
			}

			Model.Security.SecUserCategory cat = null;

			string cmdText = "SELECT Name,Description FROM SecCategory WHERE ID={0}";
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, id);
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						string name = Util.GetString(reader, 0, "");
						string descr = Util.GetString(reader, 1, "");

						cat = new Model.Security.SecUserCategory()
						{
							ID = id,
							Name = name,
							Description = descr
						};
					}
				}
			}

			return cat;
		}

		/// <summary>
		/// Only the name is trimmed; the description is stored exactly as passed.
		/// </summary>
		public void InsertUserCategory(string name, string description)
		{
			string cmdText = "INSERT INTO SecCategory (Name,Description) VALUES ({0},{1})";
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				string pDescr = pCol.AddWithValue(Util.Var("description"), description).ParameterName;
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, pName, pDescr);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		public List<Model.Security.SecUserCategory> GetAllUserCategories()
		{
			string cmdText = "SELECT ID,Name,Description FROM SecCategory ";

			return GetUserCategories(cmdText);
		}


		/// <summary>
		/// Collects the categories that appear in role assignments of any profile used by the area
		/// itself or by any document or tag hierarchy node in that area. UNION drops repeated
		/// profile IDs and DISTINCT drops repeated categories, so a category assigned in three of
		/// those profiles is returned once.
		/// </summary>
		public List<int> GetUserCategoryIDsUsedInArea(int areaID)
		{
			string cmdText = string.Format(@"
SELECT DISTINCT(SecCategoryID) FROM SecRoleAssignment WHERE SecProfileID IN (
SELECT SecProfileID FROM Area WHERE ID={0} AND SecProfileID IS NOT NULL 
UNION
SELECT SecProfileID FROM SecDocHierarchy WHERE AreaID={0} AND SecProfileID IS NOT NULL 
UNION
SELECT SecProfileID FROM SecTagHierarchy WHERE AreaID={0} AND SecProfileID IS NOT NULL
)", areaID);

			List<int> retVal = new List<int>();
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						retVal.Add(reader.GetInt32(0));
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Runs a query whose columns must be ID, Name and Description in that order. A NULL ID
		/// becomes -1, NULL text becomes "", and an empty result gives an empty list.
		/// </summary>
		private List<Model.Security.SecUserCategory> GetUserCategories(string cmdText)
		{
			List<Model.Security.SecUserCategory> ret = new List<Model.Security.SecUserCategory>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = Util.GetInt32(reader, 0, -1);
						string name = Util.GetString(reader, 1, "");
						string descr = Util.GetString(reader, 2, "");

						Model.Security.SecUserCategory cat = new Model.Security.SecUserCategory() { ID = id, Name = name, Description = descr };
						ret.Add(cat);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Dependent role and user assignment rows are deleted before the category row, so no
		/// assignment is left referring to the removed ID. Non-positive IDs return without touching
		/// the database.
		/// </summary>
		public void DeleteUserCategory(int id)
		{
			if (id <= 0)
			{
				return;
			}

			ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM SecRoleAssignment WHERE SecCategoryID={0}", id));
			ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM SecUserAssignment WHERE SecCategoryID={0}", id));
			ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM SecCategory WHERE ID={0}", id));
		}

		/// <summary>
		/// Overwrites both the trimmed name and the description; non-positive IDs are ignored.
		/// </summary>
		public void UpdateUserCategory(int id, string name, string description)
		{
			if (id <= 0)
			{
				return;
			}

			string cmdText = "UPDATE SecCategory SET Name={0}, Description={1} WHERE ID={2}";
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				string pDescr = pCol.AddWithValue(Util.Var("description"), description).ParameterName;
				pCol.AssociateToCommand(cmd);


				cmd.CommandText = string.Format(cmdText, pName, pDescr, id);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same lookup as GetUserCategory(string), against SecRole: -1 when no role has the trimmed
		/// name.
		/// </summary>
		public int GetRole(string name)
		{
			string cmdText = "SELECT ID FROM SecRole WHERE Name={0}";
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, pName);
				cmd.CommandType = CommandType.Text;

				return ExecuteScalarInt32(cmd);
			}
		}

		/// <summary>
		/// The three list permissions live in boolean columns separate from the Permissions text,
		/// so DecodePermissions merges both sources into the role's Permissions list. Returns null
		/// for non-positive IDs or when no row exists.
		/// </summary>
		public Model.Security.SecRole GetRole(int id)
		{
			if (id <= 0)
			{
				return null;
			}

			Model.Security.SecRole role = null;

			string cmdText = "SELECT Name,Description,ListDocument,ListObjectTag,ListArea,Permissions FROM SecRole WHERE ID={0}";
			using (IDbCommand cmd = CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, id);
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						string name = Util.GetString(reader, 0, "");
						string description = Util.GetString(reader, 1, "");
						bool listDoc = Util.GetBoolean(reader, 2);
						bool listTag = Util.GetBoolean(reader, 3);
						bool listArea = Util.GetBoolean(reader, 4);
						string permissions = Util.GetString(reader, 5, "");

						role = new Model.Security.SecRole()
						{
							ID = id,
							Name = name,
							Description = description
						};
						DecodePermissions(role.Permissions, permissions, listDoc, listTag, listArea);
					}
				}
			}
			return role;
		}

		/// <summary>
		/// The list permissions are stored as boolean columns. So List_Document, List_Object_Tag
		/// and List_Area are removed from the list and turned into flags before the rest is
		/// encoded, which also removes them from the caller's list. For example, a list holding
		/// List_Area and one other member P stores ListArea as true, the other two flags as false,
		/// and Permissions as the name of P.
		/// </summary>
		public void InsertRole(string name, string description, List<Model.Security.ItemPermission> permissions)
		{
			string cmdText = "INSERT INTO SecRole (Name,Description,ListDocument,ListObjectTag,ListArea,Permissions) VALUES ({0},{1},{2},{3},{4},{5})";

			bool listDoc = false;
			bool listObj = false;
			bool listAre = false;
			if (permissions.Contains(Model.Security.ItemPermission.List_Document))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Document);
				listDoc = true;
			}
			if (permissions.Contains(Model.Security.ItemPermission.List_Object_Tag))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Object_Tag);
				listObj = true;
			}
			if (permissions.Contains(Model.Security.ItemPermission.List_Area))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Area);
				listAre = true;
			}

			string permissionsRaw = this.EncodePermissions(permissions);

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				string pDescr = pCol.AddWithValue(Util.Var("description"), description).ParameterName;
				string pListDoc = pCol.AddWithValue(Util.Var("listd"), listDoc).ParameterName;
				string pListObj = pCol.AddWithValue(Util.Var("listo"), listObj).ParameterName;
				string pListArea = pCol.AddWithValue(Util.Var("lista"), listAre).ParameterName;
				string pPermissions = pCol.AddWithValue(Util.Var("permission"), permissionsRaw).ParameterName;
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, pName, pDescr, pListDoc, pListObj, pListArea, pPermissions);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Reads every role with the same column-to-permission mapping as GetRole(int); a NULL ID
		/// becomes -1.
		/// </summary>
		public List<Model.Security.SecRole> GetRoles()
		{
			string cmdText = "SELECT ID,Name,Description,ListDocument,ListObjectTag,ListArea,Permissions FROM SecRole ";
			List<Model.Security.SecRole> roles = new List<Model.Security.SecRole>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = Util.GetInt32(reader, 0, -1);
						string name = Util.GetString(reader, 1, "");
						string description = Util.GetString(reader, 2, "");
						bool listDoc = Util.GetBoolean(reader, 3);
						bool listObj = Util.GetBoolean(reader, 4);
						bool listArea = Util.GetBoolean(reader, 5);
						string permissionsRaw = Util.GetString(reader, 6, "");

						var role = new Model.Security.SecRole()
						{
							ID = id,
							Name = name,
							Description = description
						};

						DecodePermissions(role.Permissions, permissionsRaw, listDoc, listObj, listArea);

						roles.Add(role);
					}
				}
			}

			return roles;
		}

		/// <summary>
		/// Role assignments referring to the role are removed before the role row itself;
		/// non-positive IDs do nothing.
		/// </summary>
		public void DeleteRole(int id)
		{
			if (id <= 0)
			{
				return;
			}

			ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM SecRoleAssignment WHERE SecRoleID={0}", id));
			ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM SecRole WHERE ID={0}", id));
		}

		/// <summary>
		/// Rewrites every column of the role. The list permissions are split into flags exactly as
		/// InsertRole does, with the same side effect of removing them from the caller's list.
		/// </summary>
		public void UpdateRole(int id, string name, string description, List<Model.Security.ItemPermission> permissions)
		{
			if (id <= 0)
			{
				return;
			}

			string cmdText = "UPDATE SecRole SET Name={0}, Description={1}, ListDocument={2}, ListObjectTag={3}, ListArea={4}, Permissions={5} WHERE ID={6}";

			bool listDoc = false;
			bool listObj = false;
			bool listAre = false;
			if (permissions.Contains(Model.Security.ItemPermission.List_Document))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Document);
				listDoc = true;
			}
			if (permissions.Contains(Model.Security.ItemPermission.List_Object_Tag))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Object_Tag);
				listObj = true;
			}
			if (permissions.Contains(Model.Security.ItemPermission.List_Area))
			{
				permissions.Remove(Model.Security.ItemPermission.List_Area);
				listAre = true;
			}

			string permissionsRaw = this.EncodePermissions(permissions);

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string pName = pCol.AddWithValue(Util.Var("name"), name.Trim()).ParameterName;
				string pDescr = pCol.AddWithValue(Util.Var("description"), description).ParameterName;
				string pListDoc = pCol.AddWithValue(Util.Var("listd"), listDoc).ParameterName;
				string pListObj = pCol.AddWithValue(Util.Var("listo"), listObj).ParameterName;
				string pListAre = pCol.AddWithValue(Util.Var("lista"), listAre).ParameterName;
				string pPermission = pCol.AddWithValue(Util.Var("permission"), permissionsRaw).ParameterName;
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, pName, pDescr, pListDoc, pListObj, pListAre, pPermission, id);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns the property IDs of the area's hierarchy levels in level order, so the element
		/// at index i is the property whose value is kept in Value{i}. ObjectTag reads
		/// SecTagProperty and every other category reads SecDocProperty. For example, rows (level
		/// 1, property 30) and (level 0, property 12) give [12, 30].
		/// </summary>
		public List<int> GetSecurityPropertyLevels(BusinessObjectCategory boc, int areaID)
		{
			string cmdText = "SELECT PropertyID FROM SecDocProperty WHERE AreaID={0} ORDER BY PropertyLevel  ASC ";
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocProperty", "SecTagProperty");
			}
			List<int> ret = new List<int>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = string.Format(cmdText, areaID);
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int propID = reader.GetInt32(0);
						ret.Add(propID);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// All three arguments are integers and are written straight into the statement; ObjectTag
		/// switches the table to SecTagProperty.
		/// </summary>
		public void InsertSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int propertyID, int level)
		{
			string cmdText = "INSERT INTO SecDocProperty (AreaID,PropertyID,PropertyLevel) VALUES ({0},{1},{2})";

			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocProperty", "SecTagProperty");
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();

				cmd.CommandText = string.Format(cmdText, areaID, propertyID, level);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Removes only the level row for this area and level number. Hierarchy nodes keep whatever
		/// they hold in that level's Value column.
		/// </summary>
		public void DeleteSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int level)
		{
			string cmdText = "DELETE FROM SecDocProperty WHERE AreaID={0} AND PropertyLevel={1}";

			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocProperty", "SecTagProperty");
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();

				cmd.CommandText = string.Format(cmdText, areaID, level);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Loads every node of the area with exactly SUPPORTED_HIERARCHY_DEPTH entries in Values.
		/// NULL columns become null, the sentinel becomes "", and a NULL profile becomes -1.
		/// </summary>
		public List<Model.Security.SecHierarchyNode> GetAllHierarchyNodes(BusinessObjectCategory boc, int areaID)
		{
			List<Model.Security.SecHierarchyNode> ret = new List<Model.Security.SecHierarchyNode>();

			DbParameterCollection pCol = this.CreateDbParameters();

			List<string> columns = new List<string>();
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; i++)
			{
				columns.Add(string.Format("Value{0}", i));
			}

			// With depth 5 and area 7 this yields "SELECT
			// ID,SecProfileID,Value0,Value1,Value2,Value3,Value4 FROM SecDocHierarchy WHERE
			// AreaID=7".
			string cmdText = string.Format("SELECT ID,SecProfileID,{0} FROM SecDocHierarchy WHERE AreaID={1}", string.Join(",", columns.ToArray()), areaID);
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = reader.GetInt32(0);
						int profileID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);

						Model.Security.SecHierarchyNode node = new Model.Security.SecHierarchyNode() { AreaID = areaID, ID = id, ProfileID = profileID };
						// Ordinals 0 and 1 hold ID and SecProfileID, so level i is read from
						// ordinal i + 2.
						for (int i = 2; i < 2 + SUPPORTED_HIERARCHY_DEPTH; i++)
						{
							string val = null;
							if (!reader.IsDBNull(i))
							{
								val = FormatOutputValue(reader.GetString(i));
							}
							node.Values.Add(val);
						}

						ret.Add(node);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Finds the node whose path equals levelValues on every level. Positions beyond the list
		/// or holding null must be NULL in the table, and the other positions must equal the
		/// formatted value, ignoring case. For example, ["A", null] requires
		/// UPPER(Value0)=UPPER(P0) and Value1 through Value4 IS NULL. Returns null when no row
		/// matches, otherwise the first row read. The node's Values is the caller's list as passed,
		/// so it may be shorter than the depth and is not decoded.
		/// </summary>
		public Model.Security.SecHierarchyNode GetSecHierarchyNodeByValues(BusinessObjectCategory boc, int areaID, List<string> levelValues)
		{
			DbParameterCollection pCol = this.CreateDbParameters();

			// The constant "1=1" condition lets every real condition be joined with " AND "
			// without special-casing the first one.
			List<string> where = new List<string>();
			where.Add("1=1");
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; i++)
			{
				if ((levelValues.Count <= i) || (levelValues[i] == null))
				{
					where.Add(string.Format("Value{0} IS NULL", i));
				}
				else
				{
					// Both the column and the parameter are upper-cased, so the match ignores case.
					string pValue = pCol.AddWithValue(Util.Var("P" + i), FormatInputValue(levelValues[i])).ParameterName;
					where.Add(string.Format("UPPER(Value{0})=UPPER({1})", i, pValue));
				}
			}

			string cmdText = string.Format("SELECT ID,SecProfileID FROM SecDocHierarchy WHERE AreaID={0} AND {1}", areaID, string.Join(" AND ", where.ToArray()));
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			Model.Security.SecHierarchyNode ret = null;

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;
				pCol.AssociateToCommand(cmd);

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						int id = reader.GetInt32(0);
						int profileID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);

						ret = new Model.Security.SecHierarchyNode() { AreaID = areaID, ID = id, ProfileID = profileID };
						ret.Values.AddRange(levelValues);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Picks the most specific node that applies to an item with the given level values. The
		/// SQL keeps nodes where each of the item's levels is either NULL in the node, acting as a
		/// wildcard, or equal ignoring case. Levels past itemValues.Count are not constrained. The
		/// loop below then narrows the candidates level by level: more than one survivor throws,
		/// and none returns null.
		/// </summary>
		public Model.Security.SecHierarchyNode GetSecHierarchyNodeForItem(BusinessObjectCategory boc, int areaID, List<string> itemValues)
		{
			DbParameterCollection pCol = this.CreateDbParameters();

			List<string> columns = new List<string>();
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; i++)
			{
				columns.Add(string.Format("Value{0}", i));
			}

			List<string> where = new List<string>();
			where.Add("1=1");
			// Item values are always formatted, so a null or empty item value is compared against
			// the sentinel. It then matches only nodes storing the sentinel or NULL at that level.
			for (int i = 0; i < itemValues.Count; i++)
			{
				string pValue = pCol.AddWithValue(Util.Var("P" + i), FormatInputValue(itemValues[i])).ParameterName;
				where.Add(string.Format("(Value{0} IS NULL OR UPPER(Value{0})=UPPER({1}))", i, pValue));
			}

			string cmdText = string.Format("SELECT ID,SecProfileID,{0} FROM SecDocHierarchy WHERE AreaID={1} AND {2}", string.Join(",", columns), areaID, string.Join(" AND ", where.ToArray()));
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			List<Model.Security.SecHierarchyNode> arr = new List<Model.Security.SecHierarchyNode>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;
				pCol.AssociateToCommand(cmd);

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = reader.GetInt32(0);
						int profileID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);

						Model.Security.SecHierarchyNode node = new Model.Security.SecHierarchyNode() { AreaID = areaID, ID = id, ProfileID = profileID };
						for (int i = 2; i < 2 + SUPPORTED_HIERARCHY_DEPTH; i++)
						{
							string val = null;
							if (!reader.IsDBNull(i))
							{
								val = FormatOutputValue(reader.GetString(i));
							}
							node.Values.Add(val);
						}
						arr.Add(node);
					}
				}
			}

			//If boc contains more hierarchies, find first non-null value for the group

			//Get results (usually 1)
			int indexCounter = 0;
			Model.Security.SecHierarchyNode ret = null;
			if (arr.Count() > 0)
			{
				// At each level, if any candidate fixes a value there, the candidates that leave
				// it NULL are less specific and are dropped. For nodes [null…], [A,null…] and
				// [A,B,null…] with item values [A,B], level 0 drops the root and level 1 drops
				// [A], leaving [A,B]. Narrowing stops at itemValues.Count, so candidates that
				// differ only on deeper levels all survive.
				while (indexCounter < SUPPORTED_HIERARCHY_DEPTH && indexCounter < itemValues.Count())
				{
					if (arr.Exists(p => p.Values[indexCounter] != null))
					{
						arr.RemoveAll(p => p.Values[indexCounter] == null);
					}
					indexCounter += 1;
				}


				if (arr.Count() == 1)
				{
					ret = arr[0];
				}
				else if (arr.Count() > 1)
				{
					// Two candidates that fix the same levels would give the item two profiles, so
					// this is treated as a broken hierarchy instead of choosing one.
					throw new Exception("Invalid security hierarchy");
				}
			}

			


			return ret;
		}

		/// <summary>
		/// Loads a node by ID, with Values padded to SUPPORTED_HIERARCHY_DEPTH and decoded through
		/// FormatOutputValue. AreaID and ProfileID become -1 when NULL, and the result is null when
		/// no row has the ID.
		/// </summary>
		public Model.Security.SecHierarchyNode GetSecHierarchyNode(BusinessObjectCategory boc, int secHierarchyID)
		{
			DbParameterCollection pCol = this.CreateDbParameters();

			List<string> select = new List<string>();
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; i++)
			{
				select.Add(string.Format("Value{0}", i));
			}

			string cmdText = string.Format("SELECT AreaID,SecProfileID,{0} FROM SecDocHierarchy WHERE ID={1}", string.Join(",", select.ToArray()), secHierarchyID);
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			Model.Security.SecHierarchyNode ret = null;

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;
				pCol.AssociateToCommand(cmd);

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						int areaID = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
						int profileID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);

						ret = new Model.Security.SecHierarchyNode() { ProfileID = profileID, AreaID = areaID, ID = secHierarchyID };

						for (int i = 2; i < (2 + SUPPORTED_HIERARCHY_DEPTH); i++)
						{
							string val = null;
							if (!reader.IsDBNull(i))
							{
								val = FormatOutputValue(reader.GetString(i));
							}
							ret.Values.Add(val);
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Stores a new node for the given path with a fresh profile. Null levels are passed
		/// through unchanged, because FormatInputValue would turn them into the sentinel and make
		/// an unset level look explicitly empty. The profile is created first, named "*", and a
		/// non-positive profile ID aborts before any node is written. The returned node holds the
		/// caller's unformatted values.
		/// </summary>
		public Model.Security.SecHierarchyNode CreateSecHierarchyNode(BusinessObjectCategory boc, int areaID, List<string> levelValues)
		{
			List<string> inputValues = new List<string>();
			foreach (string lVal in levelValues)
			{
				if (lVal != null)
				{
					inputValues.Add(FormatInputValue(lVal));
				}
				else
				{
					inputValues.Add(lVal);
				}
			}

			int profileID = this.CreateProfile("*");
			if (profileID <= 0)
			{
				throw new Exception();
			}

			int hierarchyID = CreateSecHierarchyNodeCore(boc, areaID, inputValues, profileID);

			Model.Security.SecHierarchyNode node = new Model.Security.SecHierarchyNode() { AreaID = areaID, ID = hierarchyID };
			node.Values.AddRange(levelValues);
			node.AreaID = areaID;
			node.ProfileID = profileID;
			return node;
		}

		/// <summary>
		/// Deletes every node in the hierarchy table chosen by boc that sets a value at level depth
		/// or deeper. The query has no AreaID condition, so nodes of all areas are included. For
		/// depth 3 the condition is "Value3 IS NOT NULL OR Value4 IS NOT NULL"; a depth at or above
		/// SUPPORTED_HIERARCHY_DEPTH returns without a query.
		/// </summary>
		public void DeleteHierarchyNodes(BusinessObjectCategory boc, int depth, DbPropertyDefinitionCollection allProperties)
		{
			List<string> where = new List<string>();
			for (int i = depth; i < SUPPORTED_HIERARCHY_DEPTH; i++)
			{
				where.Add(string.Format("Value{0} IS NOT NULL", i));
			}

			if (where.Count() == 0)
			{
				return;
			}

			string cmdText = string.Format("SELECT ID FROM SecDocHierarchy WHERE {0}", string.Join(" OR ", where.ToArray()));
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			// IDs are collected and the reader closed before any deletion runs, because each
			// DeleteSecHierarchyNode call issues several commands of its own.
			List<int> deletedItems = new List<int>();
			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = reader.GetInt32(0);
						deletedItems.Add(id);
					}
				}
			}

			foreach (int id in deletedItems)
			{
				DeleteSecHierarchyNode(boc, id, allProperties);
			}
		}

		/// <summary>
		/// Removes one node and re-homes the items that used its profile. The node must exist,
		/// since its AreaID is read at once, and the root node (all levels NULL) is rejected. The
		/// nearest ancestor is resolved before anything is deleted. Items are then moved to the
		/// ancestor's profile, the node and its profile are removed, and finally descendant nodes
		/// reclaim their items. The timeout is raised to 600 and reset in finally, even when a step
		/// throws.
		/// </summary>
		public void DeleteSecHierarchyNode(BusinessObjectCategory boc, int secHierarchyID, DbPropertyDefinitionCollection allProperties)
		{
			try
			{
				this.SetCommandTimeout(600);
				DbParameterCollection pCol = this.CreateDbParameters();

				Model.Security.SecHierarchyNode node = GetSecHierarchyNode(boc, secHierarchyID);
				int areaID = node.AreaID;

				bool hasValues = node.Values.Exists(p => p != null);
				if (!hasValues)
				{
					throw new Exception("Cannot delete the root node of the security hierarchy");
				}

				Model.Security.SecHierarchyNode pNode = GetProfileIdOfNearestParent(boc, areaID, node.Values);

				string cmdText = string.Format("SELECT SecProfileID FROM SecDocHierarchy WHERE ID={0}", secHierarchyID);
				string cmdUpdateItem = "UPDATE Document SET SecProfileID={0} WHERE SecProfileID={1}";
				// One batch deletes the profile's role assignments before the profile itself.
				// Profiles and role assignments are shared by both hierarchies, so unlike the
				// other statements this text is not switched for ObjectTag.
				string cmdDeleteProfile = @"BEGIN 
DELETE FROM SecRoleAssignment WHERE SecProfileID={0};
DELETE FROM SecProfile WHERE ID={0};
END;";
				string cmdDeleteHierarchyNode = "DELETE FROM SecDocHierarchy WHERE ID={0}";

				if (boc == BusinessObjectCategory.ObjectTag)
				{
					cmdUpdateItem = cmdUpdateItem.Replace("Document", "ObjectTag");
					cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
					cmdDeleteHierarchyNode = cmdDeleteHierarchyNode.Replace("SecDocHierarchy", "SecTagHierarchy");
				}

				int profileID = -1;
				using (IDbCommand cmd = this.CreateCommand())
				{
					cmd.CommandText = cmdText;
					cmd.CommandType = CommandType.Text;

					profileID = ExecuteScalarInt32(cmd);
				}
				// A node without a profile has nothing to hand over, so the delete stops before
				// any item is changed.
				if (profileID <= 0)
				{
					throw new Exception("Invalid profileID for node " + secHierarchyID);
				}

				//Execute update item > delete profile > delete hierarchy node
				using (IDbCommand cmd = this.CreateCommand())
				{
					// For a node with profile 42 under a parent with profile 10, this runs "UPDATE
					// Document SET SecProfileID=10 WHERE SecProfileID=42". Every item holding 42
					// is moved, so none is left pointing at the profile deleted below.
					cmd.CommandText = string.Format(cmdUpdateItem, pNode.ProfileID, profileID);
					cmd.CommandType = CommandType.Text;

					cmd.ExecuteNonQuery();
				}
				// The node row is deleted before its profile, and both only after the items have
				// been moved off that profile.
				using (IDbCommand cmd = this.CreateCommand())
				{
					cmd.CommandText = string.Format(cmdDeleteHierarchyNode, secHierarchyID);
					cmd.CommandType = CommandType.Text;

					cmd.ExecuteNonQuery();
				}
				using (IDbCommand cmd = this.CreateCommand())
				{
					cmd.CommandText = string.Format(cmdDeleteProfile, profileID);
					cmd.CommandType = CommandType.Text;

					cmd.ExecuteNonQuery();
				}

				//Update items in subhierarchy that had the same profileID set ('floats up' all values)
				UpdateSecProfileIDAfterProfileDeleted(boc, areaID, pNode, node, allProperties);
			}
			finally
			{
				this.ResetCommandTimeout();
			}
		}

		/// <summary>
		/// Returns the nearest existing ancestor node of a path, not only its profile ID. Trailing
		/// nulls are trimmed, then one level is dropped before each exact lookup, so the path
		/// itself is never matched. For [A,B,null,null,null] it tries [A] and then [], which is the
		/// all-NULL root. A path that is already empty after trimming, or a branch with no root
		/// node, ends in the "No root level" exception.
		/// </summary>
		public Model.Security.SecHierarchyNode GetProfileIdOfNearestParent(BusinessObjectCategory boc, int areaID, List<string> values)
		{
			//Create a copy of the hierarchy branch, remove values going up until a valid profileid is found
			//Find profileID of nearest parent
			List<string> pValues = new List<string>(values);
			while (pValues.Count() > 0 && pValues[pValues.Count() - 1] == null)
			{
				pValues.RemoveAt(pValues.Count() - 1);
			}
			Model.Security.SecHierarchyNode pNode;
			do
			{
				if (pValues.Count() > 0)
				{
					pValues.RemoveAt(pValues.Count() - 1);
				}
				else
				{
					throw new Exception("No root level for security hierarchy.");
				}

				pNode = this.GetSecHierarchyNodeByValues(boc, areaID, pValues);
			}
			while (pNode == null);
			return pNode;
		}

		/// <summary>
		/// Walks down from childLevelDepth to find which remaining child should take back the items
		/// now carrying currentProfileId. Children are split into two groups. One holds children
		/// with a value at this level that matches the deleted node's value ignoring case, or any
		/// non-null value when the deleted node has none there. The other holds children that are
		/// NULL at this level. A group of one is updated directly, replacing only currentProfileId
		/// with that node's profile, while a larger group recurses one level deeper.
		/// </summary>
		public void UpdateSecProfileIDAfterProfileDeleted_PerLevel(BusinessObjectCategory boc, int areaID, int currentProfileId, int childLevelDepth, List<Model.Security.SecHierarchyNode> children, Model.Security.SecHierarchyNode deletedNode, DbPropertyDefinitionCollection allProperties)
		{
			if (childLevelDepth >= SUPPORTED_HIERARCHY_DEPTH)
			{
				return;
			}

			string deletedNodeLevelValue = deletedNode.Values[childLevelDepth];
			//group children in following 2 collections
			List<Model.Security.SecHierarchyNode> matchingNodes = children.Where(p => p.Values[childLevelDepth] != null && (deletedNodeLevelValue == null || p.Values[childLevelDepth].Equals(deletedNodeLevelValue, StringComparison.OrdinalIgnoreCase))).ToList();
			List<Model.Security.SecHierarchyNode> notNullNodes = children.Where(p => p.Values[childLevelDepth] == null).ToList();

			if (matchingNodes.Count == 1)
			{
				// Example: deleted [A,B] under parent [A] with profile 10, with one remaining
				// child [A,B,C] with profile 50. At level 1 that child is the only match for B, so
				// items matching A,B,C that now carry 10 get 50.
				this.UpdateProfileIDs(areaID, boc, allProperties, matchingNodes[0].Values, matchingNodes[0].ProfileID, new List<int> { currentProfileId });
			}
			else if (matchingNodes.Count > 1)
			{
				UpdateSecProfileIDAfterProfileDeleted_PerLevel(boc, areaID, currentProfileId, childLevelDepth + 1, matchingNodes, deletedNode, allProperties);
			}

			if (notNullNodes.Count == 1)
			{
				this.UpdateProfileIDs(areaID, boc, allProperties, notNullNodes[0].Values, notNullNodes[0].ProfileID, new List<int> { currentProfileId });
			}
			else if (notNullNodes.Count > 1)
			{
				UpdateSecProfileIDAfterProfileDeleted_PerLevel(boc, areaID, currentProfileId, childLevelDepth + 1, notNullNodes, deletedNode, allProperties);
			}
		}

		/// <summary>
		/// Returns the node for a path prefix together with all its descendants in the area.
		/// Trailing nulls are trimmed, each kept level must match exactly (null as IS NULL, text
		/// ignoring case), and deeper levels are unconstrained. For [A,B] this returns [A,B],
		/// [A,B,C] and so on, and an empty prefix returns every node of the area. Each ID is
		/// reloaded through GetSecHierarchyNode, one query per node, so Values come back padded and
		/// decoded.
		/// </summary>
		private List<Model.Security.SecHierarchyNode> GetAllNodesFromHierarchyBranch(BusinessObjectCategory boc, int areaID, List<string> parentNodeValues)
		{
			List<string> filteredParentNodeValues = new List<string>(parentNodeValues);
			filteredParentNodeValues.Reverse();
			while (filteredParentNodeValues.Any() && filteredParentNodeValues[0] == null)
			{
				filteredParentNodeValues.RemoveAt(0);
			}
			filteredParentNodeValues.Reverse();

			List<string> where = new List<string>() { "1=1" };
			DbParameterCollection pCol = this.CreateDbParameters();
			for (int i = 0; i < filteredParentNodeValues.Count; i++)
			{
				if (filteredParentNodeValues[i] == null)
				{
					where.Add(string.Format("Value{0} IS NULL", i));
				}
				else
				{
					string paramName = pCol.AddWithValue(Util.Var(string.Format("P{0}", i)), this.FormatInputValue(filteredParentNodeValues[i])).ParameterName;
					where.Add(string.Format("UPPER(Value{0})=UPPER({1})", i, paramName));
				}
			}

			// Any category other than Document reads SecTagHierarchy here, unlike the Replace
			// pattern used elsewhere.
			string cmdText = string.Format("SELECT ID FROM {0} WHERE AreaID={1} AND {2}", boc == BusinessObjectCategory.Document ? "SecDocHierarchy" : "SecTagHierarchy", areaID, String.Join(" AND ", where.ToArray()));

			List<int> nodeIds = new List<int>();
			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				pCol.AssociateToCommand(cmd);

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						nodeIds.Add(Util.GetInt32(reader, 0, -1));
					}
				}
			}
			return nodeIds.Select(n => this.GetSecHierarchyNode(boc, n)).ToList();
		}

		/// <summary>
		/// Gives descendants of parentNode back the items that were moved to the parent's profile.
		/// The parent's depth is its count of values after trimming trailing nulls, and a parent
		/// already at full depth cannot have children. The parent is removed from its own branch so
		/// that only descendants are considered. The walk starts at the level directly below the
		/// parent.
		/// </summary>
		public void UpdateSecProfileIDAfterProfileDeleted(BusinessObjectCategory boc, int areaID, Model.Security.SecHierarchyNode parentNode, Model.Security.SecHierarchyNode deletedNode, DbPropertyDefinitionCollection allProperties)
		{
			List<string> pValues = new List<string>(parentNode.Values);
			pValues.Reverse();
			while (pValues.Any() && pValues[0] == null)
			{
				pValues.RemoveAt(0);
			}
			pValues.Reverse();

			int parentLevelDepth = pValues.Count;
			if (parentLevelDepth >= SUPPORTED_HIERARCHY_DEPTH)
			{
				return;
			}

			//Find all child nodes, get property levels and do a update per level
			//Start: get all child nodes of the current hierarchy branch -> remove current node
			List<Model.Security.SecHierarchyNode> children = this.GetAllNodesFromHierarchyBranch(boc, areaID, pValues);
			children.RemoveAll(p => p.ID == parentNode.ID);
			this.UpdateSecProfileIDAfterProfileDeleted_PerLevel(boc, areaID, parentNode.ProfileID, parentLevelDepth, children, deletedNode, allProperties);
		}

		/// <summary>
		/// A non-positive profileID writes NULL, clearing the item's profile. Only Document and
		/// ObjectTag are accepted: the Replace swaps the table name, and any other category throws
		/// NotSupportedException before the statement runs.
		/// </summary>
		public void UpdateSecProfileIDForItem(BusinessObjectCategory boc, int itemID, int profileID)
		{
			string cmdText = string.Format("UPDATE Document SET SecProfileID={0} WHERE ID={1}", profileID > 0 ? profileID.ToString() : "NULL", itemID);
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("Document", "ObjectTag");
			}
			else if (boc != BusinessObjectCategory.Document)
			{
				throw new NotSupportedException(boc.ToString());
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns the area's existing profile when it has one. Otherwise it creates a profile
		/// named after the area ("-" when the name is blank) and stores it on the area.
		/// Non-positive IDs return -1, and a missing area or a project area throws. Project areas
		/// get their profile through SetProfileForProjectArea instead.
		/// </summary>
		public int CreateProfileForSecurityArea(int areaID)
		{
			int profileID = -1;
			string areaName = string.Empty;

			if (areaID <= 0)
			{
				return -1;
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = string.Format("SELECT SecProfileID,IsProject,Name FROM Area WHERE ID={0}", areaID);
				cmd.CommandType = CommandType.Text;
				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (!reader.Read())
					{
						throw new Exception("Area not found " + areaID);
					}
					if (Util.GetBoolean(reader, 1))
					{
						throw new Exception("Cannot create profile for project area");
					}
					profileID = Util.GetInt32(reader, 0, -1);
					areaName = Util.GetString(reader, 2, "");
				}
			}
			if (profileID > 0)
			{
				return profileID;
			}

			if (string.IsNullOrWhiteSpace(areaName))
			{
				areaName = "-";
			}
			profileID = this.CreateProfile(areaName);

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = string.Format("UPDATE Area SET SecProfileID={0} WHERE ID={1}", profileID, areaID);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}

			return profileID;
		}

		/// <summary>
		/// Gives an area the profile of its security area, the nearest non-project ancestor found
		/// by GetSecurityAreaIDForItem. It then copies the direct parent's user assignments onto
		/// the area without touching sub-areas. For a non-project area the security area is the
		/// area itself, so its own profile is written back. A security area without a profile
		/// throws before anything is written.
		/// </summary>
		public void SetProfileForProjectArea(int areaID)
		{
			int profileID = -1;
			string areaName = string.Empty;

			if (areaID <= 0)
			{
				return;
			}

			int secAreaID = this.GetSecurityAreaIDForItem(BusinessObjectCategory.Area, areaID);
			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = string.Format("SELECT SecProfileID FROM Area WHERE ID={0}", secAreaID);
				cmd.CommandType = CommandType.Text;
				profileID = ExecuteScalarInt32(cmd);
			}
			if (profileID <= 0)
			{
				throw new Exception("No profileID found " + areaID);
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = string.Format("UPDATE Area SET SecProfileID={0} WHERE ID={1}", profileID, areaID);
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}

			int parentAreaID = -1;
			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = String.Format("SELECT ParentAreaID FROM Area WHERE ID={0}", areaID);
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						parentAreaID = Util.GetInt32(reader, 0, -1);
					}
				}
			}

			// A NULL or missing ParentAreaID leaves -1, and then no assignments are copied.
			if (parentAreaID > 0)
			{
				var assign = GetUserAssignment(parentAreaID);
				UpdateUserAssignment(areaID, assign, false);
			}
		}

		/// <summary>
		/// Replaces all role assignments of a profile. Duplicates are dropped first, every existing
		/// row is deleted, then one INSERT runs per assignment on the same command object. An empty
		/// list leaves the profile with no assignments, and non-positive profile IDs are ignored.
		/// </summary>
		public void UpdateSecProfile(int profileID, List<Model.Security.SecRoleAssignment> assignments)
		{
			if (profileID <= 0)
			{
				return;
			}

			assignments = RemoveDuplicates(assignments);

			using (IDbCommand cmd = CreateCommand())
			{
				cmd.CommandType = CommandType.Text;
				StringBuilder bldr = new StringBuilder();

				string cmdText = string.Format(@"DELETE FROM SecRoleAssignment WHERE SecProfileID={0}", profileID);

				cmd.CommandText = cmdText;
				cmd.ExecuteNonQuery();

				foreach (Model.Security.SecRoleAssignment secAssign in assignments)
				{
					cmdText = string.Format(@" INSERT INTO SecRoleAssignment (SecProfileID, SecCategoryID, SecRoleID) VALUES ({0},{1},{2})", profileID, secAssign.SecCategoryID, secAssign.SecRoleID);
					cmd.CommandText = cmdText;
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Keeps the first occurrence of each (category, role) pair in its original order, so
		/// [(1,2),(1,3),(1,2)] becomes [(1,2),(1,3)]. The input list is cleared and refilled from a
		/// copy, so the caller's list changes and the same instance is returned.
		/// </summary>
		private static List<Model.Security.SecRoleAssignment> RemoveDuplicates(List<Model.Security.SecRoleAssignment> assignments)
		{
			List<Model.Security.SecRoleAssignment> secAss = new List<Model.Security.SecRoleAssignment>(assignments);
			assignments.Clear();

			foreach (var item in secAss)
			{
				if (!assignments.Any(a => a.SecCategoryID == item.SecCategoryID && a.SecRoleID == item.SecRoleID))
				{
					assignments.Add(item);
				}
			}
			return assignments;
		}

		/// <summary>
		/// Lists the distinct values at the level just below the path levelValues. HasProfile marks
		/// that some matching node ends exactly at this level, and HasChildNodes that some node
		/// goes deeper. A path that already has SUPPORTED_HIERARCHY_DEPTH values has no level
		/// below, so an empty list is returned.
		/// </summary>
		public List<Model.Security.SecNodeValue> GetSecHierarchyChildValues(BusinessObjectCategory boc, int areaID, List<string> levelValues, string levelFilter)
		{
			int levelIndex = levelValues.Count;
			if (levelIndex >= SUPPORTED_HIERARCHY_DEPTH)
			{
				return new List<Model.Security.SecNodeValue>();
			}

			//Get list of matching profile nodes
			var nodeIds = this.GetMatchingSecHierarchyNodeIds(boc, areaID, levelIndex, levelValues, levelFilter);

			// grabbing node information, avoid duplicate via dict.
			Dictionary<string, Model.Security.SecNodeValue> nodeValues = new Dictionary<string, Model.Security.SecNodeValue>();

			//Construct result
			foreach (int nodeId in nodeIds)
			{
				var secNode = this.GetSecHierarchyNode(boc, nodeId);
				string nodeValue = secNode.Values[levelIndex];
				// A null value cannot be a Dictionary key, so nodes with NULL at this level are
				// grouped under a placeholder key. The dictionary uses the default case-sensitive
				// comparer, so "a" and "A" become separate entries even though the SQL matched
				// them ignoring case.
				string nodeValueKey = nodeValue == null ? "_BCSECNULLKEY_" : nodeValue;

				// Example at level 1 under [A]: [A,B] ends at index 1 and sets HasProfile for B,
				// and [A,B,C] ends at 2 and sets HasChildNodes for B. The parent [A] ends at 0 and
				// adds a null entry with neither flag set. An all-null root counts as ending at
				// levelIndex.
				int maxLevelWithValue = secNode.Values.FindLastIndex(p => p != null);
				if (maxLevelWithValue < 0)
				{
					maxLevelWithValue = levelIndex;
				}

				Model.Security.SecNodeValue secNodeValue = null;
				if (nodeValues.ContainsKey(nodeValueKey))
				{
					secNodeValue = nodeValues[nodeValueKey];
				}
				else
				{
					secNodeValue = new Model.Security.SecNodeValue() { Value = nodeValue };
					nodeValues[nodeValueKey] = secNodeValue;
				}

				if (maxLevelWithValue == levelIndex)
				{
					secNodeValue.HasProfile = true;
				}
				if (maxLevelWithValue > levelIndex)
				{
					secNodeValue.HasChildNodes = true;
				}
			}

			return nodeValues.Values.ToList();
		}

		/// <summary>
		/// Returns the IDs of nodes whose earlier levels equal the path and whose value at
		/// levelIndex contains levelFilter ignoring case, or is NULL. Deeper levels are not
		/// constrained, so descendants are included. A filter of " ab " becomes "%AB%", and an
		/// empty filter becomes "%", which matches every non-null value. Rows are ordered by the
		/// value at levelIndex.
		/// </summary>
		private List<int> GetMatchingSecHierarchyNodeIds(BusinessObjectCategory boc, int areaID, int levelIndex, List<string> levelValues, string levelFilter)
		{
			//Get list of matching profile nodes
			List<int> nodeIds = new List<int>();
			DbParameterCollection pCol = this.CreateDbParameters();
			string find = string.IsNullOrEmpty(levelFilter) ? "%" : string.Format("%{0}%", levelFilter.Trim().ToUpperInvariant());
			string pFilter = pCol.AddWithValue("filter", find).ParameterName;

			List<string> where = new List<string>();
			where.Add("1=1");
			for (int i = 0; i <= levelIndex; i++)
			{
				if (i == levelIndex)
				{
					where.Add(string.Format("(UPPER(Value{0}) LIKE UPPER({1}) OR Value{0} IS NULL)", i, pFilter));
				}
				else if (i < levelValues.Count)
				{
					if (levelValues[i] == null)
					{
						where.Add(string.Format("Value{0} IS NULL", i));
					}
					else
					{
						string pValue = pCol.AddWithValue(Util.Var("P" + i), FormatInputValue(levelValues[i])).ParameterName;
						where.Add(string.Format("UPPER(Value{0})=UPPER({1})", i, pValue));
					}
				}
			}

			string cmdText = string.Format("SELECT ID,Value{0} AS VAL FROM SecDocHierarchy WHERE AreaID={1} AND {2} ORDER BY VAL ASC", levelIndex, areaID, string.Join(" AND ", where.ToArray()));
			if (boc == BusinessObjectCategory.ObjectTag)
			{
				cmdText = cmdText.Replace("SecDocHierarchy", "SecTagHierarchy");
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;
				pCol.AssociateToCommand(cmd);

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						nodeIds.Add(Util.GetInt32(reader, 0, -1));
					}
				}
			}
			return nodeIds;
		}

		/// <summary>
		/// Non-positive profile IDs return an empty list without a query; NULL category or role IDs
		/// become -1.
		/// </summary>
		public List<Model.Security.SecRoleAssignment> GetRoleAssignmentsForProfile(int profileID)
		{
			string cmdText = string.Format("SELECT ID,SecCategoryID,SecRoleID FROM SecRoleAssignment WHERE SecProfileID={0}", profileID);
			List<Model.Security.SecRoleAssignment> ret = new List<Model.Security.SecRoleAssignment>();

			if (profileID <= 0)
			{
				return ret;
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int catID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);
						int roleID = reader.IsDBNull(2) ? -1 : reader.GetInt32(2);

						Model.Security.SecRoleAssignment assignment = new Model.Security.SecRoleAssignment() { SecCategoryID = catID, SecRoleID = roleID };
						ret.Add(assignment);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Same replacement as UpdateSecProfile, but sent as a single BEGIN … END batch. For
		/// profile 4 with one assignment (category 2, role 3), the lines are "BEGIN", the DELETE
		/// for SecProfileID=4, an INSERT with VALUES (4,2,3), and "END;". The caller's list is
		/// deduplicated in place.
		/// </summary>
		public void UpdateRoleAssignmentsForProfile(int profileID, List<Model.Security.SecRoleAssignment> assignments)
		{
			if (profileID <= 0)
			{
				return;
			}

			assignments = RemoveDuplicates(assignments);

			string cmdDelOld = string.Format("DELETE FROM SecRoleAssignment WHERE SecProfileID={0};", profileID);
			string cmdInsert = "INSERT INTO SecRoleAssignment (SecProfileID,SecCategoryID,SecRoleID) VALUES ({0},{1},{2});";

			StringBuilder bldr = new StringBuilder();
			bldr.AppendLine("BEGIN");
			bldr.AppendLine(cmdDelOld);
			if (assignments.Count > 0)
			{
				foreach (Model.Security.SecRoleAssignment assign in assignments)
				{
					bldr.AppendFormat(cmdInsert, profileID, assign.SecCategoryID, assign.SecRoleID);
					bldr.AppendLine();
				}
			}
			bldr.AppendLine("END;");

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = bldr.ToString();
				cmd.CommandType = CommandType.Text;

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Writes the same assignment list to the area and, when resetAssignmentsOnSubAreas is set,
		/// to every area found by GetAllSubAreaIDsCore.
		/// </summary>
		public void UpdateUserAssignment(int areaID, List<ExplorerService.Security.ExplorerUserAssigment> assignments, bool resetAssignmentsOnSubAreas)
		{
			this.UpdateUserAssignmentCore(areaID, assignments);

			if (resetAssignmentsOnSubAreas)
			{
				var areaIDs = this.GetAllSubAreaIDsCore(areaID);
				foreach (var subAreaID in areaIDs)
				{
					this.UpdateUserAssignmentCore(subAreaID, assignments);
				}
			}
		}

		/// <summary>
		/// Finds sub-areas by path prefix: the area's AreaPath is read, then every area whose path
		/// starts with it, except the area itself, is returned. The local named cmdText holds that
		/// path, not SQL. An area with no row or an empty path yields an empty list, and rows with
		/// non-positive IDs are skipped.
		/// </summary>
		protected virtual List<int> GetAllSubAreaIDsCore(int areaID)
		{
			string cmdText = string.Empty;
			List<int> retVal = new List<int>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = String.Format(@"SELECT AreaPath FROM Area WHERE ID={0}", areaID);
				cmd.CommandType = CommandType.Text;
				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						cmdText = Util.GetString(reader, 0, "");
					}
				}
			}

			if (!string.IsNullOrEmpty(cmdText))
			{
				using (IDbCommand cmd = this.CreateCommand())
				{
					DbParameterCollection pCol = this.CreateDbParameters();
					string pPath = pCol.AddWithValue(Util.Var("path"), cmdText + "%").ParameterName;
					pCol.AssociateToCommand(cmd);

					cmd.CommandText = string.Format(@"SELECT ID FROM Area WHERE AreaPath LIKE {0} AND ID<>{1}", pPath, areaID.ToString());
					cmd.CommandType = CommandType.Text;
					using (IDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							int id = Util.GetInt32(reader, 0, -1);
							if (id > 0)
							{
								retVal.Add(id);
							}
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Returns the raw user assignment rows of one area. NULL category, group or user IDs
		/// become -1, and each row carries the requested areaID.
		/// </summary>
		public List<ExplorerService.Security.ExplorerUserAssigment> GetUserAssignment(int areaID)
		{
			string cmdText = string.Format("SELECT SecCategoryID, GroupID, UserID, Everyone FROM SecUserAssignment WHERE AreaID={0}", areaID);
			List<ExplorerService.Security.ExplorerUserAssigment> retVal = new List<ExplorerService.Security.ExplorerUserAssigment>();
			using (IDbCommand cmd = this.CreateCommand())
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				pCol.AssociateToCommand(cmd);

				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int catId = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
						int groupID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);
						int userID = reader.IsDBNull(2) ? -1 : reader.GetInt32(2);
						bool everyone = Util.GetBoolean(reader, 3);

						ExplorerService.Security.ExplorerUserAssigment a = new ExplorerService.Security.ExplorerUserAssigment() { SecCategoryID = catId, AreaID = areaID, GroupID = groupID, UserID = userID, Everyone = everyone };

						retVal.Add(a);
					}
				}
			}
			return retVal;
		}


		/// <summary>
		/// Overload that discards the area ID.
		/// </summary>
		public int GetItemProfileID(BusinessObjectCategory boc, int itemID)
		{
			int areaID = -1;
			return this.GetItemProfileID(boc, itemID, out areaID);
		}

		/// <summary>
		/// Reads the item's own profile and, for documents and tags, its area; for an Area the out
		/// value is the area's own ID. Non-positive IDs and missing rows give -1 for both. A NULL
		/// profile is an error only for areas; documents and tags in areas without a profile return
		/// -1.
		/// </summary>
		public int GetItemProfileID(BusinessObjectCategory boc, int itemID, out int areaID)
		{
			int profileID = -1;
			areaID = -1;

			if (itemID <= 0)
			{
				return -1;
			}

			string cmdText = string.Empty;
			switch (boc)
			{
				case BusinessObjectCategory.Document:
					cmdText = string.Format("SELECT AreaID,SecProfileID FROM Document WHERE ID={0}", itemID);
					break;
				case BusinessObjectCategory.ObjectTag:
					cmdText = string.Format("SELECT AreaID,SecProfileID FROM ObjectTag WHERE ID={0}", itemID);
					break;
				case BusinessObjectCategory.Area:
					cmdText = string.Format("SELECT ID,SecProfileID FROM Area WHERE ID={0}", itemID);
					break;
			}

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						areaID = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
						profileID = reader.IsDBNull(1) ? -1 : reader.GetInt32(1);
					}
				}
			}

			if (profileID <= 0 && areaID > 0)
			{
				if (boc == BusinessObjectCategory.Area)
				{
					throw new Exception("No profile set for area " + areaID);
				}
				//NOTE: Not an error, documents/objects can be in areas that do not have security profiles defined
			}

			return profileID;
		}

		/// <summary>
		/// Returns the categories assigned in the area to any of the groups, to the user directly,
		/// or to everyone. An empty group list gets -1 added so "IN ()" is never produced, which
		/// changes the caller's list. For area 2, groups [3,4] and user 9 the condition is
		/// "AreaID=2 AND (GroupID IN (3,4) OR UserID=9 OR Everyone=1)". Rows are not deduplicated,
		/// and a NULL category becomes -1.
		/// </summary>
		public List<int> GetCategoriesForUser(BusinessObjectCategory boc, int areaID, List<int> groupIDs, int userID)
		{
			List<int> retVal = new List<int>();

			if (groupIDs.Count == 0)
			{
				groupIDs.Add(-1);
			}
			string pGroups = string.Join<int>(",", groupIDs);

			using (IDbCommand cmd = this.CreateCommand())
			{
				string cmdText = cmdText = string.Format("SELECT SecCategoryID FROM SecUserAssignment WHERE AreaID={0} AND (GroupID IN ({1}) OR UserID={2} OR Everyone=1)", areaID, pGroups, userID);
				
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						retVal.Add(reader.IsDBNull(0) ? -1 : reader.GetInt32(0));
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Combines the permissions of every role assigned on the item's profile to any of the
		/// user's categories. DecodePermissions adds each row into the same list without
		/// duplicates. An item without a profile or area, or a user with no categories, gets an
		/// empty list. For categories [5,6] on profile 10, the rows come from "SecProfileID=10 AND
		/// SecCategoryID IN (5,6)".
		/// </summary>
		public List<Model.Security.ItemPermission> GetItemPermissions(BusinessObjectCategory boc, int itemID, List<int> groupIDs, int userID)
		{
			List<Model.Security.ItemPermission> ret = new List<Model.Security.ItemPermission>();

			int areaID = -1;
			int profileID = this.GetItemProfileID(boc, itemID, out areaID);

			if (profileID <= 0 || areaID <= 0)
			{
				return ret;
			}

			List<int> catIDs = GetCategoriesForUser(boc, areaID, groupIDs, userID);

			string cmdText = "SELECT SecRole.ListDocument,SecRole.ListObjectTag,SecRole.ListArea,SecRole.Permissions \r\n\t\t\tFROM SecRoleAssignment,SecRole \r\n\t\t\tWHERE SecRoleAssignment.SecRoleID=SecRole.ID AND SecProfileID={0} AND SecCategoryID IN ({1})";
			if (catIDs.Count > 0)
			{
				string pCats = string.Join<int>(",", catIDs);

				using (IDbCommand cmd = this.CreateCommand())
				{
					cmd.CommandText = string.Format(cmdText, profileID, pCats);
					cmd.CommandType = CommandType.Text;

					using (IDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							bool listDoc = Util.GetBoolean(reader, 0);
							bool listObj = Util.GetBoolean(reader, 1);
							bool listArea = Util.GetBoolean(reader, 2);
							string permissionsRaw = Util.GetString(reader, 3, "");
							DecodePermissions(ret, permissionsRaw, listDoc, listObj, listArea);
						}
					}
				}
			}

			return ret;
		}

        
		/// <summary>
		/// Passes no old-profile list, so UpdateProfileIDs derives the profiles to replace through
		/// GetProfileForExistingItems.
		/// </summary>
		public void UpdateProfilesFromProfileMapping(BusinessObjectCategory category, int areaID, DbPropertyDefinitionCollection allProperties, List<string> values, int oldProfileID, int newProfileID)
		{
			this.UpdateProfileIDs(areaID, category, allProperties, values, newProfileID);
		}


		/// <summary>
		/// Builds and runs an update that gives items matching levelValues the profile
		/// newProfileID. The join and WHERE text and their parameters come from
		/// PrepareProfileUpdateQuery and share pCol. The derived CreateProfileUpdateQuery combines
		/// them with oldProfileIds. Area, non-positive area IDs and non-positive profile IDs are
		/// rejected before any query, and the 600 timeout is reset in finally.
		/// </summary>
		private void UpdateProfileIDs(int areaID, BusinessObjectCategory category, DbPropertyDefinitionCollection allProperties, List<string> levelValues, int newProfileID, List<int> oldProfileIds = null)
		{
			if (areaID <= 0)
			{
				throw new Exception("AreaID required");
			}

			if (category == BusinessObjectCategory.Area)
			{
				throw new ArgumentException("Area");
			}

			if (newProfileID <= 0)
			{
				throw new ArgumentException("Invalid profileID");
			}

			try
			{
				DbParameterCollection pCol = this.CreateDbParameters();
				string cmdJoin;
				string cmdWhere = this.PrepareProfileUpdateQuery(areaID, category, allProperties, levelValues, pCol, out cmdJoin);
				if (oldProfileIds == null)
				{
					oldProfileIds = this.GetProfileForExistingItems(areaID, category, levelValues);
				}
				string updateQuery = this.CreateProfileUpdateQuery(areaID, category, newProfileID, oldProfileIds, cmdJoin, cmdWhere);

				this.SetCommandTimeout(600);
				this.ExecuteNonQuery(CommandType.Text, updateQuery, pCol);
			}
			finally
			{
				this.ResetCommandTimeout();
			}
		}

		/// <summary>
		/// Returns the profile IDs of nodes in the nearest existing ancestor's branch, excluding
		/// the target's own branch and nodes on the target's path below the ancestor. Example:
		/// target [A,B,C], ancestor [A], nodes [A], [A,B], [A,B,C], [A,B,D], [A,E]. Excluding the
		/// target branch drops [A,B,C], and level 1 drops the nodes with B, leaving the profiles of
		/// [A] and [A,E]. An empty target level instead drops nodes that set any value there.
		/// </summary>
		private List<int> GetProfileForExistingItems(int areaID, BusinessObjectCategory category, List<string> values)
		{
			//Create a copy of the hierarchy branch, remove values going up until a valid profileid is found
			//Find profileID of nearest parent
			List<string> levelValues = new List<string>(values);
			levelValues.Reverse();
			while (levelValues.Any() && levelValues[0] == null)
			{
				levelValues.RemoveAt(0);
			}
			levelValues.Reverse();

			var nearestParent = this.GetProfileIdOfNearestParent(category, areaID, levelValues);

			// hierarchy value of nearest parent.
			List<string> profileValues = new List<string>(nearestParent.Values);
			profileValues.Reverse();
			while (profileValues.Any() && profileValues[0] == null)
			{
				profileValues.RemoveAt(0);
			}
			profileValues.Reverse();

			//Get values of parent + one level
			List<Model.Security.SecHierarchyNode> children = this.GetAllNodesFromHierarchyBranch(category, areaID, nearestParent.Values);
			var excludedChildren = this.GetAllNodesFromHierarchyBranch(category, areaID, levelValues);
			children.RemoveAll(n => excludedChildren.Any(c => c.ID == n.ID));

			for (int i = profileValues.Count; i < levelValues.Count; ++i)
			{
				children.RemoveAll(n => string.IsNullOrEmpty(levelValues[i]) && !string.IsNullOrEmpty(n.Values[i]));
				children.RemoveAll(n => !string.IsNullOrEmpty(levelValues[i]) && levelValues[i].Equals(n.Values[i], StringComparison.OrdinalIgnoreCase));
			}

			return children.Select(p => p.ProfileID).ToList();
		}

		/// <summary>
		/// Maps each hierarchy level to its property definition and builds the join and WHERE text
		/// for items whose property values match levelValues. Null levels add no condition, and ""
		/// matches a NULL or empty column. Other values must equal the formatted value, passed as a
		/// parameter. Levels beyond the configured property count are ignored, and a level property
		/// missing from allProperties throws from First.
		/// </summary>
		private string PrepareProfileUpdateQuery(int areaID, BusinessObjectCategory category, DbPropertyDefinitionCollection allProperties, List<string> levelValues, DbParameterCollection parameters, out string cmdJoin)
		{
			List<int> dbPNames = GetSecurityPropertyLevels(category, areaID);

			List<DbPropertyDefinition> dbProps = new List<DbPropertyDefinition>();
			foreach (int id in dbPNames)
			{
				dbProps.Add(allProperties.First(p => int.Parse(p.ID) == id));
			}

			var documentTables = new List<DbTableDefinition> { category == BusinessObjectCategory.Document ? Util.Tables.Document : Util.Tables.ObjectTag };
			var dependentTables = Util.Tables.GetUsedTableCollection(null, null, dbProps, documentTables);

			cmdJoin = Util.CreateJoin(dependentTables, null, category == BusinessObjectCategory.Document ? Util.Tables.DocumentRevision : Util.Tables.ObjectTagRevision);

			List<string> cmdWhere = new List<string>();
			cmdWhere.Add("1=1");
			for (int i = levelValues.Count - 1; i >= 0; i--)
			{
				string lVal = levelValues[i];
				if (lVal == null)
				{
					continue;
				}

				if (i < dbProps.Count)
				{
					if (lVal.Length == 0)
					{
						cmdWhere.Add(string.Format("({0} IS NULL OR {0}='')", dbProps[i].ColumnName));
					}
					else
					{
						IDbDataParameter p = parameters.AddWithValue(Util.Var(string.Format("value{0}", i)), FormatInputValue(lVal));
						cmdWhere.Add(string.Format("{0}={1}", dbProps[i].ColumnName, p.ParameterName));
					}
				}
			}

			return string.Join(" AND ", cmdWhere.ToArray());
		}

		#endregion

		/// <summary>
		/// Resolves the security area of an item. It reads the item's own area (for an Area, the
		/// area itself), then climbs ParentAreaID while the current area is a project and returns
		/// the first non-project area. For a document in project area 12 whose parent 5 is not a
		/// project, the result is 5. An item without an area, a missing area, and a project with no
		/// parent each throw.
		/// </summary>
		public int GetSecurityAreaIDForItem(BusinessObjectCategory category, int itemID)
		{
			string cmdText = string.Empty;
			if (category == BusinessObjectCategory.Document)
			{
				cmdText = string.Format("SELECT AreaID FROM Document WHERE ID={0}", itemID);
			}
			else if (category == BusinessObjectCategory.ObjectTag)
			{
				cmdText = string.Format("SELECT AreaID FROM ObjectTag WHERE ID={0}", itemID);
			}
			else if (category == BusinessObjectCategory.Area)
			{
				cmdText = string.Format("SELECT ID FROM Area WHERE ID={0}", itemID);
			}
			else
			{
				throw new NotSupportedException(category.ToString());
			}

			int areaID = -1;
			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = cmdText;
				areaID = ExecuteScalarInt32(cmd);
			}
			if (areaID <= 0)
			{
				throw new Exception("Item without area");
			}

			int pArea = -1;

			while (true)
			{
				using (IDbCommand cmd = this.CreateCommand())
				{
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = string.Format("SELECT ParentAreaID,IsProject FROM Area WHERE ID={0}", areaID);
					using (IDataReader reader = cmd.ExecuteReader())
					{
						if (reader.Read())
						{
							bool isproject = Util.GetBoolean(reader, 1);
							if (!isproject)
							{
								pArea = areaID;
								break;
							}
							else
							{
								if (reader.IsDBNull(0))
								{
									throw new Exception("No security area found for " + areaID);
								}
								areaID = reader.GetInt32(0);
							}
						}
						else
						{
							throw new Exception("Area not found " + areaID);
						}
					}
				}
			}

			return pArea;
		}

		#region Global assignments

		/// <summary>
		/// Reads all global assignments, with -1 as the Util.GetInt32 fallback for group and user.
		/// A Permissions value of "*" expands to every ItemPermission value.
		/// </summary>
		public List<ExplorerService.Security.ExplorerGlobalAssigment> GetGlobalAssignments()
		{
			string cmdText = "SELECT GroupID,UserID,Everyone,Permissions FROM SecGlobalAssigment";
			List<ExplorerService.Security.ExplorerGlobalAssigment> retVal = new List<ExplorerService.Security.ExplorerGlobalAssigment>();

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int groupID = Util.GetInt32(reader, 0, -1);
						int userID = Util.GetInt32(reader, 1, -1);
						bool everyone = Util.GetBoolean(reader, 2);
						string permissions = Util.GetString(reader, 3, "");
						List<string> p = permissions.Split(',').ToList();

						ExplorerService.Security.ExplorerGlobalAssigment a = new ExplorerService.Security.ExplorerGlobalAssigment() { GroupID = groupID, UserID = userID, Everyone = everyone };
						DecodePermissions(a.Permissions, permissions, false, false, false);
						retVal.Add(a);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Replaces the whole global assignment table: all rows are deleted, then one row is
		/// inserted per assignment. Non-positive group or user IDs are written as NULL, Everyone as
		/// 1 or 0, and the permission names are placed between quotes in the statement text.
		/// </summary>
		public void UpdateGlobalAssignment(List<ExplorerService.Security.ExplorerGlobalAssigment> assignments)
		{
			string cmdDel = "DELETE FROM SecGlobalAssigment ";
			string cmdIns = "INSERT INTO SecGlobalAssigment (GroupID,UserID,Everyone,Permissions) VALUES ({0},{1},{2},'{3}') ";

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = cmdDel;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();

				foreach (ExplorerService.Security.ExplorerGlobalAssigment a in assignments)
				{
					string groupID = a.GroupID > 0 ? a.GroupID.ToString() : "NULL";
					string userID = a.UserID > 0 ? a.UserID.ToString() : "NULL";
					cmd.CommandText = string.Format(cmdIns, groupID, userID, a.Everyone ? 1 : 0, this.EncodePermissions(a.Permissions));
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Unions the permissions of every global row that applies to one of the groups, the user
		/// or everyone. An empty group list gets the same -1 placeholder as in
		/// GetCategoriesForUser. No list flags are added here.
		/// </summary>
		public List<Model.Security.ItemPermission> GetGlobalPermissions(List<int> groupIDs, int userID)
		{
			string cmdText = "SELECT Permissions FROM SecGlobalAssigment WHERE (GroupID IN ({0}) OR UserID={1} OR Everyone=1)";

			List<Model.Security.ItemPermission> retVal = new List<Model.Security.ItemPermission>();
			if (groupIDs.Count == 0)
			{
				groupIDs.Add(-1);
			}
			string pGroups = string.Join<int>(",", groupIDs);

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandText = string.Format(cmdText, pGroups, userID);
				cmd.CommandType = CommandType.Text;

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						string permissionsRaw = Util.GetString(reader, 0, string.Empty);
						this.DecodePermissions(retVal, permissionsRaw, false, false, false);
					}
				}
			}

			return retVal;
		}
		#endregion

		#region helper methods

		/// <summary>
		/// Maps both "no rows" (null) and a NULL value to -1, which the callers treat as "not
		/// found"; any other value goes through Convert.ToInt32.
		/// </summary>
		protected static int ExecuteScalarInt32(IDbCommand cmd)
		{
			object obj = cmd.ExecuteScalar();
			if (obj == null || obj == DBNull.Value)
			{
				return -1;
			}
			return Convert.ToInt32(obj);
		}

		/// <summary>
		/// Joins enum member names with commas, so an empty list gives "" and a list holding only
		/// List_Area gives "List_Area".
		/// </summary>
		private string EncodePermissions(List<Model.Security.ItemPermission> permissions)
		{
			return string.Join<Model.Security.ItemPermission>(",", permissions.ToArray());
		}

		/// <summary>
		/// Adds permissions into an existing list without duplicates, so several rows can merge
		/// into one result. "*" replaces the list with every ItemPermission value and returns
		/// early. Otherwise names are split on commas, parsed ignoring case, and unknown names are
		/// skipped. The three flags then add the list permissions, undoing the split done by
		/// InsertRole and UpdateRole. Empty or whitespace text adds only the flagged permissions.
		/// </summary>
		private void DecodePermissions(List<Model.Security.ItemPermission> permissions, string permissionsRaw, bool addListDocument, bool addListObjectTag, bool addListArea)
		{
			if (!string.IsNullOrWhiteSpace(permissionsRaw))
			{
				if (permissionsRaw == "*")
				{
					permissions.Clear();
					foreach (object o in Enum.GetValues(typeof(Model.Security.ItemPermission)))
					{
						permissions.Add((Model.Security.ItemPermission)o);
					}
					return;
				}

				string[] arr = permissionsRaw.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				List<string> ls = arr.ToList();
				foreach (string s in ls)
				{
					Model.Security.ItemPermission p;
					if (Enum.TryParse<Model.Security.ItemPermission>(s, true, out p))
					{
						if (!permissions.Contains(p))
						{
							permissions.Add(p);
						}
					}
				}
			}

			if (addListDocument)
			{
				if (!permissions.Contains(Model.Security.ItemPermission.List_Document))
				{
					permissions.Add(Model.Security.ItemPermission.List_Document);
				}
			}
			if (addListObjectTag)
			{
				if (!permissions.Contains(Model.Security.ItemPermission.List_Object_Tag))
				{
					permissions.Add(Model.Security.ItemPermission.List_Object_Tag);
				}
			}
			if (addListArea)
			{
				if (!permissions.Contains(Model.Security.ItemPermission.List_Area))
				{
					permissions.Add(Model.Security.ItemPermission.List_Area);
				}
			}
		}

		/// <summary>
		/// Fills in profiles for items of the category that have none, across the security area and
		/// its sub-areas. It works in four set-based steps on a temporary table: collect the items,
		/// copy each level's property value, match hierarchy nodes, and write the result back. The
		/// temporary table is dropped in finally, even when a step throws. A level property ID
		/// missing from allProperties leaves a null entry, which AddValuesToTempTable rejects.
		/// </summary>
		public void SetMissingSecurityProfileIds(BusinessObjectCategory category, int secAreaId, DbPropertyDefinitionCollection allProperties)
		{
			var levelProperties = this.GetSecurityPropertyLevels(category, secAreaId)
									  .Select(propertyId => allProperties.FirstOrDefault(p => int.Parse(p.ID) == propertyId))
									  .ToList();

			var tableName = this.CreateTableForProfileCalculation("bcSecProfileUpdate");
			try
			{
				this.PopulateRowsForMissingSecurityProfileIds(category, tableName, secAreaId);

				this.GetPropertyValuesForAllLevels(category, tableName, levelProperties);

				this.CalculateProfileIdsInTempTable(category, tableName, secAreaId);

				this.UpdateProfileIdsFromTempTable(category, tableName);
			}
			finally
			{
				Util.DropTable(tableName);
			}
		}

		/// <summary>
		/// Columns are ID, AreaID, SecProfileID and one Value column per level. The name returned
		/// by Util.CreateTempTable is the one every later step uses.
		/// </summary>
		private string CreateTableForProfileCalculation(string tableName)
		{
			var dataTypes = new List<Tuple<string, DataType>>();
			dataTypes.Add(new Tuple<string, DataType>("ID", DataType.Int));
			dataTypes.Add(new Tuple<string, DataType>("AreaID", DataType.Int));
			dataTypes.Add(new Tuple<string, DataType>("SecProfileID", DataType.Int));
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; ++i)
			{
				dataTypes.Add(new Tuple<string, DataType>(string.Format("Value{0}", i), DataType.Char));
			}
			return Util.CreateTempTable(tableName, dataTypes);
		}

		/// <summary>
		/// Adds one row per item with a NULL profile whose area path is secAreaId or starts with
		/// secAreaId and a backslash. category.ToString() supplies the item table name. For area 5
		/// the condition reads "A.AreaPath='5' OR A.AreaPath Like '5\%'". Every row gets secAreaId
		/// as its AreaID rather than the item's own area, and rows are matched on ID.
		/// </summary>
		private void PopulateRowsForMissingSecurityProfileIds(BusinessObjectCategory category, string targetTable, int secAreaId)
		{
			string sourceTable = string.Format(
				"SELECT I.ID FROM {0} I JOIN Area A ON A.ID=I.AreaID WHERE " +
				" I.SecProfileID IS NULL " +
				" AND (A.AreaPath='{1}' OR A.AreaPath Like '{1}\\%')",
				category,
				secAreaId
			);
			Util.InsertRowsUsingMerge(targetTable, sourceTable, "target.ID=source.ID", string.Format("(ID,AreaID) VALUES (source.ID,{0})", secAreaId));
		}

		/// <summary>
		/// Assigns each temp row the profile of its most specific matching node. Profile IDs are
		/// read in value order with NULLs first, so the root comes before [A] and [A] before [A,B];
		/// merging in that order lets a later, more specific match overwrite an earlier one. A node
		/// matches a row when, at every level, the node holds NULL, holds the sentinel while the
		/// row is NULL or '', or equals the row's value. Each merge source is limited to the
		/// security area.
		/// </summary>
		private void CalculateProfileIdsInTempTable(BusinessObjectCategory category, string targetTable, int secAreaId)
		{
			string hierarchyTable = category == BusinessObjectCategory.Document ? "SecDocHierarchy" : "SecTagHierarchy";

			var valueFields = new List<string>();
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; ++i)
			{
				valueFields.Add(string.Format("Value{0}", i));
			}
			var valueFieldList = string.Join(",", valueFields.ToArray());

			var matchParents = new List<string>();
			for (int i = 0; i < SUPPORTED_HIERARCHY_DEPTH; ++i)
			{
				var field = string.Format("Value{0}", i);
				var currentField = "source." + field;
				var parentField = "target." + field;
				var condition =
					"( source." + field + " IS NULL "  // group node 
					+ " OR ( " + currentField + "='" + EMPTY_VALUE + "' AND (" + parentField + " IS NULL OR " + parentField + " = '') )" // empty group node and target is null/empty
					+ " OR " + currentField + " = " + parentField + " )"; 
				matchParents.Add(condition);
			}
			var matchParentCondition = string.Join(" AND ", matchParents.ToArray());

			using (IDbCommand cmd = this.CreateCommand())
			{
				cmd.CommandType = CommandType.Text;
				// Oracle sorts NULLs last in ascending order by default, so NULLS FIRST is added
				// there to keep general nodes ahead of specific ones. Other providers get plain
				// ASC.
				string nullHandlingCommand = ((DatabaseDescriptor)Context.Repository).Provider == DbProviderCategory.Oracle ? "ASC NULLS FIRST" : "ASC";
				// With depth 5 on Oracle the order reads "Value0 ASC NULLS FIRST,Value1 ASC NULLS
				// FIRST" and so on through Value4.
				var order = string.Join(" " + nullHandlingCommand + ",", valueFields.ToArray()) + " " + nullHandlingCommand;
				cmd.CommandText = string.Format("SELECT SecProfileID FROM {0} ORDER BY {1}", hierarchyTable, order);

				var profileIds = new List<int>();

				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						profileIds.Add(reader.GetInt32(0));
					}
				}

				foreach (var profileId in profileIds)
				{
					Util.UpdateRowsUsingMerge(targetTable, "SELECT SecProfileID,  " + valueFieldList + " " + string.Format(" FROM {0} WHERE SecProfileID={1} AND AreaID={2}", hierarchyTable, profileId, secAreaId), matchParentCondition, "SecProfileID=source.SecProfileID");
				}
			}
		}


		/// <summary>
		/// Copies every temp row's SecProfileID onto the item with the same ID in the table named
		/// by the category. Rows that no node matched still hold NULL.
		/// </summary>
		private void UpdateProfileIdsFromTempTable(BusinessObjectCategory category, string sourceTable)
		{
			Util.UpdateRowsUsingMerge(category.ToString(), "SELECT ID,SecProfileID FROM " + sourceTable, "target.ID=source.ID", "SecProfileID=source.SecProfileID");
		}

		/// <summary>
		/// Level i takes the property at index i of levelProperties and fills Value{i}. For
		/// Document the values come from DocumentRevision keyed by DocumentID, and for ObjectTag
		/// from ObjectTagRevision keyed by ObjectTagID.
		/// </summary>
		private void GetPropertyValuesForAllLevels(BusinessObjectCategory category, string targetTable, List<DbPropertyDefinition> levelProperties)
		{
			string revisionTable = string.Format("{0}Revision", category);
			string idColumn = string.Format("{0}ID", category);

			levelProperties.ForEach(propDef => AddValuesToTempTable(
							targetTable,
							string.Format("Value{0}", levelProperties.IndexOf(propDef)),
							propDef,
							idColumn,
							revisionTable));
		}

		/// <summary>
		/// Copies one property's latest-revision value into targetColumn for each temp row whose ID
		/// matches the item ID. The owner table's dependencies are joined, except the owner table
		/// itself. The owner is joined separately unless the property lives on the revision table.
		/// Values are copied raw, not through FormatInputValue, so an empty value must be matched
		/// as NULL or '' in CalculateProfileIdsInTempTable.
		/// </summary>
		private void AddValuesToTempTable(string targetTable, string targetColumn, DbPropertyDefinition propDef, string idColumn, string revisionTable)
		{
			if (propDef == null)
			{
				throw new Exception("Invalid property");
			}
			var ownerTable = propDef.OwnerTable;
			StringBuilder additionalJoins = new StringBuilder();
			foreach (DbTableDefinition t in ownerTable.Dependencies)
			{
				if (!string.IsNullOrEmpty(t.Relation)
					&& !ownerTable.UnderlyingName.Equals(t.UnderlyingName, StringComparison.OrdinalIgnoreCase))
				{
					additionalJoins.AppendLine(" LEFT OUTER JOIN " + t.UnderlyingName + " ON " + t.Relation);
				}
			}
			if (!ownerTable.UnderlyingName.Equals(revisionTable, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(ownerTable.Relation))
			{
				additionalJoins.AppendLine(" LEFT OUTER JOIN " + ownerTable.UnderlyingName + " ON " + ownerTable.Relation);
			}

			var selectFields = string.Format("SELECT {0}, {1} AS Value FROM {2} {3} ", idColumn, propDef.ColumnName, revisionTable, additionalJoins);
			Util.UpdateRowsUsingMerge(targetTable, selectFields + " WHERE " + revisionTable + ".IsLatestRevision=1", "target.ID=source." + idColumn, targetColumn + "=source.Value");
		}

		#endregion
	}
}
