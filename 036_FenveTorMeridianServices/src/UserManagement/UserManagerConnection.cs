/*
 * Receives the COM open call and applies its connection string and naming option to the shared
 * ServiceProxyBase state. Every UserManager instance then uses that state.
 */
using System.EnterpriseServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianServices.UserManagement
{
    [ComVisible(true)]
    [Guid("FD7080E7-89D3-4D91-A8FF-490C29065587")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FenveTor.MeridianServices.UserManagerConnection")]
    public class UserManagerConnection : ServicedComponent, IICUserDBConnection
    {
        #region IICUserDBConnection

        void IICUserDBConnection.Open(int userDBOptions, string connectionString, string userID, string password)
        {
            ServiceProxyBase.SetServer(connectionString);
            // Masking with int.MinValue keeps only the top bit, so the stored mode is 0 or
            // int.MinValue. For example, options 5 give 0, and options with the top bit set give
            // int.MinValue.
            ServiceProxyBase.NamingOptions = (ICUDB_WL_NAMING) (userDBOptions & int.MinValue);
        }

        /// <summary>
        /// Close releases nothing; the shared helper keeps the last server set by Open.
        /// </summary>
        void IICUserDBConnection.Close()
        {
        }

        #endregion
    }
}
