/*
 * Supplies the Oracle-specific parts of the processing-list data access by overriding members of
 * DbProcessingListDao: the link table for each object category, two column names, the insert that
 * creates a list, and the manifest update. All statements use ':' bind variables. Each parameter
 * collection is filled in the same order the variables appear in its SQL.
 */
using FenveTor.ExplorerServer.Data.Oracle.Common;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Data.ProcessingLists;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.ExplorerServer.Data.Core;
using System;
using System.Data;
using DmsDataContracts = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Oracle.ProcessingLists
{
    /// <summary>
    /// Processing list data access<para/>
    /// Oracle version
    /// </summary>
    internal class OraProcessingListDao : DbProcessingListDao
    {
        public OraProcessingListDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, OracleUtil dbUtil, OracleValidator validator, IUserManagementDao userManagementDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, userManagementDao)
        {
        }

        #region Oracle-specific

        /// <summary>
        /// Documents have their own link table; every other category uses the object-tag one.
        /// </summary>
        protected override string LnkProcessingListCore(DmsDataContracts.BusinessObjectCategory type)
        {
            return type != DmsDataContracts.BusinessObjectCategory.Document ? "LnkProcessingListObjectTag" : "LnkProcessingListDocument";
        }

        /// <summary>
        /// Inserts the list in a PL/SQL block; RETURNING ID INTO fills the :pid output with the
        /// generated key. Null dates and non-positive source and project IDs are stored as NULL.
        /// </summary>
        protected override int CreateProcessingListCore(string listName, int userID,
            StaticCollectionType listType, StaticCollectionStatus status, string description, DateTime? processed, string options,
            int projectId, string projectName, int importSourceID)
        {
            // Parameters are added in the order of the VALUES list, with :pid last, so the
            // statement still lines up if the provider binds by position.
            DbParameterCollection dbpc = CreateDbParameters();
            dbpc.AddWithValue(Util.Var("userid"), userID);
            // Type and Status are stored as the enum member names that ToString gives, not as
            // their numeric values.
            dbpc.AddWithValue(Util.Var("ltype"), listType.ToString());
            dbpc.AddWithValue(Util.Var("name"), listName);
            dbpc.AddWithValue(Util.Var("state"), status.ToString());
            // The creation time comes from the server clock in UTC and is never taken from the
            // caller.
            dbpc.AddWithValue(Util.Var("created"), DateTime.UtcNow);
            dbpc.AddWithValue(Util.Var("descr"), description);
            dbpc.AddWithValue(Util.Var("opt"), options);
            // The cast to object gives both branches of the conditional one type, so a value or
            // DBNull.Value can be passed.
            dbpc.AddWithValue(Util.Var("proc"), processed.HasValue ? (object)processed.Value : DBNull.Value);
            dbpc.AddWithValue(Util.Var("srcid"), importSourceID > 0 ? (object)importSourceID : DBNull.Value);
            dbpc.AddWithValue(Util.Var("prjid"), projectId > 0 ? (object)projectId : DBNull.Value);
            dbpc.AddWithValue(Util.Var("prjname"), projectName);
            // The value of :pid is only read after ExecuteNonQuery has run the block, because
            // RETURNING INTO writes the key during execution.
            var pid = dbpc.AddReturn(Util.Var("pid"), DbType.Int32);

            const string sql =
                "BEGIN INSERT INTO ProcessingList " +
                "(OwnerUserID,Type,Name,Status,Created,Description,Options,Processed,ImportSourceID,ProjectID,ProjectName) " +
                "VALUES (:userid,:ltype,:name,:state,:created,:descr,:opt,:proc,:srcid,:prjid,:prjname) RETURNING ID INTO :pid; END;";

            ExecuteNonQuery(CommandType.Text, sql, dbpc);
            // Convert.ToInt32 turns the provider's output value into an int. For example, if the
            // sequence or identity gives 42, the method returns 42.
            return Convert.ToInt32(pid.Value);
        }

        protected override string ColumnNameFailed
        {
            get { return "Failed"; }
        }

        protected override string ColumnNameComment
        {
            // COMMENT is an Oracle reserved word, so the column is double-quoted. A quoted name is
            // case-sensitive, so it must stay in upper case to match the stored column name.
            get { return "\"COMMENT\""; }
        }

        /// <summary>
        /// Overwrites the manifest bytes and file name on the ProcessingList row whose ID equals
        /// packageID. No affected-row count is checked here, so an unknown ID simply changes
        /// nothing.
        /// </summary>
        public override void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent)
        {
            DbParameterCollection dbpc = CreateDbParameters();
            // The byte array is bound directly as the parameter value, so the manifest content
            // never passes through the SQL text.
            dbpc.AddWithValue(Util.Var("mdata"), manifestContent);
            dbpc.AddWithValue(Util.Var("mname"), manifestFileName);
            dbpc.AddWithValue(Util.Var("pkgid"), packageID);

            ExecuteNonQuery(CommandType.Text, "UPDATE ProcessingList SET Manifest=:mdata, ManifestName=:mname WHERE ID=:pkgid", dbpc);
        }
        #endregion
    }
}
