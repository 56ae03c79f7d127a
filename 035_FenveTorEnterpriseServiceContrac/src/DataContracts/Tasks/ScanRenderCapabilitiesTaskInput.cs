using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// The render capabilities scan task
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class ScanRenderCapabilitiesTaskInput : TaskInputBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScanRenderCapabilitiesTaskInput() : base()
        {
        }
    }
}
