/*
 * Holds the host, port and credentials taken from an enterprise-server connection string and opens
 * typed service channels with them. Until Init runs, it uses the local machine name and port 8686.
 */
using System;
using M360Discovery = FenveTor.EnterpriseService.Contracts.Discovery;


namespace FenveTor.MeridianServices
{
    public class ServiceHelper
    {
        private string _upn;
        private string _password;
        private string _machineName = System.Environment.MachineName;
        private int _portNumber = 8686;

        public ServiceHelper()
        {

        }

        public ServiceHelper(string connectionString)
        {
            Init(connectionString);
        }

        public ServiceHelper(FenveTor.EnterpriseService.Contracts.Discovery.BcesConnectionString cs)
        {
            Init(cs);
        }

        public void Init(string connectionString)
        {
            Init(new M360Discovery.BcesConnectionString(connectionString));
        }

        public void Init(FenveTor.EnterpriseService.Contracts.Discovery.BcesConnectionString cs)
        {
            // A connection string with no host falls back to the local machine name; the port is
            // always taken as given.
            _machineName = cs.Host ?? System.Environment.MachineName;
            _portNumber = cs.Port;
            _upn = cs.UPN ;
            _password = cs.Password;
        }
        
        /// <summary>
        /// Each call creates a new channel; callers dispose the wrapper. A header carries
        /// Environment.UserName, the account running this process.
        /// </summary>
        public FenveTor.EnterpriseService.Contracts.Discovery.ServiceClientWrapper<T> GetClientContract<T>() where T : class
        {
            var result = M360Discovery.DiscoveryFactory.CreateChannel<T>(_machineName, _portNumber, _upn, _password, 20, null, null, null);
            result.SetHeader("HyperionAccountName", Environment.UserName);

            return result;
        }
    }

}
