/*
 * Builds a DELETE statement that removes the rows of one table for which a caller-supplied EXISTS
 * subquery matches. The syntax depends on the provider category of the DAO passed in: SQL Server
 * or Oracle. Callers set DeleteTableName and WhereExistsQuery, and optionally DeleteWhere and the
 * alias, before calling BuildCommandText, which fills blank parts with defaults.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
	public class BCDeleteWhereExistsCommandBuilder : BCCommandBuilder {
		private IRepositoryDao Dao;

		public BCDeleteWhereExistsCommandBuilder(IRepositoryDao dao, string deleteTableName = null) {
			Dao             = dao;
			DeleteTableAlias = "delFrom";
            DeleteTableName  = deleteTableName;
		}

		public string DeleteTableName  { get; set; }
		public string DeleteTableAlias { get; set; }
		public string DeleteWhere { get; set; }
		public string WhereExistsQuery { get; set; }

		public override string BuildCommandText() {
			// A blank DeleteWhere becomes "1=1" so the trailing AND stays valid, and the default
			// is written back to the property. With table T and query Q on SQL Server the result
			// is "DELETE delFrom FROM T delFrom WHERE EXISTS(Q) AND 1=1".
			DeleteWhere      = DefaulIfEmpty(DeleteWhere,      "1=1");
			DeleteTableAlias = DefaulIfEmpty(DeleteTableAlias, "delFrom");

			if(Dao.ProviderCategory == DbProviderCategory.SqlServer)
				return "DELETE "+DeleteTableAlias+" FROM " + DeleteTableName + " " + DeleteTableAlias + " WHERE EXISTS("+WhereExistsQuery+") AND " + DeleteWhere;
			if(Dao.ProviderCategory == DbProviderCategory.Oracle)
				return "DELETE (SELECT * FROM " + DeleteTableName + " " + DeleteTableAlias + " WHERE EXISTS(" + WhereExistsQuery + ") AND " + DeleteWhere + ")";

			// Any provider category other than SQL Server or Oracle ends here.
			throw new System.NotSupportedException();
		}

		static string DefaulIfEmpty(string value, string defaultValue) {
			return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
		}
	}
}
