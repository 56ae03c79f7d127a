using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using System;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class MSDirectorySpecDto
    {
        public String Server { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }

        /// <summary>
        /// A null input returns null. Password is written to UnsafeUserPassword.
        /// </summary>
        public static MicrosoftDirectorySpecification ToServer(MSDirectorySpecDto client)
        {
            if (client != null)
            {
                return new MicrosoftDirectorySpecification()
                {
                    Server = client.Server,
                    UserName = client.UserName,
                    UnsafeUserPassword = client.Password
                };
            }

            return null;
        }

        /// <summary>
        /// A null input returns null. UnsafeUserPassword is read back into Password, so the client
        /// object carries the stored password.
        /// </summary>
        public static MSDirectorySpecDto ToClient(MicrosoftDirectorySpecification server)
        {
            if (server != null)
            {
                return new MSDirectorySpecDto()
                {
                    Server = server.Server,
                    UserName = server.UserName,
                    Password = server.UnsafeUserPassword
                };
            }

            return null;
        }
    }
}
