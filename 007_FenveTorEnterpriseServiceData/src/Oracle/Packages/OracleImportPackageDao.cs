/*
 * Writes an import package's input file as an Oracle blob, leaving the rest of the package
 * handling to the base DAO.
 */
using System.Data;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle import package DAO.
    /// </summary>
    public class OracleImportPackageDao : DbImportPackageDao
    {
        public OracleImportPackageDao(OracleDaoFacade facade) : base(facade)
        {
        }

        protected override void UpdateInputFileCore(DbQueryScope scope, int packageID, byte[] file)
        {
            using (IDbCommand command = scope.CreateCommand())
            {
                // The file goes through the blob parameter helper and the ID through an ordinary
                // parameter. The statement is run via RetryPolicy.Execute, so any repeated attempt
                // reuses the same command and bound values.
                command.CommandText = string.Format("UPDATE {0} SET InputFile={1} WHERE ID={2}",
                    TheTable.TableName,
                    AddBlobParameterWithValue(command, "FDATA", file),
                    AddParameterWithValue(command, "PID", packageID));
                RetryPolicy.Execute(command.ExecuteNonQuery);
            }
        }
    }
}
