/*
 * Holds the one service helper and worklist naming mode shared by every user-management call in
 * the process. UserManagerConnection.Open sets both, and UserManager takes each service client
 * from this same helper.
 */
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianServices.UserManagement
{
    internal static class ServiceProxyBase
    {
        private static readonly ServiceHelper _sh = new ServiceHelper();
        /// <summary>
        /// Stays at the account-based naming mode until UserManagerConnection.Open overwrites it;
        /// GetCreateWorkList reads it to build new worklist names.
        /// </summary>
        private static ICUDB_WL_NAMING _wlNamingOptions = ICUDB_WL_NAMING.UDB_WL_NAMIND_ACCOUNT;

        public static ICUDB_WL_NAMING NamingOptions { get => _wlNamingOptions; set => _wlNamingOptions = value; }

        public static void SetServer(string connectionString)
        {
            _sh.Init(connectionString);
        }

        public static ServiceClientWrapper<T> GetServiceClientContract<T>() where T : class
        {
            return _sh.GetClientContract<T>();
        }
    }
}
