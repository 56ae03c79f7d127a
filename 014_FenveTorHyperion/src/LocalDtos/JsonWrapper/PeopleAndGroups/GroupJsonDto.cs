/*
 * Converts a user group between the Enterprise Service's EnterpriseUserGroup and the flat shape
 * the people screens use. ToClient and ToServer copy the same five members in opposite directions,
 * so a round trip keeps all of them.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;

namespace FenveTor.Hyperion.LocalDtos.JsonWrapper.PeopleAndGroups
{
    /// <summary>
    /// A user group as the people screens show and edit it.
    /// </summary>
    [Serializable]
    public class GroupJsonDto
    {
        public Int32 BCID { get; set; }
        public String Name { get; set; }
        public String DisplayName { get; set; }
        public String Description { get; set; }
        public Boolean Everyone { get; set; }

        /// <summary>
        /// A null input returns null.
        /// </summary>
        public static GroupJsonDto ToClient(EnterpriseUserGroup server)
        {
            // Each call builds a new object, so a later change to the result leaves the input
            // untouched.
            if (server != null)
            {
                return new GroupJsonDto()
                {
                    BCID = server.BCID,
                    Name = server.Name,
                    DisplayName = server.DisplayName,
                    Description = server.Description,
                    Everyone = server.Everyone
                };
            }

            return null;
        }

        /// <summary>
        /// A null input returns null.
        /// </summary>
        public static EnterpriseUserGroup ToServer(GroupJsonDto client)
        {
            if (client != null)
            {
                // BCID and the Everyone flag come from the client unchanged; nothing here checks
                // them against the server's copy of the group.
                return new EnterpriseUserGroup()
                {
                    BCID = client.BCID,
                    Name = client.Name,
                    DisplayName = client.DisplayName,
                    Description = client.Description,
                    Everyone = client.Everyone
                };
            }

            return null;
        }
    }
}
