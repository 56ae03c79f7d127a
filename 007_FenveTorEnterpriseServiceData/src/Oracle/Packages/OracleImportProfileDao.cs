/*
 * Stores an import profile's template name and template content on Oracle, sending the content as
 * a blob while the base DAO handles everything else.
 */
using System.Data;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle import profile DAO.
    /// </summary>
    public class OracleImportProfileDao : DbImportProfileDao
    {
        public OracleImportProfileDao(OracleDaoFacade facade) : base(facade)
        {
        }

        protected override void UpdateImportPackageTemplateCore(DbQueryScope scope, int profileID, string fileName, byte[] content)
        {
            using (IDbCommand command = scope.CreateCommand())
            {
                // Only the content uses the blob parameter helper; the name and ID are ordinary
                // parameters. The statement is passed to RetryPolicy.Execute, so any further
                // attempt reruns the same command.
                command.CommandText = string.Format("UPDATE {0} SET TemplateName={1}, Template={2} WHERE ID={3}",
                    TheTable.TableName,
                    AddParameterWithValue(command, "TNAME", fileName),
                    AddBlobParameterWithValue(command, "TDATA", content),
                    AddParameterWithValue(command, "PID", profileID));
                RetryPolicy.Execute(command.ExecuteNonQuery);
            }
        }
    }
}
