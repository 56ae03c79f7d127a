using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle package document row DAO.
    /// </summary>
    public class OraclePackageDocumentRowDao : DbPackageDocumentRowDao
    {
        public OraclePackageDocumentRowDao(OracleDaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Rows per scanning action: the user's choice where made, else the default one. The count
        /// is cast so that the reader can take it as Int32.
        /// The package comes as the parameter packageID, which the caller adds to the command.
        /// </summary>
        protected override string GetImportPackageStats_Query(int packageID)
        {
            return "SELECT COALESCE(ActionUser, ActionDefault), CAST(COUNT(ID) AS NUMBER(10)) FROM BCPackageDocumentRow WHERE PackageID=:packageID GROUP BY COALESCE(ActionUser, ActionDefault)";
        }
    }
}
