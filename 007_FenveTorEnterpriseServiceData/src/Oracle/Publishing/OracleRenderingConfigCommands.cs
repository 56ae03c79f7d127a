/*
 * Oracle insert for a named rendering configuration. {2} receives the new ID through RETURNING
 * INTO.
 */
namespace FenveTor.EnterpriseService.Data.Oracle.Publishing
{
    internal static class OracleRenderingConfigCommands
    {
        public const string Insert = @"INSERT INTO BCRenderingConfiguration (Name, Data) VALUES ({0}, {1}) RETURNING ID INTO {2} ";
    }
}
