/*
 * Holds the application settings table name as a compile-time constant.
 */
namespace FenveTor.EnterpriseService.Data.V12
{
    internal class TableNameConstants
    {
        public const string ApplicationSettingsTable = "ApplicationSettings";
    }
}
