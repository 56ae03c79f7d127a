/*
 * SQL Server text for reading one page of audit trail rows, with {0} as the filter and {1} as the
 * sort. Both constants treat @PageIndex as the number of rows to skip.
 */
namespace FenveTor.EnterpriseService.Data.Sql.AuditTrail
{

    internal static class SqlAuditTrailCommands
    {
        public const string GetRowsPage = "WITH BCAuditTrailRN AS " +
            " (SELECT ROW_NUMBER() OVER(ORDER BY {1}) AS RowNum, " +
            " BCAuditTrail.ID, " +
            "BCAuditTrail.ActionName, " +
            "BCAuditTrail.RepositoryName, " +
            "BCAuditTrail.Context, " +
            "BCAuditTrail.UserName, " +
            "BCAuditTrail.UserFullName, " +
            "BCAuditTrail.ActionArg1  " +
            ",BCAuditTrail.ActionArg2, " +
            "BCAuditTrail.ActionArg3, " +
            "BCAuditTrail.ActionDate, " +
            "BCAuditTrail.ObjectID, " +
            "BCAuditTrail.ObjectName, " +
            "BCAuditTrail.ObjectPath, " +
            "BCAuditTrail.ObjectRevision " +
            " FROM [BCAuditTrail] WHERE {0}) " +
            " SELECT * FROM BCAuditTrailRN WHERE RowNum BETWEEN @PageIndex+1 AND (@PageIndex + @PageSize)";

        /// <summary>
        /// Pages over IDs alone with OFFSET/FETCH, which requires the ORDER BY. It then fetches the
        /// full columns for those IDs and sorts again, because IN does not keep the inner order.
        /// </summary>
        public const string GetRowsPage2 = "WITH BCAuditTrailRN AS " +
            " (SELECT ID FROM BCAuditTrail WHERE {0} ORDER BY {1} OFFSET @PageIndex ROWS FETCH NEXT @PageSize ROWS ONLY) " +
            " SELECT ID, ActionName, RepositoryName, Context, UserName, UserFullName, ActionArg1, ActionArg2, ActionArg3, ActionDate, ObjectID, ObjectName, ObjectPath, ObjectRevision " +
            " FROM BCAuditTrail WHERE ID IN(SELECT ID FROM BCAuditTrailRN) ORDER BY {1}";
    }
}
