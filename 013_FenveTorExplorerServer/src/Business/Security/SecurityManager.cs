/*
 * Exposes security administration and checks over the data-access objects: permission checks, user
 * categories, roles, security areas and their user and global assignments, and a per-area property
 * hierarchy whose nodes carry security profiles of role assignments. Each public method opens
 * either a plain data context for reads or a transaction that it commits at the end, and calls the
 * shared SecurityDao, AreaDao and configuration DAOs from the base class inside it. Hierarchy
 * levels are an ordered list of property definition IDs per category and area. Nodes are addressed
 * by one value per level, with null meaning the level is not set. Changing levels, nodes or
 * profiles also goes through EnsureNodeExists, GetAllPropertyDefs and LockRepositoryForUpdate, and
 * the lock must be taken inside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Services.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.Security
{
    /// <summary>
    /// Business layer for security: validates input, orders the DAO calls and sets transaction
    /// boundaries, while all storage work stays in the DAOs reached through BusinessManagerBase.
    /// </summary>
    public class SecurityManager : BusinessManagerBase, ISecurityManager
    {
        #region Constructors

        public SecurityManager(IDaoFacade daoFacade, ILogger logger) : base(daoFacade, logger) { }

        #endregion

        #region List<ItemPermission> GetGlobalPermissions(List<int> groupIDs, int userID)
        /// <summary>
        /// Reads the permissions granted globally to the given user or groups, outside any
        /// transaction; the empty list is replaced by whatever the DAO returns.
        /// </summary>
        public List<ItemPermission> GetGlobalPermissions(List<int> groupIDs, int userID)
        {
            var permissions = new List<ItemPermission>();
            using (this.BeginDataContextWithoutTx())
            {
                permissions = this.SecurityDao.GetGlobalPermissions(groupIDs, userID);
            }

            return permissions;
        }
        #endregion

        #region bool CheckItemPermission(BusinessObjectCategory boc, int itemID, List<int> groupIDs, int userID, ItemPermission permission)
        /// <summary>
        /// Returns true only when the item-level permissions of the user and groups contain a value
        /// equal to the requested permission; an item with no permissions yields false.
        /// </summary>
        public bool CheckItemPermission(BusinessObjectCategory boc, int itemID, List<int> groupIDs, int userID, ItemPermission permission)
        {
            bool check = false;
            using (this.BeginDataContextWithoutTx())
            {
                var permissions = this.SecurityDao.GetItemPermissions(boc, itemID, groupIDs, userID);
                check = permissions.Exists(p => p == permission);
            }
            return check;
        }

        #endregion

        #region int CreateUserCategory(string name, string description)
        /// <summary>
        /// Get-or-create by name: a result of zero or less from GetUserCategory(name) means no such
        /// category. If one already exists, its ID is returned and the description passed in is
        /// ignored. Otherwise the category is inserted and its ID is read back by name within the
        /// same transaction.
        /// </summary>
        public int CreateUserCategory(string name, string description)
        {
            using (var tx = this.BeginTransaction())
            {
                var categoryID = this.SecurityDao.GetUserCategory(name);
                if (categoryID <= 0)
                {
                    this.SecurityDao.InsertUserCategory(name, description);
                    categoryID = this.SecurityDao.GetUserCategory(name);
                }
                tx.Commit();

                return categoryID;
            }
        }
        #endregion

        #region List<SecUserCategory> GetAllUserCategories()
        /// <summary>
        /// Returns every user category without filtering, read in a data context that is not
        /// transactional.
        /// </summary>
        public List<SecUserCategory> GetAllUserCategories()
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetAllUserCategories();
            }
        }
        #endregion

        #region List<SecUserCategory> GetUserCategoriesForProject(Area project)
        /// <summary>
        /// project.ID is a string and int.Parse throws FormatException if it is not numeric. The
        /// project is mapped to its security area, and only categories whose ID appears among those
        /// used in that area are kept.
        /// </summary>
        public List<SecUserCategory> GetUserCategoriesForProject(Area project)
        {
            int projectID = int.Parse(project.ID);

            using (this.BeginDataContextWithoutTx())
            {
                var areaID = this.AreaDao.GetSecurityAreaForProject(projectID);

                var categoryIDs = this.SecurityDao.GetUserCategoryIDsUsedInArea(areaID);
                // Loads every category and filters it in memory against the ID list, rather than
                // querying categories by ID.
                return (from p in this.SecurityDao.GetAllUserCategories()
                        where categoryIDs.Contains(p.ID)
                        select p).ToList();
            }
        }
        #endregion

        #region SecUserCategory GetUserCategory(int id)
        /// <summary>
        /// Looks a category up by its numeric ID. This overload returns the category object, unlike
        /// the name overload, which returns an ID.
        /// </summary>
        public SecUserCategory GetUserCategory(int id)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetUserCategory(id);
            }
        }
        #endregion

        #region void DeleteUserCategory(int id)
        /// <summary>
        /// Deletes the category inside a transaction; whatever the DAO does with dependent data
        /// commits or rolls back together with it.
        /// </summary>
        public void DeleteUserCategory(int id)
        {
            using (var tx = this.BeginTransaction())
            {
                this.SecurityDao.DeleteUserCategory(id);
                tx.Commit();
            }
        }
        #endregion

        #region void UpdateUserCategory(int id, string name, string description)
        /// <summary>
        /// Name uniqueness check: renaming a category to its current name passes because the found
        /// ID equals id. A name held by a different category throws before anything is written.
        /// </summary>
        public void UpdateUserCategory(int id, string name, string description)
        {
            using (var tx = this.BeginTransaction())
            {
                var catID = this.SecurityDao.GetUserCategory(name);
                if (catID > 0 && catID != id)
                {
                    throw new Exception(string.Format(Properties.ExplorerServer.ERR_ExistsUserCategory, name));
                }

                this.SecurityDao.UpdateUserCategory(id, name, description);
                tx.Commit();
            }
        }
        #endregion

        #region int CreateRole(string name, string description, List<ItemPermission> permissions)
        /// <summary>
        /// Same get-or-create pattern as CreateUserCategory. An existing role with this name keeps
        /// its description and permissions, and its ID is returned unchanged.
        /// </summary>
        public int CreateRole(string name, string description, List<ItemPermission> permissions)
        {
            using (var tx = this.BeginTransaction())
            {
                int roleID = this.SecurityDao.GetRole(name);
                if (roleID <= 0)
                {
                    this.SecurityDao.InsertRole(name, description, permissions);
                    roleID = this.SecurityDao.GetRole(name);
                }
                tx.Commit();

                return roleID;
            }
        }
        #endregion

        #region List<SecRole> GetRoles()
        /// <summary>
        /// Returns all roles, read in a non-transactional data context.
        /// </summary>
        public List<SecRole> GetRoles()
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetRoles();
            }
        }
        #endregion

        #region SecRole GetRole(int id)
        /// <summary>
        /// Fetches a single role by ID; the name overload used elsewhere returns an ID instead.
        /// </summary>
        public SecRole GetRole(int id)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetRole(id);
            }
        }
        #endregion

        #region void DeleteRole(int id)
        /// <summary>
        /// Removes a role in its own transaction.
        /// </summary>
        public void DeleteRole(int id)
        {
            using (var tx = this.BeginTransaction())
            {
                this.SecurityDao.DeleteRole(id);
                tx.Commit();
            }
        }
        #endregion

        #region void UpdateRole(int id, string name, string description, List<ItemPermission> permissions)
        /// <summary>
        /// Rejects a new name that already belongs to another role. A role keeping its own name
        /// passes, and then name, description and permission list are written together.
        /// </summary>
        public void UpdateRole(int id, string name, string description, List<ItemPermission> permissions)
        {
            using (var tx = this.BeginTransaction())
            {
                var roleID = this.SecurityDao.GetRole(name);
                if (roleID > 0 && roleID != id)
                {
                    throw new Exception(string.Format(Properties.ExplorerServer.ERR_Exists_PermLevel, name));
                }
                this.SecurityDao.UpdateRole(id, name, description, permissions);

                tx.Commit();
            }
        }
        #endregion

        #region List<PropertyDefinition> GetSecurityPropertyLevels(BusinessObjectCategory category, int areaID)
        /// <summary>
        /// Turns the stored level IDs, which are in level order, into property definitions by
        /// matching them against all definitions of the category. Single throws if an ID matches no
        /// definition or more than one. For categories other than Document and ObjectTag, the IDs
        /// are still read but an empty list is returned.
        /// </summary>
        public List<PropertyDefinition> GetSecurityPropertyLevels(BusinessObjectCategory category, int areaID)
        {
            var levels = new List<PropertyDefinition>();
            var levelIDs = new List<int>();
            using (this.BeginDataContextWithoutTx())
            {
                levelIDs = this.SecurityDao.GetSecurityPropertyLevels(category, areaID);
                if (category == BusinessObjectCategory.Document)
                {
                    var allPropDefs = this.ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
                    foreach (var pid in levelIDs)
                    {
                        DbPropertyDefinition pd = allPropDefs.Single(p => int.Parse(p.ID) == pid);
                        levels.Add(pd.ConvertToPropertyDefinition());
                    }
                }
                else if (category == BusinessObjectCategory.ObjectTag)
                {
                    var allPropDefs = this.ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
                    foreach (var pid in levelIDs)
                    {
                        DbPropertyDefinition pd = allPropDefs.Single(p => int.Parse(p.ID) == pid);
                        levels.Add(pd.ConvertToPropertyDefinition());
                    }
                }
            }
            return levels;

        }
        #endregion

        #region void AddSecurityPropertyLevel(BusinessObjectCategory boc, int aID, DbPropertyDefinition property)
        /// <summary>
        /// Appends one level to the end of an area's hierarchy. The property must pass
        /// DbUtil.SupportedForPropertyHierarchy, the area must exist, the name must not already be
        /// a level (compared case-insensitively), and the current depth must be below
        /// DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH. The new level index is the current count, so
        /// with two levels the property is inserted at index 2.
        /// </summary>
        private void AddSecurityPropertyLevel(BusinessObjectCategory boc, int aID, DbPropertyDefinition property)
        {
            // check if property is valid for hierarchy
            if (!DbUtil.SupportedForPropertyHierarchy(property))
            {
                throw new ArgumentException("Invalid property for hierarchy");
            }

            // get the security area
            var area = AreaDao.GetSecurityAreaByID(aID);
            if (area == null)
            {
                throw new ArgumentException("A security area is required.");
            }
            // The area's own ID is used from here on; the aID argument served only for the lookup.
            int areaID = int.Parse(area.ID);

            // check for existing levels
            var existingLevels = this.GetSecurityPropertyLevels(boc, areaID);
            if (existingLevels.Any(p => p.Name.Equals(property.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Exception(string.Format(Properties.ExplorerServer.ERR_Exists_HierarchyLevel, property.Name));
            }
            // The depth check comes after the duplicate-name check, so a duplicate name is
            // reported even when the hierarchy is already full.
            if (existingLevels.Count >= DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH)
            {
                throw new Exception(string.Format(Properties.ExplorerServer.ERR_MAX_HierarchyDepth, DbSecurityDao.SUPPORTED_HIERARCHY_DEPTH));
            }

            // add the level
            SecurityDao.InsertSecurityPropertyLevel(boc, areaID, int.Parse(property.ID), existingLevels.Count);
        }
        #endregion

        #region private void DeleteSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int level)
        /// <summary>
        /// Removes the given level together with every deeper level, starting from the deepest. For
        /// example, with three levels and level 1, it deletes index 2, then index 1, leaving one
        /// level. After that it deletes the hierarchy nodes of that level. A negative level does
        /// nothing.
        /// </summary>
        private void DeleteSecurityPropertyLevel(BusinessObjectCategory boc, int areaID, int level)
        {
            if (level < 0)
            {
                return;
            }

            // get the hierarchy depth
            int levelCount = this.GetSecurityPropertyLevels(boc, areaID).Count;

            // delete all property levels up to (and including) the level we want to delete
            while (levelCount > level)
            {
                // Decrementing before the delete turns the count into the last index, so the
                // deepest level is removed first.
                levelCount--;
                this.SecurityDao.DeleteSecurityPropertyLevel(boc, areaID, levelCount);
            }

            // delete the hierarchy nodes for the level
            this.SecurityDao.DeleteHierarchyNodes(boc, level, this.GetAllPropertyDefs(boc));
        }
        #endregion

        #region void UpdateSecurityPropertyLevels(BusinessObjectCategory category, List<DbPropertyDefinition> newLevels)
        /// <summary>
        /// Replaces an area's level list with newLevels while keeping the longest common prefix.
        /// For example, with current IDs [5,7,9] and new [5,8], firstChange becomes 1. The delete
        /// loop calls DeleteSecurityPropertyLevel for 1, which removes indices 2 and 1, and then
        /// for 2, which only clears nodes because one level is left. The add loop then appends 8 at
        /// index 1. Everything is committed as one transaction.
        /// </summary>
        public void UpdateSecurityPropertyLevels(BusinessObjectCategory category, int areaID, List<DbPropertyDefinition> newLevels)
        {
            using (var tx = this.BeginTransaction())
            {
                // get the index of the first property that differs between the current
                // and the new collections.
                List<int> currentLevelIDs = this.SecurityDao.GetSecurityPropertyLevels(category, areaID);

                // The empty-bodied for loop only advances firstChange while both lists still have
                // an entry at that index and the IDs match.
                int firstChange = 0;
                for (; firstChange < newLevels.Count() && firstChange < currentLevelIDs.Count &&
                    int.Parse(newLevels[firstChange].ID) == currentLevelIDs[firstChange];
                firstChange++)
                {
                }

                // remove all configuration items starting from the first difference
                for (int i = firstChange; i < currentLevelIDs.Count; i++)
                {
                    // Each call reads the current level count again, so later iterations see the
                    // levels already removed by earlier ones.
                    this.DeleteSecurityPropertyLevel(category, areaID, i);
                }

                // add all configuration items
                for (int i = firstChange; i < newLevels.Count; i++)
                {
                    // Levels are appended in list order. AddSecurityPropertyLevel places each one
                    // at the current count, which keeps the new order intact.
                    this.AddSecurityPropertyLevel(category, areaID, newLevels[i]);
                }

                tx.Commit();
            }
        }
        #endregion

        #region void UpdateSecProfileIDForItem(BusinessObjectCategory boc, int itemID)
        /// <summary>
        /// Recomputes which security profile an item uses. It reads the item's area and level
        /// properties, loads the item revision with just those properties, collects one string
        /// value per level in order, and stores the ProfileID of the nearest matching hierarchy
        /// node. For an item with levels [Discipline, Unit] and values ["Mech", "U1"], those two
        /// values are the lookup key.
        /// </summary>
        public void UpdateSecProfileIDForItem(BusinessObjectCategory boc, int itemID, bool fromImport = false)
        {
            // fromImport is an optional parameter in order for the document and object tag
            // update to check whether the document or object tag can be found in the db
            // when being called by the import manager
            using (var tx = this.BeginTransaction())
            {
                // levelNames and lvs stay empty for categories other than Document and ObjectTag,
                // so the node lookup then receives an empty value list.
                List<string> levelNames = new List<string>();
                List<string> lvs = new List<string>();
                // get the list of properties that should be used for creating the hierarchy nodes
                int areaID = this.SecurityDao.GetSecurityAreaIDForItem(boc, itemID);
                if (boc == BusinessObjectCategory.Document)
                {
                    var levelIDs = this.SecurityDao.GetSecurityPropertyLevels(boc, areaID);
                    var allPropDefs = this.ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
                    // First throws if a level ID has no matching property definition in this
                    // category.
                    levelIDs.ForEach(p => levelNames.Add(allPropDefs.First(x => int.Parse(x.ID) == p).Name));

                    // get a doc revision
                    var docRev = this.DocumentDao.GetDocumentRevision(itemID.ToString(), string.Empty, null, levelNames);
                    // Under import, a missing revision ends the method early with no update, and
                    // the transaction is disposed without Commit.
                    if (docRev == null && fromImport) { return; }

                    foreach (var lvl in levelNames)
                    {
                        // Values are read as strings in the same order as the levels, because the
                        // node lookup matches them by position.
                        lvs.Add(docRev.GetPropertyValue<string>(lvl));
                    }
                }
                else if (boc == BusinessObjectCategory.ObjectTag)
                {
                    var levelIDs = this.SecurityDao.GetSecurityPropertyLevels(boc, areaID);
                    var allPropDefs = this.ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
                    levelIDs.ForEach(p => levelNames.Add(allPropDefs.First(x => int.Parse(x.ID) == p).Name));

                    // get an object tag revision
                    var objectTagRev = this.ObjectTagDao.GetObjectTagRevision(itemID.ToString(), string.Empty, null, levelNames);
                    // Same early exit as for documents when an import finds no object tag
                    // revision.
                    if (objectTagRev == null && fromImport) { return; }

                    foreach (var lvl in levelNames)
                    {
                        lvs.Add(objectTagRev.GetPropertyValue<string>(lvl));
                    }
                }

                var nearestParent = this.SecurityDao.GetSecHierarchyNodeForItem(boc, areaID, lvs);
                // A null result or a non-positive ProfileID throws InvalidOperationException
                // before anything is written, so the item keeps its previous profile.
                if (nearestParent == null)
                {
                    throw new InvalidOperationException("Invalid security hierarchy.");
                }
                var profileID = nearestParent.ProfileID;
                if (profileID <= 0)
                {
                    throw new InvalidOperationException("Failed to determine the security profile.");
                }

                this.SecurityDao.UpdateSecProfileIDForItem(boc, itemID, profileID);
                tx.Commit();
            }
        }
        #endregion

        #region List<HierarchyNodeProfile> GetAllProfiles(BusinessObjectCategory category, int areaID)
        /// <summary>
        /// Builds one profile per node stored for the category and area, each with the node's level
        /// values and the role assignments of its own ProfileID. Inherited is false because every
        /// stored node has its own profile. Assignments are loaded with one query per node.
        /// </summary>
        public List<HierarchyNodeProfile> GetAllProfiles(BusinessObjectCategory category, int areaID)
        {
            List<HierarchyNodeProfile> profiles = new List<HierarchyNodeProfile>();
            using (this.BeginDataContextWithoutTx())
            {
                var nodes = this.SecurityDao.GetAllHierarchyNodes(category, areaID);

                foreach (var node in nodes)
                {
                    var hNode = new HierarchyNode(category, areaID);
                    hNode.LevelValues.AddRange(node.Values);

                    var assignments = this.SecurityDao.GetRoleAssignmentsForProfile(node.ProfileID);
                    var profile = new HierarchyNodeProfile(hNode, assignments);
                    profile.Inherited = false;

                    profiles.Add(profile);
                }
            }
            return profiles;
        }
        #endregion

        #region HierarchyNodeProfile GetProfileForHierarchyNode(HierarchyNode node)
        /// <summary>
        /// Returns null for a null node, a non-positive AreaID or no level values. Otherwise it
        /// returns a copy of the node with its assignments. If a stored node with a positive
        /// ProfileID matches the values exactly, its own assignments are returned and Inherited is
        /// false. If not, the nearest parent's assignments are returned and Inherited is true.
        /// </summary>
        public HierarchyNodeProfile GetProfileForHierarchyNode(HierarchyNode node)
        {
            var profile = new HierarchyNodeProfile();
            if (node == null || node.AreaID <= 0 || node.LevelValues.Count == 0)
            {
                return null;
            }

            using (this.BeginDataContextWithoutTx())
            {
                profile.HierarchyNode.AreaID = node.AreaID;
                profile.HierarchyNode.Category = node.Category;
                profile.HierarchyNode.LevelValues.AddRange(node.LevelValues);

                // -1 remains when no exact node exists, which sends the method into the inherited
                // branch.
                int profileID = -1;

                var existingNode = this.SecurityDao.GetSecHierarchyNodeByValues(node.Category, node.AreaID, node.LevelValues);
                if (existingNode != null)
                {
                    profileID = existingNode.ProfileID;
                }

                if (profileID > 0)
                {
                    profile.Inherited = false;
                    var assignments = this.SecurityDao.GetRoleAssignmentsForProfile(profileID);
                    profile.Assignments.AddRange(assignments);
                }
                else
                {
                    profile.Inherited = true;
                    // GetProfileIdOfNearestParent returns a node object, and only its ProfileID is
                    // used here.
                    var parent = this.SecurityDao.GetProfileIdOfNearestParent(node.Category, node.AreaID, node.LevelValues);
                    var assignments = this.SecurityDao.GetRoleAssignmentsForProfile(parent.ProfileID);
                    profile.Assignments.AddRange(assignments);
                }
            }

            return profile;
        }
        #endregion

        #region CreateSecurityArea

        /// <summary>
        /// Creates a named area, rejecting any name that matches an existing area
        /// case-insensitively. Inside the same transaction it adds a root hierarchy node, with a
        /// single null level value, for documents and another for object tags. Both roots go
        /// through EnsureNodeExists, so each receives its own profile. After the commit the area is
        /// read back by ID; if areaID stayed non-positive, no roots are made and that lookup finds
        /// no area.
        /// </summary>
        public Area CreateSecurityArea(string name)
        {
            int areaID = -1;
            using (var tx = this.BeginTransaction())
            {
                // search for an existing security area with the new name
                if (this.AreaDao.GetAllSecurityAreas(new SortDefinition()).Items.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new Exception(string.Format(Properties.ExplorerServer.ERR_Exists_SecArea, name));
                }

                // create the new security area
                areaID = this.AreaDao.CreateSecurityArea(name, DateTime.UtcNow, this.Context.ExplorerUserID);

                // create the root hierarchy node for documents
                if (areaID > 0)
                {
                    var hNode = new HierarchyNode();
                    hNode.AreaID = areaID;
                    hNode.Category = BusinessObjectCategory.Document;
                    hNode.LevelValues.Add(null);
                    EnsureNodeExists(hNode);
                }

                // create the root hierarchy node for object tags
                if (areaID > 0)
                {
                    var hNode = new HierarchyNode();
                    hNode.AreaID = areaID;
                    hNode.Category = BusinessObjectCategory.ObjectTag;
                    hNode.LevelValues.Add(null);
                    EnsureNodeExists(hNode);
                }

                tx.Commit();
            }

            return GetSecurityAreaByID(areaID.ToString());
        }

        #endregion

        #region GetAllSecurityAreas

        /// <summary>
        /// Passes the sort definition straight to the DAO. GetSecurityAreaByID and
        /// SetMissingSecurityProfileIds call this with null.
        /// </summary>
        public AreaCollection GetAllSecurityAreas(SortDefinition sortdefinition)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.AreaDao.GetAllSecurityAreas(sortdefinition);
            }
        }

        #endregion

        #region GetSecurityAreaByID

        /// <summary>
        /// Loads all areas and compares IDs as strings, so the ID text must match exactly. Returns
        /// null when no area matches.
        /// </summary>
        public Area GetSecurityAreaByID(string id)
        {
            return this.GetAllSecurityAreas(null).Items.FirstOrDefault(p => p.ID == id);
        }

        #endregion

        #region private SecHierarchyNode EnsureNodeExists(HierarchyNode node)
        /// <summary>
        /// Returns the stored node whose level values equal the node's values. If there is none, it
        /// creates one with a new profile and copies the role assignments of the nearest parent's
        /// profile into it, so access does not change at the moment of creation. It then asks the
        /// DAO to update the profile mapping below the node, passing the old parent ProfileID and
        /// the new ProfileID. It must run inside the caller's transaction, which commits these
        /// steps together.
        /// </summary>
        private SecHierarchyNode EnsureNodeExists(HierarchyNode node)
        {
            var category = node.Category;
            var areaID = node.AreaID;
            // A copy of the level values is used, so the DAO calls below never receive the
            // caller's list.
            var lvs = new List<string>(node.LevelValues);

            // search for exact node
            var exactNode = this.SecurityDao.GetSecHierarchyNodeByValues(category, areaID, lvs);
            if (exactNode != null)
            {
                return exactNode;
            }

            // get nearest parent
            var parentNode = this.SecurityDao.GetProfileIdOfNearestParent(category, areaID, lvs);

            // create a new node
            exactNode = this.SecurityDao.CreateSecHierarchyNode(category, areaID, lvs);

            // update the newly assigned profile from parent profile
            var parentAssignments = this.SecurityDao.GetRoleAssignmentsForProfile(parentNode.ProfileID);
            this.SecurityDao.UpdateRoleAssignmentsForProfile(exactNode.ProfileID, parentAssignments);

            // update all profiles below current node
            var allDbPropertyDefinitions = this.GetAllPropertyDefs(category);

            this.SecurityDao.UpdateProfilesFromProfileMapping(category, areaID, allDbPropertyDefinitions, lvs, parentNode.ProfileID, exactNode.ProfileID);

            return exactNode;
        }
        #endregion

        #region void EnsureRootHierarchyNodeExists()
        /// <summary>
        /// Creates the root node of a category in an area only if the [null] lookup finds none. The
        /// lookup happens in a short read context that is closed before the write. An empty,
        /// non-inherited profile then goes through UpdateProfileForHierarchyNode, which pads the
        /// level values with nulls and creates the node.
        /// </summary>
        private void EnsureRootHierarchyNodeExists(BusinessObjectCategory boc, int secAreaID)
        {
            SecHierarchyNode root = null;
            var lvs = new List<string>() { null };
            using (this.BeginDataContextWithoutTx())
            {
                root = this.SecurityDao.GetSecHierarchyNodeByValues(boc, secAreaID, lvs);
            }
            if (root == null)
            {
                var profile = new HierarchyNodeProfile();
                profile.Inherited = false;
                profile.HierarchyNode.AreaID = secAreaID;
                profile.HierarchyNode.Category = boc;
                profile.HierarchyNode.LevelValues.Clear();
                profile.Assignments.Clear();
                this.UpdateProfileForHierarchyNode(profile);
            }
        }
        #endregion

        #region void UpdateProfileForHierarchyNode(HierarchyNodeProfile newProfile)

        /// <summary>
        /// Writes a node's profile. It first pads the node's LevelValues with nulls up to the
        /// configured level count, which changes the caller's object: with three levels, ["A"]
        /// becomes ["A", null, null]. An inherited profile deletes the stored node so the node
        /// falls back to its parent's profile. Otherwise the node is created if needed and its
        /// profile receives the given assignments. A null node or a non-positive AreaID throws
        /// before any database access.
        /// </summary>
        public void UpdateProfileForHierarchyNode(HierarchyNodeProfile newProfile)
        {
            var node = newProfile.HierarchyNode;
            var assignments = newProfile.Assignments;

            if (node == null || node.AreaID <= 0)
            {
                throw new Exception();
            }

            List<int> propIDs = null;
            using (this.BeginTransaction())
            {
                propIDs = this.SecurityDao.GetSecurityPropertyLevels(newProfile.HierarchyNode.Category, newProfile.HierarchyNode.AreaID);
            }
            // Padding is needed because stored nodes are matched on a full set of values, one per
            // level.
            for (int i = newProfile.HierarchyNode.LevelValues.Count; i < propIDs.Count; i++)
            {
                newProfile.HierarchyNode.LevelValues.Add(null);
            }

            // update the records
            if (newProfile.Inherited)
            {
                // inherit means delete the hierarchy node
                if (!newProfile.HierarchyNode.LevelValues.Any(p => p != null))
                {
                    throw new Exception("Root node cannot inherit from parent");
                }

                // Deleting under the repository lock keeps this from running during an import.
                // When no stored node exists, the commit has nothing to write and the node already
                // inherits.
                using (var tx = this.BeginTransaction())
                {
                    LockRepositoryForUpdate(tx);
                    var propDefs = this.GetAllPropertyDefs(newProfile.HierarchyNode.Category);
                    var existingNode = this.SecurityDao.GetSecHierarchyNodeByValues(node.Category, node.AreaID, node.LevelValues);
                    if (existingNode != null)
                    {
                        this.SecurityDao.DeleteSecHierarchyNode(node.Category, existingNode.ID, propDefs);
                    }
                    tx.Commit();
                }
            }
            else
            {
                // Serializable isolation keeps the check-then-create steps in EnsureNodeExists and
                // the profile write from interleaving with another writer of the same node.
                using (var tx = this.BeginTransaction(System.Data.IsolationLevel.Serializable))
                {
                    LockRepositoryForUpdate(tx);

                    // ensure node exists
                    var n = EnsureNodeExists(node);
                    if (n.ProfileID <= 0)
                    {
                        throw new Exception("Node without profile");
                    }

                    // assign the profile
                    this.SecurityDao.UpdateSecProfile(n.ProfileID, newProfile.Assignments);

                    tx.Commit();
                }
            }

        }

        #endregion

        #region private DbPropertyDefinitionCollection GetAllPropertyDefs(BusinessObjectCategory category)
        /// <summary>
        /// Returns the property definitions for documents or object tags, and null for any other
        /// category. Hierarchy DAO calls get their property definitions from here.
        /// </summary>
        private DbPropertyDefinitionCollection GetAllPropertyDefs(BusinessObjectCategory category)
        {
            if (category == BusinessObjectCategory.Document)
            {
                return this.ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
            }
            else if (category == BusinessObjectCategory.ObjectTag)
            {
                return this.ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
            }
            return null;
        }
        #endregion

        #region PropertyValueCollection GetChildNodesForHierarchyNode(HierarchyNode node, int pageIndex, int pageSize)

        /// <summary>
        /// Lists the entries one level below a node for display. Stored child nodes are merged with
        /// the distinct values of the next level's property found on documents or object tags,
        /// optionally narrowed by a case-sensitive-free Contains filter on levelFilter. The null
        /// and empty children are placed first. pageIndex is used as the number of rows to skip, so
        /// pageIndex 10 and pageSize 10 on 25 entries return entries 10 to 19, with ActualRowCount
        /// 25.
        /// </summary>
        public PropertyValueCollection GetChildNodesForHierarchyNode(HierarchyNode node, string levelFilter, int pageIndex, int pageSize)
        {
            List<SecNodeValue> values = new List<SecNodeValue>();
            PropertyValueCollection valuesCollection = new PropertyValueCollection();
            // The node's depth is the number of its level values. The next level's property sits
            // at that index in allProps.
            int propLevelCount = node.LevelValues.Count;
            int secPropLevelCount = 0;
            using (this.BeginDataContextWithoutTx())
            {
                var allProps = this.GetSecurityPropertyLevels(node.Category, node.AreaID);
                secPropLevelCount = allProps.Count;

                // only continue if we are not a leaf node
                if (propLevelCount < secPropLevelCount)
                {
                    // get hierarchy nodes
                    values = this.SecurityDao.GetSecHierarchyChildValues(node.Category, node.AreaID, node.LevelValues, levelFilter);

                    // get all distinct property values on prop definition below current
                    var levelProp = allProps[propLevelCount];
                    Expression filterEx = null;
                    // Appending string.Empty turns a null filter into "" before Trim, so a null or
                    // blank filter means no filter.
                    levelFilter = (levelFilter + string.Empty).Trim();
                    if (!string.IsNullOrEmpty(levelFilter))
                    {
                        filterEx = Expression.Contains(Expression.Parameter(levelProp.Name), Expression.Constant(levelFilter));
                    }

                    if (node.Category == BusinessObjectCategory.Document)
                    {
                        // The arguments ask for all distinct values of the level property in
                        // ascending order, from offset 0 with a count of -1.
                        valuesCollection = this.DocumentDao.GetDistinctPropertyValues(filterEx, levelProp, true, SortOrder.Ascending, 0, -1, false);
                    }
                    else if (node.Category == BusinessObjectCategory.ObjectTag)
                    {
                        valuesCollection = this.ObjectTagDao.GetDistinctPropertyValues(filterEx, levelProp, true, SortOrder.Ascending, 0, -1, false);
                    }
                }
            }

            // build the final return list
            var result = new PropertyValueCollection();
            result.ActualRowCount = 0;

            // add properties from prop hierarchy
            var propValues = new List<SecNodeValue>();
            foreach (var item in valuesCollection.Items)
            {
                // Null and empty values from items are skipped here; those two cases are covered
                // by the fixed entries built below.
                if (string.IsNullOrEmpty((string)item))
                {
                    // exclude null and empty string
                    continue;
                }
                // A value already present as a stored child, compared case-insensitively, is
                // dropped, so each value appears once and stored children keep their HasProfile
                // state.
                if (!values.Any(p => ((string)item).Equals(p.Value + string.Empty, StringComparison.OrdinalIgnoreCase)))
                {
                    // we add items to collection only if they're not in hierarchy list
                    propValues.Add(new SecNodeValue() { Value = (string)item, HasProfile = false });
                }
            }

            // These defaults stand for the "not set" value and the empty value when no stored
            // child exists for them. A stored child with a null or empty value replaces them in
            // the loop below.
            var empty = new SecNodeValue() { Value = string.Empty, HasProfile = false, HasChildNodes = false };
            var nil = new SecNodeValue() { Value = null, HasProfile = false, HasChildNodes = false };

            foreach (var item in values)
            {
                if (item.Value == null)
                {
                    nil = item;
                    continue;
                }
                if (string.IsNullOrEmpty(item.Value))
                {
                    empty = item;
                    continue;
                }
                propValues.Add(item);
            }
            // With levels configured, the order becomes nil, then empty, then the rest sorted by
            // Value, because each Insert(0) pushes the earlier one down. Without levels, only the
            // nil entry is shown, marked as having a profile and no children.
            if (secPropLevelCount > 0)
            {
                propValues = propValues.OrderBy(p => p.Value).ToList();

                // add there items on the first position if needed
                propValues.Insert(0, empty);
                propValues.Insert(0, nil);
            }
            else
            {
                nil.HasProfile = true;
                nil.HasChildNodes = false;
                propValues.Insert(0, nil);
            }

            // page the data
            result.ActualRowCount = propValues.Count;
            // Paging runs over the merged list in memory after all values have been loaded.
            result.Items.AddRange(propValues.Skip(pageIndex).Take(pageSize));

            return result;
        }

        #endregion

        #region void DeleteHierarchyNode(HierarchyNode node)

        /// <summary>
        /// Deletes the stored node that exactly matches the node's values, under the repository
        /// lock, handing over the category's property definitions for the DAO's own cleanup.
        /// </summary>
        public void DeleteHierarchyNode(HierarchyNode node)
        {
            using (var tx = this.BeginTransaction())
            {
                LockRepositoryForUpdate(tx);
                var rootNode = this.SecurityDao.GetSecHierarchyNodeByValues(node.Category, node.AreaID, node.LevelValues);
                this.SecurityDao.DeleteSecHierarchyNode(node.Category, rootNode.ID, this.GetAllPropertyDefs(node.Category));
                tx.Commit();
            }
        }

        #endregion

        #region List<ExplorerUserAssigment> GetUserAssignment(int areaID)
        /// <summary>
        /// Returns the user assignments of one area, read without a transaction.
        /// </summary>
        public List<ExplorerUserAssigment> GetUserAssignment(int areaID)
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetUserAssignment(areaID);
            }
        }
        #endregion

        #region void UpdateUserAssignment(int areaID, List<ExplorerUserAssigment> assigments)
        /// <summary>
        /// Writes an area's user assignments in one transaction. resetAssignmentsOnSubAreas is
        /// passed on unchanged, and its effect is decided by the DAO.
        /// </summary>
        public void UpdateUserAssignment(int areaID, List<ExplorerUserAssigment> assigments, bool resetAssignmentsOnSubAreas)
        {
            using (var tx = this.BeginTransaction())
            {
                this.SecurityDao.UpdateUserAssignment(areaID, assigments, resetAssignmentsOnSubAreas);
                tx.Commit();
            }
        }
        #endregion

        #region List<SecRoleAssignment> GetAreaProfile(int areaID)
        /// <summary>
        /// An area's own profile is stored as the profile of an item in category Area with the
        /// area's ID. A non-positive profile ID throws instead of returning an empty list.
        /// </summary>
        public List<SecRoleAssignment> GetAreaProfile(int areaID)
        {
            using (this.BeginDataContextWithoutTx())
            {
                var profileID = this.SecurityDao.GetItemProfileID(BusinessObjectCategory.Area, areaID);
                if (profileID <= 0)
                {
                    throw new Exception("No Security Profile available");
                }
                return this.SecurityDao.GetRoleAssignmentsForProfile(profileID);
            }
        }
        #endregion        

        #region void UpdateAreaProfile(int areaID, List<SecRoleAssignment> assignments)
        /// <summary>
        /// Looks the area up first so that a non-existent ID throws ArgumentException. It then
        /// replaces the assignments of the area's Area-category profile, using the ID of the area
        /// that was found.
        /// </summary>
        public void UpdateSecurityAreaProfile(int areaID, List<SecRoleAssignment> assignments)
        {
            using (var tx = this.BeginTransaction())
            {
                var area = this.AreaDao.GetSecurityAreaByID(areaID);
                if (area == null)
                {
                    throw new ArgumentException("Security area required.");
                }

                // assign the new assignments to the profile of the area
                int secAreaID = int.Parse(area.ID);

                int profileID = this.SecurityDao.GetItemProfileID(BusinessObjectCategory.Area, secAreaID);

                this.SecurityDao.UpdateSecProfile(profileID, assignments);
                tx.Commit();
            }
        }
        #endregion

        #region List<ExplorerGlobalAssigment> GetGlobalAssignments()
        /// <summary>
        /// Returns the global assignments, which are not tied to any area.
        /// </summary>
        public List<ExplorerGlobalAssigment> GetGlobalAssignments()
        {
            using (this.BeginDataContextWithoutTx())
            {
                return this.SecurityDao.GetGlobalAssignments();
            }
        }
        #endregion

        #region void UpdateGlobalAssignment(List<ExplorerGlobalAssigment> assignments)
        /// <summary>
        /// Replaces the global assignments in one transaction.
        /// </summary>
        public void UpdateGlobalAssignment(List<ExplorerGlobalAssigment> assignments)
        {
            using (var tx = this.BeginTransaction())
            {
                this.SecurityDao.UpdateGlobalAssignment(assignments);
                tx.Commit();
            }
        }
        #endregion

        #region void SetMissingSecurityProfileIds()
        /// <summary>
        /// For each area, the DAO fills in missing security profile IDs for documents and then for
        /// object tags, each in its own locked transaction. A failure therefore leaves the earlier
        /// areas and categories committed. The area list is read once, before any transaction
        /// starts.
        /// </summary>
        public void SetMissingSecurityProfileIds()
        {
            foreach (var secArea in this.GetAllSecurityAreas(null).Items)
            {
                using (var tx = this.BeginTransaction())
                {
                    LockRepositoryForUpdate(tx);
                    var dbPropDefs = this.GetAllPropertyDefs(BusinessObjectCategory.Document);
                    this.SecurityDao.SetMissingSecurityProfileIds(BusinessObjectCategory.Document,
                                                                  int.Parse(secArea.ID),
                                                                  dbPropDefs);
                    tx.Commit();
                }

                using (var tx = this.BeginTransaction())
                {
                    LockRepositoryForUpdate(tx);
                    var dbPropDefs = this.GetAllPropertyDefs(BusinessObjectCategory.ObjectTag);
                    this.SecurityDao.SetMissingSecurityProfileIds(BusinessObjectCategory.ObjectTag,
                                                                  int.Parse(secArea.ID),
                                                                  dbPropDefs);
                    tx.Commit();
                }
            }
        }
        #endregion

        #region void LockRepositoryForUpdate(DbWrappedTransactionBase tx)
        /// <summary>
        /// Throws if GetRepositoryLock returns false, with the repository name from tx in the
        /// message. tx is read only for that name, so the lock call itself relies on the caller
        /// already having an open transaction.
        /// </summary>
        private void LockRepositoryForUpdate(DbWrappedTransactionBase tx)
        {
            // lock the repo if not already exlusively locked
            if (!this.ImportDao.GetRepositoryLock())
            {
                throw new Exception("This operation is not allowed while an import operation " +
                    "is in progress for the repository ('" + tx.RepositoryName + "'). Please try again " +
                    "after the import has completed.");
            }
        }
        #endregion
    }
}
