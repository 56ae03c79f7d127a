/*
 * Stores and queries processing lists: rows in the ProcessingList table, their linked documents
 * and object tags in per-category link tables, and their sharing rows in
 * LnkProcessingListSecurity. Derived classes supply the link table names, the failed and comment
 * column names, and the inserts for new lists and manifests. List reads run through
 * CreateProcessingListSelectQuery, which adds any item joins, an access clause and the property
 * filters. QueryProcessingLists then pages the rows in memory and adds sharing flags, and item
 * counts when asked. Link columns are built from the category name plus "ID" or "RevisionID", so
 * every link table must follow that naming.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Security;
using FenveTor.ExplorerServer.Services;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.ProcessingLists
{
    /// <summary>
    /// Abstract base for the processing list store; a concrete subclass must implement
    /// CreateProcessingListCore, UpdateManifest, LnkProcessingListCore, ColumnNameFailed and
    /// ColumnNameComment.
    /// </summary>
    abstract class DbProcessingListDao : RelationalBaseDao, IProcessingListDao
    {
        IUserManagementDao _userManagementDao;

        /// <summary>
        /// Column order here is the ordinal contract for ReadProcessingList, which reads positions
        /// 0 to 15 in exactly this order; inserting or reordering a name shifts every field read
        /// after it.
        /// </summary>
        List<string> SELECT_COLUMNS = new List<string>() {
            "ID", "Name", "Created", "OwnerUserID", "Type", "Status", "Description", "Options",
            "Processed", "ImportSourceID", "JobName", "ManifestName", "ListNotes", "FinalURLs", "ProjectName", "ProjectID"
        };

        protected DbProcessingListDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator,
            IUserManagementDao userManagementDao)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
            _userManagementDao = userManagementDao;
        }

        #region Helper Methods
        /// <summary>
        /// Returns the IDs from the given list that are already linked as documents to the
        /// processing list.
        /// </summary>
        public List<int> CheckDocumentsExistancesByItemID(int processingListID, List<int> ids)
        {
            return CheckItemsExistancesByItemID(BusinessObjectCategory.DOCUMENT, processingListID, ids);
        }

        /// <summary>
        /// Same check as the document version, but against the object tag link table.
        /// </summary>
        public List<int> CheckObjectTagsExistancesByItemID(int processingListID, List<int> ids)
        {
            return CheckItemsExistancesByItemID(BusinessObjectCategory.OBJECTTAG, processingListID, ids);
        }

        /// <summary>
        /// Returns the subset of ids that already have a row in the category's link table for this
        /// list. Each id gets its own parameter, so ids [5, 9] become IN (ITEMID_1, ITEMID_2), both
        /// passed through Util.Var. A null or empty ids list returns an empty list without touching
        /// the database. AddToProcessingListCore relies on this to skip existing links.
        /// </summary>
        protected List<int> CheckItemsExistancesByItemID(BusinessObjectCategory type, int processingListID, List<int> ids)
        {
            if (ids != null && ids.Count > 0)
            {
                DbParameterCollection parameters = CreateDbParameters();

                // Numbering starts at 1 so the first item parameter is built from ITEMID_1; the
                // list parameter is built from LIST, which keeps the names apart.
                int iii = 1;
                StringBuilder sb = new StringBuilder();
                IDbDataParameter pList = parameters.AddWithValue(Util.Var("LIST"), processingListID);

                foreach (int id in ids)
                {
                    var vname = Util.Var(String.Format("ITEMID_{0}", iii++));
                    var p = parameters.AddWithValue(vname, id);
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(p.ParameterName);
                }

                // The table comes from the subclass, and the column prefix is the category name,
                // so DOCUMENT reads the DOCUMENTID column.
                string sql = String.Format("SELECT {0}ID FROM {1} WHERE ProcessingListID={2} AND {0}ID IN ({3})", type.ToString(), LnkProcessingListCore(type), pList.ParameterName, sb.ToString());

                List<int> exists = new List<int>();
                using (IDbCommand command = Util.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    parameters.AssociateToCommand(command);

                    using (IDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                            exists.Add(int.Parse(Util.GetIDAsString(dataReader, 0)));
                    }
                }
                return exists;
            }

            //return empty collection if passed docIDs is null
            return new List<int>();
        }
        #endregion
        #region Write
        /// <summary>
        /// Creates a list in two steps. First the recipient, includeContent and portalOptions are
        /// serialized to one JSON options string, and the subclass inserts the row and returns the
        /// new ID. Then one LnkProcessingListSecurity row is written per shared group and per
        /// shared user. The returned ID is the one from CreateProcessingListCore.
        /// </summary>
        public int CreateList(string listName, int userID, StaticCollectionType listType, StaticCollectionStatus status, string description, DateTime? processed, string recipient,
            int projectId, string projectName, int includeContent, int importSourceID, int portalOptions, List<int> sharedWithUsers, List<int> sharedWithGroups)
        {
            string options = SerializationHelper.JsonSerialize(new ProcessingListOptions() { Recipient = recipient, IncludeContent = includeContent, PortalOptions = portalOptions });

            int listID = CreateProcessingListCore(listName, userID, listType, status, description, processed, options, projectId, projectName, importSourceID);

            #region Save sharing security in the database
            // Null sharing lists are treated as empty so the loops below can run.
            if (sharedWithGroups == null)
                sharedWithGroups = new List<int>();

            if (sharedWithUsers == null)
                sharedWithUsers = new List<int>();

            // The owner is always given a user sharing row. When the caller passed a list, this
            // adds to that same list object.
            if (!sharedWithUsers.Contains(userID))
                sharedWithUsers.Add(userID);

            // Each group gets its own INSERT with a fresh parameter collection; the UserID column
            // is left out of these rows.
            foreach (int groupID in sharedWithGroups)
            {
                DbParameterCollection parameters2 = CreateDbParameters();
                IDbDataParameter pListID2 = parameters2.AddWithValue(Util.Var("ListID"), listID);
                IDbDataParameter pGID2 = parameters2.AddWithValue(Util.Var("pGroupID"), groupID);
                string sql2 = String.Format("INSERT INTO  LnkProcessingListSecurity (ProcessingListID, GroupID) VALUES ( {0}, {1} ) ", pListID2.ParameterName, pGID2.ParameterName);
                this.ExecuteNonQuery(CommandType.Text, sql2, parameters2);
            }

            // User rows leave GroupID out; QuerySharingFlags later tells the two kinds apart by
            // which column is non-NULL.
            foreach (int userid in sharedWithUsers)
            {
                DbParameterCollection parameters2 = CreateDbParameters();
                IDbDataParameter pListID2 = parameters2.AddWithValue(Util.Var("ListID"), listID);
                IDbDataParameter pUserID2 = parameters2.AddWithValue(Util.Var("pUserID"), userid);
                string sql2 = String.Format("INSERT INTO  LnkProcessingListSecurity (ProcessingListID, UserID) VALUES ( {0}, {1} ) ", pListID2.ParameterName, pUserID2.ParameterName);
                this.ExecuteNonQuery(CommandType.Text, sql2, parameters2);
            }
            #endregion

            return listID;
        }

        /// <summary>
        /// Must insert the ProcessingList row with the given values and return its new ID, which
        /// CreateList then uses as the key for the sharing rows.
        /// </summary>
        protected abstract int CreateProcessingListCore(string listName, int userID, StaticCollectionType listType, StaticCollectionStatus status, string description, DateTime? processed, string options, int projectId, string projectName, int importSourceID);

        /// <summary>
        /// Removes a list and everything hanging off it: document links, object tag links, sharing
        /// rows, and last the ProcessingList row itself. Child rows go first so the parent is
        /// deleted only after nothing references it. Each statement builds its own parameter
        /// collection.
        /// </summary>
        public void DeleteProcessingList(int listID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), listID);

            this.ExecuteNonQuery(CommandType.Text, String.Format("DELETE FROM {0} WHERE ProcessingListID={1}", LnkProcessingListCore(BusinessObjectCategory.DOCUMENT), pListID.ParameterName), parameters);

            DbParameterCollection parameters2 = CreateDbParameters();
            IDbDataParameter pListID2 = parameters2.AddWithValue(Util.Var("listid"), listID);
            this.ExecuteNonQuery(CommandType.Text, String.Format("DELETE FROM {0} WHERE ProcessingListID={1}", LnkProcessingListCore(BusinessObjectCategory.OBJECTTAG), pListID2.ParameterName), parameters2);

            DbParameterCollection parameters3 = CreateDbParameters();
            var pListID3 = parameters3.AddWithValue(Util.Var("listid"), listID);
            this.ExecuteNonQuery(CommandType.Text, String.Format("DELETE FROM LnkProcessingListSecurity WHERE ProcessingListID={0}", pListID3), parameters3);

            DbParameterCollection parameters4 = CreateDbParameters();
            IDbDataParameter pListID4 = parameters4.AddWithValue(Util.Var("listid"), listID);

            this.ExecuteNonQuery(CommandType.Text, String.Format("DELETE FROM ProcessingList WHERE ID={0}", pListID4.ParameterName), parameters4);
        }

        /// <summary>
        /// Overwrites the editable columns of one list row, matched by list.ID. Created,
        /// OwnerUserID, ImportSourceID, Manifest and FinalURLs are not touched here. Type and
        /// Status are stored as their enum names, the same form ReadProcessingList parses back.
        /// </summary>
        public void UpdateList(DbProcessingList list)
        {
            DbParameterCollection parameters = CreateDbParameters();

            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), list.ID);
            IDbDataParameter pListName = parameters.AddWithValue(Util.Var("name"), list.Name);
            IDbDataParameter pListType = parameters.AddWithValue(Util.Var("ptype"), list.Type.ToString());
            IDbDataParameter pDescription = parameters.AddWithValue(Util.Var("descrip"), list.Description);
            IDbDataParameter pOptions = parameters.AddWithValue(Util.Var("opt"), list.EncodeJsonOptions());
            IDbDataParameter pStatus = parameters.AddWithValue(Util.Var("state"), list.Status.ToString());
            // JobName has ToString called on it, so it must not be null when this method is
            // called.
            IDbDataParameter pJobName = parameters.AddWithValue(Util.Var("job"), list.JobName.ToString());

            IDbDataParameter pProcessed;
            // A missing Processed date is written as a database NULL, which ReadProcessingList
            // reads back as a null DateTime.
            if (list.Processed.HasValue)
            {
                pProcessed = parameters.AddWithValue(Util.Var("proc"), list.Processed.Value);
            }
            else
            {
                pProcessed = parameters.AddWithValue(Util.Var("proc"), DBNull.Value);
            }

            // An empty note is passed as null instead of an empty string.
            IDbDataParameter pNote = parameters.AddWithValue(Util.Var("prmNote"), String.IsNullOrEmpty(list.Note) ? null : list.Note);

            // Project name
            IDbDataParameter pProjName = parameters.AddWithValue(Util.Var("prjname"), list.ProjectName);

            // Project id
            IDbDataParameter pProjId;
            // A ProjectID of zero or less is stored as NULL; ReadProcessingList then returns it
            // with its default of -1.
            if (list.ProjectID > 0)
            {
                pProjId = parameters.AddWithValue(Util.Var("prjid"), list.ProjectID);
            }
            else
            {
                pProjId = parameters.AddWithValue(Util.Var("prjid"), DBNull.Value);
            }

            // Placeholder {0} is the ID used in WHERE; {1} to {10} follow the SET order, which
            // matches the order the parameters are passed below.
            string sql = String.Format("UPDATE ProcessingList SET Name={1},Description={2},Options={3},Status={4},Processed={5},JobName={6},Type={7}, ListNotes={8}, ProjectName={9}, ProjectID={10} WHERE ID={0}", pListID.ParameterName, pListName.ParameterName, pDescription.ParameterName,
                pOptions.ParameterName, pStatus.ParameterName, pProcessed.ParameterName, pJobName.ParameterName, pListType.ParameterName, pNote.ParameterName, pProjName.ParameterName, pProjId.ParameterName);

            this.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Implemented by the subclass, which stores the manifest file name and its bytes for the
        /// given package row.
        /// </summary>
        public abstract void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent);

        /// <summary>
        /// Returns the Manifest bytes of the list row with this ID. If no row matches, the result
        /// is an empty array. If the row exists but the column is NULL or not a byte array, the
        /// `as` cast returns null instead.
        /// </summary>
        public byte[] GetManifest(int packageID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("PID"), packageID);

            string sql = String.Format("SELECT Manifest FROM ProcessingList WHERE ID={0}", pListID.ParameterName);

            using (IDbCommand command = CreateCommand())
            {
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    if (dataReader.Read())
                        return dataReader[0] as byte[];
                }
            }

            return new byte[] { };
        }

        /// <summary>
        /// Stores the URL list in a single FinalURLs column, encoded by
        /// DbProcessingList.EncodeFinalURLs; ReadProcessingList decodes it with DecodeFinalURLs.
        /// </summary>
        public void UpdateFinalURLs(int packageID, List<string> URLs)
        {
            DbParameterCollection parameters = CreateDbParameters();

            IDbDataParameter pId = parameters.AddWithValue(Util.Var("pId"), packageID);
            IDbDataParameter pUrls = parameters.AddWithValue(Util.Var("pUrls"), DbProcessingList.EncodeFinalURLs(URLs));

            string sql = String.Format("UPDATE ProcessingList SET FinalURLs={1} WHERE ID={0}", pId.ParameterName, pUrls.ParameterName);

            this.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Builds dashboard rows for lists of type Package created on or after fromDate. It runs
        /// two queries that share one parameter collection. The first counts linked documents per
        /// package into a dictionary, and the second reads the package rows and looks each one up
        /// there. ObjectTagCount is always set to 0.
        /// </summary>
        public ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, DateTime fromDate)
        {
            ExportPackageDashboardDataSet ds = new ExportPackageDashboardDataSet();
            ds.RepositoryName = repositoryName;
            ds.StartDate = fromDate;

            string sql;

            DbParameterCollection parameters = CreateDbParameters();
            var pFromDate = parameters.AddWithValue(Util.Var("fromDate"), fromDate);

            //Retrieve Package data
            sql = String.Format("SELECT ID,Status,Created,OwnerUserID,Description,Processed,JobName FROM ProcessingList WHERE Type='Package' AND Created >= {0}", pFromDate.ParameterName);

            #region get count for the docs
            // The inner join with GROUP BY yields one row per package that has at least one
            // document; packages with no documents are absent and later get a count of 0.
            string sqlDoc = String.Format("SELECT COUNT(LNK.DocumentID), L.ID FROM LnkProcessingListDocument LNK"
                + " JOIN ProcessingList L ON L.ID=LNK.ProcessingListID "
                + " WHERE L.Type='Package' AND L.Created >= {0} GROUP BY L.ID", pFromDate.ParameterName);

            Dictionary<int, int> res = new Dictionary<int, int>();
            using (IDbCommand command = CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sqlDoc;
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        int count = Util.GetInt32(dataReader, 0, 0);
                        int id = Util.GetInt32(dataReader, 1, -1);
                        // An ID that reads back as -1 or lower is skipped. Because of the GROUP
                        // BY, each ID arrives once, so Add does not meet a duplicate key.
                        if (id > 0)
                            res.Add(id, count);
                    }
                }
            }

            #endregion  

            // The second command gets the same parameter collection, so both queries use the same
            // fromDate value.
            using (IDbCommand command = CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sql;
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        int ID = Util.GetInt32(dataReader, 0, -1);
                        StaticCollectionStatus status = Util.GetEnumValue(dataReader, 1, StaticCollectionStatus.Pending);
                        DateTime created = Util.GetDateTime(dataReader, 2, DateTime.MinValue);
                        int ownerID = Util.GetInt32(dataReader, 3, -1);
                        string desc = Util.GetString(dataReader, 4, "");
                        DateTime? processed = Util.GetNullableDateTime(dataReader, 5);
                        string job = Util.GetString(dataReader, 6, "");
                        // Packages missing from the count dictionary had no linked documents and
                        // get 0.
                        int docCount = res.ContainsKey(ID) ? res[ID] : 0;
                        ExportPackageDashboardData el = new ExportPackageDashboardData()
                        {
                            Status = status,
                            Created = created,
                            Processed = processed,
                            JobName = job,
                            DocumentCount = docCount,
                            ObjectTagCount = 0
                        };

                        if (el != null)
                            ds.Data.Add(el);
                    }
                }
            }

            return ds;
        }
        #endregion

        #region Items
        /// <summary>
        /// Passes straight through to UpdateProcessingListItemCore, which picks the link table from
        /// the category.
        /// </summary>
        public void UpdateItem(BusinessObjectCategory category, int packageID, int itemID, bool processed, bool failed, string comments, DateTime? lastExported, int revisionID)
        {
            UpdateProcessingListItemCore(category, packageID, itemID, processed, failed, comments, lastExported, revisionID);
        }

        public void UpdateObjectTag(int packageID, string itemID, bool processed, bool failed, string comments)
        {
            //does nothing !!!
            return;
        }

        #endregion

        #region Policy & Security
        /// <summary>
        /// Replaces all sharing rows for a list in one batch sent as a single command. The batch
        /// deletes every existing row, then inserts one row per user and one per group. For list 7
        /// with users [3] and no groups, it is: BEGIN, DELETE ... WHERE ProcessingListID=7;, INSERT
        /// ... (7,3);, END;. Both lists must be non-null because Count is read. Unlike CreateList,
        /// the owner is not added automatically.
        /// </summary>
        public void UpdateListSecurity(int listID, List<int> userIDs, List<int> groupIDs)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("BEGIN ");
            sb.AppendFormat("DELETE FROM LnkProcessingListSecurity WHERE ProcessingListID={0};", listID);
            sb.AppendLine();

            // Values are formatted straight into the text, so each one is the decimal form of an
            // int.
            if (userIDs.Count > 0)
            {
                foreach (int uid in userIDs)
                {
                    sb.AppendFormat("INSERT INTO LnkProcessingListSecurity (ProcessingListID, UserID) VALUES ({0},{1});", listID, uid);
                    sb.AppendLine();
                }
            }

            if (groupIDs.Count > 0)
            {
                foreach (int gid in groupIDs)
                {
                    sb.AppendFormat("INSERT INTO LnkProcessingListSecurity (ProcessingListID, GroupID) VALUES ({0},{1});", listID, gid);
                    sb.AppendLine();
                }
            }
            // The batch is wrapped in BEGIN/END, so all the statements go to the database in one
            // call.
            sb.AppendLine("END;");

            this.ExecuteNonQuery(CommandType.Text, sb.ToString());
        }
        #endregion

        #region Read
        /// <summary>
        /// Maps one row from a SELECT_COLUMNS query to a DbProcessingList by position. Every read
        /// has a default for NULL: -1 for IDs, an empty string for text, DateTime.MinValue for
        /// Created, Package for Type and Pending for Status.
        /// </summary>
        DbProcessingList ReadProcessingList(IDataReader dataReader, int currentUserID)
        {
            DbProcessingList list = new DbProcessingList()
            {
                ID = Util.GetInt32(dataReader, 0, -1),
                Name = Util.GetString(dataReader, 1, ""),
                Created = Util.GetDateTime(dataReader, 2, DateTime.MinValue),
                OwnerID = Util.GetInt32(dataReader, 3, -1),
                Type = Util.GetEnumValue(dataReader, 4, StaticCollectionType.Package),
                Status = Util.GetEnumValue(dataReader, 5, StaticCollectionStatus.Pending),
                Description = Util.GetString(dataReader, 6, "")
            };

            // Options is stored as JSON, and the list decodes it itself; an empty string is passed
            // when the column is NULL.
            list.DecodeJsonOptions(Util.GetString(dataReader, 7, ""));
            list.Processed = Util.GetNullableDateTime(dataReader, 8);
            list.ImportSourceID = Util.GetInt32(dataReader, 9, -1);
            list.JobName = Util.GetString(dataReader, 10, "");
            list.ManifestName = Util.GetString(dataReader, 11, "");
            list.Note = Util.GetString(dataReader, 12, "");
            list.FinalURLs = DbProcessingList.DecodeFinalURLs(Util.GetString(dataReader, 13, ""));
            list.ProjectName = Util.GetString(dataReader, 14, "");
            list.ProjectID = Util.GetInt32(dataReader, 15, -1);

            return list;
        }

        /// <summary>
        /// Runs a built list query and pages the rows in memory. Every row is counted in
        /// actualCount, but a row is only read while actualCount is at least pageIndex and fewer
        /// than pageSize items are kept. So pageIndex works as a number of rows to skip: with
        /// pageIndex 10, pageSize 5 and 30 rows, rows 10 to 14 come back and actualCount is 30.
        /// </summary>
        List<DbProcessingList> QueryProcessingLists(
            StringBuilder sql,
            DbParameterCollection parameters,
            int pageIndex,
            int pageSize,
            out int actualCount,
            int currentUserID,
            bool loadCounters = false)
        {
            List<DbProcessingList> itemList = new List<DbProcessingList>();
            // A negative pageIndex becomes 0, and a negative pageSize means no limit. A pageSize
            // of 0 returns no items but still counts every row.
            pageIndex = pageIndex >= 0 ? pageIndex : 0;
            pageSize = pageSize >= 0 ? pageSize : Int32.MaxValue;

            actualCount = 0;

            using (IDbCommand command = this.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sql.ToString();
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        //if inside the right "page" and if the "page size" has not been reached yet, then add the item
                        if (actualCount >= pageIndex && itemList.Count < pageSize)
                        {
                            DbProcessingList list = ReadProcessingList(dataReader, currentUserID);
                            if (list != null)
                                itemList.Add(list);
                        }
                        actualCount++;
                    }
                    // The reader is closed before the counter and sharing queries below run their
                    // own commands.
                    dataReader.Close();
                }
            }

            if (itemList != null && itemList.Count > 0)
            {
                // Counters cost two extra grouped queries, so they run only when asked for and
                // when at least one list was returned.
                if (loadCounters)
                    QueryCounters(itemList);
            }

            // Sharing flags are always filled in; QuerySharingFlags returns at once when the list
            // is empty.
            QuerySharingFlags(itemList);

            return itemList;
        }

        /// <summary>
        /// Returns the distinct values of one list property among the lists the user can see, paged
        /// the same way as QueryProcessingLists. Null, DBNull and empty values are skipped and not
        /// counted, so actualCount is the number of non-empty distinct values. ID is rejected with
        /// NotSupportedException.
        /// </summary>
        List<object> GetProcessingListDistinctValuesCore(
            List<int> currentUsersGroupIDs,
            int currentUserID,
            StaticCollectionProperty property,
            string containsFilter,
            int containingDocID,
            int containingTagID,
            List<StaticCollectionFilter> filters,
            int pageIndex,
            int pageSize,
            out int actualCount)
        {
            List<object> valueList = new List<object>();
            actualCount = 0;

            // A negative pageSize means no limit; pageIndex is used exactly as passed.
            if (pageSize < 0)
                pageSize = Int32.MaxValue;

            if (property == StaticCollectionProperty.ID)
                throw new NotSupportedException();

            DbParameterCollection parameters = CreateDbParameters();
            // The -1 idFilter means no single-ID condition; the column name is the property's enum
            // name.
            StringBuilder sql = CreateProcessingListSelectQuery(true, new List<string>() { GetPropertyColumnName(property) }, currentUserID, currentUsersGroupIDs, containsFilter, filters,
                -1, containingDocID, containingTagID, parameters);

            using (IDbCommand command = CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sql.ToString();
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        object val = dataReader.GetValue(0);
                        // A value only counts toward paging once it has passed this null and empty
                        // check.
                        if (val != DBNull.Value && val != null && ((string)val) != String.Empty)
                        {
                            //if inside the right "page" and if the "page size" has not been reached yet, then add the item
                            if (actualCount >= pageIndex && valueList.Count < pageSize)
                                valueList.Add(val);
                            actualCount++;
                        }
                    }
                }
            }

            return valueList;
        }

        /// <summary>
        /// Builds the full-column query with access checks and filters, adds ORDER BY on the
        /// property's column name in the chosen direction, and hands it to QueryProcessingLists for
        /// paging and extra data.
        /// </summary>
        List<DbProcessingList> GetProcessingListsCore(
            List<int> currentUsersGroupIDs,
            int currentUserID,
            int idFilter,
            int containingDocID,
            int containingTagID,
            string containsFilter,
            List<StaticCollectionFilter> filters,
            StaticCollectionProperty orderBy,
            bool orderDesc,
            bool loadCounters,
            int pageIndex,
            int pageSize,
            out int actualCount)
        {
            //create list to be returned
            DbParameterCollection parameters = CreateDbParameters();
            StringBuilder sql = CreateProcessingListSelectQuery(false, this.SELECT_COLUMNS, currentUserID, currentUsersGroupIDs, containsFilter, filters,
                idFilter, containingDocID, containingTagID, parameters);

            //add order by
            sql.AppendFormat(" ORDER BY {0} {1}", String.IsNullOrEmpty(GetPropertyColumnName(orderBy)) ? "Name" : GetPropertyColumnName(orderBy), orderDesc ? "DESC" : "ASC");

            //return list
            return QueryProcessingLists(sql, parameters, pageIndex, pageSize, out actualCount, currentUserID, loadCounters);
        }

        /// <summary>
        /// Returns the IDs of every ProcessingList row whose ProjectID equals areaId. No access
        /// filter is applied.
        /// </summary>
        public List<int> GetProcessingListsIdsLinkedToProject(int areaId)
        {
            List<int> toReturn = new List<int>();
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pID = parameters.AddWithValue(Util.Var("areaId"), areaId);

            using (IDbCommand command = CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT ID from ProcessingList WHERE ProjectID = " + pID.ParameterName;
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        toReturn.Add(dataReader.GetInt32(0));
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Column names are simply the enum member names, so every StaticCollectionProperty used
        /// for sorting or filtering must match a ProcessingList column of the same name.
        /// </summary>
        static string GetPropertyColumnName(StaticCollectionProperty property)
        {
            return property.ToString();
        }

        /// <summary>
        /// Adds the free-text filter and the structured filters as AND conditions on the query
        /// built so far. The text is wrapped in % signs, so "abc" matches any Name or Description
        /// containing it, with one parameter used for both columns.
        /// </summary>
        void AppendPropertyFilters(StringBuilder sql, string containsFilter, List<StaticCollectionFilter> filters, DbParameterCollection parameters)
        {
            //containsFilter
            if (!String.IsNullOrEmpty(containsFilter))
            {
                string pSearchTerm = parameters.AddWithValue(Util.Var("listid"), String.Format("%{0}%", containsFilter)).ParameterName;
                sql.AppendFormat(" AND ( Name LIKE {0} OR Description LIKE {0})", pSearchTerm);
            }

            if (filters != null)
            {
                // One counter is shared across all filters and, through ref, their children, so
                // parameter names stay unique: filter1, filter2, and so on.
                int fltX = 0;
                foreach (StaticCollectionFilter filter in filters)
                {
                    AppendFilter(filter, sql, parameters, true, ref fltX);
                }
            }
        }

        /// <summary>
        /// Appends one filter and then its child group. andOr picks whether the filter joins with
        /// AND (top level) or OR (inside a group). A filter with a null Value adds no condition of
        /// its own, but its children still run. Children are written as AND ( 1=0 OR c1 OR c2 );
        /// the 1=0 seed lets every child start with OR. If no child adds anything, the group is
        /// just 1=0 and matches no row.
        /// </summary>
        void AppendFilter(StaticCollectionFilter filter, StringBuilder sql, DbParameterCollection parameters, bool andOr, ref int fltX)
        {
            fltX++;

            string parameterName = String.Format("filter{0}", fltX);
            if (filter.Value != null)
            {
                if (filter.Property == StaticCollectionProperty.ID)
                    throw new NotSupportedException();

                if (filter.Property == StaticCollectionProperty.Type)
                {
                    // A Type filter whose value is List, in any letter case, is dropped, and its
                    // children with it, because this returns before the child group.
                    if (StaticCollectionType.List.ToString().Equals(filter.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                        return;
                }

                string sqlColumnName = GetPropertyColumnName(filter.Property);

                // Like values are wrapped in % for a contains match; every other operator sends
                // the value's ToString.
                string pFilter = filter.Operator == StaticCollectionFilterOperatorKind.Like ?
                    parameters.AddWithValue(Util.Var(parameterName), String.Format("%{0}%", filter.Value)).ParameterName
                    : parameters.AddWithValue(Util.Var(parameterName), filter.Value.ToString()).ParameterName;

                sql.AppendFormat(" {0} ", andOr ? "AND" : "OR");
                switch (filter.Operator)
                {
                    case StaticCollectionFilterOperatorKind.Equals: sql.AppendFormat(" {0}={1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.GreaterThan: sql.AppendFormat(" {0}>{1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.GreaterThanOrEqualTo: sql.AppendFormat(" {0}>={1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.LessThan: sql.AppendFormat(" {0}<{1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.LessThanOrEqualTo: sql.AppendFormat(" {0}<={1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.Like: sql.AppendFormat(" {0} like {1}", sqlColumnName, pFilter); break;
                    case StaticCollectionFilterOperatorKind.NotEquals: sql.AppendFormat(" {0}!={1}", sqlColumnName, pFilter); break;
                    // An operator with no mapping throws; its parameter has already been added by
                    // then.
                    default: throw new NotSupportedException(filter.Operator.ToString());
                }
            }

            if (filter.ChildFilterWithOr != null && filter.ChildFilterWithOr.Count > 0)
            {
                sql.AppendFormat(" {0} ( 1=0 ", (andOr) ? "AND" : "OR");
                foreach (StaticCollectionFilter filterChild in filter.ChildFilterWithOr)
                    AppendFilter(filterChild, sql, parameters, false, ref fltX);
                sql.Append(" )");
            }
        }

        #region Interface methods (readers)
        /// <summary>
        /// Fetches one visible list by ID, with counters. A pageSize of 1 keeps at most one item,
        /// so the result is null only when no visible list has that ID.
        /// </summary>
        public DbProcessingList GetProcessingListByID(int processingListID, int userID, List<int> groupIDs)
        {
            int actualCount = 0;
            List<DbProcessingList> results = GetProcessingListsCore(groupIDs, userID, processingListID, -1, -1, null, null, StaticCollectionProperty.ID,
                true, true, 0, 1, out actualCount);
            if (results.Count == 1)
                return results[0];

            return null;
        }

        /// <summary>
        /// Looks up a visible list by exact name and type. When several match, the highest ID wins
        /// because the sort is by ID descending and only one row is kept. A Type of List is dropped
        /// by AppendFilter, so then a list of any type can match. A blank name throws
        /// ArgumentException.
        /// </summary>
        public DbProcessingList GetProcessingListByName(string name, int currentUserID, List<int> currentUsersGroupIDs, StaticCollectionType typeFilter)
        {
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException();
            }
            int actualCount = 0;

            List<StaticCollectionFilter> filters = new List<StaticCollectionFilter>();
            filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Name, name, StaticCollectionFilterOperatorKind.Equals));
            filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Type, typeFilter, StaticCollectionFilterOperatorKind.Equals));

            List<DbProcessingList> results = GetProcessingListsCore(currentUsersGroupIDs, currentUserID, -1, -1, -1, null,
                filters, StaticCollectionProperty.ID, true, true, 0, 1, out actualCount);
            if (results.Count == 1)
                return results[0];
            return null;
        }

        /// <summary>
        /// Public entry for list queries; the -1 idFilter means no single-ID restriction.
        /// </summary>
        public List<DbProcessingList> GetProcessingLists(
            List<int> currentUsersGroupIDs,
            int currentUserID,
            string containsFilter,
            int containingDocID,
            int containingTagID,
            List<StaticCollectionFilter> filters,
            StaticCollectionProperty orderBy,
            bool orderDesc,
            int pageIndex,
            int pageSize,
            out int actualCount,
            bool loadCounters = false)
        {
            return GetProcessingListsCore(currentUsersGroupIDs, currentUserID, -1, containingDocID, containingTagID, containsFilter, filters, orderBy, orderDesc, loadCounters,
                pageIndex, pageSize, out actualCount);
        }

        /// <summary>
        /// Public entry that forwards to GetProcessingListDistinctValuesCore, which takes filters
        /// before the containing IDs in its argument order.
        /// </summary>
        public List<object> GetProcessingListDistinctValues(
            List<int> currentUsersGroupIDs,
            int currentUserID,
            StaticCollectionProperty property,
            string containsFilter,
            List<StaticCollectionFilter> filters,
            int containingDocID,
            int containingTagID,
            int pageIndex,
            int pageSize,
            out int actualCount)
        {
            return GetProcessingListDistinctValuesCore(currentUsersGroupIDs, currentUserID, property, containsFilter, containingDocID, containingTagID, filters,
                pageIndex, pageSize, out actualCount);
        }
        #endregion
        #endregion

        #region Processing list contents
        /// <summary>
        /// options is a ';'-separated list of issue reasons, matched to documentIDs by position.
        /// </summary>
        public void AddDocumentsToProcessingList(int processinglistID, List<int> documentIDs, string options = "")
        {
            AddToProcessingList(BusinessObjectCategory.DOCUMENT, processinglistID, documentIDs, options);
        }

        public void AddObjectTagsToProcessingList(int processinglistID, List<int> objecttagIDs, string options = "")
        {
            AddToProcessingList(BusinessObjectCategory.OBJECTTAG, processinglistID, objecttagIDs, options);
        }

        public void RemoveDocumentsFromProcessingList(int processingListID, List<int> documentIDs)
        {
            RemoveFromProcessingList(BusinessObjectCategory.DOCUMENT, processingListID, documentIDs);
        }

        public void RemoveObjectTagsFromProcessingList(int processingListID, List<int> objecttagIDs)
        {
            RemoveFromProcessingList(BusinessObjectCategory.OBJECTTAG, processingListID, objecttagIDs);
        }

        /// <summary>
        /// Forwards to AddToProcessingListCore.
        /// </summary>
        void AddToProcessingList(BusinessObjectCategory type, int processinglistID, List<int> ids, string options)
        {
            AddToProcessingListCore(type, processinglistID, ids, options);
        }

        /// <summary>
        /// Links items to a list, skipping ids already linked (found by one lookup before any
        /// insert). options is split on ';', and the segment at the same position as the id becomes
        /// its IssueReason. The position counts every id, skipped ones too, so they stay aligned.
        /// For ids [4,8,9], options "a;b" and 8 already linked, 4 gets "a" and 9 gets "" because
        /// index 2 has no segment.
        /// </summary>
        protected void AddToProcessingListCore(BusinessObjectCategory type, int processinglistID, List<int> ids, string options)
        {
            List<int> items2notadd = CheckItemsExistancesByItemID(type, processinglistID, ids);

            // A null options string leaves optslist null, so every reason becomes an empty string.
            string[] optslist = options?.Split(';');
            int optionIndex = 0;

            foreach (int id in ids)
            {
                if (!items2notadd.Contains(id))
                {
                    string reason = optslist != null && optslist.Length > optionIndex ? optslist[optionIndex] : "";
                    string optionsJson = SerializationHelper.JsonSerialize(new ProcessingListEntityOptions { IssueReason = reason });

                    DbParameterCollection parameters = CreateDbParameters();

                    IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), processinglistID);
                    IDbDataParameter pItemID = parameters.AddWithValue(Util.Var("docid"), id);
                    IDbDataParameter pOption = parameters.AddWithValue(Util.Var("options"), optionsJson);
                    IDbDataParameter pAdded = parameters.AddWithValue(Util.Var("added"), DateTime.UtcNow);


                    // New links start with RevisionID -1, Processed 0 and the failed column 0;
                    // Added is the current UTC time.
                    string sql = String.Format("INSERT INTO {1} (ProcessingListID,{0}ID,{0}RevisionID,Options,Processed,{5},Added) VALUES ({2},{3},-1,{4},0,0,{6})",
                        type.ToString(), LnkProcessingListCore(type), pListID.ParameterName, pItemID.ParameterName, pOption.ParameterName, ColumnNameFailed, pAdded.ParameterName);

                    // ExecuteScalar runs the insert; its return value is not used.
                    this.ExecuteScalar(CommandType.Text, sql, parameters);
                }
                optionIndex++;
            }
        }

        /// <summary>
        /// Returns the link table name for a category; every item query here, and the joins in
        /// CreateProcessingListSelectQuery, use it.
        /// </summary>
        protected abstract string LnkProcessingListCore(BusinessObjectCategory type);

        /// <summary>
        /// Updates one item's link row, matched by list ID and item ID. It sets the processed flag,
        /// the failed and comment columns named by the subclass, LastExported (NULL when none is
        /// given) and the revision ID. Options=Options leaves the stored options as they were. If
        /// no link row matches, nothing changes.
        /// </summary>
        protected void UpdateProcessingListItemCore(BusinessObjectCategory type, int processinglistID, int itemID, bool processed, bool failed, string comments, DateTime? lastExported, int revisionID)
        {
            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), processinglistID);
            IDbDataParameter pItemID = parameters.AddWithValue(Util.Var("docid"), itemID);
            IDbDataParameter pProcessed = parameters.AddWithValue(Util.Var("porc"), processed);
            IDbDataParameter pFailed = parameters.AddWithValue(Util.Var("prmFailed"), failed);
            IDbDataParameter pComment = parameters.AddWithValue(Util.Var("prmCmnt"), comments);

            IDbDataParameter pExported;
            if (lastExported != null)
                pExported = parameters.AddWithValue(Util.Var("exported"), lastExported);
            else
                pExported = parameters.AddWithValue(Util.Var("exported"), System.DBNull.Value);

            IDbDataParameter pRevisionID = parameters.AddWithValue(Util.Var("revisionID"), revisionID);

            string sql = String.Format("UPDATE {1} SET Processed={6},{2}={7},{3}={8},LastExported={9},{0}RevisionID={10},Options=Options WHERE ProcessingListID={4} AND {0}ID={5}",
                type.ToString(), LnkProcessingListCore(type), ColumnNameFailed, ColumnNameComment, pListID.ParameterName, pItemID.ParameterName, pProcessed.ParameterName,
                pFailed.ParameterName, pComment.ParameterName, pExported.ParameterName, pRevisionID.ParameterName);

            this.ExecuteScalar(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Name of the link-table column that holds the failed flag; it differs per subclass and is
        /// used in inserts, updates and entry reads.
        /// </summary>
        protected abstract string ColumnNameFailed { get; }
        /// <summary>
        /// Name of the link-table column that holds the item comment.
        /// </summary>
        protected abstract string ColumnNameComment { get; }

        public List<int> GetAllDocumentIDsFromProcessingList(int processingListID)
        {
            return GetAllItemIDsFromProcessingList(BusinessObjectCategory.DOCUMENT, processingListID);
        }

        public List<int> GetAllObjectTagIDsFromProcessingList(int processingListID)
        {
            return GetAllItemIDsFromProcessingList(BusinessObjectCategory.OBJECTTAG, processingListID);
        }

        /// <summary>
        /// Returns every item ID linked to a list in the category's link table. IDs below 0,
        /// including NULL read as -1, are left out.
        /// </summary>
        private List<int> GetAllItemIDsFromProcessingList(BusinessObjectCategory type, int processingListID)
        {
            List<int> items = new List<int>();

            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), processingListID);

            using (IDbCommand command = Util.CreateCommand())
            {
                command.CommandText = String.Format("SELECT {0}ID FROM {1} WHERE ProcessingListID={2}", type.ToString(), LnkProcessingListCore(type), pListID.ParameterName);
                command.CommandType = CommandType.Text;
                parameters.AssociateToCommand(command);

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        int itemID = Util.GetInt32(dataReader, 0, -1);
                        if (itemID >= 0)
                            items.Add(itemID);
                    }
                }
            }

            return items;
        }

        #region Encode and Decode
        /// <summary>
        /// Serializes entry options to the JSON stored in the link table's Options column.
        /// </summary>
        public string EncodeJsonEntryOptions(ProcessingListEntityOptions Options)
        {
            return SerializationHelper.JsonSerialize(Options);
        }

        /// <summary>
        /// Decodes an entry's Options JSON. Blank input, or JSON that deserializes to null, falls
        /// back to ProcessingListEntityOptions.Default. The result is always passed to the
        /// ProcessingListEntityOptions constructor, so a new instance is returned.
        /// </summary>
        public ProcessingListEntityOptions DecodeJsonEntryOptions(string json)
        {
            ProcessingListEntityOptions options = ProcessingListEntityOptions.Default;
            if (!String.IsNullOrWhiteSpace(json))
            {
                var opts = SerializationHelper.JsonDeserialize<ProcessingListEntityOptions>(json);
                if (opts != null)
                    options = opts;
            }

            return new ProcessingListEntityOptions(options);
        }
        #endregion

        #region Entry queries
        /// <summary>
        /// Returns link rows for one list and category as entries. It returns an empty list unless
        /// the current context has global Read (for documents) or global Modify (for object tags).
        /// A non-empty ids list limits the result to those items.
        /// </summary>
        public List<StaticCollectionEntry> GetProcessingListEntries(int processingListID, BusinessObjectCategory category, List<int> ids)
        {
            List<StaticCollectionEntry> europa = new List<StaticCollectionEntry>();

            ////global permissions
            if ((category == BusinessObjectCategory.DOCUMENT && ExplorerContext.Current.HasGlobalPermission(ItemPermission.Read)) ||
                (category == BusinessObjectCategory.OBJECTTAG && ExplorerContext.Current.HasGlobalPermission(ItemPermission.Modify)))
            {
                DbParameterCollection parameters = CreateDbParameters();
                IDbDataParameter pListId = parameters.AddWithValue(Util.Var("listid"), processingListID);

                using (IDbCommand command = Util.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendFormat("SELECT {0}ID, {0}RevisionID, Options, Processed, {1}, {2}, Added, LastExported FROM {3} WHERE (ProcessingListID={4})",
                        category.ToString(), ColumnNameFailed, ColumnNameComment, LnkProcessingListCore(category), pListId.ParameterName);

                    #region optional list of ids
                    if (ids != null && ids.Count > 0)
                    {
                        string[] idsx = ids.Select(p => p.ToString()).ToArray();
                        // The ids are written into the text as their decimal forms, for example IN
                        // (4,8,9).
                        sql.AppendFormat(" AND ({0}ID IN ({1}))", category.ToString(), String.Join(",", idsx));
                    }
                    #endregion

                    command.CommandText = sql.ToString();
                    command.CommandType = CommandType.Text;
                    parameters.AssociateToCommand(command);

                    // Column positions follow the SELECT: item ID, revision, options, processed,
                    // failed, comment, added, last exported.
                    using (IDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            StaticCollectionEntry pochi = new StaticCollectionEntry()
                            {
                                Category = category,
                                ItemID = Util.GetInt32(dataReader, 0, -1),
                                RevisionID = Util.GetInt32(dataReader, 1, -1),
                                Options = DecodeJsonEntryOptions(Util.GetString(dataReader, 2, "")),
                                Processed = Util.GetBoolean(dataReader, 3, false),
                                Failed = Util.GetBoolean(dataReader, 4, false),
                                Comment = Util.GetString(dataReader, 5, ""),
                                Added = Util.GetDateTime(dataReader, 6, DateTime.MinValue),
                                LastExported = Util.GetNullableDateTime(dataReader, 7)
                            };
                            europa.Add(pochi);
                        }
                    }
                }
            }

            return europa;
        }
        #endregion

        /// <summary>
        /// Deletes the given item links from a list; null or empty itemIDs returns without a query.
        /// The IDs are joined as literal ints into the IN list.
        /// </summary>
        void RemoveFromProcessingList(BusinessObjectCategory type, int processinglistID, List<int> itemIDs)
        {
            if (itemIDs == null || itemIDs.Count == 0)
                return;

            DbParameterCollection parameters = CreateDbParameters();
            IDbDataParameter pListID = parameters.AddWithValue(Util.Var("listid"), processinglistID);
            string ids = String.Join(",", itemIDs.ToArray());

            string sql = String.Format("DELETE FROM {1} WHERE ProcessingListID={2} AND {0}ID IN ({3})", type.ToString(), LnkProcessingListCore(type), pListID.ParameterName, ids);

            this.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        #region Helper methods

        /// <summary>
        /// Fills SharedWithUserIDs and SharedWithGroupIDs for the given lists with one query over
        /// LnkProcessingListSecurity. Each row is matched to its list by ID, and then the UserID or
        /// GroupID value, whichever is non-NULL, is added to the matching collection.
        /// </summary>
        void QuerySharingFlags(List<DbProcessingList> lists)
        {
            if (lists != null && lists.Count > 0)
            {
                int[] ids = lists.Select(p => p.ID).ToArray();
                string sql = String.Format("SELECT ProcessingListID,UserID,GroupID FROM LnkProcessingListSecurity WHERE ProcessingListID IN ({0})", String.Join(",", ids));

                using (IDbCommand command = this.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;

                    using (IDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            int listID = dataReader.GetInt32(0);
                            // A linear search per row; there is no dictionary by ID, so cost grows
                            // with rows times lists.
                            DbProcessingList item = lists.FirstOrDefault(p => p.ID == listID);
                            if (item != null)
                            {
                                if (!dataReader.IsDBNull(1))
                                {
                                    item.SharedWithUserIDs.Add(dataReader.GetInt32(1));
                                }

                                if (!dataReader.IsDBNull(2))
                                {
                                    item.SharedWithGroupIDs.Add(dataReader.GetInt32(2));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets DocumentCount and ObjectTagCount with one grouped count query per category over all
        /// the given lists. A list with no links in a category has no row in that query, so its
        /// count there is not touched.
        /// </summary>
        void QueryCounters(List<DbProcessingList> lists)
        {
            if (lists != null && lists.Count > 0)
            {

                string ids = String.Join(",", lists.Select(p => p.ID).ToArray());

                QueryCountersCore(lists, ids, BusinessObjectCategory.DOCUMENT);

                QueryCountersCore(lists, ids, BusinessObjectCategory.OBJECTTAG);
            }
        }

        /// <summary>
        /// The ID list arrives pre-joined as text, and mode picks both the link table and the count
        /// field to set.
        /// </summary>
        void QueryCountersCore(List<DbProcessingList> lists, string ids, BusinessObjectCategory mode)
        {
            string sql = String.Format(
                "SELECT ProcessingListID,COUNT(ProcessingListID) FROM {0} WHERE ProcessingListID IN ({1}) GROUP BY PROCESSINGLISTID",
                LnkProcessingListCore(mode), ids);

            using (IDbCommand command = this.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sql;

                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        int listID = dataReader.GetInt32(0);
                        DbProcessingList item = lists.FirstOrDefault(p => p.ID == listID);
                        if (item != null)
                        {
                            if (mode == BusinessObjectCategory.DOCUMENT)
                            {
                                item.DocumentCount = dataReader.GetInt32(1);
                            }
                            if (mode == BusinessObjectCategory.OBJECTTAG)
                            {
                                item.ObjectTagCount = dataReader.GetInt32(1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the SELECT for list reads and distinct-value reads. It chooses the columns, adds
        /// inner joins that keep only lists containing containingDocID or containingTagID, then
        /// adds the access clause, the optional ID condition and the property filters. The returned
        /// builder has no ORDER BY, so callers can append one.
        /// </summary>
        StringBuilder CreateProcessingListSelectQuery(bool useDistinct, List<string> columnNames, int currentUserID, List<int> currentUsersGroupIDs,
            string containsFilter, List<StaticCollectionFilter> filters, int idFilter, int containingDocID, int containingTagID, DbParameterCollection parameters)
        {
            StringBuilder sql = new StringBuilder();

            // With no columns given, Name is selected; DISTINCT mode uses only the first column.
            if (columnNames == null || columnNames.Count == 0)
                columnNames = new List<string> { "Name" };

            if (useDistinct)
                sql.AppendFormat("SELECT DISTINCT(PL.{0}) FROM ProcessingList PL ", columnNames[0]);
            else
                sql.AppendFormat("SELECT {0} FROM ProcessingList PL ", String.Join(",", columnNames.Select(p => "PL." + p).ToArray()));

            if (containingDocID > 0)
            {
                sql.AppendFormat(" JOIN {0} DOC ON DOC.ProcessingListID=PL.ID AND DOC.DocumentID={1} ", LnkProcessingListCore(BusinessObjectCategory.DOCUMENT),
                    parameters.AddWithValue(Util.Var("docid"), containingDocID).ParameterName);
            }

            if (containingTagID > 0)
            {
                sql.AppendFormat(" JOIN {0} TAG ON  TAG.ProcessingListID=PL.ID AND TAG.ObjectTagID={1} ", LnkProcessingListCore(BusinessObjectCategory.OBJECTTAG),
                    parameters.AddWithValue(Util.Var("tagid"), containingTagID).ParameterName);
            }

            // A leading Type filter with the value BOTH, in any case, means no type restriction,
            // so it is removed; if it was the only filter, filters becomes null.
            if (filters != null && filters.Count > 0 && filters[0].Property == StaticCollectionProperty.Type && filters[0].Value != null && filters[0].Value.ToString().ToUpper() == "BOTH")
            {
                filters = filters.Count > 1 ? filters.Skip(1).ToList() : null;
            }

            // For a member of Application Administrators or Repository Configurators with no
            // remaining filters, the query returns with no access clause, only the optional ID
            // condition.
            foreach (EnterpriseUserGroup esGroup in Context.ESGroups)
            {
                if (esGroup.ToString().ToUpper() == "APPLICATION ADMINISTRATORS" || esGroup.ToString().ToUpper() == "REPOSITORY CONFIGURATORS")
                {
                    if (filters == null)
                    {
                        sql = idFilter > 0 ? sql.AppendFormat(" WHERE PL.ID={0} ", parameters.AddWithValue(Util.Var("listid"), idFilter).ParameterName) : sql;

                        return sql;
                    }
                }
            }

            //get access to non-public lists
            string whereClause = " 1=0 ";
            // A positive user ID limits results to lists the user owns or that are shared with the
            // user or one of the user's groups. Any other value selects all lists (1=1).
            if (currentUserID > 0)
            {
                string pUserID = parameters.AddWithValue(Util.Var("userid"), currentUserID).ParameterName;

                if (currentUsersGroupIDs == null)
                    currentUsersGroupIDs = new List<int>();
                // An empty group list gets -1 so the IN list is never empty; if the caller passed
                // an empty list, the -1 is added to that same list.
                if (currentUsersGroupIDs.Count == 0)
                    currentUsersGroupIDs.Add(-1);

                string groupIDs = String.Join(",", currentUsersGroupIDs.ToArray());

                // For user 12 in groups [3,5]: PL.OwnerUserID=user OR PL.ID IN (SELECT
                // ProcessingListID FROM LnkProcessingListSecurity WHERE UserID=user OR GroupID IN
                // (3,5)).
                whereClause = String.Format(" (PL.OwnerUserID={0} OR PL.ID IN (SELECT ProcessingListID FROM LnkProcessingListSecurity WHERE UserID={0} OR GroupID IN ({1})))", pUserID, groupIDs);
            }
            else
                whereClause = " 1=1 ";

            sql.AppendFormat(" WHERE ({0}) ", whereClause);

            if (idFilter > 0)
                sql.AppendFormat(" AND PL.ID={0} ", parameters.AddWithValue(Util.Var("listid"), idFilter).ParameterName);

            // Property filters come last and always join with AND after the WHERE clause written
            // above.
            AppendPropertyFilters(sql, containsFilter, filters, parameters);

            return sql;
        }
        #endregion
        #endregion



    }
}
