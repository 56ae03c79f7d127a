/*
 * SQL Server insert for a rendering configuration. It returns the new identity, cast to int, in
 * the same batch.
 */
namespace FenveTor.EnterpriseService.Data.Sql.Publishing
{
    internal static class SqlRenderingConfigCommands
    {
        public const string Insert = @"INSERT INTO [BCRenderingConfiguration] ([Name], [Data]) VALUES (@Name, @Data); SELECT CAST(SCOPE_IDENTITY() AS int);";
    }
}
