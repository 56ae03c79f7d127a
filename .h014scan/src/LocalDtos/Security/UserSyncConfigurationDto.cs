using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;
using System.Collections.ObjectModel;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class UserSyncConfigurationDto
    {
        public String Name { get; set; }
        public MSDirectorySpecDto ActiveDirectory { get; set; }
        public String MachineName { get; set; }
        public Collection<UserGroupMap> GroupMappings { get; set; }
        public Collection<UserFieldMap> FieldMappings { get; set; }
        public UserSyncKind Mode { get; set; }
        public Boolean RenameDuplicateAccounts { get; set; }

        /// <summary>
        /// A null input returns null. A null ActiveDirectory stays null through
        /// MSDirectorySpecDto.ToClient. GroupMappings and FieldMappings are the same collection
        /// instances as on the server object, so changing one changes both.
        /// </summary>
        public static UserSyncConfigurationDto ToClient(UserSyncConfiguration server)
        {
            if (server != null)
            {
                return new UserSyncConfigurationDto()
                {
                    Name = server.Name,
                    Mode = server.Mode,
                    RenameDuplicateAccounts = server.RenameDuplicateAccounts,
                    GroupMappings = server.GroupMappings,
                    FieldMappings = server.FieldMappings,
                    ActiveDirectory = MSDirectorySpecDto.ToClient(server.ActiveDirectory)
                };
            }

            return null;
        }

        /// <summary>
        /// A null input returns null. The mapping collections are passed on as the same instances,
        /// not rebuilt.
        /// </summary>
        public static UserSyncConfiguration ToServer(UserSyncConfigurationDto client)
        {
            if (client != null)
            {
                return new UserSyncConfiguration
                {
                    Name = client.Name,
                    Mode = client.Mode,
                    RenameDuplicateAccounts = client.RenameDuplicateAccounts,
                    GroupMappings = client.GroupMappings,
                    FieldMappings = client.FieldMappings,
                    ActiveDirectory = MSDirectorySpecDto.ToServer(client.ActiveDirectory)
                };
            }

            return null;
        }
    }
}
