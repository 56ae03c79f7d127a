/*
 * Oracle user table that differs from UserTable only in its quoted source table name.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleUserTable : UserTable
    {
        public OracleUserTable(IRepositoryDao dao) : base(dao)
        {
        }

        #region SOURCE Tables
        /// <summary>
        /// USER is an Oracle keyword, so the table name needs double quotes.
        /// </summary>
        protected override string UserTableName
        {
            get { return "\"User\""; }
        }
        #endregion
    }
}
