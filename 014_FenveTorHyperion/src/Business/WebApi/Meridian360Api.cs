/*
 * Exposes JSON endpoints that register, configure and test tenancies of an external service
 * through proxy facades, list the registered tenancies, and start or schedule sync tasks.
 * REGISTER_MERIDIAN360 registers a tenancy and then calls SAVE_MERIDIAN360_SETTINGS, which loads
 * the tenancy back by name and writes its credentials, the portal configuration and the vault
 * settings. The settings save then refreshes the analytics client configuration, and registration
 * resets the layout cache items only after that. Each endpoint disposes its facade through a using
 * block and returns an anonymous object with a success flag plus a message or data. The two static
 * methods at the end load every registered tenancy and look one up by name, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.JsonWrapper.Repository;
using FenveTor.Hyperion.LocalDtos.Publisher;
using FenveTor.Hyperion.Supports;
using DmsAgileCollection = FenveTor.Hyperion.LocalDtos.Publisher.DmsAgileCollection;

namespace FenveTor.Hyperion.Business.WebApi
{
   /// <summary>
   /// Each endpoint carries a JsonMethod attribute that gives its operation name and the permission
   /// levels it requires.
   /// </summary>
   public class Meridian360Api : JsonServiceBase
   {
      /// <summary>
      /// Registers a tenancy from the descriptor's subdomain and credentials. If registration
      /// fails, it returns success=false at once and skips both the settings save and the cache
      /// reset.
      /// </summary>
      [JsonMethod("REGISTER_MERIDIAN360", EnterprisePermission.StandardWrite)]
      public object REGISTER_MERIDIAN360(JsonMeridian360RepositoryDescriptor descriptor)
      {
         var spec = new Meridian360Specification
                       {
                          TenancySubDomain = descriptor.Tenancy.Name,
                          UserName = descriptor.Tenancy.UserName,
                          UnsafePassword = descriptor.Tenancy.Password
                       };

         using (var facade = ProxyFacade.GetMeridian360ConfigurationContract())
         {
            bool success = facade.Client.RegisterTenancy(spec, SecurityUtils.UserID);
            if (!success)
            {
               return new { success = false };
            }

            // Runs while the configuration facade is still open. Its returned object is not
            // inspected, so the success flag below depends only on the registration result.
            SAVE_MERIDIAN360_SETTINGS(descriptor);
         }

         // Reached only when registration succeeded, after the facade has been disposed.
         LayoutFacade.ResetCacheItems();
         return new { success = true };
      }

      [JsonMethod("SAVE_MERIDIAN360_SETTINGS", EnterprisePermission.StandardWrite)]
      public object SAVE_MERIDIAN360_SETTINGS(JsonMeridian360RepositoryDescriptor descriptor)
      {
         // The message stays empty in both outcomes; it only gives the result a message field.
         const string message = "";

         using (var facade = ProxyFacade.GetMeridian360ConfigurationContract())
         {
            //Update registered tenancy
            var spec = facade.Client.LoadRegisteredTenancy(descriptor.Tenancy.Name) as Meridian360Specification;
            // Stops before any credentials, portal or vault settings are written if no tenancy
            // loads under the descriptor's name. The same happens if the loaded object is not a
            // Meridian360Specification, because the cast uses as.
            if (spec == null)
            {
               return new { success = false, message };
            }

            // Only the user name and password are overwritten; every other field keeps the value
            // it was loaded with.
            spec.UserName = descriptor.Tenancy.UserName;
            spec.UnsafePassword = descriptor.Tenancy.Password;
            facade.Client.UpdateRegisteredTenancy(spec);

            //Update portal configuration only if portal configuration passed
            var currentPortal = AppConfigManager.GetConfigurationOrDefault<Meridian360Portal>();
            // With no portal in the request, the stored portal is reused unchanged. With one, its
            // LandingUrl is replaced by the stored value, so this endpoint never changes the
            // landing URL.
            if (descriptor.Portal == null)
            {
               descriptor.Portal = currentPortal;
            }
            else
            {
               descriptor.Portal.LandingUrl = currentPortal.LandingUrl;
            }
            // Written in both cases, so the stored portal configuration is always rewritten. The
            // same portal object is then embedded in the vault settings saved below.
            AppConfigManager.SetConfiguration(descriptor.Portal);

            //Update vault settings
            facade.Client.SaveRegisteredVaultSettings(spec.Name, new Meridian360Settings
                                                                    {
                                                                       ExplorerRepositoryName = descriptor.ExplorerRepositoryName,
                                                                       ProxyAddress = descriptor.ProxyAddress,
                                                                       ProxyUserName = descriptor.ProxyUserName,
                                                                       ProxyUserPassword = descriptor.ProxyUserPassword,
                                                                       Portal = descriptor.Portal
                                                                    });
         }
         
         using (var client = ProxyFacade.GetAnalyticsClientContract())
         {
            // Runs after the configuration facade is disposed, once the tenancy, portal and vault
            // changes have all been written.
            client.Client.RefreshConfiguration();
         }

         return new { success = true, message };
      }

      /// <summary>
      /// Reads each pending package entry by position: 0 is the id, 1 the status, 2 the failure
      /// count, 3 the failure message and 4 the last attempt. Any exception becomes success=false
      /// with its message, including one from an entry with fewer than five elements.
      /// </summary>
      [JsonMethod("PEEK_IXMEFEN_PACKAGES", EnterprisePermission.StandardWrite)]
      public object PEEK_IXMEFEN_PACKAGES(string tenancyName)
      {
         try
         {
            using (var facade = ProxyFacade.GetMeridian360ClientContract())
            {
               var packages = facade.Client
                                 .GetPendingExportPackagesStatus(tenancyName)
                                 .Select(p => new { Id = p[0], PackageStatus = p[1], FailureCount = p[2], FailureMessage = p[3], LastAttempt = p[4]})
                                 .ToArray();

               return new {success = true, packages = packages };
            }
         }
         catch (Exception ex)
         {
            return new { success = false, message = ex.Message };
         }
      }

      [JsonMethod("START_TASK_CHECKFORPACKAGES", EnterprisePermission.StandardWrite)]
      public object START_TASK_CHECKFORPACKAGES(string tenancyName)
      {
         // Anonymous object initializers evaluate in order, so StartTaskReceivePackages runs and
         // sets message through its out parameter before message is read into the result.
         using (var facade = ProxyFacade.GetMeridian360ClientContract())
         {
            string message;
            return new
                      {
                         success = facade.Client.StartTaskReceivePackages(tenancyName, out message),
                         message
                      };
         }
      }

      /// <summary>
      /// Only tests the configuration and saves nothing. A missing tenancy or a blank tenancy name
      /// returns success=false with an empty message.
      /// </summary>
      [JsonMethod("TEST_M360ADDRESS", EnterprisePermission.Read)]
      public object TEST_M360ADDRESS(JsonMeridian360RepositoryDescriptor descriptor)
      {
         var message = "";

         if ((descriptor.Tenancy == null) || String.IsNullOrWhiteSpace(descriptor.Tenancy.Name))
         {
            return new { success = false, message };
         }

         // A null, empty or whitespace user name or password becomes an empty string; for example
         // "  " becomes "".
         descriptor.Tenancy.UserName = String.IsNullOrWhiteSpace(descriptor.Tenancy.UserName) ? String.Empty : descriptor.Tenancy.UserName;
         descriptor.Tenancy.Password = String.IsNullOrWhiteSpace(descriptor.Tenancy.Password) ? String.Empty : descriptor.Tenancy.Password;
         
         var spec = new Meridian360Specification {
            TenancySubDomain = descriptor.Tenancy.Name,
            UserName = descriptor.Tenancy.UserName,
            UnsafePassword = descriptor.Tenancy.Password
         };

         var vaultSettings = new Meridian360Settings
                             {
                                ProxyAddress = descriptor.ProxyAddress,
                                ProxyUserName = descriptor.ProxyUserName,
                                ProxyUserPassword = descriptor.ProxyUserPassword,
                                Portal = descriptor.Portal
                             };

         // Falls back to the stored portal configuration when the request has none. The public
         // address is then the tenancy name, a dot and TenancyDomainName: "north" with
         // "example.com" gives "north.example.com", and an empty domain gives "".
         if (vaultSettings.Portal == null)
         {
            vaultSettings.Portal = AppConfigManager.GetConfigurationOrDefault<Meridian360Portal>();
         }

         //Build the ultimate url
         string publicUrl = String.IsNullOrEmpty(vaultSettings.Portal.TenancyDomainName)
            ? "" : spec.TenancySubDomain + "." + vaultSettings.Portal.TenancyDomainName;

         //Meridian360 Test
         try
         {
            using (var facade = ProxyFacade.GetMeridian360ClientContract())
            {
               // A non-null portal returns success with the tenant id and host URL. A null portal
               // falls through to success=false with whatever message the test set. An exception
               // is logged instead, and its message is returned.
               var portal = facade.Client.TestPortalConfig(spec, vaultSettings, out message);
               if (portal != null)
               {
                  return new 
                  {
                     success = true, 
                     domain = publicUrl, 
                     tenantId = portal.TenantId,
                     tenantHostUrl = portal.TenantHostUrl,
                     message = ""
                  };
               }
            }
         }
         catch (Exception ex)
         {
            LogFacade.WriteError(ex);
            
            message = ex.Message;
         }
         return new {success = false, domain = publicUrl, message};
      }

      /// <summary>
      /// Converts each registered tenancy into a lightweight item with DmsAgileSpec.ToBlackBox. If
      /// loading or converting throws, the collection is marked invalid and given the error
      /// message, while items added before the failure stay in it.
      /// </summary>
      [JsonMethod("ALL_MERIDIAN360_DMS", EnterprisePermission.StandardWrite, EnterprisePermission.AdminWrite)]
      public DmsAgileCollection ALL_MERIDIAN360_DMS()
      {
         var lightweightCollection = new DmsAgileCollection();
         try
         {
            List<Meridian360Specification> fullDatabases = GetAllRegisteredTenancies();
            foreach (Meridian360Specification dms in fullDatabases)
            {
               lightweightCollection.Items.Add(DmsAgileSpec.ToBlackBox(dms));
            }
         }
         catch (Exception e)
         {
            lightweightCollection.IsInvalid = true;
            lightweightCollection.ErrorMessage = e.Message;
            LogFacade.WriteError(e);
         }
         return lightweightCollection;
      }

      [JsonMethod("SCHEDULE_M360LOOKUPSYNC", EnterprisePermission.Read, IsAsync = true)]
      public async Task<object> ScheduleM360LookupSyncTask(FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler.TriggerDto trigger)
      {
         // Runs the work on a separate task. The trigger's UI dates are processed first, and then
         // the trigger is handed to the task scheduler with the TaskManager process model.
         return await Task.Factory.StartNew(() =>
         {
            ScheduleApi.ProcessUIDates(trigger);
            using (var factory = ProxyFacade.GetTaskSchedulerClientContract())
            {
               var result = factory.Client.ScheduleM360LookupSyncTask(trigger, ExecProcessModel.TaskManager);
               return new { success = true, result = result };
            }
         });
      }

      [JsonMethod("EXECUTE_M360LOOKUPSYNC", EnterprisePermission.Read)]
      public object ExecuteM360LookupSyncTask()
      {
         using (var facade = ProxyFacade.GetMeridian360ClientContract())
         {
            // Returns the execution id of the started lookup sync right away. Success is always
            // true here, because exceptions from the call are not caught.
            var taskToken = facade.Client.SyncLookupLists();
            return new { success = true, taskId = taskToken.ExecutionID };
         }
      }

      [JsonMethod("SCHEDULE_M360USERSYNC", EnterprisePermission.Read, IsAsync = true)]
      public async Task<object> ScheduleM360UserSyncTask(FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler.TriggerDto trigger)
      {
         // Same sequence as the lookup sync scheduler, but it schedules the user sync.
         return await Task.Factory.StartNew(() =>
         {
            ScheduleApi.ProcessUIDates(trigger);
            using (var factory = ProxyFacade.GetTaskSchedulerClientContract())
            {
               var result = factory.Client.ScheduleM360UserSyncTask(trigger, ExecProcessModel.TaskManager);
               return new { success = true, result = result };
            }
         });
      }

      [JsonMethod("SCHEDULE_M360SECURITYSYNC", EnterprisePermission.Read, IsAsync = true)]
      public async Task<object> ScheduleM360SecuritySyncTask(FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler.TriggerDto trigger)
      {
         // Same sequence again, here scheduling the security sync.
         return await Task.Factory.StartNew(() =>
         {
            ScheduleApi.ProcessUIDates(trigger);
            using (var factory = ProxyFacade.GetTaskSchedulerClientContract())
            {
               var result = factory.Client.ScheduleM360SecuritySyncTask(trigger, ExecProcessModel.TaskManager);
               return new { success = true, result = result };
            }
         });
      }

      #region Class methods

      /// <summary>
      /// Opens a new configuration facade on every call, so GetRegisteredTenancy reloads the full
      /// list each time it runs.
      /// </summary>
      public static List<Meridian360Specification> GetAllRegisteredTenancies()
      {
         using (var facade = ProxyFacade.GetMeridian360ConfigurationContract())
         {
            return facade.Client.LoadAllRegisteredTenancies();
         }
      }

      public static Meridian360Specification GetRegisteredTenancy(string name)
      {
         // A blank name returns null without contacting the service. Otherwise the result is the
         // first tenancy whose Name matches ignoring case, or null if none matches.
         if (String.IsNullOrWhiteSpace(name))
         {
            return null;
         }

         return GetAllRegisteredTenancies()
            .FirstOrDefault(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
      }

      #endregion

   }
}
