/*
 * Runs the upgrade from 2012 data. It reads the old data through V2012XmlHelper and keeps the
 * repositories the user selected, importing them one by one. It then restores the layouts against
 * every repository name now known, and lists the selected jobs as not imported. Each step goes
 * through Import, so one failure becomes a report line instead of ending the task.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.V2012;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.V2012
{
    /// <summary>
    /// Brings the 2012 data the user selected in the upgrade report over: the Explorer
    /// repositories are registered and their databases upgraded, the layouts are restored. Jobs
    /// of 2012 cannot be converted and are reported as not imported. The output is an
    /// <see cref="UpgradeV2012Report"/> with one line per item.
    /// </summary>
    [TaskDefinition("ES.System.V2012UpgradeTask", typeof(UpgradeV2012TaskInput))]
    public sealed class V2012UpgradeTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (UpgradeV2012TaskInput)context.InputPayload;
            var config = input.Config;
            // When the configuration carries no report, a new default report stands in as the
            // selection.
            var selection = config.Report ?? new Upgrade2012ReportDto();
            var report = new UpgradeV2012Report();
            // The report is attached as output before any work, so lines already added stay
            // visible if a later exception escapes, for example one thrown while reading the 2012
            // data.
            context.OutputPayload = report;

            context.Progress.ReportProgress(5, "Reading 2012 data...");
            // Extract returns null when there is no connection string; the empty bundle then gives
            // no repositories and no layout XML.
            var bundle = V2012XmlHelper.Extract(config) ?? new Upgrade12Bundle();

            // A 2012 repository is taken only if some selection line marked Import has the same
            // display name, ignoring case.
            var repositories = bundle.Repositories
                .Where(p => selection.Repositories.Any(u => u.Import && string.Equals(u.DisplayName, p.Repository, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            var importedRepositories = new List<string>();
            foreach (var repository in repositories)
            {
                // Progress runs from 10 toward 70 and advances only on successful imports. With
                // three repositories where the first succeeds, the second reports 10 + 60 * 1 / 3
                // = 30; a failed repository leaves the value unchanged.
                context.Progress.ReportProgress(10 + 60 * importedRepositories.Count / Math.Max(1, repositories.Count), string.Format("Upgrading repository {0}...", repository.Repository));
                report.Repositories.Add(Import(repository.Repository, () =>
                {
                    // The name is recorded only after registration and the upgrade script both
                    // return, so the layout step sees only repositories that came through.
                    ImportRepository(config, repository);
                    importedRepositories.Add(repository.Repository);
                }));
            }

            if (selection.Layout != null && selection.Layout.Import && !string.IsNullOrWhiteSpace(bundle.LayoutXml))
            {
                context.Progress.ReportProgress(75, "Restoring layouts...");
                var available = (config.ExistingRepositories ?? new List<RepositoryDescriptor>())
                    .Select(p => p.Name).Concat(importedRepositories).ToList();
                report.Layouts.Add(Import("Layouts", () =>
                {
                    // A false result is turned into an exception so that Import records a failed
                    // line with this message.
                    if (!Wcf.Catalog.GetService<IDaldeVikConfiguration>().RestoreLayouts(config.RequestedUser, bundle.LayoutXml, true, available))
                        throw new InvalidOperationException("The layouts could not be restored.");
                }));
            }

            // Every sync or publish job marked for import gets a failed line; no job is created.
            foreach (var job in selection.SyncJobs.Concat(selection.PublishJobs).Where(p => p.Import))
            {
                report.Jobs.Add(new UpgradeV2012ReportItem
                {
                    ItemDescription = job.DisplayName,
                    Success = false,
                    ErrorMessage = "Jobs of 2012 are not converted; create the job again."
                });
            }

            context.Progress.ReportProgress(100, "Upgrade from 2012 completed.");
        }

        /// <summary>
        /// Catches every exception, so it never throws; the exception message becomes the line's
        /// error text.
        /// </summary>
        private static UpgradeV2012ReportItem Import(string description, Action import)
        {
            try
            {
                import();
                return new UpgradeV2012ReportItem { ItemDescription = description, Success = true, ErrorMessage = string.Empty };
            }
            catch (Exception ex)
            {
                return new UpgradeV2012ReportItem { ItemDescription = description, Success = false, ErrorMessage = ex.Message };
            }
        }

        private static void ImportRepository(UpgradeInvestigationResult config, Repository12 repository)
        {
            // The connection details are parsed with the SQL Server builder; a string it cannot
            // parse throws before anything is registered.
            var builder = new SqlConnectionStringBuilder(repository.ConnectionString);
            var spec = new ExplorerSpecification
            {
                Active = true,
                Category = DmsCategory.Explorer,
                Name = repository.Repository,
                DatabaseCategory = config.Category,
                ConnectionString = repository.ConnectionString,
                ServerName = builder.DataSource,
                DatabaseName = builder.InitialCatalog,
                IntegratedSecurity = builder.IntegratedSecurity,
                UserName = builder.UserID,
                Password = builder.Password,
            };
            // The repository is registered before the upgrade script runs; if the script then
            // fails, the registration stays and only the report line shows the failure.
            PersistanceHelper.GetDao<DbSettingsDao>().RegisterRepository(spec);

            Wcf.Catalog.GetService<IDaldeVikConfiguration>().RunDatabaseUpgradeScript(new DbConnectionSpecification
            {
                Alias = spec.Name,
                Category = spec.DatabaseCategory,
                ConnectionString = spec.ConnectionString,
                ServerName = spec.ServerName,
                DatabaseName = spec.DatabaseName,
                IntegratedSecurity = spec.IntegratedSecurity,
                UserName = spec.UserName,
                Password = spec.Password,
            });
        }
    }
}
