/*
 * Plain SQL with no vendor-specific syntax. It reads BCRenderingConfiguration rows by ID, by name,
 * or all sorted by name, and updates one row. The {n} placeholders are filled in before execution.
 */
namespace FenveTor.EnterpriseService.Data.Publishing
{
    internal static class DbRenderingConfigCommands
    {
        public const string GetAll = @"SELECT ID, Name, Data FROM BCRenderingConfiguration order by Name ";
        public const string GetIdByName = @"SELECT ID FROM BCRenderingConfiguration WHERE Name = {0}";
        public const string GetById = @"SELECT ID, Name, Data FROM BCRenderingConfiguration WHERE ID = {0}";
        public const string GetByName = @"SELECT ID, Name, Data FROM BCRenderingConfiguration WHERE Name = {0}";
        public const string Update = @"UPDATE BCRenderingConfiguration SET Name = {0}, Data = {1} WHERE ID = {2}";
    }
}
