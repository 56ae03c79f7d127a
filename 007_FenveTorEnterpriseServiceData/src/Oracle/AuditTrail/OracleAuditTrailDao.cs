using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Data.AuditTrail;

namespace FenveTor.EnterpriseService.Data.Oracle.AuditTrail
{
    /// <summary>
    /// Oracle implementation of audit trail data access.
    /// </summary>
    public class OracleAuditTrailDao : DbAuditTrailDao
    {
        public OracleAuditTrailDao(OracleDaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// The Oracle page query counts rows from 1, so the row offset is moved by one.
        /// </summary>
        protected override string OnGetAuditRecordsCommand(IDbCommand command, int pageSize, int pageIndex, string whereClause, string orderBy)
        {
            AddParameterWithValue(command, "PageIndex", pageIndex + 1);
            AddParameterWithValue(command, "PageSize", pageSize);

            return string.Format(OracleAuditTrailCommands.GetRowsPage, whereClause, orderBy);
        }

        /// <summary>
        /// Adds the action types missing from the catalogue, as the SQL Server DAO does, in one
        /// PL/SQL block.
        /// </summary>
        protected override void AfterEnsureTablesExistance()
        {
            List<AuditAction> dbActions = GetAuditActions();
            var missingActions = Enum.GetValues(typeof(AuditActionType)).Cast<AuditActionType>()
                .Where(p => dbActions.All(q => q.AuditActionType != p)).ToList();
            if (missingActions.Count == 0)
            {
                return;
            }

            ExecuteCommand(command =>
            {
                var sb = new StringBuilder();
                int index = 0;
                foreach (AuditActionType actionEnumItem in missingActions)
                {
                    sb.Append(string.Format("INSERT INTO BCAuditAction (Name,Description,Enabled) VALUES ({0},{1},1);",
                        AddParameterWithValue(command, "Name" + index, actionEnumItem.ToString()),
                        AddParameterWithValue(command, "Description" + index, StringEnum.GetEnumDescription(actionEnumItem))));
                    index++;
                }

                command.CommandText = DaoFacade.WrapCommandText(sb.ToString());
                command.ExecuteNonQuery();
            });
        }
    }
}
