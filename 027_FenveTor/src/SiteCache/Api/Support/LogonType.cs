using System.Security.Principal;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32.SafeHandles;

namespace FenveTor.SiteCache.Api.Support
{
    /// <summary>
    /// Types of a logon
    /// </summary>
    public enum LogonType : int
    {
        /// <summary>A user logged on to this computer.</summary>
        Interactive = 2,
        /// <summary>
        /// A user or computer logged on to this computer from the network.
        /// </summary>
        Network = 3,
        /// <summary>
        /// The batch logon type is for batch servers, where processes may be executing on behalf of a user without their direct intervention
        /// </summary>
        Batch = 4,
        /// <summary>Indicates a service-type logon.</summary>
        Service = 5,
        /// <summary>
        /// A type of logon that enables the user to be authenticated, but does not enable the user credentials to be included in the response
        /// </summary>
        Unlock = 7,
        /// <summary>
        /// Indicates a NetworkCleartext logon type. Specifies that the new logon session is a network logon but that the user's cleartext password is being sent.
        /// </summary>
        NetworkCleartext = 8,
        /// <summary>
        /// Indicates a NewCredentials logon type. Specifies that the new logon session clones the current session as the network client credentials.
        /// </summary>
        NewCredentials = 9
    };
}
