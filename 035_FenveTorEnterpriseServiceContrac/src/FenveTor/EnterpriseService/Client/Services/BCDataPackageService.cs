/*
 * A proxy over IBCDataPackageService whose single operation opens a channel, calls
 * ExportDataPackage on it and returns the resulting TaskToken.
 */
#region
using System;
using FenveTor.EnterpriseService.Client;
using FenveTor.EnterpriseService.Client.Services;
using FenveTor.EnterpriseService.Contracts.Dms;
#endregion

namespace FenveTor.EnterpriseService.Client.Services
{
    public class BCDataPackageService : ServiceProxyBase<IBCDataPackageService>
    {
        internal BCDataPackageService(Uri serverAddress,
           string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "BCDataPackageService", userName, password, localBces)
        {
        }

        /// <summary>
        /// status defaults to StaticCollectionStatus.Current, while -1 and null are always passed
        /// as the last two arguments. Returning inside the using block disposes the channel after
        /// the token is obtained.
        /// </summary>
        public Contracts.DataContracts.TaskToken UpdatePackageState(string repositoryName,
            int packageID, Contracts.Dms.StaticCollectionStatus status = StaticCollectionStatus.Current)
        {
            using (var client = CreateChannel())
            {
                return client.Client.ExportDataPackage(repositoryName, packageID, status, -1, null);
            }
        }

 
    }
}
