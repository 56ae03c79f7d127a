/*
 * Manages cluster nodes through a per-call service. Nodes are stored in the settings database as
 * registered application locations of the cluster-service type, and are read back as ClusterConfig
 * objects. A node is added only after a local-machine check, a duplicate check and a reachability
 * check, and is removed by matching its server name. Registering and unregistering both reread the
 * current list through GetClusterConfigs, which returns an empty list when persistence is not
 * ready. The service also answers pings by registering a supplied database connection, and it
 * hands queued task tokens to the engine for cluster execution.
 */
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Supports;
using FenveTor.EnterpriseService.Data.Settings;
using Environment = System.Environment;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public sealed class ScalabilityService : EnterpriseServiceBase, IScalabilityService
    {
        public List<ClusterConfig> GetClusterConfigs()
        {
            var clusters = new List<ClusterConfig>();
            // When persistence is not ready, an empty list comes back rather than null, so
            // callers' null checks on the result always pass.
            if (PersistanceHelper.IsReady)
            {
                var Locs = PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredAppLocation();
                if (Locs != null)
                {
                    // Only cluster-service entries are kept. The stored URL becomes the UPN of
                    // each ClusterConfig.
                    foreach (var Loc in Locs.Where(loc => loc.AppType == ApplicationType.ClusterService))
                    {
                        clusters.Add(new ClusterConfig()
                        {
                            Server = Loc.Server,
                            Port = Loc.Port,
                            UPN = Loc.URL
                        });
                    }
                }
            }
            
            return clusters;
        }

        public bool RegisterClusterConfig(ClusterConfig clusterConfig)
        {
            if (clusterConfig == null)
            {
                throw new ArgumentNullException("clusterConfig");
            }

            // Registering the local machine as a cluster node is refused before any database read.
            if (MachineName.IsLocalMachine(clusterConfig.Server, false))
            {
                throw new ArgumentException(Properties.Resources.ERR_REGISTERPRIMARYSERVER + " " + clusterConfig.Server);
            }

            // An empty list here means the duplicate loop finds nothing, and the method goes
            // straight to the availability check.
            var Configs = this.GetClusterConfigs();
            if (Configs != null)
            {
                foreach (var Config in Configs)
                {
                    if (!string.IsNullOrWhiteSpace(Config.Server))
                    {
                        // Entries with a blank server are skipped. Any stored node that resolves
                        // to the same machine raises an error, so each machine appears at most
                        // once.
                        if (MachineName.IsSameMachine(Config.Server, clusterConfig.Server, true))
                        {
                            throw new ApplicationException(Properties.Resources.ERR_REGISTERDUPICATENODE + " " + clusterConfig.Server);
                        }
                    }
                }

                var Agent = Clusters.Get(clusterConfig);
                // The location is written only if the node's agent answers. An unreachable node
                // returns false and nothing is stored.
                if (Agent.CheckAvailability())
                {
                    PersistanceHelper.GetDao<DbSettingsDao>().RegisterApplicationLocation(new AppLocation()
                    {
                        AppType = ApplicationType.ClusterService,
                        LastModified = DateTime.UtcNow,
                        Port = clusterConfig.Port,
                        Server = clusterConfig.Server,
                        URL = clusterConfig.UPN
                    }, false);
                    return true;
                }
            }
            return false;
        }

        public bool UnregisterClusterConfig(ClusterConfig clusterConfig)
        {
            var Configs = this.GetClusterConfigs();
            if (Configs != null)
            {
                bool Found = false;
                foreach (var Config in Configs)
                {
                    if (!string.IsNullOrWhiteSpace(Config.Server))
                    {
                        // The match is on server name only, ignoring case, so "NODE1" matches
                        // "node1" whatever the ports. The removal request then carries the
                        // caller's port and UPN, not the stored ones.
                        if (Config.Server.Equals(clusterConfig.Server , StringComparison.OrdinalIgnoreCase))
                        {
                            Found = true;
                            break;                            
                        }
                    }
                }
                if(Found)
                {
                    PersistanceHelper.GetDao<DbSettingsDao>().UnregisterApplicationLocation(new AppLocation()
                    {
                        AppType = ApplicationType.ClusterService,
                        Port = clusterConfig.Port,
                        Server = clusterConfig.Server,
                        URL = clusterConfig.UPN
                    });
                    return true;
                }
            }
            return false;
        }

        public PingResponse PingClusterService(string handshakeToken, DbConnectionConfig dbSpec)
        {
            var response = new PingResponse()
            {
                ESProcessOwnerAccount = string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName),
                ServerTime = DateTime.UtcNow,
                ClientToken = handshakeToken
            };
            // If registering the database throws, no response is returned. Otherwise the database
            // is reported as configured and the supplied spec is echoed back.
            PersistanceHelper.RegisterDatabase(dbSpec.ConnectionString, dbSpec.Provider);
            
            response.DatabaseConfigured = true;
            response.DatabaseState = dbSpec;

            return response;
        }

        public void ExecuteJobOnCluster(TaskToken queueToken)
        {
            // Execution is left entirely to the engine; this method adds no checks of its own.
            Engine.TriggerTaskOnCluster(queueToken);
        }
    }
}
