using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Services.Meridian360
{
    /// <summary>
    /// Registered Meridian 360 tenancies (repositories of the Meridian360 category, keyed by their
    /// sub-domain) and the settings kept for each, in the configuration database.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class Meridian360ConfigurationService : EnterpriseServiceBase, IMeridian360ConfigurationService
    {
        /// <summary>
        /// False when a tenancy of that sub-domain is registered already.
        /// </summary>
        public bool RegisterTenancy(Meridian360Specification spec, int requestedByUserId)
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().RegisterRepository(spec);
        }

        public bool UnregisterTenancy(string subDomain, int requestedByUserId)
        {
            try
            {
                PersistanceHelper.GetDao<DbSettingsDao>().UnregisterDmsSystem(subDomain, DmsCategory.Meridian360);
            }
            catch (Exception exception)
            {
                LogFacade.WriteError(exception, LogCategory.System);
                return false;
            }
            return true;
        }

        public List<Meridian360Specification> LoadAllRegisteredTenancies()
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredSystems()
                .Where(p => p.Category == DmsCategory.Meridian360).Select(p => p as Meridian360Specification).ToList();
        }

        public DmsSpecification LoadRegisteredTenancy(string subDomain)
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystem(subDomain, DmsCategory.Meridian360);
        }

        public void UpdateRegisteredTenancy(Meridian360Specification specs)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().UpdateRegisteredSystem(specs);
        }

        /// <summary>
        /// The settings saved for the tenancy; empty settings when none are saved.
        /// </summary>
        public Meridian360Settings GetMeridian360Settings(string name)
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData<Meridian360Settings>(name, DmsCategory.Meridian360)
                ?? new Meridian360Settings();
        }

        public bool SaveRegisteredVaultSettings(string name, Meridian360Settings settings)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().SaveDmsConfigurationData<Meridian360Settings>(name, DmsCategory.Meridian360, settings);
            return true;
        }

        /// <summary>
        /// Not asked of tenancies: no caller asks the tenancy service for its system's category.
        /// </summary>
        public DmsCategory GetSystemCategory()
        {
            throw new NotSupportedException("GetSystemCategory");
        }

        /// <summary>
        /// Not asked of tenancies: no caller checks or maps a Meridian 360 tenancy as a repository.
        /// </summary>
        public bool RepositoryIsOnline(DmsSpecification systemSpec)
        {
            throw new NotSupportedException("RepositoryIsOnline");
        }

        /// <summary>
        /// Not asked of tenancies: no caller checks or maps a Meridian 360 tenancy as a repository.
        /// </summary>
        public List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec)
        {
            throw new NotSupportedException("GetDocumentPropertyDefinitions");
        }
    }
}
