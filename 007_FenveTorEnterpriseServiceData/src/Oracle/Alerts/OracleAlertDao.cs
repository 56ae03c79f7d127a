/*
 * Creates alerts and their attachments with Oracle SQL on top of the shared alert DAO. The new
 * alert ID is read back from an output-style parameter that RETURNING INTO fills.
 */
using System;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;

namespace FenveTor.EnterpriseService.Data.Oracle.Alerts
{
    /// <summary>
    /// Oracle form of the alert DAO; the new alert ID comes back through RETURNING INTO.
    /// </summary>
    public class OracleAlertDao : Data.Alerts.DbAlertDao
    {
        public OracleAlertDao(OracleDaoFacade facade) : base(facade)
        {
        }

        protected override int NewAlertCore(IDbCommand command, AlertType type)
        {
            var pidParam = command.CreateParameter();
            pidParam.ParameterName = ":pid";
            pidParam.DbType = DbType.Int32;
            // Marked as a return value so that the RETURNING INTO clause can write the new ID into
            // it.
            pidParam.Direction = ParameterDirection.ReturnValue;
            var typeParam = AddParameterWithValue(command, "AlertType", type.ToString());
            var dateParam = AddParameterWithValue(command, "CreationDate", DateTime.UtcNow);
            // Added after the type and date parameters, so the collection keeps the order of the
            // placeholders in the SQL text.
            command.Parameters.Add(pidParam);

            command.CommandText = string.Format("INSERT INTO BCAlert (Type,CreationDate) VALUES ({0},{1}) RETURNING ID INTO {2}",
                typeParam, dateParam, pidParam.ParameterName);
            command.ExecuteNonQuery();
            // Convert.ToInt32 accepts whatever numeric type the provider puts into the parameter.
            return Convert.ToInt32(pidParam.Value);
        }

        protected override void CreateAlertAttachments(IDbConnection connection, IDbTransaction tx, int alertId, Attachment attachment)
        {
            using (IDbCommand command = CreateDbCommand(connection, tx, 120))
            {
                // The alert ID is an int written into the text directly; the type and the blob
                // data go in as parameters.
                command.CommandText = string.Format("INSERT INTO BCAlertAttachments (AlertID,Type,AttachmentBlob) VALUES ({0},{1},{2})",
                    alertId.ToString(),
                    AddParameterWithValue(command, "PBLOBTYPE_0", attachment.Type.ToString()),
                    AddBlobParameterWithValue(command, "PBlobData_1", attachment.Blob));

                command.ExecuteNonQuery();
            }
        }
    }
}
