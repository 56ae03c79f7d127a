/*
 * Creates or upgrades a DaldeVik Explorer repository database and records it in the database
 * catalog. ExecuteCore decides between first registration and upgrade by whether the catalog
 * already holds an entry with the same alias. It runs either the SQL Server create-then-upgrade
 * path or the single Oracle upgrade command, then registers or updates the catalog entry. When the
 * requesting user is found, it also restarts the Explorer server, asks the primary service to
 * reset its settings cache and writes an audit record. Any failure is reported, stored as a failed
 * response, logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using static FenveTor.ExplorerServer.DaldeVik;
using FenveTor.ExplorerServer.Database.Oracle;
using FenveTor.ExplorerServer.Database.Sql;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration
{
    [TaskDefinition("ES.DaldeVik.DatabaseCreationTask", typeof(DatabaseCreateTaskInput))]
    public sealed class DatabaseCreationTask : TaskBase
    {
        protected override void ExecuteCore(TaskManagement.Tasks.ExecutionContext context)
        {
            var input = (DatabaseCreateTaskInput)context.InputPayload;

            var connectionSpec = input.Specification;
            try
            {
                // The alias match ignores case. A null repository list from the catalog is treated
                // as empty, so an empty catalog always leads to a new registration.
                var existingRepository = (PersistanceHelper.GetDao<Data.Settings.DbSettingsDao>()
                        .GetAllExplorerRepositories() ?? new List<ExplorerSpecification>())
                        .FirstOrDefault(p => p.Name.Equals(connectionSpec.Alias, StringComparison.OrdinalIgnoreCase));

                var isUpgrading = existingRepository != null;

                context.Progress.ReportProgress(10,
                    isUpgrading ? "Preparing SCRIPTs for Database upgrade." : "Preparing SCRIPTs for Database creation.");

                if (connectionSpec.Category == DbProviderCategory.Sql)
                {
                    // On upgrade, the catalog's stored connection string overwrites the one the
                    // caller supplied before the SQL commands receive the specification.
                    if (existingRepository != null)
                        input.Specification.ConnectionString = existingRepository.ConnectionString;

                    // Create runs before upgrade. CreateSqlDatabase only builds a connection
                    // string when the database already exists, so UpdateSqlDatabase then runs its
                    // upgrade command against either a new or an existing database.
                    CreateSqlDatabase(input.Specification);
                    UpdateSqlDatabase(input.Specification);
                }
                else
                {
                    // Oracle has no separate create step here; one upgrade command serves both new
                    // and existing repositories.
                    CreateOrUpdateOracleDatabase(input.Specification);
                }

                // The catalog entry copies the alias, provider, server, database and credential
                // fields of the connection specification; the connection string is not among them.
                ExplorerSpecification spec = new ExplorerSpecification
                {
                    Active = true,
                    Category = DmsCategory.DaldeVik,
                    Name = connectionSpec.Alias,
                    DatabaseCategory = connectionSpec.Category,
                    ServerName = connectionSpec.ServerName,
                    DatabaseName = connectionSpec.DatabaseName,
                    IntegratedSecurity = connectionSpec.IntegratedSecurity,
                    UserName = connectionSpec.UserName,
                    Password = connectionSpec.Password
                };

                if (!isUpgrading)
                {
                    context.Progress.ReportProgress(80,
                        $"Registering {connectionSpec.Alias} into the BC Explorer Database catalog.");

                    //Register in Database Catalog
                    PersistanceHelper.GetDao<Data.Settings.DbSettingsDao>().RegisterRepository(spec);

                    context.Progress.ReportProgress(90, $"{connectionSpec.Alias} is now registered.");
                }
                else
                {
                    context.Progress.ReportProgress(80,
                        $"Updating {connectionSpec.Alias} Meridian Explorer Database.");

                    //Register in Database Catalog
                    PersistanceHelper.GetDao<Data.Settings.DbSettingsDao>().UpdateRegisteredSystem(spec);

                    context.Progress.ReportProgress(90, $"{connectionSpec.Alias} is now updated.");
                }

                // Success is recorded before the restart and audit steps. If any of those throws,
                // the catch block replaces this payload with a failed one.
                context.OutputPayload = new DatabaseCreationResponse
                {
                    ConnectionString = string.Empty,
                    ErrorMessage = string.Empty,
                    Succeed = true
                };

                var requestedByUser = PersistanceHelper.GetDao<Data.Security.DbSecurityDao>().GetUserByID(input.RequestedByUserID);

                // The restart, cache reset, 100% message and audit record all depend on finding
                // the requesting user. When the user is not found, the task ends at 90% with a
                // successful payload.
                if (requestedByUser != null)
                {
                    // Need to reset cache here since new repository registered to db catalog
                    context.Progress.ReportProgress(98, "Restarting Explorer Server.");

                    // A restart is only attempted when the server is already running.
                    if (Application.IsRunning)
                        Application.Restart(true);

                    using (var channel = EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetServiceClientInPrimaryES<IDaldeVikConfiguration>())
                        channel.Client.ResetCache(Contracts.DataContracts.ExplorerSettings.ResetCacheRequestDirection.SystemSettingsChanged);
                    
                    context.Progress.ReportProgress(100,
                        isUpgrading ? $"{connectionSpec.Alias} upgraded successfully." : $"{connectionSpec.Alias} registered successfully.");

                    var v2Record = new FenveTor.EnterpriseService.Data.AuditTrail.AuditTrailManager();
                    // The audit action follows isUpgrading: DatabaseUpgraded for an alias that was
                    // already in the catalog, DatabaseRegistered otherwise.
                    var action = isUpgrading ? Contracts.DataContracts.AuditTrail.AuditActionType.DatabaseUpgraded : Contracts.DataContracts.AuditTrail.AuditActionType.DatabaseRegistered;
                    v2Record.AppendRecord(new Contracts.DataContracts.AuditTrail.AuditRecord(action, connectionSpec.Alias, requestedByUser, Properties.DmsExplorerResources.ModuleName, null, null));
                    v2Record.Commit(PersistanceHelper.GetAuditTrail());
                }
            }
            catch (Exception exception)
            {
                context.Progress.ReportMessage(
                    $"Failed to register/upgrade {connectionSpec.Alias}. ERROR : {exception.Message}");

                context.OutputPayload = new DatabaseCreationResponse
                {
                    ConnectionString = string.Empty,
                    ErrorMessage = exception.Message,
                    Succeed = false
                };

                WriteErrorToEvenLog(exception);
                // The failed payload is set first, then the exception is rethrown so the task
                // framework still sees the failure.
                throw;
            }            
        }

        #region CREATE/UPGRADE METHODS
        /// <summary>
        /// Builds the Oracle command from the server name and credentials only, sets the same
        /// credentials again, runs it and returns its connection string.
        /// </summary>
        public static string CreateOrUpdateOracleDatabase(DbConnectionSpecification databaseConfigDetails)
        {
            var serverName = databaseConfigDetails.ServerName;
            var userName = databaseConfigDetails.UserName;
            var password = databaseConfigDetails.Password;

            var update = new OracleUpgradeDatabaseCommand(serverName, userName, password);
            update.SetUserPassword(userName, password);
            update.Execute();

            return update.GetConnectionString();            
        }

        /// <summary>
        /// When the database already exists, this returns the repository connection string without
        /// executing anything. Otherwise it resolves the file group folders and runs creation with
        /// an empty script argument.
        /// </summary>
        public static string CreateSqlDatabase(DbConnectionSpecification databaseConfigDetails)
        {            
            var create = new SqlCreateDatabaseCommand(databaseConfigDetails);

            // Credentials are set only for SQL authentication; with integrated security none are
            // set on the command.
            if (!databaseConfigDetails.IntegratedSecurity)
                create.SetUserPassword(databaseConfigDetails.UserName, databaseConfigDetails.Password);

            if (create.DatabaseExists())
                return create.GetConnectionStringForRepository();

            var script = string.Empty;

            // Normalizes a configured location to a folder. Null or empty gives an empty string,
            // surrounding whitespace is trimmed, and a path with a file extension is cut back to
            // its directory, e.g. " D:\Data\content.mdf " becomes "D:\Data".
            Func<string, string> getProperFilePath = (p) =>
            {
                if (string.IsNullOrEmpty(p))
                    return string.Empty;

                p = p.Trim();

                if (Path.HasExtension(p))
                    return Path.GetDirectoryName(p);

                return p;
            };

            create.FileGroupPathContent = getProperFilePath(databaseConfigDetails.ContentPath);
            create.FileGroupPathIndexes = getProperFilePath(databaseConfigDetails.IndexPath);
            create.FileGroupPathLog = getProperFilePath(databaseConfigDetails.LogPath);
            create.FileGroupPathPrimary = getProperFilePath(databaseConfigDetails.PrimaryPath);
            // The FILESTREAM folder stays empty unless UseFileStream is set.
            create.FileGroupPathFileStream = "";

            if (databaseConfigDetails.UseFileStream)
                create.FileGroupPathFileStream = getProperFilePath(databaseConfigDetails.FileStreamPath);                                    
       
            create.Execute(script);

            return create.GetConnectionStringForRepository();           
        }

        public static string UpdateSqlDatabase(DbConnectionSpecification databaseConfigDetails)
        {
            var update = new SqlUpgradeDatabaseCommand(databaseConfigDetails);

            if (!databaseConfigDetails.IntegratedSecurity)
                update.SetUserPassword(databaseConfigDetails.UserName, databaseConfigDetails.Password);

            RunUpdateDatabaseCommand(update);

            return update.GetConnectionStringForRepository();
        }

        /// <summary>
        /// Retries the upgrade until it succeeds, sleeping two seconds after each failure. The
        /// first failure compares cnt 0 with 5, and the sixth consecutive failure (cnt 5) is
        /// rethrown, so there are at most six attempts and five waits.
        /// </summary>
        static void RunUpdateDatabaseCommand(SqlUpgradeDatabaseCommand update)
        {
            int cnt = 0;
            int retryCtr = 5;

            Exception exception = null;
            do
            {
                // The exception is cleared on each pass, so a success after earlier failures ends
                // the loop.
                exception = null;
                try
                {
                    update.Execute(string.Empty);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    if (cnt++ >= retryCtr)
                        throw ex;

                    System.Threading.Thread.Sleep(2000);
                }
            } while (!(exception == null));
        }
        #endregion

    }
}
