/*
 * Holds the SQL text used to read the BCAuditTrail table: a reusable column list, a row query and
 * a count query. GetRows and GetRowsCount are format strings, so the caller must fill {0} with a
 * WHERE condition, and for GetRows {1} with an ORDER BY expression, before executing them.
 */
namespace FenveTor.EnterpriseService.Data.AuditTrail
{
    public static class DbAuditTrailCommands
    {

        #region Columns

        /// <summary>
        /// Table-qualified column list with no SELECT, so it can be embedded in other queries. It
        /// matches the column order of GetRows.
        /// </summary>
        public const string Columns = "BCAuditTrail.ID, " +
                "BCAuditTrail.ActionName, " +
                "BCAuditTrail.RepositoryName, " +
                "BCAuditTrail.Context, " +
                "BCAuditTrail.UserName, " +
                "BCAuditTrail.UserFullName, " +
                "BCAuditTrail.ActionArg1 ," +
                "BCAuditTrail.ActionArg2, " +
                "BCAuditTrail.ActionArg3, " +
                "BCAuditTrail.ActionDate, " +
                "BCAuditTrail.ObjectID, " +
                "BCAuditTrail.ObjectName, " +
                "BCAuditTrail.ObjectPath, " +
                "BCAuditTrail.ObjectRevision ";

        #endregion

        #region Get Rows

        public const string GetRows = "SELECT BCAuditTrail.ID, " +
                "BCAuditTrail.ActionName, " +
                "BCAuditTrail.RepositoryName, " +
                "BCAuditTrail.Context, " +
                "BCAuditTrail.UserName, " +
                "BCAuditTrail.UserFullName, " +
                "BCAuditTrail.ActionArg1 ," +
                "BCAuditTrail.ActionArg2, " +
                "BCAuditTrail.ActionArg3, " +
                "BCAuditTrail.ActionDate, " +
                "BCAuditTrail.ObjectID, " +
                "BCAuditTrail.ObjectName, " +
                "BCAuditTrail.ObjectPath, " +
                "BCAuditTrail.ObjectRevision " +
            " FROM BCAuditTrail WHERE {0} ORDER BY {1} ";

        #endregion

        #region Get Count

        /// <summary>
        /// Needs the same WHERE text as GetRows so that counts and pages agree.
        /// </summary>
        public const string GetRowsCount = @"SELECT COUNT(*) FROM BCAuditTrail WHERE {0}";

        #endregion

    }

}
