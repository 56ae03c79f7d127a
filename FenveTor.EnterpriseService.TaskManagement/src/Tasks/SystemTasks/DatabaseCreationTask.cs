using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks.ConfigDbConstruction;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Creates the configuration database described by the input (when it does not exist yet),
    /// registers it as the configuration database of this server and creates its tables. Runs
    /// as a volatile request, since no configuration database may exist before it.
    /// </summary>
    [TaskDefinition("ES.System.DatabaseCreationTask", typeof(DatabaseCreateTaskInput))]
    public sealed class DatabaseCreationTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (DatabaseCreateTaskInput)context.InputPayload;
            var spec = input.Specification;
            try
            {
                var manager = DatabaseManager.GetManager(spec);

                context.Progress.ReportProgress(10, string.Format("Creating database {0} on {1}...", spec.DatabaseName, spec.ServerName));
                var connectionString = manager.CreateDatabase();

                context.Progress.ReportProgress(50, "Registering the configuration database...");
                PersistanceHelper.RegisterDatabase(connectionString, spec.Category);

                context.Progress.ReportProgress(70, "Creating the tables...");
                if (!PersistanceHelper.IsReady)
                    throw new InvalidOperationException(string.Format("Database {0} cannot be used as configuration database.", spec.DatabaseName));

                context.OutputPayload = new DatabaseCreationResponse { Succeed = true, ConnectionString = connectionString, ErrorMessage = string.Empty };
                context.Progress.ReportProgress(100, string.Format("Database {0} is ready.", spec.DatabaseName));
            }
            catch (Exception exception)
            {
                context.OutputPayload = new DatabaseCreationResponse { Succeed = false, ConnectionString = string.Empty, ErrorMessage = exception.Message };
                WriteErrorToEvenLog(exception);
                throw;
            }
        }
    }
}
