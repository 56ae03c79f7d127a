/*
 * Exposes user-sync configurations through a per-call WCF service. Saving, listing and removing go
 * straight to the security DAO from PersistanceHelper. Schedule history comes from the task
 * scheduler service found in the WCF catalog. No state is shared between methods, since each call
 * fetches its collaborators anew.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WcfCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class UserSyncConfigurationService : EnterpriseServiceBase, IUserSyncConfigurationService
    {
        public void SaveConfiguration(UserSyncConfiguration configuration)
        {
            PersistanceHelper.GetDao<DbSecurityDao>().SaveSyncConfiguration(configuration);
        }

        public Collection<UserSyncConfiguration> GetConfigurations()
        {
            // The explicit cast throws InvalidCastException if the DAO's result is not an
            // IList<UserSyncConfiguration>.
            return new Collection<UserSyncConfiguration>((IList<UserSyncConfiguration>)PersistanceHelper.GetDao<DbSecurityDao>().GetSyncConfigurations());
        }

        public void RemoveConfigurationByName(string name)
        {
            // Only Name is set on the object passed to the DAO, and every other property keeps its
            // default.
            PersistanceHelper.GetDao<DbSecurityDao>().RemoveSyncConfiguration(new UserSyncConfiguration() {
                Name = name
            });
        }

        public List<ScheduleSpecDto> LoadScheduleHistory(string name)
        {
            var schedulerService = WcfCatalog.Wcf.Catalog.GetService<ITaskSchedulerService>();
            var Tasks = new List<ScheduleSpecDto>();
            var schedules = schedulerService.GetAll();
            // If the scheduler returns null, an empty list is returned rather than null.
            if (schedules != null)
            {
                // Keeps only SyncAD tasks whose name matches case-insensitively, so "Nightly"
                // matches a task named "NIGHTLY" but skips one of another type.
                Tasks.AddRange(schedules.Where(p => p.Type == ScheduledTaskType.SyncAD && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)));
            }
            return Tasks;
        }
    }
}
