/*
 * Stores and queries areas in a relational database. An area row is either a security area
 * (IsProject=0) hanging off one root area, or a project (IsProject=1) nested below a security area
 * or another project. Searches run in two passes: QueryForAreaIDs builds a filtered, sorted, paged
 * ID query with the profile-list clause and an optional full-text condition, then
 * QAreaCollectionFromAreaIDs loads the requested columns for those IDs, ExtractArea maps each row,
 * and keyword values are fetched per area afterwards. Writes split properties by kind into
 * single-valued, multi-valued, keyword, memo and plain custom columns, and each kind goes down its
 * own write path. Database-specific SQL is left to subclasses through the abstract Core members,
 * while property definitions and area types come from the configuration DAO and profiles from the
 * security DAO.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.ProcessingLists;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.Logging;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.Afx.Extensions.Caching.GarveTia;

namespace FenveTor.ExplorerServer.Data.Areas
{
    /// <summary>
    /// Shared area logic for relational back ends. Subclasses supply the statements that differ per
    /// database through the abstract members, and this class composes them with SQL built by Util.
    /// </summary>
    public abstract class DbAreaDao : RelationalBaseDao, IAreaDao
    {
        /// <summary>
        /// Supplies area property definitions and area types. Each operation asks it again rather
        /// than keeping the definitions in a field of this class.
        /// </summary>
        private IApplicationConfigurationDao _configurationDao;
        /// <summary>
        /// Creates or assigns security profiles right after CreateSecurityArea or CreateProjectArea
        /// has inserted the area row, because the profile needs the new ID.
        /// </summary>
        private ISecurityDao _securityDao;
        /// <summary>
        /// Used only by PurgeAreaCore, which deletes the processing lists linked to a project
        /// before deleting the project row.
        /// </summary>
        private IProcessingListDao _processingListDao;
        /// <summary>
        /// GetDistinctPropertyValues sends Annotation (keyword) properties here instead of to the
        /// single-valued helper. This path takes no sort order.
        /// </summary>
        protected abstract PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition property,
            int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions);
        /// <summary>
        /// Inserts the area row and returns its new ID. CreateSecurityArea calls it with isProject
        /// false under the root, and CreateProjectArea calls it with isProject true under a given
        /// parent.
        /// </summary>
        protected abstract int CreateAreaCore(int importSourceID, string globalID, string areaName, int areaTypeID, int parentAreaID, DateTime startDate, int createdByUserID, DbPropertyDefinitionCollection allProperties, bool isProject);
        /// <summary>
        /// UpdateArea calls this at most twice per update: once with the single-valued batch and
        /// once with the multi-valued batch, in that order.
        /// </summary>
        protected abstract void UpdateAreaCore(PropertyType type, int areaID, Collection<Property> areaProps, DbPropertyDefinitionCollection allProperties, bool autoDelete);
        /// <summary>
        /// Column name that QBuildCommandText hands to the full-text condition when a search key is
        /// present.
        /// </summary>
        protected abstract string GetPropertyCacheFullTextSearchColumnNameArea();

        /// <summary>
        /// Returns the keyword values of one area for the given definitions.
        /// QAreaCollectionFromAreaIDs calls it once per loaded area.
        /// </summary>
        protected abstract Collection<Property> GetMultiValuedAreaProperties(string areaID, DbPropertyDefinitionCollection multiValuedPropertyDefs);
        /// <summary>
        /// The public GetProjectCopyRelation forwards to this unchanged.
        /// </summary>
        protected abstract DbProjectCopyRelation GetProjectCopyRelationCore(BusinessObjectCategory mode, string masterID, string copyID);

        /// <summary>
        /// The public CreateOrUpdateProjectCopyRelation forwards to this unchanged.
        /// </summary>
        protected abstract void CreateOrUpdateProjectCopyRelationCore(BusinessObjectCategory mode, 
            DbProjectCopyRelation relation);

        /// <summary>
        /// InsertMultiValueProperty always calls this first, so a property's stored keywords are
        /// fully replaced and never merged.
        /// </summary>
        protected abstract void DeleteAllKeyWordValuesCore(string areaID, DbPropertyDefinition propDef);
        /// <summary>
        /// Called only with a non-empty list that has already had duplicates and empty entries
        /// removed.
        /// </summary>
        protected abstract void UpdateKeywordValuesCore(string areaID, DbPropertyDefinition propDef, List<string> kwords);

        /// <summary>
        /// Receives only the definitions flagged IncludeInFullTextIndex, as selected by
        /// UpdatePropertyFTI.
        /// </summary>
        protected abstract void UpdatePropertyFTICore(string areaID, List<DbPropertyDefinition> cachedProperties);

        protected DbAreaDao(
            IDaoFacade facade,
            ILogger logger,
            CacheProvider cacheProvider,
            DbUtil dbUtil,
            DbValidator validator,
            IApplicationConfigurationDao applicationConfigurationDao,
            IProcessingListDao processingListDao,
            ISecurityDao securityDao)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
            _configurationDao = applicationConfigurationDao;
            _securityDao = securityDao;
            _processingListDao = processingListDao;
        }

        /// <summary>
        /// Finds the single root of the security tree: the area flagged IsRoot with no parent. Only
        /// the first row is read. A missing row or a NULL ID gives -1, and any ID of zero or below
        /// throws, so every caller that starts from the root fails fast when the tree has no root.
        /// </summary>
        public int GetSecurityAreaRootID()
        {
            int rootID = -1;
            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT ID FROM AREA WHERE IsRoot=1 AND ParentAreaID IS NULL";
                using (IDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                        rootID = Util.GetInt32(rdr, 0, -1);
                }
            }
            if (rootID <= 0)
                throw new Exception("No Root Area");
            return rootID;
        }

        /// <summary>
        /// Looks up a security area by name among the direct children of the root only, excluding
        /// projects. Returns -1 when nothing matches, and throws first if there is no root.
        /// </summary>
        public int GetSecurityAreaIDByName(string childAreaName)
        {
            int nRoot = GetSecurityAreaRootID();
            using (IDbCommand cmd = CreateCommand())
            {
                var parameters = CreateDbParameters();
                string areaName = parameters.AddWithValue(
                    Util.Var("name"),
                    childAreaName).ParameterName;
                // The root ID is inlined as an integer, while the caller's name is bound through a
                // parameter.
                cmd.CommandText = $"SELECT ID FROM AREA WHERE ParentAreaID={nRoot} AND Name={areaName} AND IsProject=0";
                cmd.CommandType = CommandType.Text;

                parameters.AssociateToCommand(cmd);

                using (IDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                        return Util.GetInt32(rdr, 0, -1);
                }
            }

            return -1;
        }

        /// <summary>
        /// Loads every security area, the root included, through the same loader used by searches.
        /// propIDs stays empty, so only the loader's required properties are requested. The row
        /// count is the number of IDs found.
        /// </summary>
        public AreaCollection GetAllSecurityAreas(SortDefinition sortDefinition)
        {
            List<int> ids = new List<int>();
            List<string> propIDs = new List<string>();

            // get the security root id, it'll have a null project name
            int rootID = GetSecurityAreaRootID();
            using (IDbCommand cmd = CreateCommand())
            {
                // The root row's stored name is replaced below with the repository name. First
                // throws if the root is not among the loaded areas.
                cmd.CommandText = "SELECT ID FROM AREA WHERE IsProject=0";
                cmd.CommandType = CommandType.Text;

                using (IDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        ids.Add(rdr.GetInt32(0));
                }
            }

            // query all areas for found ids
            AreaCollection areas = QAreaCollectionFromAreaIDs(ids, propIDs, sortDefinition, ids.Count());
            // set the root area name which is missing
            areas.Items.First(p => int.Parse(p.ID) == rootID).Name = Context.Repository.Name;
            return areas;
        }

        /// <summary>
        /// Walks up the parent chain with one query per level until it reaches a row whose
        /// IsProject is false, and returns that ID. Example: project 12 has parent 7 (a project),
        /// and 7 has parent 3 (IsProject=0); the walk queries 12, 7, then 3 and returns 3. Passing
        /// a security-area ID returns it at once. A missing row or a parent of zero or below ends
        /// the loop with the exception.
        /// </summary>
        public int GetSecurityAreaForProject(int projectID)
        {
            int areaID = projectID;
            while (areaID > 0)
            {
                using (IDbCommand cmd = CreateCommand())
                {
                    cmd.CommandText = $"SELECT ParentAreaID,IsProject FROM AREA WHERE ID={areaID}";
                    cmd.CommandType = CommandType.Text;
                    using (IDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            int parentID = Util.GetInt32(rdr, 0, -1);
                            // GetBoolean defaults to false, so a NULL IsProject stops the walk as
                            // if the row were a security area.
                            if (!Util.GetBoolean(rdr, 1, false))
                                return areaID;
                            areaID = parentID;
                        }
                        else
                        {
                            areaID = -1;
                        }
                    }
                }
            }
            throw new Exception("Project has no area");
        }

        /// <summary>
        /// Creates a security area directly under the root, using the AreaType row with IsProject=0
        /// as its type, then creates its security profile. The root lookup runs first, so a missing
        /// root throws before anything is written.
        /// </summary>
        public int CreateSecurityArea(string areaName, DateTime created, int userID)
        {
            int parentID = GetSecurityAreaRootID();
            DbPropertyDefinitionCollection allProperties = _configurationDao.GetAreaPropertyDefinitions();

            // get root area type
            int nRoot = -1;
            try
            {
                // Any failure here, such as a DBNull or non-numeric result, is caught and becomes
                // -1. A null result converts to 0. Both values end in the exception below.
                nRoot = Convert.ToInt32(
                    ExecuteScalar(CommandType.Text, "SELECT ID FROM AreaType WHERE IsProject=0"));
            }
            catch (Exception)
            {
                nRoot = -1;
            }

            if (nRoot <= 0)
                throw new Exception("Root area type was not found");
            // The new area gets -1 as its import source ID and an empty global ID. The profile is
            // created only after the insert has returned the new ID.
            int areaID = CreateAreaCore(-1, String.Empty, areaName, nRoot, parentID, created, userID, allProperties, isProject: false);
            _securityDao.CreateProfileForSecurityArea(areaID);
            return areaID;
        }

        /// <summary>
        /// Reads the root folder of one area. A missing row or a value of zero or below throws, so
        /// callers can rely on a positive folder ID.
        /// </summary>
        public int GetRootFolderID(int areaID)
        {
            int rootFolderID = Convert.ToInt32(
                ExecuteScalar(CommandType.Text,
                $"SELECT RootFolderID FROM AREA WHERE ID={areaID}"));
            if (rootFolderID <= 0)
                throw new Exception("No root folder for Area");
            return rootFolderID;
        }


        /// <summary>
        /// When areaID is zero or below, or is the security root itself, the root folder comes from
        /// the import source instead. Example: areaID 0 or the root ID reads ImportSource; areaID 5
        /// under the root reads AREA row 5.
        /// </summary>
        public int GetRootFolderIDForImportSource(int areaID,int importSourceID)
        {
            // if area is set to non root, search normally
            if (areaID > 0 && GetSecurityAreaRootID() != areaID)
                return GetRootFolderID(areaID);

            int rootFolderID = Convert.ToInt32(
                ExecuteScalar(CommandType.Text,
                $"SELECT RootFolderID FROM ImportSource WHERE ID={importSourceID}"));
            if (rootFolderID <= 0)
                throw new Exception($"No root folder for ImportSource ({importSourceID})");

            return rootFolderID;
        }


        /// <summary>
        /// Accepts only Memo definitions and writes the value as a CLOB into the definition's owner
        /// table and short column, for the row keyed by areaID. UpdateAreaCustomPropertiesCore
        /// routes memo properties here.
        /// </summary>
        public void SetMemoProperty(int areaID, DbPropertyDefinition propertyDef, string propertyValue)
        {
            if (propertyDef.DataType != DataType.Memo)
                throw new InvalidOperationException(string.Format("Unexpected property {0} data type ({1}) (expected Memo).",
                    propertyDef.Name, propertyDef.DataType.ToString()));
            Util.SetClob(propertyDef.OwnerTable.TableName,
                propertyDef.ShortColumnName,
                propertyValue,
                areaID,
                true);
        }

        /// <summary>
        /// Loads an area by ID and returns null when none exists. An ID that belongs to a security
        /// area throws, which costs one extra count query.
        /// </summary>
        public Area GetProjectAreaByID(int areaID)
        {
            Area area = GetAreaOrProjectByID(areaID, null);
            if ((area != null) && IsSecurityArea(int.Parse(area.ID)))
                throw new ArgumentException(string.Format("Area {0} is not a project", areaID));

            return area;
        }

        /// <summary>
        /// Collects every ancestor, security areas included, from the direct parent upward, then
        /// reverses the list so it starts at the topmost. Example: 12 → 7 → 3 → 1 is collected as
        /// [7, 3, 1] and returned as [1, 3, 7]. The area itself is not included. The loop stops at
        /// an empty ParentAreaID or at a parent that cannot be loaded.
        /// </summary>
        public List<Area> GetParentProjects(int areaID)
        {
            List<Area> projects = new List<Area>();

            Area area = GetAreaOrProjectByID(areaID, null);

            if (area == null)
            {
                throw new Exception("Area not found. " + areaID);
            }

            while (area != null && (!string.IsNullOrEmpty(area.ParentAreaID)))
            {
                area = GetAreaOrProjectByID(int.Parse(area.ParentAreaID), null);

                if (area != null)
                {
                    projects.Add(area);
                }
            }
            projects.Reverse();
            return projects;
        }

        /// <summary>
        /// Climbs recursively from a project to the first security area above it, loading each
        /// level in full. Example: project 12 → project 7 → security area 3 returns area 3. An
        /// unknown ID returns null. A project with no positive parent, or whose parent is itself,
        /// throws.
        /// </summary>
        public Area GetSecurityAreaByID(int areaID)
        {
            Area area = GetAreaOrProjectByID(areaID, null);
            if ((area != null) && (!IsSecurityArea(areaID)))
            {
                // try to find the area that owns this project
                int parentID = -1;
                if (int.TryParse(area.ParentAreaID, out parentID) && parentID > 0 && parentID != areaID)
                    return GetSecurityAreaByID(parentID);
                throw new ArgumentException(string.Format("No security area found for {0}", areaID));
            }

            return area;
        }

        /// <summary>
        /// Builds an ID-equals filter and searches with no paging (pageSize -1) and no row count.
        /// The result is null unless exactly one area matches. -1 is rejected up front.
        /// </summary>
        public Area GetAreaOrProjectByID(int areaID, List<string> requestedPropertyNames)
        {
            if (areaID == -1)
                throw new System.ArgumentException("areaID");

            var filter = Expression.Equal(
                (Expression)Expression.Parameter(DtoProperty.ID),
                (Expression)Expression.Constant(areaID));

            AreaCollection areas = SearchForAreas(filter, null, requestedPropertyNames, null, 0, -1, false, false);

            return ((areas.Items.Count == 1) ? areas.Items[0] : null);
        }

        /// <summary>
        /// Counts rows with IsProject=0 for the ID. An unknown ID therefore counts as not a
        /// security area.
        /// </summary>
        private bool IsSecurityArea(int areaID)
        {
            return Convert.ToInt32(
                ExecuteScalar(CommandType.Text, $"SELECT COUNT(ID) FROM AREA WHERE IsProject=0 AND ID={areaID}")) > 0;
        }

        /// <summary>
        /// Annotation properties go to the abstract multi-valued loader. All other properties are
        /// read through the shared single-valued helper against the Area table, after the command
        /// timeout is set to 0.
        /// </summary>
        public PropertyValueCollection GetDistinctPropertyValues(Expression filter,
           PropertyDefinition property,
           SortOrder sortOrder,
           int pageIndex,
           int pageSize,
           bool calculateRowCount)
        {
            DbPropertyDefinitionCollection allProperties = _configurationDao.GetAreaPropertyDefinitions();

            if (property.DataType == DataType.Annotation)
            {
                DbPropertyDefinition propDef = allProperties.GetPropertyDefinition(property.Name);
                return LoadDistinctPropertyValuesForMultiValuedProperty(filter, propDef,
                    pageIndex, pageSize, calculateRowCount, allProperties);
            }
            SetCommandTimeout(0);

            return Util.LoadDistinctPropertyValuesForSingleValuedProperty(this, BusinessObjectCategory.Area, Util.Tables.Area,
            filter, property, false, sortOrder,
            pageIndex, pageSize, calculateRowCount, allProperties);
        }

        /// <summary>
        /// Looks up the area ID from ImportArea by global ID, bound as a parameter. A null scalar,
        /// meaning no row, returns false with -1. When several rows match, the scalar takes the
        /// first.
        /// </summary>
        public bool TryFindAreaIDFromGlobalID(string globalID, out int areaID)
        {
            var dbParams = CreateDbParameters();

            IDbDataParameter param = dbParams.AddWithValue("globalid", globalID);
            string cmdText = "SELECT id " +
                " FROM ImportArea where globalID = " + param.ParameterName;

            var id = ExecuteScalar(CommandType.Text, cmdText, dbParams);
            if (id != null)
            {
                areaID = Convert.ToInt32(id);
                return true;
            }
            else
            {
                areaID = -1;
                return false;
            }
        }

        /// <summary>
        /// Rewrites the global ID of the ImportArea row whose ID equals itemID. Both values are
        /// bound as parameters, and the number of affected rows is not checked.
        /// </summary>
        public void SetGlobalID(string itemID, string newGlobalID)
        {
            var dbparams = CreateDbParameters();

            IDbDataParameter areaid = dbparams.AddWithValue("itemid", itemID);
            IDbDataParameter gid = dbparams.AddWithValue("newgid", newGlobalID);

            string cmdText = string.Format("UPDATE ImportArea SET GlobalID={0} WHERE ID={1}",
                gid.ParameterName,
                areaid.ParameterName);

            this.ExecuteNonQuery(CommandType.Text,
                cmdText,
                dbparams);
        }

        /// <summary>
        /// Creation order matters: validate the parent, insert the row as a project, assign its
        /// profile, then apply the properties through UpdateArea, which also refreshes the
        /// full-text index. If UpdateArea rejects a property, the row and profile already exist,
        /// and this method does not remove them.
        /// </summary>
        public int CreateProjectArea(int importSourceID, string globalID,
            string projectName, int areaTypeID, int parentAreaID, DateTime creationDate,
            int createdByUserID, Collection<Property> areaProps, bool autoDelete)
        {
            if (parentAreaID <= 0)
                throw new Exception("Invalid Area ID");

            DbPropertyDefinitionCollection allProperties = _configurationDao.GetAreaPropertyDefinitions();
            int newArea = CreateAreaCore(importSourceID, globalID, projectName, areaTypeID, parentAreaID, creationDate,
                createdByUserID, allProperties, true);
            _securityDao.SetProfileForProjectArea(newArea);
            UpdateArea(newArea, areaProps, autoDelete);
            return newArea;
        }

        /// <summary>
        /// Sorts the incoming properties before any write. Multi-valued ones go to one batch.
        /// Single-valued ones are accepted only from a fixed list of names. Any other single-valued
        /// name throws, which aborts the whole update before UpdateAreaCore runs. Definitions of
        /// any other type are logged as warnings and skipped. A null collection is treated as
        /// empty, so only the full-text refresh runs.
        /// </summary>
        public void UpdateArea(int areaID, Collection<Property> areaPros, bool autoDelete)
        {
            DbPropertyDefinitionCollection allProperties = _configurationDao.GetAreaPropertyDefinitions();

            Collection<Property> autos = new Collection<Property>();
            Collection<Property> manuals = new Collection<Property>();

            if (areaPros == null) areaPros = new Collection<Property>();

            foreach (Property prop in areaPros)
            {
                DbPropertyDefinition def = allProperties.GetPropertyDefinition(prop.Name);

                if (def.PropertyType == PropertyType.MultiValued)
                {
                    manuals.Add(prop);
                    continue;
                }
                if (def.PropertyType == PropertyType.SingleValued)
                {
                    // Only these single-valued names may be written. Example: a property named
                    // Name goes to the single-valued batch.
                    if (def.Name.Equals(DtoProperty.Name.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.DisplayPath.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.ImportPath.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.AreaProperties.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.ImportID.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.RecordSourceID.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.AreaTypeID.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        autos.Add(prop);
                        continue;
                    }

                    // ExtractArea fills AreaType and RecordSource from the area type row, so
                    // callers must change AreaTypeID instead. These names get their own message.
                    if (def.Name.Equals(SystemProperty.AreaXML.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.AreaType.ToString(), StringComparison.OrdinalIgnoreCase) ||
                        def.Name.Equals(SystemProperty.RecordSource.ToString(), StringComparison.OrdinalIgnoreCase))
                        throw new Exception(string.Format("Cannot update dynamic property: {0}. Please update the ID field instead.", def));
                    // Any other single-valued property, for example a system date, counts as
                    // read-only.
                    throw new Exception(string.Format("Cannot update readonly property: {0}", def));
                }
                // unknown type
                Logger.WriteLog(string.Format("Cannot update property: {0}", def.Name), LogCategory.General, LogPriority.Warning);
            }

            // Each batch is sent only when it has entries.
            if (autos.Count > 0)
                UpdateAreaCore(PropertyType.SingleValued, areaID, autos, allProperties, autoDelete);
            if (manuals.Count > 0)
                UpdateAreaCore(PropertyType.MultiValued, areaID, manuals, allProperties, autoDelete);

            // Runs on every call, even when no property was written.
            UpdatePropertyFTI(areaID.ToString());
        }

        /// <summary>
        /// Forwards to the overridable core. The paging, sort and requested-name arguments pass
        /// through unchanged.
        /// </summary>
        public AreaCollection SearchForAreas(
            Expression filter,
            string fullTextSearchKey,
            List<string> requestedPropertyNames,
            SortDefinition sortDefinition,
            int pageIndex,
            int pageSize,
            bool calculateRowCount,
            bool projectsOnly)
        {
            string ftSearchKey = fullTextSearchKey;
            AreaCollection areas = SearchForAreasCore(filter, ftSearchKey, requestedPropertyNames, sortDefinition,
                pageIndex, pageSize, calculateRowCount);
            return areas;
        }

        /// <summary>
        /// Clamps a negative page index to 0, formats the full-text key, and fetches the page of
        /// IDs with its row count. It then makes sure the four system properties that ExtractArea
        /// always reads are requested, and loads the areas.
        /// </summary>
        protected virtual AreaCollection SearchForAreasCore(Expression filter,
            string searchKey,
            List<string> requestedPropertyNames,
            SortDefinition sortDefinition,
            int pageIndex,
            int pageSize,
            bool calculateRowCount)
        {
            int actualRowCount = 0;
            List<int> areaIds = null;

            // should not happend, DAO was not adjusted.
            if (pageIndex < 0)
                pageIndex = 0;

            string ftSearchKey = Util.FormatFullTextSearchKey(searchKey);
            areaIds = QueryForAreaIDs(filter, ftSearchKey, sortDefinition, pageIndex, pageSize,
                    calculateRowCount, out actualRowCount);

            if (requestedPropertyNames == null)
                requestedPropertyNames = new List<string>();

            // add hard requirements for area objects
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaTypeID);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaXML);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaType);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.RecordSource);

            AreaCollection areas = QAreaCollectionFromAreaIDs(areaIds, requestedPropertyNames, sortDefinition, actualRowCount);

            return areas;
        }

        /// <summary>
        /// Returns one page of area IDs and sets the row count. With no sort items it sorts by ID
        /// ascending, so each page has a defined order. The sort and the filter are validated
        /// against the area definitions before any SQL is built.
        /// </summary>
        private List<int> QueryForAreaIDs(Expression filter,
            string ftSearchKey,
            SortDefinition sortDefinition,
            int pageIndex,
            int pageSize,
            bool calculateRowCount,
            out int actualRowCount)
        {
            var allProperties = _configurationDao.GetAreaPropertyDefinitions();

            string rowCountCommandText;
            if (sortDefinition == null ||
                sortDefinition.SortItems == null ||
                sortDefinition.SortItems.Count <= 0)
            {
                sortDefinition = new SortDefinition();
                sortDefinition.SortItems.Add(new SortItem()
                {
                    PropertyName = DtoProperty.ID.ToString(),
                    Order = SortOrder.Ascending
                });
            }

            Validator.ValidateSortDefinition(allProperties, sortDefinition);

            if (filter != null)
            {
                Validator.ValidateFilter(allProperties, filter);
            }

            List<int> rows = new List<int>();

            var parameters = CreateDbParameters();
            string areaIndexQueryCommand =
                QBuildCommandText(allProperties,
                filter, ftSearchKey, parameters, sortDefinition, pageIndex, pageSize, out rowCountCommandText);

            // A pageSize of 0 skips the ID query, so the call can return only a count.
            if (pageSize != 0)
            {
                try
                {
                    using (IDbCommand cmd = CreateCommand())
                    {
                        cmd.CommandText = areaIndexQueryCommand;
                        cmd.CommandType = CommandType.Text;
                        parameters.AssociateToCommand(cmd);
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                                rows.Add(Util.GetInt32(rdr, 0, -1));
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // The count query reuses the same where clause, joins and parameters as the page
            // query. Without it, the count is pageIndex plus the rows read. Example: pageIndex 2
            // with 10 rows gives 12. This fallback is also used for pageSize -1, even when
            // calculateRowCount is true.
            if (calculateRowCount && pageSize >= 0)
            {
                actualRowCount = Convert.ToInt32(
                    ExecuteScalar(CommandType.Text,
                    rowCountCommandText, parameters));
            }
            else
            {
                int ipageIndex = (pageIndex >= 0) ? pageIndex : 0;
                actualRowCount = ipageIndex + (rows?.Count ?? -1);
            }

            return rows;
        }

        /// <summary>
        /// Builds the paged ID query and, through the out parameter, the matching count query. The
        /// where clause is the filter, or "1=1" when there is no filter, so the appended
        /// profile-list clause and full-text condition always follow a valid condition. Tables
        /// needed by the sort columns and filter properties are joined from Area. AreaIndexRelation
        /// is joined only for full-text searches. The ID property is the key for both queries.
        /// </summary>
        private string QBuildCommandText(DbPropertyDefinitionCollection allProperties, Expression filter,
            string fullTextSearchKey, DbParameterCollection parameters, SortDefinition sortDefinition,
            int pageIndex, int pageSize, out string rowCountCommandText)
        {
            bool hasFts = !string.IsNullOrEmpty(fullTextSearchKey);
            var filteringProperties = Util.GetAllPropertyDefinitionsFromExpression(allProperties, filter).ToList();
            var dotProperty = allProperties.FirstOrDefault(p => p.Name.Equals(DtoProperty.ID.ToString(), StringComparison.OrdinalIgnoreCase));

            List<DbTableDefinition> baseTables = new List<DbTableDefinition>();

            List<DbTableDefinition> joinTables = new List<DbTableDefinition>();
            if (hasFts)
                joinTables.Add(Util.Tables.AreaIndexRelation);

            // CreateOrderByCommand fills this list with the columns the ORDER BY needs. Those
            // columns then decide the tables to join and feed the paging builder.
            List<DbPropertyDefinition> mandatorySortColumns = new List<DbPropertyDefinition>();
            string commandOrderByClause = string.Empty;
            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
            {
                commandOrderByClause = Util.CreateOrderByCommand(sortDefinition, allProperties, mandatorySortColumns);
            }
            var whereClause =
                (filter != null) ?
                Util.CreateWhereCommand(allProperties, filter, parameters) :
                "1=1";

            whereClause += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Area, string.Empty);

            // add the fts condition
            if (hasFts)
                whereClause = $"{whereClause} AND ({Util.CreateFullTextSearchConditionForColumn(parameters, GetPropertyCacheFullTextSearchColumnNameArea(), fullTextSearchKey)})";

            // Base tables stay empty, so only the tables needed by the sort and the filter are
            // joined.
            List<DbTableDefinition> tableCollection = Util.Tables.GetUsedTableCollection(null, mandatorySortColumns, filteringProperties, baseTables);
            string joins = Util.CreateJoin(tableCollection, joinTables, Util.Tables.Area);
            StringBuilder sb = Util.BuildPagingQueryCommand(mandatorySortColumns, dotProperty,
                commandOrderByClause, whereClause, string.Empty, joins, string.Empty, pageIndex, pageSize, false);

            // Gets the same where clause and joins as the page query, so the count covers exactly
            // the rows being paged.
            rowCountCommandText = Util.BuildTotalCountQueryCommand(dotProperty, whereClause, string.Empty, joins, string.Empty, -1);
            return sb.ToString();
        }

        /// <summary>
        /// Turns a list of IDs into Area objects. An empty list returns at once, keeping the given
        /// count. Requested names are deduplicated and resolved case-insensitively, and unknown
        /// names are dropped. Example with hypothetical names: requesting Keywords (Annotation) and
        /// Status (custom column) puts Keywords only in keywordProperties, and Status in
        /// columnProperties and in the names ExtractArea reads.
        /// </summary>
        private AreaCollection QAreaCollectionFromAreaIDs(
            List<int> ids,
            List<string> requestedPropertyNames,
            SortDefinition sortDefinition,
            int actualRowCount)
        {
            if (ids.Count == 0)
                return new AreaCollection() { ActualRowCount = actualRowCount };

            var allProperties = _configurationDao.GetAreaPropertyDefinitions();
            var areaTypes = _configurationDao.GetAllAreaTypes().ConvertToKeyedCollection();

            DbPropertyDefinitionCollection columnProperties = new DbPropertyDefinitionCollection();
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaTypeID);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaXML);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.AreaType);
            requestedPropertyNames.AddIfNotPresent(SystemProperty.RecordSource);

            DbPropertyDefinitionCollection keywordProperties = new DbPropertyDefinitionCollection();

            if (requestedPropertyNames == null)
                requestedPropertyNames = new List<string>();

            // Starts from all DTO properties. The requested non-DTO, non-Annotation ones are added
            // to them, and the list is then turned back into the names passed to ExtractArea.
            var requestedPropertyDefs = allProperties.Where(DbUtil.IsDtoProperty).ToList();
            requestedPropertyNames.Distinct().ToList().ForEach((p) =>
            {
                var def = allProperties.FirstOrDefault(a => a.Name.Equals(p, StringComparison.OrdinalIgnoreCase));
                if (def != null)
                {
                    if (def.DataType == DataType.Annotation)
                    {
                        // keywords would be handled separately
                        keywordProperties.Add(def);
                        return;
                    }
                    else if (!DbUtil.IsDtoProperty(def))
                    {
                        // dto properties are already queries on the base query
                        requestedPropertyDefs.Add(def);
                    }
                    // Every resolved non-Annotation definition, DTO or not, decides the projected
                    // columns.
                    columnProperties.Add(def);
                }
            });
            requestedPropertyNames = requestedPropertyDefs.Select(p => p.Name).ToList();
            // request for area
            AreaCollection areas = new AreaCollection();
            var dbParams = CreateDbParameters();

            // query all the areas base from the area ids                 
            var commandText = QBuildQueryAreasByIdCommandText(allProperties, ids, columnProperties, sortDefinition, dbParams);

            // One query loads all the IDs. Rows come back in the order of the sort definition, or
            // in database order when there is none.
            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.CommandType = CommandType.Text;
                dbParams.AssociateToCommand(cmd);
                using (IDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        areas.Items.Add(ExtractArea(rdr, requestedPropertyNames, allProperties, areaTypes));
                }
            }


            // Keyword values are fetched with one call per area, so a page of N areas costs N
            // extra calls.
            if (keywordProperties.Count > 0)
            {
                foreach (var area in areas.Items)
                {
                    Collection<Property> props = GetMultiValuedAreaProperties(area.ID, keywordProperties);
                    if (props != null)
                    {
                        foreach (var prop in props)
                            area.Properties.Add(prop);
                    }
                }
            }
            // The count comes from the ID query, not from the number of areas loaded here.
            areas.ActualRowCount = actualRowCount;

            return areas;
        }

        /// <summary>
        /// Builds a single SELECT for the given IDs. It projects the requested columns, joins only
        /// the tables those columns need, and applies the same sort as the search. The IDs are
        /// inlined as integers; example: [4, 9] gives "AREA.ID in (4,9)". The only caller returns
        /// early on an empty list, so the IN list always has entries.
        /// </summary>
        private string QBuildQueryAreasByIdCommandText(DbPropertyDefinitionCollection allProperties,
            List<int> areaIds,
            DbPropertyDefinitionCollection columnProperties,
            SortDefinition sortDefinition,
            DbParameterCollection parameters)
        {
            var baseTables = new List<DbTableDefinition>(){ Util.Tables.Area };
            // should match the number and order of properties in columnProperties
            List<DbPropertyDefinition> columnsToProject = new List<DbPropertyDefinition>();

            StringBuilder sb = new StringBuilder();
            List<DbPropertyDefinition> extraSortingProperties = new List<DbPropertyDefinition>();
            List<DbPropertyDefinition> extraTables = new List<DbPropertyDefinition>();

            string commandOrderByClause = String.Empty;
            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
            {
                commandOrderByClause = Util.CreateOrderByCommand(sortDefinition,
                    allProperties, extraSortingProperties);
            }


            string areaQueryFilter = Util.CreateProjectionCommand(columnProperties.Select(p => p.Name).ToList(),
                allProperties, extraTables, columnsToProject, false);


            List<DbTableDefinition> columnProjectionTables = Util.Tables.GetUsedTableCollection(extraTables, null, null, baseTables);
            string columnProjectionJoins = Util.CreateJoin(columnProjectionTables, null, Util.Tables.Area);

            // The IDs are ints, so each string holds only digits and a possible minus sign.
            string[] areaids = areaIds.Select(p => p.ToString()).ToArray();
            string filter = $"AREA.ID in ({string.Join(",", areaids)})";

            sb.AppendFormat("SELECT {0} FROM {1} {2}  WHERE {3} {4}",
                areaQueryFilter,
                Util.Tables.Area.UnderlyingName,
                columnProjectionJoins,
                filter,
                commandOrderByClause);
            return sb.ToString();
        }

        /// <summary>
        /// Maps one row to an Area. Ordinals are looked up by system property for each row. An
        /// empty root folder ID throws. AreaXML, AreaType (the type's Name) and RecordSource (the
        /// type's DisplayName) are always added, and then each requested non-DTO property is read.
        /// The area type ID must be present in areaTypes.
        /// </summary>
        protected virtual Area ExtractArea(IDataReader reader, List<string> propertyNames,
            DbPropertyDefinitionCollection propertyDefinitions,
            DbAreaTypeIDKeyedCollection areaTypes)
        {
            Area area = new Area();

            area.RepositoryName = Util.RepositoryName;
            area.ID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.ID, reader));
            area.Name = Util.GetString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.Name, reader), "");
            area.CreationDate = Util.GetDateTime(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.Created, reader), DateTime.MinValue);
            area.RootFolderID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.RootFolderID, reader));

            // An area without a root folder aborts the whole load rather than returning a partial
            // result.
            if (string.IsNullOrEmpty(area.RootFolderID))
                throw new InvalidOperationException(
                    string.Format("Invalid Area detected. Root Folder ID is null or empty.", area.Name));

            area.ParentAreaID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.AreaParentID, reader));

            string areaTypeId = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, SystemProperty.AreaTypeID, reader));

            DbAreaType areaType = areaTypes[areaTypeId];

            area.IsProject = Util.GetBoolean(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.IsProject, reader));

            // these are required, independent from cached properties being requested
            string areaXml = Util.GetString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, SystemProperty.AreaXML, reader), "");
            area.Properties.Add(new Property() { Name = SystemProperty.AreaXML.ToString(), Value = areaXml });

            area.Properties.Add(new Property() { Name = SystemProperty.AreaType.ToString(), Value = areaType.Name });
            area.Properties.Add(new Property() { Name = SystemProperty.RecordSource.ToString(), Value = areaType.DisplayName });


            // DTO names are skipped because they were already mapped to fields above.
            foreach (string propName in propertyNames)
            {
                DbPropertyDefinition def = propertyDefinitions.GetPropertyDefinition(propName);

                if (DbUtil.IsDtoProperty(def))
                    continue;

                Property property = Util.GetPropertyValue(reader, def);
                area.Properties.Add(property);
            }
            return area;
        }

        /// <summary>
        /// Forwards to the subclass without adding anything.
        /// </summary>
        public DbProjectCopyRelation GetProjectCopyRelation(BusinessObjectCategory category, string masterID, string copyID)
        {
            return GetProjectCopyRelationCore(category, masterID, copyID);
        }

        /// <summary>
        /// Forwards to the subclass without adding anything.
        /// </summary>
        public void CreateOrUpdateProjectCopyRelation(BusinessObjectCategory category, DbProjectCopyRelation relation)
        {
            CreateOrUpdateProjectCopyRelationCore(category, relation);
        }

        /// <summary>
        /// Replaces the stored values of each keyword property in turn, resolving each definition
        /// by name.
        /// </summary>
        protected virtual void InsertMultiValueProperties(string areaID, Collection<Property> mvprops, DbPropertyDefinitionCollection areaPropertyDefinitions, ILogger log)
        {
            // enumerate each property being inserted
            // for each property try to find the property definition

            foreach (var p in mvprops)
            {
                var def = areaPropertyDefinitions.GetPropertyDefinition(p.Name);
                InsertMultiValueProperty(areaID, def, p.Value, log);
            }
        }

        /// <summary>
        /// Deletes first and then inserts the cleaned list. An input that is empty after removing
        /// duplicates and blanks therefore leaves the property with no values. Example: ["a", "a",
        /// ""] stores only "a".
        /// </summary>
        protected virtual void InsertMultiValueProperty(string areaID, DbPropertyDefinition propDef, object values, ILogger log)
        {
            DeleteAllKeyWordValuesCore(areaID, propDef);
            var keywds = Util.RemoveDuplicateAndEmptyKeywordValues(values as System.Collections.IEnumerable, log);
            if (keywds.Count > 0)
                UpdateKeywordValuesCore(areaID, propDef, keywds);
        }

        /// <summary>
        /// Passes only the definitions flagged for the full-text index to the subclass, which
        /// rebuilds the index data for that area.
        /// </summary>
        public void UpdatePropertyFTI(string areaID)
        {
            var properties = _configurationDao
                .GetAreaPropertyDefinitions()
                .Select(p => p)
                .Where(p => p.IncludeInFullTextIndex)
                .ToList();

            UpdatePropertyFTICore(areaID, properties);
        }

        /// <summary>
        /// Joins the managers with commas, and null becomes an empty string. Example: ["x", "y"]
        /// becomes "x,y". StateChanged is always written as NULL from here.
        /// </summary>
        public void UpdateAreaWorkflow(int areaID, string stateText, List<string> managers, string toDoAction, string workflowLog)
        {
            string managersStr = string.Empty;
            if (managers != null)
                managersStr = string.Join(",", managers);
            UpdateAreaWorkflowCore(areaID, stateText, managersStr, toDoAction, null, workflowLog);
        }

        /// <summary>
        /// Writes all four workflow columns in one UPDATE, with every value bound as a parameter. A
        /// null stateChanged is sent as DBNull. Placeholder {0} is the ID in the WHERE clause.
        /// </summary>
        public void UpdateAreaWorkflowCore(int areaId, string stateText, string managers, string toDoAction, DateTime? stateChanged, string workflowLog)
        {
            var dbparams = CreateDbParameters();

            IDbDataParameter aid = dbparams.AddWithValue(Util.Var("aid"), areaId);

            IDbDataParameter state = dbparams.AddWithValue(Util.Var("state"), stateText);
            IDbDataParameter mngs = dbparams.AddWithValue(Util.Var("mngs"), managers);
            IDbDataParameter todo = dbparams.AddWithValue(Util.Var("tda"), toDoAction);

            IDbDataParameter changed = null;
            if (stateChanged != null)
                changed = dbparams.AddWithValue(Util.Var("changed"), stateChanged.Value);
            else
                changed = dbparams.AddWithValue(Util.Var("changed"), DBNull.Value);

            string cmdText = string.Format("UPDATE Area SET StateText={1},Manager={2},ToDoAction={3},StateChanged={4} WHERE ID={0}",
                aid.ParameterName,
                state.ParameterName,
                mngs.ParameterName,
                todo.ParameterName,
                changed.ParameterName);

            ExecuteNonQuery(CommandType.Text, cmdText, dbparams);
        }



        /// <summary>
        /// Refuses to purge a security area. An ID with no row passes this check.
        /// </summary>
        public void PurgeProject(string areaID)
        {
            // prevent deletion of security areas
            if (IsSecurityArea(int.Parse(areaID)))
                throw new Exception("The selected item is not a project");
            PurgeAreaCore(areaID);
        }

        /// <summary>
        /// Deletes everything tied to the area, in order: keyword links, security tables, custom
        /// area tables, the index row, the import row, folders, linked processing lists, and
        /// finally the Area row. The same parameter collection is reused for every statement.
        /// Earlier deletes are not undone here when a later one fails.
        /// </summary>
        protected void PurgeAreaCore(string areaId)
        {
            var dbparams = CreateDbParameters();
            IDbDataParameter id = dbparams.AddWithValue("areaID", areaId);

            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM LnkKeywordArea where AreaID = {id.ParameterName}", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM SecUserAssignment where AreaID = {id.ParameterName}", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM SecDocHierarchy where AreaID = {id.ParameterName}", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM SecDocProperty where AreaID = {id.ParameterName}", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM SecTagHierarchy where AreaID = {id.ParameterName}", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM SecTagProperty where AreaID = {id.ParameterName}", dbparams);

            // first try removing the sub relations
            var customTables = Util.GetAllCustomTables(BusinessObjectCategory.Area);
            foreach (string customTable in customTables)
                ExecuteScalar(CommandType.Text, $"DELETE FROM {customTable} WHERE AreaID = {id.ParameterName}", dbparams);

            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM AreaIndex where AreaID = {id.ParameterName}", dbparams);

            // should be no need to update the kwordArea table
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM ImportArea where ID = {id.ParameterName}", dbparams);
            // Must run before the Folder delete, because it finds the folder IDs through Folder.
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM ImportFolder where ID IN (SELECT ID FROM Folder WHERE AreaID={id.ParameterName})", dbparams);
            ExecuteScalar(CommandType.Text,
                    $"DELETE FROM Folder where AreaID = {id.ParameterName}", dbparams);

            // Linked processing lists are deleted before the Area row, because a list still
            // pointing at the project blocks that delete.
            try
            {
                _processingListDao.GetProcessingListsIdsLinkedToProject(int.Parse(areaId))
                    .ForEach((listId) =>
                    {
                        _processingListDao.DeleteProcessingList(listId);
                    });
                // throws foreign key constraint violation if processing list is using this project
                ExecuteScalar(CommandType.Text,
                   $"DELETE FROM Area where ID = {id.ParameterName}", dbparams);
            }
            catch (Exception ex)
            {
                // this exception should be the foreign key violation
                List<string> referencePath = QueryWithRowMapperDelegate<string>(
                    CommandType.Text, $"SELECT Name FROM PROCESSINGLIST where ProjectID = {id.ParameterName}",
                    ((dataReader, rowNum) => dataReader[0].ToString()), dbparams)?.ToList();

                if (referencePath != null && referencePath.Count() > 0)
                {
                    string projectName = ExecuteScalar<string>(CommandType.Text,
                        $"SELECT Name FROM Area where ID = {id.ParameterName}", dbparams);
                    string errorString = null;
                    if (referencePath.Count() == 1)
                    {
                        errorString = "Project '" + projectName + "' is linked to '" +
                            referencePath[0] + "' package";
                    }
                    else
                    {
                        errorString = "Project '" + projectName + "' is linked to '" +
                           string.Join(", ", referencePath.ToArray()) + "' packages";
                    }
                    WriteError(errorString);
                    throw new Exception(errorString, ex);
                }
                // or let it throw whatever it is that's thrown
                throw ex;
            }
        }


        /// <summary>
        /// Forwards to the core update.
        /// </summary>
        public void SavePropertyValues(int areaID, List<Property> properties, DbPropertyDefinitionCollection allPropertyDefinitions)
        {
            UpdateAreaCustomPropertiesCore(areaID, properties, allPropertyDefinitions);
        }

        /// <summary>
        /// Rejects any system property up front. Only multi-valued definitions are handled:
        /// keywords are replaced, memos are written as CLOBs, and the rest are batched into one
        /// UPDATE per owner table. Properties of any other type are not written.
        /// </summary>
        protected void UpdateAreaCustomPropertiesCore(int areaID, List<Property> properties, DbPropertyDefinitionCollection allPropertyDefinitions)
        {
            if (DbUtil.HasSystemProperty(properties))
                throw new ArgumentException("Cannot update system property. ");

            var dbparams = CreateDbParameters();

            // execute command is very expensive, we'll create aggregate command text
            // and execute at the end
            if (properties.Count > 0)
            {
                Collection<Property> keywordProps = new Collection<Property>();
                List<Property> mvProps = new List<Property>();

                Dictionary<string, List<Property>> updatesByTable = new Dictionary<string, List<Property>>();
                foreach (Property prop in properties)
                {
                    DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(prop.Name);
                    if (propDef.PropertyType == PropertyType.MultiValued)
                    {
                        // process keyword properties separately
                        if (propDef.DataType == DataType.Annotation)
                        {
                            keywordProps.Add(prop);
                        }
                        // Memo properties are processed separately as CLOB
                        else if (propDef.DataType == DataType.Memo)
                        {
                            mvProps.Add(prop);
                        }
                        // hashing the properties into a dictionary for queueing 
                        // command text aggregation
                        else
                        {
                            // Groups the column updates by owner table, so each table gets a
                            // single UPDATE statement.
                            if (!updatesByTable.ContainsKey(propDef.OwnerTable.TableName))
                                updatesByTable.Add(propDef.OwnerTable.TableName, new List<Property>());
                            updatesByTable[propDef.OwnerTable.TableName].Add(prop);
                        }
                    }

                }

                if (updatesByTable.Keys.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    // The parameter index keeps counting across tables, so names stay unique in
                    // the shared collection. Example: two columns in table A get p1 and p2, and
                    // table B starts at p3.
                    int index = 1;
                    foreach (string tableName in updatesByTable.Keys)
                    {
                        List<Property> props = updatesByTable[tableName];
                        if (props.Count > 0)
                        {
                            List<string> psetters = new List<string>();
                            // create list of parameterized value setters
                            foreach (Property prop in props)
                            {
                                DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(prop.Name);
                                                        
                                object formattedValue = Util.FormatParameterValue(propDef, prop.Value, Logger);
                                IDbDataParameter param = dbparams.AddWithValue("p" + index.ToString(), formattedValue);
                                index++;
                                psetters.Add($"{propDef.ShortColumnName}={param.ParameterName}");
                            }

                            string pset = string.Join(",", psetters.ToArray());
                            // The Area table is keyed by its ID column, and other tables by
                            // AreaID. Example: "UPDATE T SET C1=<p1>,C2=<p2> WHERE AreaID=42".
                            string areaColumn = tableName.Equals("Area", StringComparison.OrdinalIgnoreCase) ? DtoProperty.ID.ToString() : "AreaID";
                            sb.AppendFormat("UPDATE {0} SET {1} WHERE {2}={3} ", tableName, pset, areaColumn, areaID.ToString());
                        }
                    }
                    // All statements are concatenated and sent in one call.
                    ExecuteNonQuery(CommandType.Text, sb.ToString(), dbparams);
                }

                // Keyword replacement runs after the column updates. Memo writes run last, one
                // CLOB write per property.
                if (keywordProps.Count > 0)
                {
                    InsertMultiValueProperties(areaID.ToString(), keywordProps, allPropertyDefinitions, Logger);
                }

                if (mvProps.Count > 0)
                {
                    foreach (Property memoProp in mvProps)
                    {
                        DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(memoProp.Name);
                        // A null value is passed as null rather than as the text "null".
                        SetMemoProperty(areaID, propDef, memoProp.Value == null ? null : memoProp.Value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Finds the master project of a copy. It joins the project's documents through their copy
        /// relation to the master documents and returns the area of the first master found.
        /// Example: a document in area 12 copied from a document in area 5 gives 5.
        /// </summary>
        public int GetMasterProjectID(int areaID)
        {
            string masterAreaQueryFormat =
        @"
 SELECT DISTINCT ma.AreaID MasterAreaID 
 FROM DOCUMENT pc 
 INNER JOIN AREADOCUMENTRELATION adr on pc.ID = adr.ProjectCopyID 
 INNER JOIN DOCUMENT ma on adr.MasterID = ma.ID 
 WHERE pc.AreaID = {0} 
";
            string commandText = string.Format(masterAreaQueryFormat, areaID.ToString());
            object val = ExecuteScalar(CommandType.Text, commandText);

            // No row (null) or a NULL area (DBNull) returns -1.
            if (val != null && val != DBNull.Value)
            {
                return Convert.ToInt32(val);
            }

            return -1;
        }
    }
}
