using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Sql.Packages
{
    /// <summary>
    /// SQL Server package document row DAO.
    /// </summary>
    public class SqlPackageDocumentRowDao : DbPackageDocumentRowDao
    {
        public SqlPackageDocumentRowDao(SqlDaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Rows per scanning action: the user's choice where made, else the default one.
        /// The package comes as the parameter packageID, which the caller adds to the command.
        /// </summary>
        protected override string GetImportPackageStats_Query(int packageID)
        {
            return "SELECT COALESCE(ActionUser, ActionDefault), COUNT(ID) FROM BCPackageDocumentRow WHERE PackageID=@packageID GROUP BY COALESCE(ActionUser, ActionDefault)";
        }
    }
}
