using System.ServiceModel;
using FenveTor.EnterpriseService.Common;

namespace FenveTor.ExplorerServer.Services.Supports
{
    /// <summary>
    /// Class that contains system constants 
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Message of not supported operation.
        /// </summary>
        public const string NOTSUPPORTED_MESSAGE = "This operation is not supported.";
    }
}
