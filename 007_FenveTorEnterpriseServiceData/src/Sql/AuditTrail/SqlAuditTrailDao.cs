/*
 * Supplies the SQL Server parts of audit trail storage. Paging values are bound as parameters, and
 * the caller's filter and sort text fill a configured query template. After the base table setup,
 * any audit action enum member with no stored row is inserted in one batched command.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Data.Sql.AuditTrail
{
	/// <summary>
	/// SQL server implementation of audit trail data access.
	/// </summary>
	public class SqlAuditTrailDao : DbAuditTrailDao
    {
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="facade">The data access facade helper instance.</param>
		public SqlAuditTrailDao(SqlDaoFacade facade) : base(facade)
		{
		}

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		protected override string OnGetAuditRecordsCommand(IDbCommand command, int pageSize, int pageIndex, string whereClause, string orderBy)
		{
			AddParameterWithValue(command, "PageIndex", pageIndex);
			AddParameterWithValue(command, "PageSize", pageSize);

			// The template takes the where clause as {0} and the order-by text as {1}, inserted as
			// raw text rather than as parameters.
			return string.Format(BcesDaoSettings.Custom.AuditTrailQuery, whereClause, orderBy);
		}

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		protected override void AfterEnsureTablesExistance()
		{
			var missingActions = new List<AuditActionType>();
			List<AuditAction> dbActions = GetAuditActions();
			foreach (AuditActionType actionEnumItem in Enum.GetValues(typeof (AuditActionType)))
			{
				// A member counts as missing only when no stored row carries that enum value.
				if (dbActions.All(p => p.AuditActionType != actionEnumItem))
				{
					missingActions.Add(actionEnumItem);
				}
			}

			if (missingActions.Count == 0)
			{
				// Nothing missing means no connection is opened.
				return;
			}

			using (IDbConnection connect = CreateAndOpenDbConnection())
			{
				using (IDbCommand command = CreateDbCommand(connect, string.Empty, CommandType.Text))
				{
					var sb = new StringBuilder();
					int index = 0;
					foreach (AuditActionType actionEnumItem in missingActions)
					{
						// Indexed parameter names (Name0, Description0, then Name1, Description1)
						// keep each row's values distinct within the shared command; new rows
						// start enabled.
						sb.Append(string.Format("INSERT INTO BCAuditAction (Name,Description,Enabled) VALUES ({0},{1},1);",
							AddParameterWithValue(command, "Name" + index, actionEnumItem.ToString()),
							AddParameterWithValue(command, "Description" + index, StringEnum.GetEnumDescription(actionEnumItem))));
						index++;
					}

					// All inserts run in one round trip.
					command.CommandText = sb.ToString();
					command.ExecuteNonQuery();
				}
			}
		}
    }
}
