/*
 * Saves one resource content record to Oracle. SaveCore binds the DTO's name, display name, type
 * text, user ID and data, inserts a BCResourceStorage row inside the base class's transaction
 * helper, and reads the generated ID back through a RETURNING clause.
 */
using System.Data;
using System.Data.OracleClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Data.ResourceContent;

namespace FenveTor.EnterpriseService.Data.Oracle.ResourceContent
{
    public class OracleResourceContentDao : DbResourceContentDao
    {
        public OracleResourceContentDao(OracleDaoFacade facade) : base(facade)
        {
        }

        protected override int SaveCore(ResourceContentDto dto)
        {
            // Returned as -1 unless the delegate reaches its assignment.
            var result = -1;
            ExecuteCommandInTransaction(command =>
            {
                var nameParam = AddParameterWithValue(command, "SettingsName", dto.Name);
                var displayNameParam = AddParameterWithValue(command, "DisplayName", dto.DisplayName);
                // The type is stored as the text of the enum member's name, not as its number.
                var typeParam = AddParameterWithValue(command, "ResourceType", dto.Type.ToString());
                var userIdParam = AddParameterWithValue(command, "userID", dto.UserID);
                // Before the insert runs, this parameter is looked up by its ':Data' name and
                // retyped to OracleType.Blob.
                var dataParam = AddParameterWithValue(command, "Data", dto.Data);

                // Receives the new row's ID from RETURNING ID INTO; DbType Int32 matches the (int)
                // cast after execution.
                var pidParam = command.CreateParameter();
                pidParam.ParameterName = ":pid";
                pidParam.DbType = DbType.Int32;
                pidParam.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add(pidParam);

                command.CommandText =
                    $"INSERT INTO BCResourceStorage (UserID, DisplayName, ResourceName, ResourceType, Data) VALUES ({userIdParam}, {displayNameParam}, {nameParam}, {typeParam}, {dataParam}) RETURNING ID INTO {pidParam.ParameterName}";

                ((OracleParameter) command.Parameters[":Data"]).OracleType = OracleType.Blob;


                command.ExecuteNonQuery();
                result = (int) pidParam.Value;
            }, -1);
            return result;
        }
    }
}
