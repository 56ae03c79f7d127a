using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.UserManagement;
using FenveTor.ExplorerServer.Data.ProcessingLists;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.ExplorerServer.Data.Core;
using System;
using System.Data;
using DmsDataContracts = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;


namespace FenveTor.ExplorerServer.Data.Sql.ProcessingLists
{
    /// <summary>
    /// Processing list data access<para/>
    /// Microsoft SQL Server version
    /// </summary>
    internal class SqlProcessingListDao : DbProcessingListDao
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlProcessingListDao"/> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="cacheProvider">The cache provider.</param>
        /// <param name="dbUtil">The db util.</param>
        /// <param name="validator">The validator.</param>
        public SqlProcessingListDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator, IUserManagementDao userManagementDao)
            : base(facade, logger, cacheProvider, dbUtil, validator, userManagementDao)
        {
        }

        #region SQL Server-specific

        /// <summary>
        /// Gets the name of the link table (LnkProcessingListObjectTag or LnkProcessingListDocument) used by the different DBMS's.
        /// </summary>
        /// <param name="type">A value from the GarveTia.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategoryenumeration, identifying the in-scope object type (folders are not supported).</param>
        /// <returns>The class contructor all by itself is re-useable by all DAOs. This method (and property, see below) are DBMS-specific, and must be hidden in a/
        /// DBMS-specific subclass.</returns>
        protected override string LnkProcessingListCore(DmsDataContracts.BusinessObjectCategory type)
        {
            string lnkProc;
            // Every category other than Document, folders included, maps to the object-tag link
            // table.
            if (type != DmsDataContracts.BusinessObjectCategory.Document)
                lnkProc = "LnkProcessingListObjectTag";
            else
                lnkProc = "LnkProcessingListDocument";

            return lnkProc;
        }

        /// <summary>
        /// Creates a ProcessingList, returning its identifier.
        /// </summary>
        /// <param name="listName">Name of the list.</param>
        /// <param name="userID">ID of the list owner.</param>
        /// <param name="listType">Type of the list.</param>
        /// <param name="status">Status of the list.</param>
        /// <param name="description">Description of the list.</param>
        /// <param name="processed">Date when the list was processed.</param>
        /// <param name="options">Options when processing the list.</param>
        /// <returns></returns>
        protected override int CreateProcessingListCore(string listName, int userID,
            StaticCollectionType listType, StaticCollectionStatus status, string description, DateTime? processed, string options,
            int projectId, string projectName, int importSourceID)
        {
            // Create parameters
            DbParameterCollection dbpc = CreateDbParameters();
            IDbDataParameter pUserID = dbpc.AddWithValue(Util.Var("userid"), userID);
            IDbDataParameter pName   = dbpc.AddWithValue(Util.Var("name"), listName);
            // The creation time is stored in UTC, not in server local time.
            IDbDataParameter pCreated = dbpc.AddWithValue(Util.Var("created"), DateTime.UtcNow);
            // Type and status are stored as their enum member names, so renaming an enum member
            // changes what gets written.
            IDbDataParameter pType   = dbpc.AddWithValue(Util.Var("Type"), listType.ToString());
            IDbDataParameter pState  = dbpc.AddWithValue(Util.Var("state"), status.ToString());
            IDbDataParameter pDesc   = dbpc.AddWithValue(Util.Var("desc"), description);
            IDbDataParameter pOptions = dbpc.AddWithValue(Util.Var("opt"), options);
            
            // For NULL values, more code is needed - http://www.microsoft.com/technet/sql/2000/productdoc/2000/qa/q271018.mspx
            IDbDataParameter pProcessed = null;
            // A null processed date becomes DBNull, because a parameter whose value is null is not
            // sent as SQL NULL.
            if (processed.HasValue)
            {
                pProcessed = dbpc.AddWithValue(Util.Var("proc"), processed.Value);
            }
            else
            {
                pProcessed = dbpc.AddWithValue(Util.Var("proc"), System.DBNull.Value);
            }

            IDbDataParameter pSourceID = null;
            // Zero or negative source IDs are written as NULL rather than as a key value.
            if (importSourceID > 0)
            {
                pSourceID = dbpc.AddWithValue(Util.Var("srcid"), importSourceID);
            }
            else
            {
                pSourceID = dbpc.AddWithValue(Util.Var("srcid"), System.DBNull.Value);
            }

            IDbDataParameter pProjectName = dbpc.AddWithValue(Util.Var("prjname"), projectName);

            IDbDataParameter pProjectID = null;
            // As with the source ID, a non-positive project ID is stored as NULL.
            if (projectId > 0)
            {
                pProjectID = dbpc.AddWithValue(Util.Var("prjid"), projectId);
            }
            else
            {
                pProjectID = dbpc.AddWithValue(Util.Var("prjid"), System.DBNull.Value);
            }

            // Create the SQL string and execute it
            string sql = string.Format(
                "INSERT INTO ProcessingList " +
                "(OwnerUserID,Type,Name,Status,Created,Description,Options,Processed,ImportSourceID,ProjectID,ProjectName) " +
                "VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}) " +
                "SELECT SCOPE_IDENTITY()",
                pUserID.ParameterName, pType.ParameterName, pName.ParameterName, pState.ParameterName, pCreated.ParameterName, pDesc.ParameterName, 
                pOptions.ParameterName, pProcessed.ParameterName, pSourceID.ParameterName, pProjectID.ParameterName, pProjectName.ParameterName
                );

            // SCOPE_IDENTITY comes back as a decimal, so Convert is needed rather than a direct
            // cast to int.
            return Convert.ToInt32(ExecuteScalar(System.Data.CommandType.Text, sql, dbpc));
        }

        /// <summary>
        /// Gets the column name for # failed
        /// </summary>
        protected override string ColumnNameFailed
        {
            // Column names are supplied by each DBMS-specific subclass; these are the SQL Server
            // spellings.
            get
            {
                return "Failed";
            }
        }

        /// <summary>
        /// Gets the column name for 'comment'
        /// </summary>
        protected override string ColumnNameComment
        {
            get
            {
                return "Comment";
            }
        }

        /// <summary>
        /// Update the manifest with given file name to the content of given package
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="manifestFileName"></param>
        /// <param name="manifestContent"></param>
        public override void UpdateManifest(int packageID, string manifestFileName, byte[] manifestContent)
        {
            DbParameterCollection dbpc = CreateDbParameters();
            // Manifest content and name are always written together, so the name stays in step
            // with the stored bytes.
            IDbDataParameter pManifestContent = dbpc.AddWithValue(Util.Var("Data"), manifestContent);
            IDbDataParameter pManifestName = dbpc.AddWithValue(Util.Var("Name"), manifestFileName);
            IDbDataParameter pPID = dbpc.AddWithValue(Util.Var("PID"), packageID);

            // The package ID is the ProcessingList row ID. If no row has that ID, nothing is
            // updated and no error is raised.
            string sql = string.Format(
                "UPDATE ProcessingList SET Manifest={0}, ManifestName={1} WHERE ID={2}",
                pManifestContent.ParameterName, pManifestName.ParameterName, pPID.ParameterName);
            ExecuteNonQuery(CommandType.Text, sql, dbpc);
        }
        #endregion
    }
}
